namespace Zenrilin.Core.ViewModel.Quest
{
    /// <summary>
    /// A character dropped in a quest; IsNew is set the first time it is got.
    /// </summary>
    public class DropCharacterViewModel
    {
        public DropCharacterViewModel()
        {
        }

        public long EquipId { get; set; }
        public bool IsNew { get; set; }
    }
}
