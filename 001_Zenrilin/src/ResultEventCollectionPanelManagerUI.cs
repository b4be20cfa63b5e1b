/*
 * Fills the event section of the quest result screen from the QuestClear data in master data. Init
 * hides every optional part first. For a collection event with at least one item, it shows the
 * collected item with its icon and the next reward; for a mansion event, it shows the new point
 * total and the first floor reward. Other categories leave everything hidden. Init ends by calling
 * SetNext, which hides the skip button and runs the caller's end action; the skip button also
 * calls SetNext.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Common.Scripts.Core;
using static ZenrilinCode;
using Zenrilin.Core.ViewModel;
using Zenrilin.Core.ViewModel.Quest;
using UnityEngine;

public class ResultEventCollectionPanelManagerUI : UIPanelManager
{
    [SerializeField]
    UILabel getItemName;
    [SerializeField]
    UILabel getPointLabel;
    [SerializeField]
    UITexture getItemTexture;
    [SerializeField]
    UITexture getItemShadowTexture;
    [SerializeField]
    GameObject eventTopItemObject;
    [SerializeField]
    UILabel getItemGetLabel;
    [SerializeField]
    GameObject mansionTopObject;
    [SerializeField]
    UILabel getMansionPointLabel;
    [SerializeField]
    GameObject newMansionRecordAnim;
    [SerializeField]
    UILabel rewardNextTitleLabel;
    [SerializeField]
    UILabel rewardNextLabel;
    [SerializeField]
    UILabel rewardNextPointLabel;
    [SerializeField]
    UILabel rewardNowLabel;
    [SerializeField]
    UILabel rewardNowPointLabel;
    [SerializeField]
    UILabel rewardMansionTitleLable;
    [SerializeField]
    UILabel rewardMansionItemLable;
    [SerializeField]
    UILabel rewardMansionFloorLable;
    [SerializeField]
    GameObject skipButton;
    [SerializeField]
    GameObject getPointObject;
    [SerializeField]
    UISprite rewardBackground;
    [SerializeField]
    UILabel eventTitleLable;
    [SerializeField]
    GameObject eventPoint;
    [SerializeField]
    GameObject mansionPoint;
    [SerializeField]
    UISprite mansionFrame;
    [SerializeField]
    UISprite mansionMainFrame;

    int defaultNextBackgroundHeight;            //拡張が無い場合のNEXT REWARDウィンドウの高さ
    [SerializeField]
    int notNextDispBackgroundHeight;            //NEXT REWARDウィンドウを外も場合のNEXT REWARDウィンドウの高さ

    Action endAction;                           //キャンセルボタンを押した時のリザルトシーン

    protected override void Awake()
    {
        base.Awake();
        // This is captured once, so RewardInit can restore the next-reward window to its designed
        // height.
        defaultNextBackgroundHeight = rewardBackground.height;
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Skip":
                SetNext();
                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="endAction">キャンセルボタンを押した時のリザルトシーン</param>
    public void Init(Action endAction)
    {
        this.endAction = endAction;
        // Every optional part starts hidden, so only what this result fills in is shown.
        skipButton.SetActive(true);
        eventPoint.SetActive(false);
        mansionPoint.SetActive(false);

        eventTopItemObject.SetActive(false);
        mansionTopObject.SetActive(false);
        newMansionRecordAnim.SetActive(false);

        // A category code other than collection or mansion matches no case and leaves all parts
        // hidden.
        var json = Singleton<SystemManager>.Instance.masterData.QuestClear;

        //イベントの種類判別
        switch ((EventCategory)json.EventResultViewModel.EventCategory)
        {
            case EventCategory.収集:
                // A null collection result or an empty item array skips both the item and the
                // reward, because GetEventItemInit reads the first item without checking.
                if (json.EventResultViewModel.CollectionResultViewModel != null && json.EventResultViewModel.CollectionResultViewModel.CollectionItemViewModels.Length > 0)
                {
                    eventTopItemObject.SetActive(true);
                    GetEventItemInit(json.EventResultViewModel.CollectionResultViewModel);
                    RewardInit(json.EventResultViewModel.CollectionResultViewModel);
                }
                break;

            case EventCategory.マンション:
                if (json.EventResultViewModel.MansionResultViewModel != null)
                {
                    mansionTopObject.SetActive(true);
                    GetMantionPointInit(json.EventResultViewModel.MansionResultViewModel);
                    // The next floor text comes from the reward view model, or null when there is
                    // none.
                    GetMantionItemInit(json.EventResultViewModel.MansionResultViewModel,
                                       json.EventResultViewModel.MansionResultViewModel.MansionRewardViewModel != null
                                           ? json.EventResultViewModel.MansionResultViewModel.MansionRewardViewModel.NextFloor
                                           : null);
                }
                break;
        }

        // This runs in every case, so a non-null endAction starts as soon as the fields are
        // filled, while the icon coroutine may still be loading.
        SetNext();
    }

    /// <summary>
    /// マンションのポイントを初期化
    /// </summary>
    /// <param name="resultView"></param>
    void GetMantionPointInit(MansionResultViewModel resultView)
    {
        getItemGetLabel.text = resultView.MansionPointViewModel.PointTitle;
        getMansionPointLabel.text = resultView.MansionPointViewModel.NewMansionPoint.ToString();
        //マンションのレコード更新演出のアニメ
        if (resultView.MansionPointViewModel.NewMansionPoint > resultView.MansionPointViewModel.OldMansionPoint)
        {
            // Only a strictly higher new total shows the record animation; an equal or lower total
            // leaves it hidden as Init set it.
            newMansionRecordAnim.SetActive(true);
        }
    }

    /// <summary>
    /// マンションの報酬初期化
    /// </summary>
    /// <param name="resultModel"></param>
    /// <param name="floor_text"></param>
    void GetMantionItemInit(MansionResultViewModel resultModel, string floor_text)
    {
        var item = resultModel.MansionRewardViewModel;
        // A missing reward view model or an empty reward list returns before mansionPoint is
        // shown, so the floor label is not set either.
        if (item == null || !item.EventRewardViewModels.Any()) return;

        mansionPoint.SetActive(true);

        var converter = new ConvertItem();
        // Only the first reward is shown. A non-empty OverrideItemName replaces the name built
        // from category, id and count, and either name passes through ConvertSymbol.
        var rewardView = item.EventRewardViewModels.First();
        rewardMansionTitleLable.text = rewardView.RewardTitleText;
        rewardMansionItemLable.text = !String.IsNullOrEmpty(rewardView.OverrideItemName)
                                        ? converter.ConvertSymbol(rewardView.OverrideItemName)
                                        : converter.ConvertSymbol(converter.ConvertItemName(rewardView.ItemCategory,
                                                                                            rewardView.ItemId,
                                                                                            rewardView.ItemNum,
                                                                                            false));

        // The item label's height beyond one line is added to both frames; for example, a label 72
        // high with a font size of 24 adds 48. The increase is added to the frames' current
        // heights, not to a stored default.
        mansionFrame.height += rewardMansionItemLable.height - rewardMansionItemLable.fontSize;
        mansionMainFrame.height += rewardMansionItemLable.height - rewardMansionItemLable.fontSize;

        rewardMansionFloorLable.text = floor_text;
    }

    /// <summary>
    /// イベントアイテムを初期化
    /// </summary>
    /// <param name="resultModel"></param>
    void GetEventItemInit(CollectionResultViewModel resultModel)
    {
        // Init calls this only after checking that the item array has at least one entry, which
        // First requires.
        var item = resultModel.CollectionItemViewModels.First();

        getItemName.text = item.EventItemName;
        getPointLabel.text = item.EventItemNum.ToString();
        eventTitleLable.text = item.EventTitleLable;

        StartCoroutine(EventItemLoad(item));
    }

    /// <summary>
    /// イベントアイテムのアイコンを読み込み
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    IEnumerator EventItemLoad(CollectionItemViewModel item)
    {
        var itemConvert = new ConvertItem();
        // Waiting for the load to finish before copying gives the shadow the newly loaded texture,
        // not whatever getItemTexture held before.
        yield return StartCoroutine(itemConvert.AssetBundleTextureLoad(item.EventItemBundleName, getItemTexture));

        getItemShadowTexture.mainTexture = getItemTexture.mainTexture;
    }

    /// <summary>
    /// 報酬部分の初期化
    /// </summary>
    /// <param name="resultModel"></param>
    void RewardInit(CollectionResultViewModel resultModel)
    {
        var item = resultModel.CollectionRewardViewModel;

        // A missing reward model or an empty reward list returns before any reward label is set,
        // leaving eventPoint and getPointObject hidden.
        if (item == null || !item.EventRewardViewModels.Any()) return;

        var converter = new ConvertItem();
        var rewardView = item.EventRewardViewModels.First();

        //報酬判定
        if (rewardView.NextRewardPoint > 0)
        {
            // A positive NextRewardPoint means another reward remains: the window returns to its
            // default height and shows the next item's name and points. Zero or below goes to the
            // else branch, which shows the same objects but leaves the next-item and point labels
            // untouched.
            getPointObject.SetActive(true);
            rewardBackground.height = defaultNextBackgroundHeight;
            rewardNextLabel.text = !String.IsNullOrEmpty(rewardView.OverrideItemName)
                                        ? rewardView.OverrideItemName
                                        : converter.ConvertItemName(rewardView.ItemCategory, rewardView.ItemId, rewardView.ItemNum, false); ;
            eventPoint.SetActive(true);
            rewardNextPointLabel.text = rewardView.NextRewardPoint.ToString();
        }
        else
        {
            //これ以上の報酬が無い場合
            eventPoint.SetActive(true);
            getPointObject.SetActive(true);
        }
        // These lines run in both branches. The current count and its format text are read again
        // from the global QuestClear data, the same source Init took resultModel from.
        rewardNextTitleLabel.text = rewardView.RewardTitleText;
        rewardNowLabel.text = Singleton<SystemManager>.Instance.masterData.QuestClear.EventResultViewModel.CollectionResultViewModel.CollectTextFormat;
        rewardNowPointLabel.text = Singleton<SystemManager>.Instance.masterData.QuestClear.EventResultViewModel.CollectionResultViewModel.AfterCollectNum.ToString();
    }

    /// <summary>
    /// 次の行動
    /// </summary>
    void SetNext()
    {
        // The debug scene calls Init(null), in which case this only hides the skip button.
        skipButton.SetActive(false);

        if (endAction != null)
        {
            endAction();
        }
    }
}
