namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// Status of one monster placed in a quest; EnemyId points at its enemy character.
    /// </summary>
    public class MonsterMasterViewModel
    {
        public MonsterMasterViewModel()
        {
        }

        public int MonsterId { get; set; }
        public int EnemyId { get; set; }
        public int Element { get; set; }
        public int SkillId { get; set; }
        public int SkillGroupId { get; set; }
        public int Hp { get; set; }
        public int Defence { get; set; }
        public int Attack { get; set; }
        public int Heal { get; set; }
        public int TurnMin { get; set; }
        public int TurnMax { get; set; }
    }
}
