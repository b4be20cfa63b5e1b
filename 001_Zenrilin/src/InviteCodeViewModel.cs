/// <summary>
/// The user's invite code, its reward and how many more friends can be invited.
/// </summary>
public class InviteCodeViewModel
{
    public InviteCodeViewModel()
    {
    }

    public string InviteCode { get; set; }
    public string Reward { get; set; }
    public int RemainingNum { get; set; }
    public int CanInputInviteCode { get; set; }
}
