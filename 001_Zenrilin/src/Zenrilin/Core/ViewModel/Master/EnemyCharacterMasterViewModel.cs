/*
 * Holds one enemy character master row as plain settable properties, filled after the empty
 * constructor runs.
 */
namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One enemy character of a quest: its looks and battle figures.
    /// </summary>
    public class EnemyCharacterMasterViewModel
    {
        public EnemyCharacterMasterViewModel()
        {
        }

        public int EnemyId { get; set; }
        public int EnemyType { get; set; }
        /// <summary>
        /// EnemyId identifies the row; CharacterId and CharacterGroupId are separate fields, so
        /// several rows may name one character.
        /// </summary>
        public int CharacterId { get; set; }
        public int CharacterGroupId { get; set; }
        public bool HasVoice { get; set; }
        public int TextureId { get; set; }
        public int SpriteId { get; set; }
        public int BodyType { get; set; }
        public int AuraType { get; set; }
        public int AnimSetId { get; set; }
        public int AtkType { get; set; }
        public int EffectSetId { get; set; }
        public float Force { get; set; }
        public float UpSpeed { get; set; }
        public float DownSpeed { get; set; }
        public float GoodH { get; set; }
        public float JustH { get; set; }
        /// <summary>
        /// GoodFactor and JustFactor have no counterpart on CharacterMasterViewModel, unlike the
        /// five floats above them.
        /// </summary>
        public float GoodFactor { get; set; }
        public float JustFactor { get; set; }
    }
}
