/*
 * Debug panel that shows the state of Unity's asset bundle cache. On Start it turns the loading
 * indicator off and fills the labels. It shows the saved bundle list's version, the cache's
 * maximum, used and free disk space, and the summed size of the saved bundle entries. One button
 * clears the cache and redraws the labels, one only redraws them, and a third returns to the home
 * scene.
 */
using System;
using UnityEngine;
public class CachingDebugPanelManager : UIPanelManager {
    [SerializeField]
    private UITexture _backGroundTexture;
    [SerializeField]
    private UILabel Label_NowAssetBundle_Value;
    [SerializeField]
    private UILabel Label_DiskSpace_Value;
    [SerializeField]
    private UILabel Label_SpaceOccupied_Value;
    [SerializeField]
    private UILabel Label_SpaceFree_Value;
    [SerializeField]
    private UILabel Label_SavedAssetBundle_Value;

    /// <summary>
    /// This empty override replaces the base Awake, and the base version is not called from here.
    /// </summary>
    protected override void Awake() {
    }

    // Use this for initialization
    void Start () {
        Singleton<LoadingController>.Instance.ForceLoadingOff();
        InitAssetBundleData();
    }

    /// <summary>
    /// Reads live values on each call, so calling it again after the cache changes refreshes every
    /// label.
    /// </summary>
    private void InitAssetBundleData()
    {
        Label_NowAssetBundle_Value.text = string.Format("���݃o�[�W�����F{0}", AssetBundleSettings.SavedAssetBundleList.versioned);
        // The #,0 format groups thousands, so 1234567 is shown as 1,234,567 [Byte].
        Label_DiskSpace_Value.text = string.Format("{0:#,0} [Byte]", Caching.maximumAvailableDiskSpace);
        Label_SpaceOccupied_Value.text = string.Format("{0:#,0} [Byte]", Caching.spaceOccupied);
        Label_SpaceFree_Value.text = string.Format("{0:#,0} [Byte]", Caching.spaceFree);

        // The long total can hold sums beyond int range; with an empty bundle list the label shows
        // 0 [Byte].
        long allAssetBundleSize = 0;
        foreach (var item in AssetBundleSettings.SavedAssetBundleList.AssetBundles) {
            allAssetBundleSize += item.size;
        }
        Label_SavedAssetBundle_Value.text = string.Format("{0:#,0} [Byte]", allAssetBundleSize);
    }

    /// <summary>
    /// There is no default case here, so unlisted names never reach the base handler.
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller) {
        switch (caller.name) {
            case "Button_CachingDelete":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // The cache is cleared before the redraw, so the labels show the space that was
                // freed.
                Caching.CleanCache();
                InitAssetBundleData();
                break;

            case "Button_CachingUpdate":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                InitAssetBundleData();
                break;

            case "Button_ChangeScene":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                Singleton<SceneManager>.Instance.ChangeScene("HomeScene", true, true);
                break;
        }
    }
}
