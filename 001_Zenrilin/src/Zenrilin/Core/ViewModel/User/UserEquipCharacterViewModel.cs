using System;

namespace Zenrilin.Core.ViewModel.User
{
    /// <summary>
    /// One character the user owns. The Break values are added to Hp, Attack and Heal in battle.
    /// </summary>
    public class UserEquipCharacterViewModel
    {
        public UserEquipCharacterViewModel()
        {
        }

        public long EquipId { get; set; }
        public int CharacterId { get; set; }
        public int Level { get; set; }
        public long Exp { get; set; }
        public int SkillLevel { get; set; }
        public int Hp { get; set; }
        public int Attack { get; set; }
        public int Heal { get; set; }
        public int BreakHp { get; set; }
        public int BreakAttack { get; set; }
        public int BreakHeal { get; set; }
        public bool IsLocked { get; set; }
        public DateTime Addtime { get; set; }
    }
}
