/*
 * Fills one stage button from the user quest entry that has the same StageId: its name, new and
 * clear markers, and stamina cost. When that entry has bonuses, it also shows a coloured line with
 * the bonus text and the time left. If no user entry exists, Init stores the stage and returns,
 * leaving the widgets as they were.
 */
using System;
using System.Linq;
using Zenrilin.Core.ViewModel;
using Assets.Common.Scripts.Util;

public class ButtonStage : UnityEngine.MonoBehaviour
{
    public QuestStageMasterViewModel stage { get; private set; }

    [UnityEngine.SerializeField]
    UnityEngine.GameObject newSprite;

    [UnityEngine.SerializeField]
    UnityEngine.GameObject clearSprite;

    [UnityEngine.SerializeField]
    UITexture bossTexture;

    [UnityEngine.SerializeField]
    UILabel nameLabel;

    [UnityEngine.SerializeField]
    UILabel staminaLabel;

    [UnityEngine.SerializeField]
    UnityEngine.GameObject bonusObject;

    [UnityEngine.SerializeField]
    UILabel descLabel;

    [UnityEngine.SerializeField]
    UISprite descSprite;

    public void Init(QuestStageMasterViewModel stage)
    {
        this.stage = stage;

        var userStage = Singleton<SystemManager>.Instance.masterData.UserQuest.FirstOrDefault(x => x.StageId == stage.StageId);
        if (userStage == null) return;

        nameLabel.text = stage.Name;

        var stamina = stage.Stamina;

        newSprite.gameObject.SetActive(userStage.IsNew);
        clearSprite.gameObject.SetActive(userStage.IsClear);

        if (userStage.StageBonuses.Any())
        {
            // Picks the bonus that ends first, so the countdown shows the earliest expiry.
            var bonus = userStage.StageBonuses.OrderBy(x => x.ToDate).First();

            var nowDate = new DateTime(bonus.ToDate.Year,
                                       bonus.ToDate.Month,
                                       bonus.ToDate.Day,
                                       bonus.ToDate.Hour,
                                       bonus.ToDate.Minute,
                                       bonus.ToDate.Second);
            var server = Singleton<SystemManager>.Instance.Now;

            TimeSpan span = nowDate - server;

            // Appends the remaining time in parentheses, then colours the whole text with the
            // given code.
            descLabel.text = (bonus.Desc + string.Format("({0})", span.CreateStringForLimitTime())).ToColorByCode("7e512b");
            // Widens the background sprite to the label's width plus one font size as padding.
            descSprite.width = descLabel.width + descLabel.fontSize;

            // Only the first bonus of type 4 is used. It scales the cost by Value as a percentage
            // and rounds down: a cost of 15 with Value 50 gives floor(7.5) = 7.
            var staminaBonus = userStage.StageBonuses.FirstOrDefault(x => x.BonusType == 4);
            if (staminaBonus != null)
            {
                stamina = (int)Math.Floor(stage.Stamina * (staminaBonus.Value / 100.0f));
            }

            bonusObject.SetActive(true);
        }
        else
        {
            bonusObject.SetActive(false);
        }

        staminaLabel.text = "消費体力 " + string.Format("{0}", stamina);
    }
}
