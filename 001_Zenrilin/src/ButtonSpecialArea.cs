/*
 * Fills one banner for a special quest area. It compares the number of cleared user stages in the
 * area with the number of master stages there, and uses that to choose between the new marker and
 * the clear marker. It shows the time left until the user stage's end date, and a gauge of how
 * much of that stage's time window has passed. It loads the area icon from the asset bundle cache
 * in the background. Init needs both the area and the user stage whose dates drive the countdown
 * and the gauge.
 */
using System;
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel;
using Assets.Common.Scripts.Util;


public class ButtonSpecialArea : MonoBehaviour
{
    public QuestAreaMasterViewModel area { get; private set; }

    const string RedFrameSpriteName = "quest_banner_spe_nom";
    const string BlueFrameSpriteName = "quest_banner_spe_tech";

    [SerializeField]
    UnityEngine.GameObject newSprite;

    [SerializeField]
    UnityEngine.GameObject clearSprite;

    [SerializeField]
    UITexture iconTexture;

    [SerializeField]
    UILabel nameLabel;

    [SerializeField]
    UISprite limitSprite;

    [SerializeField]
    UILabel limitLabel;

    const string ICON_IMAGE_PATH = "Textures/Quest/Area/Icon/";

    [SerializeField]
    UnityEngine.GameObject bonusObject;

    [SerializeField]
    UILabel descLabel;

    public void Init(QuestAreaMasterViewModel area, UserQuestStageViewModel userStage)
    {
        this.area = area;

        // Both counts match on WorldId and AreaId together. The first counts only user entries
        // marked cleared; the second counts every master stage in the area.
        var readStageCount = Singleton<SystemManager>.Instance.masterData.UserQuest.Count(x => { return x.WorldId == this.area.WorldId && x.AreaId == this.area.AreaId && x.IsClear; });
        var stageCount = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.Count(x => { return x.WorldId == this.area.WorldId && x.AreaId == this.area.AreaId; });

        // Rebuilds the date from its parts down to the second, so any fraction of a second is
        // dropped before the spans are computed.
        var start = new DateTime(userStage.FromDate.Year,
                                userStage.FromDate.Month,
                                userStage.FromDate.Day,
                                userStage.FromDate.Hour,
                                userStage.FromDate.Minute,
                                userStage.FromDate.Second);
        var goal = new DateTime(userStage.ToDate.Year,
                                userStage.ToDate.Month,
                                userStage.ToDate.Day,
                                userStage.ToDate.Hour,
                                userStage.ToDate.Minute,
                                userStage.ToDate.Second);
        var server = Singleton<SystemManager>.Instance.Now;

        // nowTime is the time left until the end, total is the whole window and progress is the
        // time elapsed since the start.
        TimeSpan nowTime = goal - server;
        TimeSpan total = goal - start;
        TimeSpan progress = server - start;

        if (area.IsHideLimit)
        {
            limitLabel.text = "なし";
        }
        else
        {
            limitLabel.text = nowTime.CreateStringForLimitTime();
        }

        // Elapsed share of the window. For example, a start of 10:00, an end of 12:00 and a server
        // time of 10:30 give 30 / 120 = 0.25 of the gauge filled.
        var value = progress.TotalMinutes / total.TotalMinutes;

        limitSprite.fillAmount = (float)value;

        nameLabel.text = area.Name;
        // Clears any earlier icon so it is not shown while the new one loads.
        iconTexture.mainTexture = null;
        // The coroutine runs on the SystemManager object rather than on this button. On success it
        // assigns the loaded texture; on failure it only logs the icon id.
        Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<UnityEngine.Texture>("QuestIcon_AreaIcon_" + this.area.IconId, (succeeded, tex) => { iconTexture.mainTexture = tex; }, (failed, reason) => { Debug.LogError(failed + ":" + reason + " AsssetBundleError Icon " + this.area.IconId); }, false));

        // Three cleared stages out of three gives true. An area with no master stages also gives
        // true, because 0 >= 0.
        bool isArrive = readStageCount >= stageCount;

        newSprite.gameObject.SetActive(!isArrive);
        clearSprite.gameObject.SetActive(isArrive);

        // This bonus check matches on AreaId alone, across all user quests, without checking
        // WorldId.
        if (Singleton<SystemManager>.Instance.masterData.UserQuest.Any(x => { return x.AreaId == area.AreaId && x.StageBonuses.Any(); }))
        {
            descLabel.text = "ボーナス発生中!!";
            bonusObject.SetActive(true);
        }
    }
}
