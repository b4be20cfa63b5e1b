namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One featured slot of a gacha; a CharacterId of 0 marks an empty slot.
    /// </summary>
    public class GachaFeaturedMasterViewModel
    {
        public GachaFeaturedMasterViewModel()
        {
        }

        public int CharacterId { get; set; }
        public int FeaturedType { get; set; }
        public int MotionType { get; set; }
        public string ImageUrl { get; set; }
    }
}
