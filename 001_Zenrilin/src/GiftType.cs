/*
 * One row of the gift list. Init fills the title, the age label, the icon, the read-state buttons
 * and the lock marker from a gift mail and its wording, and keeps the gift id. The row's button
 * handlers copy that id into a static field, which the display panel reads to know which gift was
 * picked.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Common;
using Zenrilin.Core.ViewModel.User;

public class GiftType : MonoBehaviour
{
    [SerializeField]
    private UILabel msgLabel;   //ギフトタイトル表示
    [SerializeField]
    private UILabel timeMsgLabel;   //時間表示
    [SerializeField]
    private GameObject typeSprite;

    [SerializeField]
    private UIAtlas uiAtlas;
    [SerializeField]
    private GameObject redButton;
    [SerializeField]
    private GameObject yellowButton;
    [SerializeField]
    private GameObject protectSprite;

    /// <summary>
    /// Static, so it is shared by every row. It stays -1 until some row button is pressed and then
    /// keeps the last clicked id.
    /// </summary>
    public static long ClickedUserGiftViewModelGiftId = -1;
    [HideInInspector]
    public long currentUserGiftId;

    public void Init(UserGiftMailViewModel giftMail, GiftWordViewModel word)
    {
        msgLabel.text = word.GiftTitle;
        // When Addtime has no value, the current time is used, so the age label shows a span
        // measured from now.
        timeMsgLabel.text = Singleton<SystemManager>.Instance.DateTimeSpan(giftMail.Addtime.HasValue ? giftMail.Addtime.Value : Singleton<SystemManager>.Instance.Now);
        typeSprite.GetComponent<UISprite>().atlas = uiAtlas;
        typeSprite.GetComponent<UISprite>().spriteName = GetSpriteName(word.NaviIconId);

        // Exactly one of the two buttons is shown: red for an unread gift, yellow for a read one.
        redButton.SetActive((!giftMail.ReadFlg));
        yellowButton.SetActive(giftMail.ReadFlg);
        SetLocked(giftMail.IsLocked);
        currentUserGiftId = giftMail.GiftId;
    }

    public void SetLocked(bool IsLocked)
    {
        protectSprite.SetActive(IsLocked);
    }

    public void RedButton()
    {
        ClickedUserGiftViewModelGiftId = currentUserGiftId;
    }

    public void YellowButton()
    {
        ClickedUserGiftViewModelGiftId = currentUserGiftId;
    }

    /// <summary>
    /// Normal maps to icon 0, Happy to 1 and Usual to 2. Any other value, including ids outside the
    /// enum, falls through to icon 3.
    /// </summary>
    public string GetSpriteName(int NaviFaceType)
    {
        return NaviFaceType == (int)NaviEmotionType.Normal ?
           "gift_icon_navi_0" :
            NaviFaceType == (int)NaviEmotionType.Happy ? "gift_icon_navi_1" :
                    NaviFaceType == (int)NaviEmotionType.Usual ?
                        "gift_icon_navi_2" :
                        "gift_icon_navi_3";
    }
}
