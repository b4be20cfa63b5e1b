/*
 * One gift history row: Init writes the item name, the receipt time and a display-until time 30
 * days after receipt into labels, then points the row's sprite at the configured atlas and a
 * sprite name.
 */
using UnityEngine;
using Assets.Common.Scripts.Core;
public class GiftHistroyType : MonoBehaviour
{
    /// <summary>
    /// 表示しているラベル
    /// </summary>
    [SerializeField]
    UILabel eventLabel;
    /// <summary>
    /// 表示しているラベル
    /// </summary>
    [SerializeField]
    UILabel timeLabel;
    /// <summary>
    /// 制限時間ラベル
    /// </summary>
    [SerializeField]
    UILabel limitTimeLabel;
    /// <summary>
    /// 横に薄くつくやつ
    /// </summary>
    [SerializeField]
    GameObject spriteEventType;
    /// <summary>
    /// 使うアトラスを設定
    /// </summary>
    [SerializeField]
    UIAtlas giftAtlas;

    public void Init(Zenrilin.Core.ViewModel.User.UserGiftItemHistoryViewModel userGiftHistory)
    {
        // テキストを割り当て
        eventLabel.text = new ConvertItem().ConvertItemName(userGiftHistory.ItemCategory, userGiftHistory.ItemId, userGiftHistory.ItemNum, true);
        // The "HH" format gives a 24-hour clock, so times read as hour 00 to 23 with minute
        // precision.
        timeLabel.text = "受取時間: " + userGiftHistory.OpenTime.ToString("yyyy/MM/dd HH:mm");
        limitTimeLabel.text = "表示期間" + (userGiftHistory.OpenTime.AddDays(30)).ToString("yyyy/MM/dd HH:mm");

        // スプライト名を変更
        spriteEventType.GetComponent<UISprite>().atlas = giftAtlas;
        spriteEventType.GetComponent<UISprite>().spriteName = GetSpriteName(userGiftHistory.ItemCategory);
    }

    public string GetSpriteName(int ItemCategory)
    {
        return "gift_icon_navi_0";
    }
}
