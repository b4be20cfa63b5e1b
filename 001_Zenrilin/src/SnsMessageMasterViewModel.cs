/// <summary>
/// The title and text posted to a social network for an invitation.
/// </summary>
public class SnsMessageMasterViewModel
{
    public SnsMessageMasterViewModel()
    {
    }

    public string Title { get; set; }
    public string Message { get; set; }
}
