/// <summary>
/// WebViewで開くページのパス。WebViewDialogPanelManager puts the web-view domain in front, as it
/// does for the other paths such as "/Policy/ToysDrivePolicy".
/// </summary>
public class ConnectionURLConst
{
    /// <summary>
    /// Help pages sit at the root of the web-view domain, so this prefix is empty.
    /// </summary>
    public const string HELP_CONTENTS_URL = "";
}
