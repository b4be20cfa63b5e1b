/*
 * Runs two download flows behind one progress overlay. For asset bundles, it compares the saved
 * bundle-list version with the server's and polls the downloader every frame until no loads
 * remain. For sounds, it diffs per-file revisions against the server list. Those revisions are
 * kept as AES-encrypted JSON files under the persistent data path. A request counter shared by the
 * show and hide methods keeps the overlay up while any download is pending, and a second hide
 * counter turns finished sound installs into a fill fraction. Initialize must run before the sound
 * methods, because it sets the hashed revision file names, the remote URL and the encryption key.
 */
using EncriptControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Common.Scripts.Util;
using MiniJSON;
using UnityEngine;

/// <summary>
/// DL処理CTRL
/// </summary>
public partial class DownloadController : Singleton<DownloadController>
{
    #region Fields
    /// <summary>
    /// 画像DL中文字
    /// </summary>
    private const string ImageDownloadMessage = "画像データ取得中…";
    /// <summary>
    /// ロード状態チェック数
    /// </summary>
    private const int CheckFileCountMax = 200;
    /// <summary>
    /// 処理を遅らせる
    /// </summary>
    private const int RetryProcessMaxCounter = 10;

    /// <summary>
    /// SE文字
    /// </summary>
    private const string SoundDownloadMessage = "サウンドデータ取得中…";

    /// <summary>
    /// Label_File
    /// </summary>
    [SerializeField]
    public UILabel Label_ProgressFile;

    /// <summary>
    /// label_File
    /// </summary>
    [SerializeField]
    private UILabel Label_File;

    /// <summary>
    /// 進捗プログレスバースプライト
    /// </summary>
    [SerializeField]
    public UISprite Sprite_ProgressFile;
    #endregion

    #region SerializeField
    /// <summary>
    /// ゲージのレイヤーコントロール
    /// </summary>
    [SerializeField]
    private GameObject Mater_Animation = default(GameObject);

    /// <summary>
    /// ゲージアニメーションコントロール
    /// </summary>
    [SerializeField]
    private GameObject DownLoad_text_Animation = default(GameObject);

    /// <summary>
    /// チェック完了
    /// </summary>
    [SerializeField]
    private GameObject Label_Check1 = default(GameObject);

    /// <summary>
    /// チェック完了
    /// </summary>
    [SerializeField]
    private GameObject Label_Check2 = default(GameObject);
    #endregion

    /// <summary>
    /// DL回数
    /// </summary>
    private int _downloadRequests;

    /// <summary>
    /// DL完了回数
    /// </summary>
    private int _downloadHideCount;

    /// <summary>
    /// DL総数
    /// </summary>
    private float _downloadAmount;

    /// <summary>
    /// inUIPanel
    /// </summary>
    private UIPanel uiPanel;

    /// <summary>
    /// DL完了リスト
    /// </summary>
    private List<CriwareRevisionMasterViewModel> DownloadCompleteList = new List<CriwareRevisionMasterViewModel>();

    /// <summary>
    /// DLファイルリスト
    /// </summary>
    private List<CriwareRevisionMasterViewModel> DownloadFileList = new List<CriwareRevisionMasterViewModel>();

