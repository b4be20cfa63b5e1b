/// <summary>
/// パネル名。Each value must match the panel's GameObject name registered in the scene's UIManager.
/// </summary>
public class UIConst
{
    public const string PANEL_INPUT_NAME = "UI_Panel_InputName";
    public const string PANEL_STORY_LOG = "UI_Panel_StoryLog";
    public const string PANEL_STORY_MAIN = "UI_Panel_StoryMain";
    public const string PANEL_TUTORIAL_OPENING = "UI_Panel_TutorialOpening";
    public const string PANEL_WEBVIEW_DIALOG = "UI_Panel_WebViewDialog";

    /// <summary>
    /// WebViewDialogのタイトル（利用規約ページ）
    /// </summary>
    public const string PANEL_TUTORIAL_ENTER_POLICY_TITLE = "利用規約";
}
