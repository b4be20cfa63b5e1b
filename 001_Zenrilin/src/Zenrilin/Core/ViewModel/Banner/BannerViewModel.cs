/*
 * Settable record for one banner: image and link URLs, an Actiontype value, Scene and Panel
 * strings, a place type and an event id.
 */
namespace Zenrilin.Core.ViewModel.Banner
{
    public class BannerViewModel
    {
        public BannerViewModel()
        {
        }
        
        public int BannerId { get; set; }
        public string ImageUrl { get; set; }
        public string Url { get; set; }
        public int Actiontype { get; set; }
        public string Scene { get; set; }
        public string Panel { get; set; }
        public int PlaceType { get; set; }
        public int EventId { get; set; }
    }
}
