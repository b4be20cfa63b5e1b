/*
 * Debug tool for swapping the main character texture. EventStart collects character ids from saved
 * asset bundle names containing "Full_", sorts them and preselects the smallest. OnGUI draws a
 * text field with arrow buttons that step through the sorted list and an Update button that
 * unloads the last loaded bundle before loading the entered one from cache. loadId remembers the
 * id of the last successful load.
 */
using UnityEngine;
using System.Linq;

public class HomeSceneDebug : MonoBehaviour
{
	private string debugCharaId = "-";
    public UITexture TextureMainCharacter;
    private int loadId;

    private int[] charaIDs;

    public void EventStart()
    {
        var selL = AssetBundleSettings.SavedAssetBundleList.AssetBundles.Select(x => x.bundleName).ToArray();
        var charaids = new System.Collections.Generic.List<int>();
        foreach (var item in selL)
        {
            if(item.IndexOf("Full_")>=0)
            {
                // Substring(16) takes everything after the first sixteen characters. int.Parse
                // throws if that tail is not a plain integer.
                charaids.Add(int.Parse(item.Substring(16)));
            }
        }
        // With no matching bundles, charaIDs stays null and debugCharaId stays "-".
        if(charaids.Count>0)
        {
            charaIDs = charaids.OrderBy(x => x).ToArray();
            debugCharaId = charaIDs[0].ToString();
        }

    }

    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 50, 30), "CharaID");
        debugCharaId = GUI.TextField(new Rect(50, 0, 100, 30), debugCharaId);
        if (GUI.Button(new Rect(0, 30, 60, 30), "←")) {AddIndex(-1);}
        if (GUI.Button(new Rect(60, 30, 60, 30), "Update"))
        {
            // Unloads by loadId, which is 0 before any load has succeeded.
            var unloadbundleName = AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, loadId.ToString());
            AssetBundleResourceLoader.UnloadByFileName(unloadbundleName);
            var bundleName = AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, debugCharaId);
            StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>(bundleName,
                (succeeded, tex) =>
                {
                    TextureMainCharacter.mainTexture = tex;
                    // Only updated on a successful load, so a failed load leaves the previous id
                    // to be unloaded next time.
                    loadId = int.Parse(debugCharaId);
                },
                (failed, reason) =>
                {
                    UnityEngine.Debug.LogError(failed + ":" + reason + " AsssetBundleError");
                }));
		}
		if (GUI.Button(new Rect(120, 30, 60, 30), "→")) {AddIndex(1);}
    }

    private int CheckUseID()
    {
        //指定されたＩＤをＩＤリストから検索して、位置を返す
        //なければマイナス１
        var returnIndex = -1;

        // A linear search that returns the index of the last match, or -1. int.Parse throws on
        // non-numeric text such as the initial "-".
        var intID = int.Parse(debugCharaId);
        for (int i = 0; i < charaIDs.Length; i++)
        {
            if(charaIDs[i] == intID)
            {
                returnIndex = i;
            }
        }
        return returnIndex;
    }

    /// <summary>
    /// An id not in the list jumps to index 0; otherwise the index steps and wraps around. With ids
    /// {3,5,8}, pressing → on 8 gives index 3, which wraps to 0 and shows 3. Pressing ← on 3 gives
    /// -1, which wraps to 2 and shows 8.
    /// </summary>
    private void AddIndex(int value)
    {
        var currentIndex = CheckUseID();
        if (currentIndex == -1)
            currentIndex = 0;
        else
            currentIndex += value;

        if (currentIndex == -1)
            currentIndex = charaIDs.Length - 1;
        else if (currentIndex >= charaIDs.Length)
            currentIndex = 0;
        debugCharaId = charaIDs[currentIndex].ToString();
    }
}
