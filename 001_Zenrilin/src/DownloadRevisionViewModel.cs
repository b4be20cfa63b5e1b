/// <summary>
/// Holds two integer revision numbers, one for asset bundles and one for Criware.
/// </summary>
public class DownloadRevisionViewModel
{
    public DownloadRevisionViewModel()
    {
    }

    public int AssetBundleRevision { get; set; }
    public int CriwareRevision { get; set; }
}
