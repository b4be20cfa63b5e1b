/*
 * Holds the saved asset bundle list and builds the URLs that bundles and the list are downloaded
 * from. Initialize loads the list stored by FilePersistentManager under a fixed identifier and
 * domain and deserializes its JSON. When nothing is stored, it saves an empty list and uses that
 * instead. The URL builders join a domain from SystemManager's project settings, the platform
 * folder and a file name. They then apply WithImageRevision with the version.
 */
using UnityEngine;
using System.Collections.Generic;

using Assets.Common.Scripts.Util;
/// <summary>
/// Asset bundle settings.
/// </summary>
public static class AssetBundleSettings {
	private const string ConstBundleDomainName = "assetBundle";
	private const string ConstBundleIdentifierName = "assetDownloadList";
	private const string ConstBundleListName = "versionedList.JSON";

	/// <summary>
	/// Caching.IsVersionCached checks against this value in the loader.
	/// </summary>
	public const int AssetBundleCacheVersion = 0;
	
	public const string CRC_MISMATCH = "CRC Mismatch";
	public const string NOT_FOUND = "404 Not Found";
	public const string SAME_IMAGE_ALREADY_LOADED = "Cannot load cached AssetBundle";

	public static AssetBundleViewModel SavedAssetBundleList;

    #region アセットバンドルダウンロード先URL等取得

	private static string AssetBundleDownloadPlatform {
		// Every download path uses the Android folder, whatever platform the code runs on.
		get { return "Android"; }
    }
    
    /// <summary>
    /// 初期化
    /// </summary>
    public static void Initialize () {
		SavedAssetBundleList = new AssetBundleViewModel ();
        LoadSavedAssetBundleList ();
    }

    /// <summary>
    /// 一覧リストダウンロードパス（キャッシュ抜き）
    /// </summary>
    /// <returns>The asset bundle download list path.</returns>
    public static string GetAssetBundleDownloadListPath (int version) {
        // For example, domain D and version 3 give "D/Android/versionedList.JSON" before
        // WithImageRevision("3") is applied.
        return string.Format ("{0}/{1}/{2}", Singleton<SystemManager>.Instance.ProjSettings.GetAssetBundleListDomain(), AssetBundleDownloadPlatform, ConstBundleListName).WithImageRevision (version.ToString ());
    }

    /// <summary>
    /// アセットバンドルダウンロードパス（キャッシュ抜き）
    /// </summary>
    /// <returns>The asset bundle download file path.</returns>
    /// <param name="assetBundleFileName">Asset bundle file name.</param>
    public static string GetAssetBundleDownloadFilePath (string assetBundleFileName, int version) {
        // A null or empty bundle name gives an empty path instead of a URL.
        if (string.IsNullOrEmpty (assetBundleFileName)) {
            Debug.Log ("failed to get assetBundle download path. please load saved assetBundle list before calling this method.");
            return string.Empty;
        }

        return string.Format ("{0}/{1}/{2}", Singleton<SystemManager>.Instance.ProjSettings.GetAssetBundleFileDomain(), AssetBundleDownloadPlatform, assetBundleFileName).WithImageRevision (version.ToString ());
    }

    #endregion

    #region Asset Bundle List


	/// <summary>
	/// Loads the saved asset bundle list.
	/// </summary>
	public static void LoadSavedAssetBundleList () {
		string loadedString = LoadSavedListFile ();
		Debug.Log ("loadedString:" + loadedString);
		// When the saved file is missing or empty, an empty list is saved and used.
		if (string.IsNullOrEmpty(loadedString)) {
			Debug.Log("loadedString is empty. use default");
			//空ならデフォルトを使用
			ResetAssetBundleList ();
		} else {
			SavedAssetBundleList = JsonUtil.DeserializeJsonData<AssetBundleViewModel> (loadedString);
		}
    }


    /// <summary>
    /// バンドルリストセーブ
    /// </summary>
    /// <param name="model">Model.</param>
    public static bool SaveAssetBundleList (AssetBundleViewModel model) {
		string jsonString = JsonUtil.SerializeJsonData (model);
		return FilePersistentManager.SaveStringToFileInDomain (ConstBundleIdentifierName, jsonString, ConstBundleDomainName);
    }

    public static void ResetAssetBundleList () {
        // An empty list is written to storage first, so the next LoadSavedAssetBundleList also
        // starts empty. The save result is not checked.
        SaveAssetBundleList (new AssetBundleViewModel ());
		SavedAssetBundleList = new AssetBundleViewModel ();
    }
    #endregion

    #region バンドルリストロード

    /// <summary>
    /// バンドルリストロード
    /// </summary>
    private static string LoadSavedListFile () {
		return FilePersistentManager.LoadStringDataWithDomain (ConstBundleIdentifierName, ConstBundleDomainName);
    }
    #endregion

}