    /// <summary>
    /// AssetBundleDownload
    /// </summary>
    /// <param name="afterAction"></param>
    /// <param name="source"></param>
    public void AssetBundleDownload(Action afterAction, string source, ZenrilinCode.AssetBundleDownloadMode downloadType)
    {
        // Removing before adding leaves exactly one subscription of the failure handler even when
        // this method is called repeatedly; removing a handler that is not subscribed has no
        // effect.
        Singleton<SystemManager>.Instance.AssetBundleDownloader.OnDownloadEventFailed -= HandleOnDwonloadFailed;
        Singleton<SystemManager>.Instance.AssetBundleDownloader.OnDownloadEventFailed += HandleOnDwonloadFailed;

        Debug.Log("AssetBundleDownload Start");
        // The server response is parsed into an AssetBundleViewModel, and its versioned value is
        // compared with the version of the locally saved bundle list.
        var dataObj = source.DeserializeJsonData<AssetBundleViewModel>();
        if (AssetBundleSettings.SavedAssetBundleList.GetListVersion() == dataObj.versioned)
        {
            Debug.Log("AssetBundleDownload: It is already a high version." + dataObj.versioned);
            // Equal versions mean there is nothing to fetch, so the callback runs at once and no
            // overlay is shown.
            afterAction();
        }
        else
        {
            int requestCount;
            AssetBundleViewModel bundleModel;
            // The mode chooses what is compared: every bundle, only bundles with priority above
            // zero, or, for any other mode, nothing is fetched and the server list is saved as
            // finished straight away.
            switch (downloadType)
            {
                case ZenrilinCode.AssetBundleDownloadMode.AllDownloadMode:
                    // The returned count becomes the total against which InstallAssetBundle
                    // measures the loads the downloader still reports.
                    requestCount = Singleton<SystemManager>.Instance.AssetBundleDownloader.SetLatestAssetBundleListThenCompare(dataObj);
                    ShowDownloadAnimation();
                    StartCoroutine(InstallAssetBundle(afterAction, dataObj, requestCount));

                    break;

                case ZenrilinCode.AssetBundleDownloadMode.PriorityMode:
                    // Builds a filtered copy that keeps the server version; for example, of 10
                    // bundles where 3 have priority above zero, only those 3 are compared.
                    var resource = new AssetBundleViewModel
                    {
                        AssetBundles = dataObj.AssetBundles.Where(x => x.priority > 0).ToArray(),
                        versioned = dataObj.versioned
                    };

                    bundleModel = resource;
                    requestCount = Singleton<SystemManager>.Instance.AssetBundleDownloader.SetLatestAssetBundleListThenCompare(bundleModel);
                    ShowDownloadAnimation();
                    StartCoroutine(InstallAssetBundle(afterAction, dataObj, requestCount));

                    break;

                default:
                    // Saving the list records this version as installed, so a later call with the
                    // same version takes the early-return branch above.
                    Singleton<SystemManager>.Instance.AssetBundleDownloader.SaveFinishedAssetBundleList(dataObj);
                    afterAction();
                    break;
            }   // switch
        }
    }

    /// <summary>
    /// AssetBundleのDL開始処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator InstallAssetBundle(Action afterAction, AssetBundleViewModel bundleModel, int countMax)
    {
        var counter = 0;
        var now = 0;

        do
        {
            // Finished count is the total minus what is still loading; for example, countMax 20
            // with 5 loads left gives 15, shown as 75.0%.
            counter = countMax - Singleton<SystemManager>.Instance.AssetBundleDownloader.GetLoadContentsCount();
            
            if(now != counter)
            {
                SetDownloadMessage(0);
                SetDownloadPercent((float)counter / (float)countMax);

                now = countMax;
            }
            
            // With countMax 0 and nothing loading, counter is 0 and equals now, so the loop exits
            // on its first pass without computing a percent.
            if (counter >= countMax)
            {
                break;
            }

            // Yields one frame between polls, so the remaining count is checked once per frame.
            yield return null;
        } while (true);

        // Balances the ShowDownloadAnimation call made before this coroutine was started.
        HideDownloadAnimation();

        Debug.LogLannorix("Asset Bundle Download End");

        // The list is saved only after the loop ends, so a download cut off midway leaves the
        // previous version recorded and is compared again next time.
        Singleton<SystemManager>.Instance.AssetBundleDownloader.SaveFinishedAssetBundleList(bundleModel);

        afterAction();

        yield break;
    }

