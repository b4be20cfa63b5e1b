/*
 * Holds one enemy skill master row as plain settable properties.
 */
namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// Master data for an enemy skill; TurnMax is carried only by enemy skills.
    /// </summary>
    public class EnemySkillMasterViewModel
    {
        public EnemySkillMasterViewModel()
        {
        }

        public int SkillId { get; set; }
        public int SkillType { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public int FormulaId { get; set; }
        public int AnimId { get; set; }
        public int Counter { get; set; }
        /// <summary>
        /// TurnMax takes the slot where CharacterSkillMasterViewModel has MaxLevel; the classes
        /// share no base type, so code reading both must name the fields on each.
        /// </summary>
        public int TurnMax { get; set; }
        public float Value { get; set; }
        public int Element { get; set; }
        public float Match { get; set; }
        /// <summary>
        /// Four effect names and four sound names, null when unset, as on the character skill.
        /// </summary>
        public string Eff1 { get; set; }
        public string Eff2 { get; set; }
        public string Eff3 { get; set; }
        public string Eff4 { get; set; }
        public string Se1 { get; set; }
        public string Se2 { get; set; }
        public string Se3 { get; set; }
        public string Se4 { get; set; }
    }
}
