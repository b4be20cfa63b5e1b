using UnityEngine;

/// <summary>
/// The end of the tutorial: tells the server, reads the user base again (TutorialStatus 999) and
/// the sound section for after the tutorial, downloads that sound as the title does for a user
/// past the tutorial, then goes home.
/// </summary>
public class TutorialEndSceneController : SceneController
{
    public override void EnableScene()
    {
        base.EnableScene();

        Singleton<ServerDataController>.Instance.InitConnectionList();
        Singleton<ServerDataController>.Instance.AddActionListener(new TutorialConnection().GetActionListenerEnd());
        Singleton<ServerDataController>.Instance.AddActionListener(new UserinfoConnection().GetActionListenerUserBaseData());
        Singleton<ServerDataController>.Instance.AddActionListener(
            new BundleConnection().GetActionListenerCriwareRevisionByNeedSection(Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision, ZenrilinCode.SoundDlSection.TutorialEnd),
            () => {
                Singleton<DownloadController>.Instance.Download(Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision, Singleton<SystemManager>.Instance.masterData.CriwareRevisionMaster, () => {
                    Singleton<SceneManager>.Instance.ChangeScene("HomeScene");
                }, true);
            });
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }
}
