namespace Zenrilin.Core.ViewModel.Common
{
    /// <summary>
    /// The account taken over on this device by a transfer.
    /// </summary>
    public class TransferExecuteViewModel
    {
        public TransferExecuteViewModel()
        {
        }

        public int GameId { get; set; }
        public string UUID { get; set; }
    }
}
