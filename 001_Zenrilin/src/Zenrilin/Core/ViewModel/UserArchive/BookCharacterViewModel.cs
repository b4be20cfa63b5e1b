namespace Zenrilin.Core.ViewModel.UserArchive
{
    /// <summary>
    /// The book numbers of the characters the user has ever owned.
    /// </summary>
    public class BookCharacterViewModel
    {
        public BookCharacterViewModel()
        {
        }

        public long[] BookNumbers { get; set; }
    }
}
