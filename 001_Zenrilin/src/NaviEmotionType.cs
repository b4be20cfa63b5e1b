/// <summary>
/// ナビの表情（ギフトのNaviIconId）。The value is the number of the gift_icon_navi_ sprite.
/// </summary>
public enum NaviEmotionType
{
    Normal = 0,
    Happy = 1,
    Usual = 2,
}
