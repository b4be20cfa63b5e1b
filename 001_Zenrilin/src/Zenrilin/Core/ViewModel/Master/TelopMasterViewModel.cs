namespace Zenrilin.Core.ViewModel.Master
{
    /// <summary>
    /// One ticker text for the footer; entries with a Priority above 0 are shown first.
    /// </summary>
    public class TelopMasterViewModel
    {
        public TelopMasterViewModel()
        {
        }

        public int Priority { get; set; }
        public string Text { get; set; }
    }
}
