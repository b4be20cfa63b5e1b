/// <summary>
/// Result code, window type and message for a server call.
/// </summary>
public class ContentResponse
{
    // サーバで処理した結果のコードです
    public int Code { get; set; }
    // ウィンドウタイプ
    public int WindowType { get; set; }
    // メッセージ(ほぼデバッグ用)
    public string Message { get; set; }
}
