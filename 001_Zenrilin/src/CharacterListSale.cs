/*
 * Adds a sale summary to the character selection list. Each time the selection changes, the
 * non-null selected icons are counted and their sale values are summed into point. Those results
 * feed the count and point labels and switch the enter and clear buttons on or off. ButtonSale
 * then opens one of two confirmation panels and passes them the selected icons and the point total
 * from the last selection update.
 */
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

public class CharacterListSale : CharacterListSelect
{
    [SerializeField]
    private UILabel selectLabel;
    [SerializeField]
    private UILabel getPointLabel;
    [SerializeField]
    private ButtonActiveController enterButton;
    [SerializeField]
    private ButtonActiveController clearButton;
    /// <summary>
    /// Running sale total; ButtonSale hands it on as it stands, so it is only current once
    /// SetSelectAction has run for the present selection.
    /// </summary>
    private long point;

    /// <summary>
    /// キャラクター選択時にコールされる
    /// </summary>
    protected override void SetSelectAction()
    {
        // Recomputed from scratch so that deselected icons drop out; for example, two icons worth
        // 100 and 250 give point 350 and count 2, and both buttons turn on.
        point = 0;

        var count = 0;
        foreach (var selectIcon in selectIcons)
        {
            if (selectIcon != null)
            {
                point += selectIcon.charaMaster.SaleBaseValue;
                count++;
            }
        }

        selectLabel.text = "選択数:" + string.Format("{0}", count) + "/" + string.Format("{0}", selectMax);
        getPointLabel.text = "獲得P:" + string.Format("{0}", point) + "P";

        enterButton.SetActive(count > 0);
        clearButton.SetActive(count > 0);
    }

    public void ButtonSale()
    {
        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

        // Null slots are empty selections; if none remain, no panel opens.
        var target = selectIcons.Where(x => x != null).ToArray();

        if (target.Length > 0)
        {
            // One selected character of rarity 4 or higher is enough to send the sale to the
            // rarity-warning panel instead of the plain confirmation.
            var isRare = target.FirstOrDefault(x => x.charaMaster.Rarity >= 4) != null;
            if (isRare)
            {
                var panel = parentSceneUI.Insert<SaleRarityChackPanelManager>("UI_Panel_SaleRarityCheck", 101, 1);
                panel.Init(target, point);
            }
            else
            {
                var panel = parentSceneUI.Insert<SaleCheckPanelManager>("UI_Panel_SaleCheck", 101, 1);
                panel.Init(target, point);
            }
        }
    }
}
