/*
 * Downloads asset bundles into Unity's WWW cache and loads assets out of them as coroutines.
 * Initialize must run first, because it creates the two static collections that the load and
 * unload methods use. PreLoadCache downloads each listed resource's bundle that is not yet cached.
 * ResourceLoadFromCache and ResourceLoadAllFromCache map a resource name to its bundle through
 * AssetBundleSettings.SavedAssetBundleList and wait while another coroutine loads the same path.
 * They then reuse a bundle held in memory or load it from cache, and report through callbacks.
 * Bundles held in memory stay until UnloadByBundleName, UnloadByFileName or UnloadAll releases
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// アセットバンドルロード.
/// </summary>
public class AssetBundleResourceLoader : MonoBehaviour
{

    const int MaxCoroutie = 10;

    /// <summary>
    /// Holds the load paths that a single-asset or all-assets load is working on. A second request
    /// for the same path waits until the first request removes its entry.
    /// </summary>
    static List<string> _cachedAssetBundleLoadingList = null;

    /// <summary>
    /// ロードとアンロードのためのアセットバンドルの保存
    /// </summary>
    static Dictionary<string, AssetBundle> _assetsThatLoadedFromCache = null;

    /// <summary>
    /// 初期化.
    /// </summary>
    public static void Initialize() {
        // Calling this again replaces both collections, and bundles held in the old dictionary are
        // not unloaded here.
        _assetsThatLoadedFromCache = new Dictionary<string, AssetBundle>();
        _cachedAssetBundleLoadingList = new List<string>();
    }


    /// <summary>
	/// アセットバンドルのキャッシュメソッド
	/// </summary>
	/// <param name="resourceNames">Resource names.</param>
	/// <param name="succeeded">Succeeded.</param>
	/// <param name="failed">Failed.</param>
	public static IEnumerator PreLoadCache(string[] resourceNames, Action succeeded, Action failed) {

        // successCounter drives the progress bar, and failedCounter decides which callback runs at
        // the end.
        int successCounter = 0;
        int failedCounter = 0;

        Singleton<DownloadController>.Instance.SetDownloadMessage(0);
        Singleton<DownloadController>.Instance.ShowDownloadAnimation();
        // The list version is read once here, so every download path built in this call uses the
        // same version.
        var savedListVersion = AssetBundleSettings.SavedAssetBundleList.GetListVersion();
        var allResource = new List<AssetBundleResourceViewModel>();
        // The first pass collects only resources whose bundle path is not already cached, so
        // maxCount counts real downloads only.
        foreach (var resourceName in resourceNames) {
            // Caching must report ready before IsVersionCached is asked.
            while (!Caching.ready) {
                yield return null;
            }
            var assetBundleRerouce = AssetBundleSettings.SavedAssetBundleList.GetResourceByResourceName(resourceName);
            var assetBundleName = assetBundleRerouce.bundleName;
            var loadPath = AssetBundleSettings.GetAssetBundleDownloadFilePath(assetBundleName, savedListVersion);
              
			if (!IsVersionCached(loadPath)) {
                allResource.Add(assetBundleRerouce);
            } 
        }
        // When nothing needs downloading, the animation is hidden and success is reported without
        // any request.
        if (!allResource.Any()) {
            Singleton<DownloadController>.Instance.HideDownloadAnimation();
            succeeded();
            yield break;
        }
        int maxCount = allResource.Count;
        foreach (var assetBundleRerouce in allResource) {

            while (!Caching.ready) {
                yield return null;
            }
            var assetBundleName = assetBundleRerouce.bundleName;

            var loadPath = AssetBundleSettings.GetAssetBundleDownloadFilePath(assetBundleName, savedListVersion);

            // The same bundle is requested again until it is downloaded and confirmed in the
            // cache. A WWW error is only logged before the next try. Each try whose bundle loaded
            // but was then not found in the cache adds to failedCounter, and the call ends with
            // failed even if a later retry succeeds.
            while (true) {
                // While the device is offline the coroutine waits one frame at a time before it
                // requests again.
                while (Application.internetReachability == NetworkReachability.NotReachable) {
                    Debug.LogError("NotReachable------------------------------------------");
                    yield return null;
                }
                // The resource's crc and the cache version 0 are passed to Unity's cache lookup.
                // Version 0 is the same value IsVersionCached checks against.
                using (var www = WWW.LoadFromCacheOrDownload(loadPath, 0, assetBundleRerouce.crc)) {
                    yield return www;
                    if (!string.IsNullOrEmpty(www.error)) {
                        Debug.Log("www.error asset_bundle " + www.error + " by url:" + loadPath);
                    } else {
                        AssetBundle assetBundle = www.assetBundle;
                        if (assetBundle != null) {
                            // Progress is set from the successes counted before this bundle. With
                            // 4 downloads the bar shows 0, 0.25, 0.5 and 0.75 as the bundles
                            // arrive.
                            Singleton<DownloadController>.Instance.SetDownloadPercent(successCounter / (float)maxCount);
                            // Unload(false) frees the bundle object but keeps the cached file,
                            // which is all that preloading needs.
                            assetBundle.Unload(false);
                            Debug.Log("assetBundle is not null");
                            // The cache is checked again to confirm the download was stored.
                            if (IsVersionCached(loadPath)) {
                                Debug.Log("assetBundle cache success");
                                successCounter++;
                                break;
                            } else {
                                Debug.Log("assetBundle cache failed");
                                failedCounter++;
                            }
                        }
                    }
                }
            }
        }

        Singleton<DownloadController>.Instance.HideDownloadAnimation();

        if (failedCounter > 0) {
            failed();
        } else {
            succeeded();
        }
    }


    /// <summary>
	/// アセットキャッシュからリソースを取得
	/// </summary>
	/// <param name="resourceName">Resource id.</param>
	/// <param name="succeeded">Succeeded.</param>
	/// <param name="failed">Failed.</param>
	public static IEnumerator ResourceLoadFromCache<T>(string resourceName, Action<string, T> succeeded, Action<string, string> failed, bool isUnload = false)
        where T : UnityEngine.Object {
        // The bundle and its CRC come from the saved list entry that contains this resource name.
        // The load path uses the list's current version.
        var assetBundleRerouce = AssetBundleSettings.SavedAssetBundleList.GetResourceByResourceName(resourceName);
        var assetBundleName = assetBundleRerouce.bundleName;
        var loadPath = AssetBundleSettings.GetAssetBundleDownloadFilePath(assetBundleName, AssetBundleSettings.SavedAssetBundleList.GetListVersion());


        // While another coroutine holds this path in the loading list, this one yields each frame.
        // Nothing yields between the end of the wait and the Add below, so two loads of one path
        // do not overlap.
        bool hasStarted = _cachedAssetBundleLoadingList.Where(fileName => fileName == loadPath).Any();

        while (hasStarted) {
            yield return null;      //読み込みが終了するのを待つ
            hasStarted = _cachedAssetBundleLoadingList.Where(fileName => fileName == loadPath).Any();
        }

        // A bundle kept from an earlier load is reused. This dictionary is keyed by bundle name,
        // while the loading list holds full paths.
        AssetBundle loadedAssetBundle = _assetsThatLoadedFromCache.ContainsKey(assetBundleName)
                        ? _assetsThatLoadedFromCache[assetBundleName]
                        : null;

        //DLしていないのでエラー終了
        if (!IsVersionCached(loadPath) && loadedAssetBundle == null) {
            // When the bundle is neither in Unity's cache nor held in memory, the request fails at
            // once. The first argument is an error tag and the second is the resource name.
            failed("KEY_NOT_FOUND : ", resourceName);
            yield break;
        }

        //読み込み中のアセットバンドル名リストに追加
        _cachedAssetBundleLoadingList.Add(loadPath);
        // The in-memory bundle is searched first. A null result, meaning the asset is missing or
        // is not a T after the as cast, falls through to loading the bundle again from cache.
        T asset = loadedAssetBundle != null
                        ? loadedAssetBundle.LoadAsset(resourceName) as T
                        : null;
        while (Caching.ready == false)
            yield return null;
        //存在してなくと読み込んでロード
        if (asset == null) {
            // This loop only repeats through the offline wait. Every path out of the using block
            // breaks or ends the coroutine.
            while (true) {

                while (Application.internetReachability == NetworkReachability.NotReachable) {
                    Debug.LogWarning("NotReachable------------------------------------------");
                    yield return null;
                }

                using (var www = WWW.LoadFromCacheOrDownload(loadPath, 0, assetBundleRerouce.crc)) {
                    yield return www;
                    if (!string.IsNullOrEmpty(www.error)) {
                        Debug.Log("www.error asset_bundle " + www.error + " by " + loadPath);
                        // A cache-load error gets a hint that the entry may be expired, and any
                        // other error is reported as INVALID HASH. The path leaves the loading
                        // list so that waiting requests can go on.
                        failed(www.error.Equals("Cannot load cached AssetBundle") ? www.error + ":maybe expired." : "INVALID HASH : ", resourceName);
                        _cachedAssetBundleLoadingList.Remove(loadPath);
                        yield break;
                    }

                    var assetBundle = www.assetBundle;
                    asset = assetBundle != null ? assetBundle.LoadAsset(resourceName) as T : null;

                    // A missing asset releases the bundle and ends the request with a failure.
                    if (asset == null) {
                        Debug.LogWarning("no asset found-------------------------:" + www.error);
                        if (assetBundle != null) {
                            assetBundle.Unload(false);
                        }
                        failed("KEY_NOT_FOUND : ", resourceName);
                        _cachedAssetBundleLoadingList.Remove(loadPath);
                        yield break;
                    }

                    //保存しとく
                    if (!_assetsThatLoadedFromCache.ContainsKey(assetBundleName)) {
                        // Only the first bundle stored under a name is kept in the dictionary.
                        _assetsThatLoadedFromCache.Add(assetBundleName, assetBundle);
                    }
                }
                break;
            }
        }
        // The message names the bundle when it will be unloaded and names the path otherwise. The
        // asset is passed in both cases.
        succeeded(isUnload ? string.Format("[unload:{0}", assetBundleName) : string.Format("[load:{0}", loadPath), asset);

        if (isUnload) {
            // The unload waits one frame after the callback. Unload(true) then also destroys
            // assets loaded from the bundle, including the one just handed out.
            yield return 0;
            UnloadByBundleName(assetBundleName);
        }

        //読み込みが終わったのでリストから削除
        _cachedAssetBundleLoadingList.Remove(loadPath);

    }

    /// <summary>
    /// アセットキャッシュから複数のリソースを取得
    /// </summary>
    /// <param name="resourceName">Resource id.</param>
    /// <param name="succeeded">Succeeded.</param>
    /// <param name="failed">Failed.</param>
    public static IEnumerator ResourceLoadAllFromCache<T>(string resourceName, Action<string, List<T>> succeeded, Action<string, string> failed, bool isUnload = false)
        where T : UnityEngine.Object {
        // Follows the same steps as ResourceLoadFromCache but returns every asset in the bundle.
        // The resource name only selects which bundle to load.
        var assetBundleRerouce = AssetBundleSettings.SavedAssetBundleList.GetResourceByResourceName(resourceName);
        var assetBundleName = assetBundleRerouce.bundleName;
        var loadPath = AssetBundleSettings.GetAssetBundleDownloadFilePath(assetBundleName, AssetBundleSettings.SavedAssetBundleList.GetListVersion());


        bool hasStarted = _cachedAssetBundleLoadingList.Where(fileName => fileName == loadPath).Any();

        while (hasStarted) {
            yield return null;      //読み込みが終了するのを待つ
            hasStarted = _cachedAssetBundleLoadingList.Where(fileName => fileName == loadPath).Any();
        }

        AssetBundle loadedAssetBundle = _assetsThatLoadedFromCache.ContainsKey(assetBundleName)
                        ? _assetsThatLoadedFromCache[assetBundleName]
                        : null;

        //DLしていないのでエラー終了
        if (!IsVersionCached(loadPath) && loadedAssetBundle == null) {
            failed("KEY_NOT_FOUND : ", resourceName);
            yield break;
        }

        //読み込み中のアセットバンドル名リストに追加
        _cachedAssetBundleLoadingList.Add(loadPath);
        UnityEngine.Object[] assets = loadedAssetBundle != null
                        ? loadedAssetBundle.LoadAllAssets()
                        : null;
        while (Caching.ready == false)
            yield return null;
        //存在してなくと読み込んでロード
        if (assets == null) {
            while (true) {

                while (Application.internetReachability == NetworkReachability.NotReachable) {
                    Debug.LogWarning("NotReachable------------------------------------------");
                    yield return null;
                }

                using (var www = WWW.LoadFromCacheOrDownload(loadPath, 0, assetBundleRerouce.crc)) {
                    yield return www;
                    if (!string.IsNullOrEmpty(www.error)) {
                        Debug.Log("www.error asset_bundle " + www.error + " by " + loadPath);
                        failed(www.error.Equals("Cannot load cached AssetBundle") ? www.error + ":maybe expired." : "INVALID HASH : ", resourceName);
                        _cachedAssetBundleLoadingList.Remove(loadPath);
                        yield break;
                    }

                    var assetBundle = www.assetBundle;
                    // When LoadAllAssets returns null, the loop starts over with a new WWW request
                    // for the same path.
                    assets = assetBundle.LoadAllAssets();
                    if (assets == null) {
                        Debug.LogWarning("no asset found-------------------------:" + www.error);
                        continue;
                    }

                    //保存しとく
                    if (!_assetsThatLoadedFromCache.ContainsKey(assetBundleName)) {
                        _assetsThatLoadedFromCache.Add(assetBundleName, assetBundle);
                    }
                }
                break;
            }
        }
        List<T> getResults = new List<T>();
        // Each asset is cast with as T, so assets of another type appear as null entries. The list
        // has the same count and order as the array.
        foreach (var asset in assets) {
            getResults.Add(asset as T);
        }
        succeeded(isUnload ? string.Format("[unload:{0}", assetBundleName) : string.Format("[load:{0}", loadPath), getResults);

        if (isUnload) {
            yield return 0;
            UnloadByBundleName(assetBundleName);
        }

        //読み込みが終わったのでリストから削除
        _cachedAssetBundleLoadingList.Remove(loadPath);

    }



    #region キャッシュ確認用関数

    /// <summary>
    /// バージョンキャッシュ確認処理
    /// </summary>
    private static bool IsVersionCached(string loadPath) {
        // The version checked is AssetBundleSettings.AssetBundleCacheVersion, the same 0 that the
        // loaders pass to LoadFromCacheOrDownload.
        var isCached = Caching.IsVersionCached(loadPath, AssetBundleSettings.AssetBundleCacheVersion);
        if (!isCached) {
            Debug.Log("assetBundle-not-cached:" + loadPath + " maybe expired.");
            return false;
        }

        return true;
    }

    #endregion


    #region アンロード
    /// <summary>
    /// 指定のアセットバンドルを削除する関数
    /// </summary>
    /// <param name="assetBundleFileName">Asset bundle file name.</param>
    public static void UnloadByFileName(string assetBundleFileName) {
        // The .unity3d extension is appended when it is absent, so "chara" and "chara.unity3d"
        // unload the same entry.
        if (!assetBundleFileName.Contains(".unity3d")) {
            assetBundleFileName += ".unity3d";
        }
        UnloadByBundleName(assetBundleFileName);
    }

    /// <summary>
    /// Unloads the resource by bundle name.
    /// </summary>
    /// <param name="assetBundleName">Asset bundle name.</param>
    public static void UnloadByBundleName(string assetBundleName) {
        // Names that were never stored, or are already unloaded, are ignored.
        if (!_assetsThatLoadedFromCache.ContainsKey(assetBundleName)) {
            return;
        }
        var assetBundle = _assetsThatLoadedFromCache[assetBundleName];
        // Unload(true) also destroys assets loaded from the bundle, so objects callers still hold
        // from it are lost.
        assetBundle.Unload(true);
        Debug.Log("unload Resource :" + assetBundleName);

        _assetsThatLoadedFromCache.Remove(assetBundleName);
    }
    /// <summary>
    /// メモリ上のアセットバンドルをすべて削除
    /// </summary>
    public static void UnloadAll() {
        // Returns without doing anything when Initialize has not run.
        if (_assetsThatLoadedFromCache == null) {
            return;
        }
        foreach (var fileName in _assetsThatLoadedFromCache.Keys)
        {
            AssetBundle ab = _assetsThatLoadedFromCache[fileName];
            ab.Unload(true);
        }
        // A new dictionary is assigned instead of removing entries inside the foreach over its
        // keys. The loading list is left as it is.
        _assetsThatLoadedFromCache = new Dictionary<string, AssetBundle>();
    }
    #endregion

}
