/*
 * Builds the event index screen from the event view model in the system manager's master data and
 * routes its buttons. Init fills the sound, description, dynamic link buttons, reward area, start
 * and detail buttons and header images, all from the stored master. HandleButton reads that master
 * on every press, so Init must run first. The start button either reports that the event has ended
 * or fades out and opens the quest screen at the event's open type and id. The detail button and
 * the dynamic buttons open web view dialogs that carry the user's secure code as the sc parameter.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Quest;
using static ZenrilinCode;
using System.Linq;
using Assets.Common.Scripts.Util;

public class CollectionEventIndexPanelManagerUI : UIPanelManager
{
    private const string Text_EventTimeOver = "イベントは終了しました";

    [SerializeField] private GameObject screenObject;
    [SerializeField] private UILabel descriptionPeriodLabel;
    [SerializeField] private UILabel descriptionEscriptionLabel;
    [SerializeField] private GameObject[] dynamicButtons;
    [SerializeField] private UILabel rewardNextLabel;
    [SerializeField] private UILabel rewardNextPointLabel;
    [SerializeField] private UILabel rewardNowLabel;
    [SerializeField] private UILabel rewardNowPointLabel;
    [SerializeField] private UITexture rewardNextItemTexture;
    [SerializeField] private UILabel rewardNextDescLabel;
    [SerializeField] private UILabel buttonStartLabel;
    [SerializeField] private GameObject buttonDetail;
    [SerializeField] private UITexture headerBackgroundTexture;
    [SerializeField] private UITexture headerCharaTexture;
    [SerializeField] private UITexture headerLogoTexture;
    [SerializeField] private GameObject collectionObject;
    [SerializeField] private GameObject mansionObject;

    /// <summary>
    /// Set only by Init and read by HandleButton, IsTimeOver and HeaderInit.
    /// </summary>
    private EventIndexViewModel master;

    protected override void Awake ()
    {
        base.Awake ();
    }
	
	protected override void HandleButton(UIWidgetActionButton caller)
    {
        // This is read before the switch, so every press needs master set, including presses that
        // end up in the base handler.
        var secureCode = this.master.EventUserViewModel.SecureCode;
	    switch(caller.name)
        {
            case "Button_Start":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // The end date is checked at press time, not at Init, so a screen left open past
                // the end still refuses to start.
                if(this.IsTimeOver())
                {
                    var panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 211, 1);
                    panel.Init(Text_EventTimeOver, "スペシャルに戻る", () =>
                        {
                            SceneController.sharedUI.Remove<SimplePanelManager>("UI_Panel_Simple", 2);
                            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                            // After the end, the dialog's button sends the user to fixed open type
                            // 2 with id 999, not to the event's configured pair.
                            this.NextPanel(2, 999);
                        });
                    return;
                }
                this.NextPanel(this.master.EventCommonMasterViewModel.OpenType, this.master.EventCommonMasterViewModel.OpenId);
                break;
            case "Button_Detail":
                Debug.Log("Button_Detail");
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                var webview= SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", 210, 1);
                var commonMaster = this.master.EventCommonMasterViewModel;
                webview.Init("詳細情報", commonMaster.EventDetailUrl.WithParamater("sc", secureCode), false);
                break;
            default:
                // Any other name counts as a dynamic link button if it carries
                // CollectionEventDynamicButton. Its view model, stored by that button's Init,
                // supplies the dialog title and the URL.
                var panelButton = caller.GetComponent<CollectionEventDynamicButton>();
                if(panelButton != null)
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    var webview2= SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", 210, 1);
                    webview2.Init(panelButton.collectionButton.ButtonText, panelButton.collectionButton.ButtonUrl.WithParamater("sc", secureCode), true);
				}
                else{
                    base.HandleButton(caller);
                }
                break;
	    }
	}

    public void Init()
    {
        // Every later step in Init reads only this model.
        this.master = Singleton<SystemManager>.Instance.masterData.EventIndexViewModel;

        var gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        gm.EndTitleBar();

        this.screenObject.gameObject.SetActive(true);

        // The effect player is initialized and the system set loaded here, before any handler
        // plays a button sound.
        Singleton<SoundController>.Instance.Effect.Initialize();
        Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.System);

        Singleton<SoundController>.Instance.Music.ChangeMusic(this.master.EventCommonMasterViewModel.SongId, true);

        this.DescriptionInit(this.master.EventCommonMasterViewModel);
        this.DynamicButtonsInit(this.master.EventButtonMasterViewModels);
        this.RewardButtonsInit(this.master.EventCommonMasterViewModel, this.master.EventRewardViewModels, this.master.EventUserViewModel);
        this.StartButtonsInit(this.master.EventCommonMasterViewModel);
        this.ButtonDetailInit(this.master.EventCommonMasterViewModel);
        this.HeaderInit();
    }

    private void DescriptionInit(EventCommonMasterViewModel collectionSceneMaster)
    {
        // Both ends use the yyyy/MM/dd HH:mm pattern and are joined by a full-width tilde.
        this.descriptionPeriodLabel.text = collectionSceneMaster.FromDate.ToString("yyyy/MM/dd HH:mm") + "～" + collectionSceneMaster.ToDate.ToString("yyyy/MM/dd HH:mm");

        var converter = new Assets.Common.Scripts.Core.ConvertItem();
        this.descriptionEscriptionLabel.text = converter.ConvertSymbol(collectionSceneMaster.Desc);
    }

    /// <summary>
    /// The button count picks the layout. With three buttons only dynamicButtons[2] stays active.
    /// With none, every layout is hidden and the method returns before indexing.
    /// </summary>
    private void DynamicButtonsInit(EventButtonMasterViewModel[] collectionButtons)
    {
        // 下層から表現可能
        var dynamicButtonIndex = collectionButtons.Length - 1;
        for (var count = 0; count < this.dynamicButtons.Length; count++)
        {
            this.dynamicButtons[count].SetActive(count == dynamicButtonIndex);
        }

        if (dynamicButtonIndex < 0)
        {
            return;
        }

        // Components under the chosen layout are sorted by object name and matched to buttons by
        // position, so child names must sort in display order. The layout must not hold more
        // components than there are buttons, because collectionButtons is indexed by component
        // position.
        var dynamicButtonComponents = this.dynamicButtons[dynamicButtonIndex].GetComponentsInChildren<CollectionEventDynamicButton>().OrderBy(x => x.name).ToArray();
        for (var count = 0; count < dynamicButtonComponents.Length; count++)
        {
            dynamicButtonComponents[count].Init(collectionButtons[count]);
        }
    }

    private void RewardButtonsInit(EventCommonMasterViewModel collectionSceneMaster, EventRewardViewModel[] collectionRewards, EventUserViewModel userCollection)
    {
        // Only the first reward is shown. With no rewards the method returns at once, so none of
        // the reward labels, the current point labels or the category objects are touched.
        var collectionReward = collectionRewards.FirstOrDefault();
        if (null == collectionReward)
        {
            return;
        }
        

        var converter = new Assets.Common.Scripts.Core.ConvertItem();
		
        // A non-empty override name replaces the name built from category, id and count. The same
        // rule applies to the bundle path below.
        var itemName = collectionReward.OverrideItemName;
        if (string.IsNullOrEmpty(itemName))
        {
            itemName = converter.ConvertItemName(collectionReward.ItemCategory, collectionReward.ItemId,
                                                 collectionReward.ItemNum, false);
        }
            
        rewardNextLabel.text = collectionReward.RewardTitleText + itemName;
        
        // The mansion category shows the user's description instead of the next reward's point
        // threshold. Every other category value falls to the collection layout.
        switch((EventCategory)collectionSceneMaster.EventCategory)
        {
            case EventCategory.マンション:
                this.collectionObject.SetActive(false);
                this.mansionObject.SetActive(true);
                this.rewardNextDescLabel.text = userCollection.Desc;
                break;
            case EventCategory.収集:
            default:
                this.collectionObject.SetActive(true);
                this.mansionObject.SetActive(false);
                this.rewardNextPointLabel.text = collectionReward.NextRewardPoint.ToString();
                break;
        }

        this.rewardNowLabel.text = collectionSceneMaster.TextFormat;
        this.rewardNowPointLabel.text = userCollection.Point.ToString();

        // The texture is cleared first so the old image does not show while the bundle loads. The
        // coroutine runs on the system manager's object, so disabling this panel does not stop it.
        this.rewardNextItemTexture.mainTexture = null;
        var bundleFilePath = collectionReward.OverrideBundleName;
        if (string.IsNullOrEmpty(bundleFilePath))
        {
            bundleFilePath = converter.GetBundleFileName(collectionReward.ItemCategory, collectionReward.ItemId);
        }
		Singleton<SystemManager>.Instance.gameObject.StartCoroutine(converter.AssetBundleTextureLoad(bundleFilePath, this.rewardNextItemTexture));
    }

    private void StartButtonsInit(EventCommonMasterViewModel collectionSceneMaster)
    {
        this.buttonStartLabel.text = collectionSceneMaster.StartButtonText;
    }

    private void ButtonDetailInit(EventCommonMasterViewModel collectionSceneMaster)
    {
        if (string.IsNullOrEmpty(collectionSceneMaster.EventDetailUrl))
        {
            this.buttonDetail.SetActive(false);
        }
    }

    private void HeaderInit()
    {
        this.headerBackgroundTexture.mainTexture = null;
        // Each header texture is cleared and then downloaded. The callback checks the widget is
        // still alive, because the panel may be destroyed before the download ends.
        // MakePixelPerfect then sizes the widget to the image.
        Singleton<AsyncImageDownload>.Instance.SetAsyncImage(this.master.EventCommonMasterViewModel.BackImageUrl, this.headerBackgroundTexture, () =>
        {
            if (null != this.headerBackgroundTexture)
            {
                this.headerBackgroundTexture.MakePixelPerfect();
            }
        });

        this.headerCharaTexture.mainTexture = null;
        Singleton<AsyncImageDownload>.Instance.SetAsyncImage(this.master.EventCommonMasterViewModel.MiddleImageUrl, this.headerCharaTexture, () =>
        {
            if (null != this.headerCharaTexture)
            {
                this.headerCharaTexture.MakePixelPerfect();
            }
        });

        this.headerLogoTexture.mainTexture = null;
        Singleton<AsyncImageDownload>.Instance.SetAsyncImage(this.master.EventCommonMasterViewModel.FrontImageUrl, this.headerLogoTexture, () =>
        {
            if (null != this.headerLogoTexture)
            {
                this.headerLogoTexture.MakePixelPerfect();
            }
        });
    }

    private bool IsTimeOver()
    {
        // Only a time strictly after ToDate counts as over, so a press at exactly the end time
        // still starts.
        if(Singleton<SystemManager>.Instance.Now > this.master.EventCommonMasterViewModel.ToDate)
        {
            return true;
        }
        return false;
    }

    private void NextPanel(int questType, int QuestId)
    {     
        // The quest panel type and id are stored, and this panel removed, only inside the fade
        // callback.
        var fadeInOut = SceneController.sharedUI.Insert<FadeInOutPanelManagerUI>("UI_Panel_FadeInOut", 1100, 1);
        fadeInOut.Init();
        fadeInOut.FadeStart(() => {

            // Any open type other than world, area or stage falls back to the world panel. The id
            // passes through unchanged.
            switch ((OpenType)questType)
            {
                case OpenType.ワールド:
                    Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.World;
                    break;
                case OpenType.エリア:
                    Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.Area;
                    break;
                case OpenType.ステージ:
                    Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.Stage;
                    break;
                default:
                    Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.World;
                    break;
            };

            Singleton<SystemManager>.Instance.openQuestPanelId = QuestId;

            // This panel is removed before the quest scene controller's SetPanel, which comes
            // after the type and id are stored above.
            sceneUI.Remove<CollectionEventIndexPanelManagerUI>("UI_Panel_CollectionEventIndex", 2);

            Singleton<SceneManager>.Instance.GetSceneController<QuestSceneController>().SetPanel();
        }, null, true);

    }
}