    /// <summary>
    /// AssetBundle DL失敗時イベント
    /// </summary>
    /// <param name="error"></param>
    private void HandleOnDwonloadFailed(string error)
    {
        // Decrements the shared request counter, which hides the overlay once it reaches zero.
        HideDownloadAnimation();
        
        // The panel's button plays the system push sound, removes the panel and returns to
        // TitleScene, so a failed download never reaches afterAction.
        var ui = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, 1);
        ui.Init("通信に失敗しました。\n電波状況の良いところで\nリトライしてください。", "タイトル", () =>
        {
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            SceneController.sharedUI.Remove<SimplePanelManager>(2);
            Singleton<SceneManager>.Instance.ChangeScene("TitleScene", true, true);
        }, null, null, true);
    }

    /// <summary>
    /// ダウンロードメッセージ設定
    /// </summary>
    /// <param name="downloadType">0 = 画像 1 = SE</param>
    /// <returns></returns>
    public void SetDownloadMessage(int downloadType)
    {
        // Any value other than 0 selects the sound message, so 1 and every other number behave the
        // same.
        if (downloadType == 0)
        {
            Label_File.text = ImageDownloadMessage;
        }
        else
        {
            Label_File.text = SoundDownloadMessage;
        }
    }

    /// <summary>
    /// ダウンロードパーセント設定
    /// </summary>
    /// <param name="percent">Percent.</param>
    public void SetDownloadPercent(float percent)
    {
        // Expects a fraction from 0 to 1; for example, 0.755 becomes the text "75.5%" and a fill
        // of 0.755.
        Label_ProgressFile.text = string.Format("{0:0.0}%", percent * 100);
        Sprite_ProgressFile.fillAmount = percent;
    }

    /// <summary>
    /// ダウンロード表示
    /// </summary>
    public void ShowDownloadAnimation()
    {
        // Only the first of nested show calls activates the object and resets the child visuals;
        // for example, two downloads started give a count of 2 but a single activation.
        if (++_downloadRequests == 1)
        {
            gameObject.SetActive(true);

            Mater_Animation.SetActive(true);
            DownLoad_text_Animation.SetActive(true);
            Label_Check1.SetActive(false);
            Label_Check2.SetActive(false);
        }
    }

    /// <summary>
    /// ダウンロード非表示
    /// </summary>
    public void HideDownloadAnimation()
    {
        // The count is clamped at zero, so an extra hide with no matching show cannot stop the
        // next show from activating the overlay.
        _downloadRequests--;

        if (_downloadRequests <= 0)
        {
            _downloadRequests = 0;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ファイルチェックアニメーションの表示
    /// </summary>
    public void ShowFileCheckAnimation()
    {
        // Shows the first check label in place of the gauge and does not touch the request
        // counter.
        gameObject.SetActive(true);

        Mater_Animation.SetActive(false);
        DownLoad_text_Animation.SetActive(false);
        Label_Check1.SetActive(true);
        Label_Check2.SetActive(false);
    }

    /// <summary>
    /// ファイルチェックアニメーションの非表示
    /// </summary>
    public void HideFileCheckAnimation()
    {
        // Deactivates the object regardless of _downloadRequests, so any download overlay showing
        // at that moment is hidden too.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// DLカウンターをインクリメント
    /// </summary>
    public void ShowDownloadCounter()
    {
        // Same activation as ShowDownloadAnimation, plus resetting the text and fill to zero so a
        // previous batch's progress does not linger.
        ++_downloadRequests;
        if (_downloadRequests == 1)
        {
            gameObject.SetActive(true);

            Mater_Animation.SetActive(true);
            DownLoad_text_Animation.SetActive(true);
            Label_Check1.SetActive(false);
            Label_Check2.SetActive(false);

            // Formatting the integer 0 with "0.0" gives "0.0%".
            Label_ProgressFile.text = string.Format("{0:0.0}%", 0);
            Sprite_ProgressFile.fillAmount = 0f;
        }
    }

    /// <summary>
    /// DLカウンターをデクリメント
    /// </summary>
    public void HideDownloadCounter()
    {
        // Each call counts one finished request; when finished equals started, all three counters
        // reset and the overlay is hidden.
        ++_downloadHideCount;
        if (_downloadRequests == _downloadHideCount)
        {
            _downloadAmount = 0f;
            _downloadRequests = 0;
            _downloadHideCount = 0;
            gameObject.SetActive(false);
        }
        else
        {
            // Example: 4 requests with 1 finished gives 0.25, shown as "25.0%".
            var percent = (float)_downloadHideCount / _downloadRequests;
            // The shown amount only grows; for example, after 2 of 4 requests finish (0.5), four
            // more shows and one hide give 3/8 = 0.375, and the bar stays at 50.0%.
            if (_downloadAmount < percent) _downloadAmount = percent;
            Label_ProgressFile.text = string.Format("{0:0.0}%", _downloadAmount * 100);
            Sprite_ProgressFile.fillAmount = _downloadAmount;
        }
    }
    #region 音
    /// <summary>
    /// CriwareRevisionMasterの有効なRevision Set
    /// </summary>
    private string Revision
    {
        get;
        set;
    }

    /// <summary>
    /// CriwareRevisionMasterのavailable以外 Set
    /// </summary>
    private string TempCompleteRevision
    {
        get;
        set;
    }

    /// <summary>
    /// リモートURL Set
    /// </summary>
    private string RemoteUrl
    {
        get;
        set;
    }

    /// <summary>
    /// ゲームクライアント側で定義した:メディアリソースと照合する値Set
    /// </summary>
    private string MediaResources
    {
        get;
        set;
    }

    /// <summary>
    /// マスタファイルを保存するルートパス Get
    /// </summary>
    private string LocalFolderRoot
    {
        get
        {
            // Root of all sound and revision paths below.
            return Application.persistentDataPath;
        }
    }

    /// <summary>
    /// マスタファイルを保存するルートパス Get
    /// </summary>
    private string SoundFolderRoot
    {
        get
        {
            // Sound files are stored here under StringUtil.HashCode of their names, which is why
            // DeleteFiles and DeleteAll compare hashed names.
            return PathUtil.Combine(new[] { LocalFolderRoot, "sound", "me" });
        }
    }

    /// <summary>
    /// マスタファイルを保存する一時パス Get
    /// </summary>
    private string TempFolderRoot
    {
        get
        {
            // Holds the encrypted revision files read by GetRevision and written by
            // UpdateTemplateRevisionFile.
            return PathUtil.Combine(new[] { LocalFolderRoot, "sound", "rv" });
        }
    }

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
        // Forces the panel fully opaque, then loads the revision names and key so the sound
        // methods can run even before Download is called.
        uiPanel = GetComponentInChildren<UIPanel>();
        if (uiPanel != null)
        {
            uiPanel.alpha = 1f;
        }
        Initialize();
    }

    /// <summary>
    /// カウンターDLしたファイルとファイル名が見合うファイルを削除する
    /// </summary>
    /// <param name="names">Names.</param>
    public void DeleteFiles(string[] names)
    {
        foreach (var item in names)
        {
            // Each name is hashed before lookup to match the stored file name; names with no file
            // on disk are skipped.
            Debug.Log("delete file ?:" + StringUtil.HashCode(item));

            if (File.Exists(Path.Combine(SoundFolderRoot, StringUtil.HashCode(item))))
            {
                Debug.Log("delete file name:" + StringUtil.HashCode(item));
                File.Delete(Path.Combine(SoundFolderRoot, StringUtil.HashCode(item)));
            }
        }
    }

    /// <summary>
    /// すべてのダウンロードファイルを削除する
    /// </summary>
    public void DeleteAll()
    {
        // Deletes every file in the sound folder except the defaults from SoundDefault.
        if (Directory.Exists(SoundFolderRoot))
        {
            var directoryInfo = new DirectoryInfo(SoundFolderRoot);
            var fileObjects = directoryInfo.GetFiles().ToList();

            if (fileObjects.Any())
            {
                var model = new SoundDefault();
                var defaultFilesList = model.GetSoundDefaultModel();

                foreach (var soundDefaultModel in defaultFilesList)
                {
                    // A default whose hashed name is present is filtered out of the delete list;
                    // defaults not on disk change nothing.
                    if (fileObjects.Any(x => x.Name == StringUtil.HashCode(soundDefaultModel.FileName)))
                    {
                        var target = soundDefaultModel;
                        fileObjects = fileObjects.Where(x => x.Name != StringUtil.HashCode(target.FileName)).ToList();
                        Debug.Log("このファイルは消しません!:" + StringUtil.HashCode(target.FileName));
                    }
                }

                Debug.Log("---------------------------------------------");
                
                foreach (var fileInfo in fileObjects)
                {
                    Debug.Log("このファイル消します!:" + fileInfo.FullName);
                    File.Delete(fileInfo.FullName);
                }
            }
        }

        // Removing the whole temp folder drops both revision files, so the next cached Download
        // finds no local revision and fetches the full server list.
        if (Directory.Exists(TempFolderRoot))
        {
            Directory.Delete(TempFolderRoot, true);
        }
    }

    /// <summary>
    /// 正常完了バージョンファイル以外を削除する(キャッシュ用)
    /// </summary>
    public void CacheReset()
    {
        // Removes only the temporary complete file, so the next CheckRevision falls back to the
        // main revision file for its diff.
        var completeFilePath = Path.Combine(TempFolderRoot, TempCompleteRevision);
        if (File.Exists(completeFilePath))
        {
            File.Delete(completeFilePath);
        }
    }


    /// <summary>
    /// DLコントローラー設定
    /// </summary>
    private void Initialize()
    {
        // Lists are cleared and the four settings reread on every call; Download calls this before
        // anything else.
        DownloadCompleteList.Clear();
        DownloadFileList.Clear();

        // The false and true arguments name the main and temporary complete revision files; both
        // names are hashed before use as paths in TempFolderRoot.
        Revision = Singleton<SystemManager>.Instance.ProjSettings.GetDownloadSoundRevisionFile(false).HashCode();
        TempCompleteRevision = Singleton<SystemManager>.Instance.ProjSettings.GetDownloadSoundRevisionFile(true).HashCode();
        RemoteUrl = Singleton<SystemManager>.Instance.ProjSettings.GetSoundBundleDomain();
        // This value is the key passed to OpenSSLEncrypt and OpenSSLDecrypt for the revision
        // files.
        MediaResources = Singleton<SystemManager>.Instance.ProjSettings.GetDownloadSoundRevisionEnc();
    }

    /// <summary>
    /// キャッシュチェックをしバージョン管理ファイルと比較を行いダウンロードリストを作成
    /// </summary>
    /// <param name="serverVersionList">Server version list.</param>
    private void CheckRevision(CriwareRevisionMasterViewModel[] serverVersionList)
    {
        // A missing, empty or unreadable revision file gives an empty array rather than an error.
        var nowVersionList = GetRevision(Revision);
        Debug.LogLannorix("nowVersionList:" + nowVersionList.Count());

        // VersionDataを比較
        var completedVersionList = GetRevision(TempCompleteRevision);
        Debug.LogLannorix("completedVersionList:" + completedVersionList.Count());

        var downloadList = new List<CriwareRevisionMasterViewModel>();
        var downloadCompleteList = new List<CriwareRevisionMasterViewModel>();

        // The temporary complete file is checked first; when it has entries, the main revision
        // file is not used for the diff.
        if (completedVersionList.Any())
        {
            Debug.LogLannorix("前回作業中のファイルが存在したのでダウンロード差分を取得します.");
            VersionDiff(completedVersionList, serverVersionList, out downloadList, out downloadCompleteList);
        }
        else if (nowVersionList.Any())
        {
            Debug.LogLannorix("前回作業中のファイルが存在しなかったため差分を取得します.");
            VersionDiff(nowVersionList, serverVersionList, out downloadList, out downloadCompleteList);
        }
        else
        {
            // With no local revisions at all, every server entry is downloaded and none counts as
            // complete.
            downloadList = serverVersionList.ToList();
        }

        DownloadFileList = downloadList;
        DownloadCompleteList = downloadCompleteList;

        // Both folders are created here so later writes of sounds and revision files find their
        // directories.
        if (Directory.Exists(SoundFolderRoot) == false)
        {
            Directory.CreateDirectory(SoundFolderRoot);
        }

        if (Directory.Exists(TempFolderRoot) == false)
        {
            Directory.CreateDirectory(TempFolderRoot);
        }
    }

    /// <summary>
    /// ダウンロード前に削除ファイルがないかチェックを行う
    /// </summary>
    /// <param name="serverVersionList">Server version list.</param>
    /// <param name="afterAction">After action.</param>
    public void CheckDeleteFile(CriwareRevisionMasterViewModel[] serverVersionList, Action afterAction)
    {
        // A missing sound folder or an empty server list skips the check and runs afterAction at
        // once; otherwise the DeleteFile coroutine gets the current local file listing.
        if (Directory.Exists(SoundFolderRoot) && serverVersionList.Length > 0)
        {
            var directoryInfo = new DirectoryInfo(SoundFolderRoot);
            var localFiles = directoryInfo.GetFiles();
            ShowFileCheckAnimation();
            StartCoroutine(DeleteFile(serverVersionList, localFiles, afterAction));
        }
        else
        {
            afterAction();
        }
    }

    /// <summary>
    /// ダウンロードファイルを取得する
    /// </summary>
    /// <param name="version">Version.</param>
    /// <param name="serverVersionList">Server version list.</param>
    /// <param name="afterAction">After action.</param>
    /// <param name="isCache">If set to <c>true</c> is cache.</param>
    public void Download(int version, CriwareRevisionMasterViewModel[] serverVersionList, Action afterAction, bool isCache = true)
    {
        Initialize();

        if (isCache)
        {
            CheckRevision(serverVersionList);
        }
        else
        {
            // Without cache, every server entry is downloaded and no entry counts as complete.
            DownloadFileList = serverVersionList.ToList();
            DownloadCompleteList.Clear();
        }

        Debug.LogLannorix("Sound Download:" + DownloadFileList.Count() + ", Sound Complete:" + DownloadCompleteList.Count());

        if (DownloadFileList.Any())
        {
            ShowDownloadAnimation();

            if (isCache)
            {
                // Writes the entries already matching the server into the main revision file, then
                // CleanRevision runs; if a temporary complete file exists, it is copied over that
                // main file and deleted.
                UpdateTemplateRevisionFile(DownloadCompleteList.ToArray(), Revision);

                CleanRevision();
            }

            // Builds one CriInstaller per file, keyed by GroupId; for example, files in groups A,
            // A and B give key A with two installers and key B with one.
            var groupIds = DownloadFileList.Select(x => x.GroupId).Distinct();

            var criwareObjects = new Dictionary<string, List<CriInstaller>>();
            foreach (var groupId in groupIds)
            {
                var criwareObjectList = new List<CriInstaller>();

                var id = groupId;
                var files = DownloadFileList.Where(x => x.GroupId == id).ToArray();
                foreach (var file in files)
                {
                    var indexCriInstaller = new CriInstaller();
                    indexCriInstaller.Target = file;

                    criwareObjectList.Add(indexCriInstaller);
                }

                // Add cannot meet a duplicate key here, because the group ids were made distinct.
                criwareObjects.Add(groupId, criwareObjectList);
            }

            StartCoroutine(Install(version, criwareObjects, afterAction, isCache));
        }
        else
        {
            // Even with nothing to fetch, temporary revision state is folded into the main file
            // before continuing.
            CleanRevision();
            afterAction();
        }
    }

    private void CleanRevision()
    {
        // Acts only when the temporary file exists; it is copied only if the main file also
        // exists, but it is deleted either way.
        if (File.Exists(Path.Combine(TempFolderRoot, TempCompleteRevision)))
        {
            if (File.Exists(Path.Combine(TempFolderRoot, Revision)))
            {
                // TempファイルをREvisionファイルに上書きコピーする.
                File.Copy(Path.Combine(TempFolderRoot, TempCompleteRevision), Path.Combine(TempFolderRoot, Revision), true);
            }
            File.Delete(Path.Combine(TempFolderRoot, TempCompleteRevision));
        }
    }

    /// <summary>
    /// ローカルRevisionからダウンロード差分を返す
    /// </summary>
    /// <param name="fromModels">View models.</param>
    /// <param name="toModels">Model.</param>
    /// <param name="downloadList">Download list.</param>
    /// <param name="downloadCompleteList">Download complete list.</param>
    private void VersionDiff(CriwareRevisionMasterViewModel[] fromModels,
                                   CriwareRevisionMasterViewModel[] toModels,
                                   out List<CriwareRevisionMasterViewModel> downloadList,
                                   out List<CriwareRevisionMasterViewModel> downloadCompleteList)
    {
        downloadList = new List<CriwareRevisionMasterViewModel>();
        downloadCompleteList = new List<CriwareRevisionMasterViewModel>();

        // With a null or empty server list, every local entry counts as complete and nothing is
        // queued for download.
        if (toModels == null || !toModels.Any())
        {
            downloadCompleteList = fromModels.ToList();
            return;
        }

        foreach (var toModel in toModels)
        {
            // An entry counts as complete only if both Name and Revision match a local entry; for
            // example, a local "bgm" at revision 2 against a server "bgm" at revision 3 is
            // downloaded.
            if (fromModels.Any(x => x.Name == toModel.Name && x.Revision == toModel.Revision))
            {
                downloadCompleteList.Add(toModel);
                continue;
            }

            downloadList.Add(toModel);
        }
    }

    /// <summary>
    /// バージョン管理ファイルを更新する
    /// </summary>
    /// <param name="criwareObjects">Criware objects.</param>
    /// <param name="fileName">File name.</param>
    private void UpdateTemplateRevisionFile(CriwareRevisionMasterViewModel[] criwareObjects, string fileName)
    {
        // Overwrites the file, since append is false, with a JSON array of Name, Revision and
        // GroupId per entry, encrypted using MediaResources.
        var savePath = Path.Combine(TempFolderRoot, fileName);
        var storageDictionaries = criwareObjects.Select(x =>
        {
            var dictionary = new Dictionary<string, object>();
            dictionary.Add("Name", x.Name);
            dictionary.Add("Revision", x.Revision);
            dictionary.Add("GroupId", x.GroupId);

            return dictionary;
        }).ToList();

        var serialize = Json.Serialize(storageDictionaries);
        var encrypt = _AES.OpenSSLEncrypt(serialize, MediaResources);

        using (StreamWriter sw = new StreamWriter(savePath, false))
        {
            sw.Write(encrypt);
        }
    }

    /// <summary>
    /// バージョン管理情報を返す
    /// </summary>
    /// <returns>The remote revision.</returns>
    /// <param name="fileName">File name.</param>
    private CriwareRevisionMasterViewModel[] GetRevision(string fileName)
    {
        // LocalTextFile is used only to test for content; the file is then read again line by
        // line.
        var path = Path.Combine(TempFolderRoot, fileName);

        var t = path.LocalTextFile();

        if (!string.IsNullOrEmpty(t))
        {
            try
            {
                var decription = string.Empty;
                using (StreamReader sr = new StreamReader(path))
                {
                    string line;

                    // 1行ずつ読み込んで、nullが来たら読み込みを止める
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Lines are joined without separators, which rebuilds the encrypted text
                        // as one string before decryption.
                        decription += line;
                    }
                }

                var plainText = _AES.OpenSSLDecrypt(decription, MediaResources);
                var criwareRevisionModel = plainText.DeserializeJsonDataArray<CriwareRevisionMasterViewModel>();
                Debug.LogLannorix("result:" + criwareRevisionModel);
                return criwareRevisionModel.ToArray();
            }
            catch (Exception e)
            {
                // Any failure in reading, decrypting or parsing is logged and yields an empty
                // array, which CheckRevision treats as no local revision.
                Debug.LogError("error:" + e.Message);
                return new CriwareRevisionMasterViewModel[0];
            }
        }

        return new CriwareRevisionMasterViewModel[0];
    }

    #endregion
}
