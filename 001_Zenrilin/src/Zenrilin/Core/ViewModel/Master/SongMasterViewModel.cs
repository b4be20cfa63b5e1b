namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One song that a passive skill plays.
    /// </summary>
    public class SongMasterViewModel
    {
        public SongMasterViewModel()
        {
        }

        public int SongId { get; set; }
        public string Name { get; set; }
    }
}
