using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Common.Scripts.Util;
using UnityEngine;

/// <summary>
/// DL処理CTRL: サウンドファイルの削除とインストール
/// </summary>
public partial class DownloadController
{
    #region 音
    /// <summary>
    /// 古くなったファイルを削除する
    /// </summary>
    /// <param name="serverVersionList">Server version list.</param>
    /// <param name="localFiles">Files in the sound folder.</param>
    /// <param name="afterAction">After action.</param>
    private IEnumerator DeleteFile(CriwareRevisionMasterViewModel[] serverVersionList, FileInfo[] localFiles, Action afterAction)
    {
        var nowVersionList = GetRevision(Revision);
        var checkedCount = 0;

        foreach (var localFile in localFiles)
        {
            // A file is stale when the server lists it with another revision than the one this
            // device recorded for it. The record keeps the old revision, so the next download
            // fetches the file again.
            var serverModel = serverVersionList.FirstOrDefault(x => StringUtil.HashCode(x.Name) == localFile.Name);
            var nowModel = nowVersionList.FirstOrDefault(x => StringUtil.HashCode(x.Name) == localFile.Name);
            if (serverModel != null && nowModel != null && serverModel.Revision != nowModel.Revision)
            {
                Debug.LogLannorix("delete file name:" + localFile.Name);
                File.Delete(localFile.FullName);
            }

            // Checks CheckFileCountMax files a frame.
            if (++checkedCount % CheckFileCountMax == 0)
            {
                yield return null;
            }
        }

        HideFileCheckAnimation();
        afterAction();
    }

    /// <summary>
    /// ダウンロードファイルをインストールする
    /// </summary>
    /// <param name="version">Sound revision the files belong to.</param>
    /// <param name="criwareObjects">Installers by group id.</param>
    /// <param name="afterAction">After action.</param>
    /// <param name="isCache">If set to <c>true</c> the revision lists record the installed files.</param>
    private IEnumerator Install(int version, Dictionary<string, List<CriInstaller>> criwareObjects, Action afterAction, bool isCache)
    {
        var countMax = criwareObjects.Sum(x => x.Value.Count);
        var counter = 0;

        SetDownloadMessage(1);
        SetDownloadPercent(0f);

        foreach (var criwareObject in criwareObjects)
        {
            foreach (var installer in criwareObject.Value)
            {
                // A file is tried up to RetryProcessMaxCounter times.
                for (var retry = 0; retry < RetryProcessMaxCounter; retry++)
                {
                    yield return StartCoroutine(installer.Install(RemoteUrl, version, SoundFolderRoot));
                    if (installer.Error == null)
                    {
                        break;
                    }
                }

                if (installer.Error != null)
                {
                    // The in-progress list keeps what was installed, so the next download after
                    // the title scene goes on from there.
                    Debug.LogError("Sound Download failed:" + installer.Target.Name + " " + installer.Error);
                    HandleOnDwonloadFailed(installer.Error);
                    yield break;
                }

                DownloadCompleteList.Add(installer.Target);
                if (isCache)
                {
                    UpdateTemplateRevisionFile(DownloadCompleteList.ToArray(), TempCompleteRevision);
                }

                counter++;
                SetDownloadPercent((float)counter / (float)countMax);
            }
        }

        Debug.LogLannorix("Sound Download End:" + version);

        if (isCache)
        {
            // The in-progress list now holds every file, and becomes the installed list.
            CleanRevision();
        }

        HideDownloadAnimation();

        afterAction();
    }
    #endregion
}
