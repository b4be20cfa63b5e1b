/*
 * Drives the title screen. Init shows either a login button with the stored game ID or an
 * initial-registration button, and HandleButton routes presses by button name. Both login paths
 * start a chain of three stages that each reset the server request queue, add requests and run it:
 * authentication with user data, device token and the standard master; then the asset bundle list
 * JSON; then device token, login gifts and a sound revision request chosen by tutorial state. The
 * chain goes on to asset bundle download and media download, and ends with a change to the
 * tutorial or home scene. Each stage starts the next from a success callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using static ZenrilinCode;

public class TitlePanelManager : UIPanelManager
{
    [SerializeField]
    public UILabel ProgressLabel;
    [SerializeField]
    public UILabel FileNumLabel;
    [SerializeField]
    public GameObject LoginButton;
    [SerializeField]
    public GameObject InitialButton;
    [SerializeField]
    public GameObject Label_Version_Value;
    [SerializeField]
    public GameObject Label_GameID_Base;
    [SerializeField]
    public GameObject Label_GameID_Value;
    
    
    /// <summary>
    /// Raw list JSON stored by AssetBundleConnection and read by AssetBundleDownload. The callback
    /// order ensures it is set before that read.
    /// </summary>
    private string  assetBundleListJsonData;
    void Start()
    {
        Init();
    }
    public void Init()
    {
        // The global menu controller may be absent, so EndAll is called only when one is found.
        GlobalMenuSceneController controller = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        if (controller != null)
        {
            controller.EndAll();
        }
        Label_Version_Value.GetComponent<UILabel>().text = Singleton<SystemManager>.Instance.UserSetting.Version;
        // A user counts as registered only with a non-null UUID and a GameId above 0.
        // AuthenticationConnection uses the same test to choose login or registration, so the two
        // must be changed together.
        if (Singleton<SystemManager>.Instance.UserSetting.UUID != null && Singleton<SystemManager>.Instance.UserSetting.GameId > 0)
        {
            // The format adds group separators from the current culture, so GameId 1234567 shows
            // as 1,234,567 under an English culture.
            Label_GameID_Value.GetComponent<UILabel>().text = "" + string.Format("{0:#,0}", Singleton<SystemManager>.Instance.UserSetting.GameId);
            LoginButton.SetActive(true);
            InitialButton.SetActive(false);
        }
        else
        {
            // For an unregistered user the user settings are reset before registration, and the
            // game ID labels are hidden.
            Singleton<SystemManager>.Instance.UserSetting.Initialize();
            Label_GameID_Base.SetActive(false);
            Label_GameID_Value.SetActive(false);
            LoginButton.SetActive(false);
            InitialButton.SetActive(true);
        }

        Singleton<SystemManager>.Instance.isInformation = false;
    }


    protected override void HandleButton(UIWidgetActionButton caller)
    {
        // Dispatches on the GameObject name, so renaming a button in the scene silently sends it
        // to the default branch.
        switch (caller.name)
        {
            case "Button_Login":
                
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                Singleton<SoundController>.Instance.Voice.PlaySceneVoice(SoundConst.SceneVoice.Title);
                StartCoroutine(AuthenticationConnection());
                break;

            // Does the same as login; AuthenticationConnection picks the request from the saved
            // user settings, not from which button was pressed.
            case "Button_Initial":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                Singleton<SoundController>.Instance.Voice.PlaySceneVoice(SoundConst.SceneVoice.Title);
                StartCoroutine(AuthenticationConnection());
                break;

            case "Button_Transfer":
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    CellphoneInputPanelManager panel = sceneUI.Push<CellphoneInputPanelManager>("UI_Panel_CellphoneInput", 1);
                    panel.Init();
                    break;
                }
            case "Button_Cache":
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    // Both the execute and the cancel callback pop the confirmation dialog first;
                    // execute then clears the download cache, the image cache and the asset bundle
                    // downloader state between the show and hide calls for the file-check
                    // animation.
                    var panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, 1);
                    panel.Init(
                        "キャッシュを削除します。\nダウンロード状態が初期化されます。\n※WiFi環境推奨\n実行しますか？",
                        "実行",
                        () =>
                        {
                            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                            panel.sceneUI.Pop(2);

                            Singleton<DownloadController>.Instance.ShowFileCheckAnimation();

                            Singleton<DownloadController>.Instance.DeleteAll();
                            Singleton<DownloadController>.Instance.CacheReset();

                            Singleton<AsyncImageDownload>.Instance.CacheReset();

                            Singleton<SystemManager>.Instance.AssetBundleDownloader.ResetAll();


                            Singleton<DownloadController>.Instance.HideFileCheckAnimation();
                            // The completion dialog opens only after every reset call has
                            // returned.
                            var panelEnd = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, 1);
                            panelEnd.Init(
                            "キャッシュをクリアしました",
                            "OK",
                            () =>
                            {
                                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                                panelEnd.sceneUI.Pop(2);
                            });
                        },
                                "キャンセル",
                        () =>
                        {
                            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                            panel.sceneUI.Pop(2);
                        }
                        );
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// This is not an iterator block: the queue is built as soon as the method is called, and the
    /// returned ExecuteThread enumerator is what StartCoroutine runs.
    /// </summary>
    private System.Collections.IEnumerator AuthenticationConnection()
    {
        Singleton<ServerDataController>.Instance.InitConnectionList();

        ActionListener actionListener;
        if (Singleton<SystemManager>.Instance.UserSetting.UUID != null && Singleton<SystemManager>.Instance.UserSetting.GameId > 0)
        {
            // A registered user logs in with the saved settings; otherwise a new user is created.
            actionListener = new LoginConnection().ApplicationStartLogin(Singleton<SystemManager>.Instance.UserSetting);
        }
        else
        {
            actionListener = new InitialConnection().InitializeActionListener("Init User");
        }

        Singleton<ServerDataController>.Instance.AddActionListener(
            actionListener
        );
        Singleton<ServerDataController>.Instance.AddActionListener(
            new UserinfoConnection().GetActionListenerUserBaseData()
        );
        Singleton<ServerDataController>.Instance.AddActionListener(
            new UserinfoConnection().GetActionListenerGetDeviceToken()
        );

        // The standard master is queued last. Its success callback starts AssetBundleConnection,
        // which reads GameStandardMaster.AssetBundleRevision.
        Singleton<ServerDataController>.Instance.AddActionListener(
            new MasterConnection().GetActionListenerGameStandardMaster(),
            () =>
            {
                Debug.Log("here started notify!");
                
                var action = new PushNotificationController();
                action.GetPushNotificationIdentifier();
                StartCoroutine(AssetBundleConnection());
            }
        );

        return  Singleton<ServerDataController>.Instance.ExecuteThread(0.5f);
    }

    private System.Collections.IEnumerator AssetBundleConnection()
    {
        Singleton<ServerDataController>.Instance.InitConnectionList();
        // Builds the list path from the asset bundle revision in the standard master that was just
        // loaded.
        string jsonPath = AssetBundleSettings.GetAssetBundleDownloadListPath(Singleton<SystemManager>.Instance.masterData.GameStandardMaster.AssetBundleRevision);
        Debug.Log("jsonPath:" + jsonPath);
        // The list is fetched with connector.Get rather than through the request queue. On success
        // the text is kept and GameDataConnection starts; on error only a log is written, so the
        // chain stops here.
        Singleton<SystemManager>.Instance.connector.Get(
            jsonPath,
            new Dictionary<string, object>(),
            (connectId, result) =>
            {
                assetBundleListJsonData = result;
                StartCoroutine(GameDataConnection());
            },
            (connectId, result) =>
            {
                Debug.LogLannorix("Error Get Asset Bundle Json");
            }
        );
        return Singleton<ServerDataController>.Instance.ExecuteThread(0.5f);
    }
    private System.Collections.IEnumerator GameDataConnection()
    {
        Singleton<ServerDataController>.Instance.InitConnectionList();
        // The device token is sent back only when its Enable flag is set.
        if (Singleton<SystemManager>.Instance.masterData.UserDeviceToken.Enable)
        {
            Singleton<ServerDataController>.Instance.AddActionListener(
                new UserinfoConnection().GetActionListenerSetDeviceToken(
                    Singleton<SystemManager>.Instance.masterData.UserDeviceToken.DeviceToken,
                    Singleton<SystemManager>.Instance.masterData.UserDeviceToken.Enable
                )
            );
        }

        // Login gifts are requested only for users who are not tutorial users.
        if (!Singleton<SystemManager>.Instance.masterData.UserBase.IsTutorialUser())
        {
            Singleton<ServerDataController>.Instance.AddActionListener(
                new GiftConnection().GetActionListenerLoginGift()
            );
            Singleton<ServerDataController>.Instance.AddActionListener(
                new GiftConnection().GetActionListenerBeginnerLoginGift()
            );
        }

        ZenrilinCode.SoundDlSection dlSection;

        // Tutorial users request the TutorialStart sound section, all others TutorialEnd.
        if (Singleton<SystemManager>.Instance.masterData.UserBase.IsTutorialUser()) {
            dlSection = ZenrilinCode.SoundDlSection.TutorialStart;
        }
        else {
            dlSection = ZenrilinCode.SoundDlSection.TutorialEnd;
        }

        // AssetBundleDownload is the success callback, so it runs only after the revision request
        // has returned.
        Singleton<ServerDataController>.Instance.AddActionListener(

            new BundleConnection().GetActionListenerCriwareRevisionByNeedSection(Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision, dlSection),
                AssetBundleDownload
        );

        return Singleton<ServerDataController>.Instance.ExecuteThread(0.5f);
    }

    

    private void AssetBundleDownload()
    {
        
        // versioned 0 means no list has been saved. A saved version below AssetBundleBase forces a
        // full reset: saved 3 with base 5 resets, saved 5 with base 5 keeps the downloads.
        bool isFirstDownload = AssetBundleSettings.SavedAssetBundleList.versioned == 0;
        bool isForceReset = AssetBundleSettings.SavedAssetBundleList.versioned < Singleton<SystemManager>.Instance.masterData.GameStandardMaster.AssetBundleBase;

        if (isFirstDownload || isForceReset)
        {
            Singleton<SystemManager>.Instance.AssetBundleDownloader.ResetAll();
        }

        // MediaDownload is the completion callback. The download mode is cast from the integer in
        // the standard master.
        Singleton<DownloadController>.Instance.AssetBundleDownload(
            MediaDownload,
            assetBundleListJsonData,
            (ZenrilinCode.AssetBundleDownloadMode)Singleton<SystemManager>.Instance.masterData.GameStandardMaster.AssetBundleDownloadMode
        );
    }

    private void MediaDownload()
    {
        bool isTutorialUser = Singleton<SystemManager>.Instance.masterData.UserBase.IsTutorialUser();
        if (isTutorialUser) {
            // For tutorial users the revision master is emptied after the download, before
            // TutorialStartScene loads.
            Singleton<DownloadController>.Instance.Download(Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision, Singleton<SystemManager>.Instance.masterData.CriwareRevisionMaster, () =>
            {
                Singleton<SystemManager>.Instance.masterData.CriwareRevisionMaster = new CriwareRevisionMasterViewModel[0];
                Singleton<SceneManager>.Instance.ChangeScene("TutorialStartScene");
            }, true);
        }
        else {
            // Users who are not tutorial users go straight to HomeScene once the media download
            // completes.
            Singleton<DownloadController>.Instance.Download(Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision, Singleton<SystemManager>.Instance.masterData.CriwareRevisionMaster, () => {
                Singleton<SceneManager>.Instance.ChangeScene("HomeScene");
            }, true);
        }

    }
}
