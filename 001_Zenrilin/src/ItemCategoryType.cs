/// <summary>
/// アイテム種別（サーバのItemCategory）
/// </summary>
public class ItemCategoryType
{
    /// <summary>
    /// Same numbers as ZenrilinCode.ItemCategory.
    /// </summary>
    public enum RewardType
    {
        Character = 3,  // キャラクター
    }
}
