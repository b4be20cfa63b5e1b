/// <summary>
/// Base response fields plus an AppData payload typed by TAppData.
/// </summary>
public class ContentResponse<TAppData>: ContentResponse
{
    public TAppData AppData { get; set; }
}
