/*
 * Result of one fusion: the equip id, a success level and two level-up flags.
 */
namespace Zenrilin.Core.ViewModel.Fusion
{
    public class FusionResultViewModel
    {
        public long EquipId;
        // 成功率
        public int SuccessLevel;
        //レベルアップ適応されたかどうか
        public bool IsLevelUp;
        //スキルレベルアップ適応されたかどうか
        public bool IsSkillLevelUp;
    }
}
