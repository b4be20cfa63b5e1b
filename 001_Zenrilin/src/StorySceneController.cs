/*
 * Runs the story scene. On enable it closes an active global menu, queues the CRIWARE revision
 * request for the story sound category and the selected story's data request, and downloads assets
 * on success. It then preloads every character and background texture the story references before
 * pushing the main story panel. LoadCacheData starts one loader coroutine per distinct bundle and
 * polls each frame until both caches hold the expected number of entries. Failed loads count as
 * null entries, so the wait can still end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Assets.Common.Scripts.Master.ViewModel.Story;

public class StorySceneController : SceneController
{
    /// <summary>
    /// Where the flow goes after a story; InputNamePanelManager sets TutorialGacha through
    /// SystemManager.storyNext.
    /// </summary>
    public enum Next
    {
        None,
        Battle,
        Quest,
        TutorialGacha,
        TutorialBattle,
        TutorialEnd,
    }

    [HideInInspector] public Dictionary<string, Texture> imageCache;
    [HideInInspector] public Dictionary<int, Texture> imageBgCache;

    public override void EnableScene()
    {
        base.EnableScene();

        // The voice player is initialized on every scene enable, before any story content is
        // requested.
        Singleton<SoundController>.Instance.Voice.Initialize();

        // グローバルメニューが起動してたら終了する
        GlobalMenuSceneController gmSC = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        if (gmSC != null && gmSC.isActive)
        {
            gmSC.EndAll();
        }

        Singleton<ServerDataController>.Instance.InitConnectionList();

        // Queued without callbacks, and only the story request below carries success and error
        // handlers.
        Singleton<ServerDataController>.Instance.AddActionListener(new BundleConnection().GetActionListenerCriwareRevisionBySpecificKey(Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision,
                                                                                                    ZenrilinCode.SoundCategory.Story, Singleton<SystemManager>.Instance.selectStoryId));

        Singleton<ServerDataController>.Instance.AddActionListener(new StoryConnection().GetActionListenerPlayStory(Singleton<SystemManager>.Instance.selectStoryId),
                () =>
                {
                    // Texture caching starts only once the download reports completion through its
                    // callback.
                    Singleton<DownloadController>.Instance.Download(
                        Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision,
                        Singleton<SystemManager>.Instance.masterData.CriwareRevisionMaster,
                        () => StartCoroutine(LoadCacheData()),
                        false);
                },
                () =>
                {
                    Debug.LogError("Connection Error");
                });
        
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }

    private System.Collections.IEnumerator LoadCacheData()
    {
        imageCache = new Dictionary<string, Texture>();

        // キャラテクスチャを取得
        var files = new HashSet<string>(Singleton<SystemManager>.Instance.masterData.StoryData.StoryImageMaster.Select(x => x.ImageSrc));
        string[] fileNames = files.ToArray();
        const int maxType = 5;
        // Each bundle is expected to supply five textures, so 3 distinct files means waiting for
        // 15 cache entries.
        int loadMaxCount = fileNames.Length * maxType;
		
        foreach (string fileName in fileNames)
        {
            LoadCharacterTexture(fileName, maxType);
        }
		
        while (true)
        {
			// Textures are keyed by their own names, so the target is met only when the bundles
			// together supply that many distinct names, counting the null placeholders added on
			// failure.
			if ( imageCache.Count >= loadMaxCount )
			{
	            break;
			}
			yield return 0;
        }
		
		Debug.Log("imageCache            " + imageCache.Count);

        
        // 背景テクスチャを取得
        imageBgCache = new Dictionary<int, Texture>();

        // Background ids are deduplicated the same way, and each id adds exactly one entry,
        // whether loaded or null.
        var bgFiles = new HashSet<int>(Singleton<SystemManager>.Instance.masterData.StoryData.StoryTalkMaster.Select(x => x.BgId));
        int[] bgFileIds = bgFiles.ToArray();
        loadMaxCount = bgFileIds.Length;
        foreach (int id in bgFileIds)
        {
            LoadBgTexture(id);
        }

        while (true)
        {
			if ( imageBgCache.Count >= loadMaxCount ) 
			{
	            break;
			}
			yield return 0;
        }

        // Pushed only after both caches are complete.
        StoryMainPanelManager storyPanel = sceneUI.Push<StoryMainPanelManager>(UIConst.PANEL_STORY_MAIN, 1);
        storyPanel.Init(Singleton<SystemManager>.Instance.masterData.StoryData);
    }

    public void LoadCharacterTexture(string fileName, int maxType)
    {
        string assetBundleName = AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterAdventure, fileName);
        StartCoroutine(AssetBundleResourceLoader.ResourceLoadAllFromCache<Texture>(
                assetBundleName,
                (string succeeded, List<Texture> tex) =>
                {
                    for ( int i=0; i < tex.Count; i++ ) {
                        // Keyed by texture name, so a name repeated across bundles overwrites the
                        // earlier entry and counts once.
                        imageCache[tex[i].name] = tex[i];
                    }
                    
                },
                (string failed, string reason) =>
                {
                    // On failure, null placeholders under the names StoryCharacterController looks
                    // up (assetBundleName_0..assetBundleName_4) fill the count so the wait in
                    // LoadCacheData can still finish.
                    for (int i = 0; i < maxType; i++)
                    {
                        imageCache[assetBundleName + "_" + i] = null;
                    }
                    Debug.LogError(failed + ":" + reason + " " + assetBundleName);
                }));
    }

    public void LoadBgTexture(int id)
    {
        string assetBundleName = AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.AdventureBg, id.ToString());
        StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(
                assetBundleName,
                (string succeeded, Texture tex) =>
                {
                    // Keyed by background id, and a failure stores null so that the count still
                    // advances.
                    imageBgCache[id] = tex;
                },
                (string failed, string reason) =>
                {
                    imageBgCache[id] = null;
                    Debug.LogError(failed + ":" + reason + " " + assetBundleName);
                }));
    }

}
