namespace Assets.Common.Scripts.Master.ViewModel.Story
{
    /// <summary>
    /// One character image of a story; the offsets place the body and the face.
    /// </summary>
    public class StoryImageMasterViewModel
    {
        public StoryImageMasterViewModel()
        {
        }

        public int ImageId { get; set; }
        public string Name { get; set; }
        public string ImageSrc { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public float FaceOffsetX { get; set; }
        public float FaceOffsetY { get; set; }
    }
}
