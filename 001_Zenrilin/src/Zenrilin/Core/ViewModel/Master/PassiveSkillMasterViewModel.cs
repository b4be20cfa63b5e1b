namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// Master data for a passive skill and the song it plays. Category holds a BookType value.
    /// </summary>
    public class PassiveSkillMasterViewModel
    {
        public PassiveSkillMasterViewModel()
        {
        }

        public int PassiveSkillId { get; set; }
        public int IconId { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public int Type { get; set; }
        public int Category { get; set; }
        public int Level { get; set; }
        public int SongId { get; set; }
        public string SongElement { get; set; }
        public int FomulaId { get; set; }
        public float Value { get; set; }
        public int Element { get; set; }
        public int JobType { get; set; }
    }
}
