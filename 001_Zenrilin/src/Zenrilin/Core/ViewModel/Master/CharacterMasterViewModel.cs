/*
 * Holds one character master row as settable properties with no logic; the empty constructor
 * leaves numbers at 0 and strings null until the row is filled.
 */
namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One character of the master data: its looks, battle figures, base status and texts.
    /// </summary>
    public class CharacterMasterViewModel
    {
        public CharacterMasterViewModel()
        {
        }

        public int CharacterId { get; set; }
        public int CharacterGroupId { get; set; }
        public int BookNumber { get; set; }
        public int Rarity { get; set; }
        public int Cost { get; set; }
        public int Element { get; set; }
        /// <summary>
        /// Values 81, 82 and 84 mark fusion, evolution and skill-awakening material characters, as
        /// CharacterConst.JobType1 lists.
        /// </summary>
        public int JobType1 { get; set; }
        public int JobType2 { get; set; }
        public int AtkType { get; set; }
        public int AuraType { get; set; }
        public int BodyType { get; set; }
        public int AnimSetId { get; set; }
        public int EffectSetId { get; set; }
        public int FinishBlowId { get; set; }
        public int SkillId { get; set; }
        public int SpriteId { get; set; }
        public int TextureId { get; set; }
        public int ExpTableId { get; set; }
        public int MaxLevel { get; set; }
        public int BaseHp { get; set; }
        public int BaseAttack { get; set; }
        public int BaseHeal { get; set; }
        /// <summary>
        /// Force, UpSpeed, DownSpeed, GoodH and JustH also appear, with the same names and float
        /// type, on EnemyCharacterMasterViewModel, which adds GoodFactor and JustFactor.
        /// </summary>
        public float Force { get; set; }
        public float UpSpeed { get; set; }
        public float DownSpeed { get; set; }
        public float GoodH { get; set; }
        public float JustH { get; set; }
        public float MaxChargeTime { get; set; }
        public float ChargeAddTime { get; set; }
        public int FusionBaseValue { get; set; }
        public int SaleBaseValue { get; set; }
        public string NickName { get; set; }
        public string NickNameDetail { get; set; }
        public string Desc { get; set; }
        public string VoiceActorName { get; set; }
        /// <summary>
        /// BirthDay is kept as a string, so no date parsing or validation happens here.
        /// </summary>
        public string BirthDay { get; set; }
    }
}
