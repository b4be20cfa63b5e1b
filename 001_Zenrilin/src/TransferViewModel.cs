using System;

/// <summary>
/// The id for moving the account to another device and when it expires.
/// </summary>
public class TransferViewModel
{
    public TransferViewModel()
    {
    }

    public string TransferId { get; set; }
    public DateTime? Expires { get; set; }
}
