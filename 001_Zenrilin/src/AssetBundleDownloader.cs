/*
 * Brings the locally saved asset bundle list up to date with a newer list. When the list versions
 * differ, it collects the bundles that are new or whose revision changed and fetches them one
 * after another in a coroutine into Unity's cache. Each success removes its name from a shared
 * pending list, and `_loadContentsCount` mirrors that list's size. Once the list is empty, the new
 * list is saved and reloaded, and the resource loader is initialized. Failures are reported
 * through `OnDownloadEventFailed`.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class AssetBundleDownloader : MonoBehaviour {

    /// <summary>
    /// Number of bundles still pending in the current update; `SetLatestAssetBundleListThenCompare`
    /// returns it and `GetLoadContentsCount` exposes it.
    /// </summary>
    private int _loadContentsCount=0;

    // define errors
    public delegate void DownloadEvent(string error);
    /// <summary>
    /// One update can raise this several times, because a failed bundle does not stop the loop
    /// unless the network is unreachable.
    /// </summary>
    public event DownloadEvent OnDownloadEventFailed;

    // reset local cache
    public void ResetAll() {
        // The saved list is reset and reloaded before the cache is wiped, so
        // `SavedAssetBundleList` no longer refers to the cleared bundles.
        ResetAssetBundleList();
        Caching.CleanCache();
    }

    public void ShowLoggerCurrentAssetBundleList() {
        Debug.Log("ShowCurrentAssetBundleList: saved assetBundle list version:"+ AssetBundleSettings.SavedAssetBundleList.GetListVersion());
        foreach(var v in AssetBundleSettings.SavedAssetBundleList.GetResources()){
            Debug.Log("bundleKey:"+ v.bundleName +" /valDict:" + string.Join(",", v.resourceNames));
        }
    }
    
    // bundleリストを新しくする
    public int SetLatestAssetBundleListThenCompare(AssetBundleViewModel newCollections)
    {
        var originalList = AssetBundleSettings.SavedAssetBundleList;

        Debug.LogKitakuni("[START] SetLatestAssetBundleListThenCompare.");
        // Only the list versions are compared; when they match, no bundle revisions are checked
        // and the count keeps its previous value.
        if (originalList.GetListVersion() != newCollections.GetListVersion() )
        {
            _loadContentsCount = 0;
            Debug.Log("downloaded list version changed! from " + originalList.GetListVersion() +" to "+ newCollections.GetListVersion());
            
            var originalNames = originalList.GetAssetBundleNames();
            var newNames = newCollections.GetAssetBundleNames();
            
            // Example: saved {a,b} and new {b,c} give [c] here and an intersection of [b]; if b's
            // revision differs, the list becomes [c,b] and the count is 2.
            var loadContentsList = newNames.Except(originalNames).ToList(); // 前回取得なしのもの
            var loadContentsListCopy = originalNames.Intersect(newNames).ToList();
            foreach(var bundleName in loadContentsListCopy){
                var originalVersion = originalList.GetResourceByBundleName(bundleName).revision;
                var newVersion = newCollections.GetResourceByBundleName(bundleName).revision;

                Debug.Log("Check Version."+ bundleName +", savedVersion="+ originalVersion +", newVersion=" + newVersion);
                if(originalVersion != newVersion)
                {
                    Debug.Log("new version of "+bundleName +" is in the server. version changed from "+ originalVersion + " to " + newVersion);
                    loadContentsList.Add(bundleName);
                }
            }
            
            _loadContentsCount = loadContentsList.Count();
            Debug.Log("_loadContentsCount:"+ _loadContentsCount + ", " + loadContentsList.Count);
            
            if(0 < loadContentsList.Count){
                // A separate list is iterated because `AssetBundleLoadSucceeded` removes names
                // from `loadContentsList` while the loop runs.
                var queueableLoadList = loadContentsList.Select(item => item).ToList(); // for XBOX360 AOT Compile error
                // The coroutine runs synchronously up to its first yield, so already cached
                // bundles are removed before the return below. If every bundle is cached, this
                // returns 0 and the new list is already saved.
                StartCoroutine(CallAssetBundleProcess(newCollections, queueableLoadList, loadContentsList));
            }
        }
        else
        {
            Debug.Log("version matched. (or loaded without problem.)");
        }
        Debug.LogKitakuni("[END] SetLatestAssetBundleListThenCompare."+ newCollections.GetResources().Count());
        return GetLoadContentsCount();
    }
    
    private IEnumerator CallAssetBundleProcess(
        AssetBundleViewModel newCollections, 
        List<string> assetBundleNameList,
        List<string> loadContentsList)
    {
        foreach (string assetBundleName in assetBundleNameList) 
        {
            // ダウンロードしたリストと再度アクセスしないリストを作成する
            var resourceViewModel = newCollections.GetResourceByBundleName(assetBundleName);
            var loadPath = AssetBundleSettings.GetAssetBundleDownloadFilePath(assetBundleName, resourceViewModel.revision);
            // Version 0 must match the version passed to `LoadFromCacheOrDownload`, or a cached
            // bundle would not be recognised.
            var isCached = Caching.IsVersionCached(loadPath, 0);
            if (isCached){
                AssetBundleLoadSucceeded(loadPath, assetBundleName, loadContentsList, newCollections);
            }
            else{
                // If this download fails while the network is still reachable, the bundle stays
                // pending and the loop moves on. The pending count then never reaches zero, so the
                // new list is not saved.
                yield return StartCoroutine(DownLoadAssetBundle(loadPath, resourceViewModel, assetBundleName, loadContentsList, newCollections));
                if (Application.internetReachability == NetworkReachability.NotReachable) {
                    Debug.LogError("NotReachable Main------------------------------------------");

                    if (OnDownloadEventFailed!=null){
                        // The inner coroutine stops silently on no network, so the event is raised
                        // here instead.
                        OnDownloadEventFailed("WWW NotReachable");
                    }
                    
                    yield break;
                }
            }
        }
    }
    
    private IEnumerator DownLoadAssetBundle(
        string url,
        AssetBundleResourceViewModel resourceViewModel,
        string assetBundleName,
        List<string> loadContentsList,
        AssetBundleViewModel listObj)
    {
        // Cache queries and downloads are only made once Unity's cache system is ready.
        while (!Caching.ready)
        {
            yield return null;
        }

        // Stops when the bundle is confirmed cached or the network is unreachable. Errors, a
        // null bundle or a failed cache check report the failure and leave the bundle pending.
        while (true)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                Debug.LogError("NotReachable------------------------------------------");
                yield break;
            }

            Debug.Log("DownloadStart--------------- "+url + ", "+ assetBundleName);
            // The CRC from the list is passed so that Unity can check the downloaded data against
            // it.
            WWW www = WWW.LoadFromCacheOrDownload(url, 0, resourceViewModel.crc);
            yield return www;

            if(!string.IsNullOrEmpty(www.error)){
                Debug.Log("www.error asset_bundle "+www.error +" by url:"+ url);
                if (OnDownloadEventFailed!=null){
                    OnDownloadEventFailed(www.error);
                }
                yield break;
            }
            var bundle = www.assetBundle;
            if (bundle != null)
            {
                // The bundle is unloaded at once; it was only opened to confirm that the download
                // produced a usable, cached bundle.
                bundle.Unload(false);
                Debug.Log("assetBundle is not null");
                if (Caching.IsVersionCached(url, 0)) {
                    Debug.Log("assetBundle cache success");
                    break;
                }
            }
            if (OnDownloadEventFailed!=null){
                OnDownloadEventFailed("AssetBundle not cached");
            }
            yield break;
        }
        // Reached only through the `break` above, after the cache confirms this URL.
        AssetBundleLoadSucceeded(url, assetBundleName, loadContentsList, listObj);
    }
    
    private void AssetBundleLoadSucceeded(string url, string assetBundleName, List<string> loadContentsList, AssetBundleViewModel listObj){
        // `Remove` does nothing if the name is absent, so the count only drops for bundles still
        // pending.
        loadContentsList.Remove(assetBundleName);
        _loadContentsCount = loadContentsList.Count();

        if(loadContentsList.Count == 0)
        {
            //all finished.
            Debug.Log("finish download all assets. " + url);
            // The new list is persisted only when every pending bundle has succeeded.
            SaveFinishedAssetBundleList(listObj);
        }
        else
        {
            Debug.Log("continued... rest:"+ loadContentsList.Count +"["+url+"]");
        }
    }
    
    public void SaveFinishedAssetBundleList(AssetBundleViewModel newAssetBundleCollection)
    {
        bool succeeded = AssetBundleSettings.SaveAssetBundleList(newAssetBundleCollection);
        if(succeeded){
            // Reloading makes `SavedAssetBundleList` hold the new version, so the next comparison
            // sees matching versions.
            AssetBundleSettings.LoadSavedAssetBundleList();

            AssetBundleResourceLoader.Initialize();
            Debug.Log("SaveFinishedAssetBundleList overed with succeeded.");
        }
        else
        {
            // The old list stays loaded, so the next call with the same new list detects a version
            // change again.
            Debug.Log("allAssetBundleDownloadedJSON の保存に失敗した。");
        }
    }
    
    public int GetLoadContentsCount (){
        return _loadContentsCount;
    }   
    
    
    private void ResetAssetBundleList()
    {
        AssetBundleSettings.ResetAssetBundleList();
        AssetBundleSettings.LoadSavedAssetBundleList ();
    }
}
