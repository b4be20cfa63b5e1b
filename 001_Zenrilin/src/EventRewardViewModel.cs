/// <summary>
/// One reward entry: item category, id and count, a NextRewardPoint value, and override display
/// strings.
/// </summary>
public class EventRewardViewModel
{
    public int RewardId;
    public long NextRewardPoint;
    public int ItemCategory;
    public int ItemId;
    public int ItemNum;
    public string OverrideItemName;
    public string OverrideBundleName;
    public string RewardTitleText;
}
