/*
 * Shows a UniWebView page as a dialog inside the NGUI scene. Awake reads the domain. Init checks
 * connectivity, attaches the web view once, appends game-id and device-type parameters, insets the
 * view by margins scaled to the UI root, and shows it. The close button, application pause, a
 * failed load and several page messages tear down the web view through DeactivateWebView and pop
 * or remove the panel. An action given to SetAction runs once when the close button path is taken.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Common.Scripts.Util;
using Zenrilin.Core.ViewModel.User;

public class WebViewDialogPanelManager : UIPanelManager
{
    private UniWebView _webView;
    private string note;
    private string sceneName;

    /// <summary>
    /// Margins in UI units, converted to pixels in Init; with a pixel-size adjustment of 0.5, left
    /// becomes floor(70 / 0.5) = 140.
    /// </summary>
    const int leftWebViewMargin = 70;
    const int topWebViewMargin = 210;
    const int rightWebViewMargin = 70;
    const int bottomWebViewMargin = 220;

    const string BUTTON_CLOSE = "Button_Close";
    // Depth the dialog is inserted at, above the other dialogs (210).
    public const int UI_ORDER = 211;

    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private GameObject button_close;
    [SerializeField]
    private GameObject frame;
    [SerializeField]
    private GameObject title;

    private System.Action action;

    /// <summary>
    /// Domain and AccessUrl are joined with no separator, so AccessUrl carries its own leading
    /// slash, as "/News" does.
    /// </summary>
    string Url
    {
        get
        {
            return Domain + AccessUrl;
        }
    }

    string Domain
    {
        get;
        set;
    }
    string AccessUrl
    {
        get;
        set;
    }

    protected override void Awake()
    {
        Domain = Singleton<SystemManager>.Instance.ProjSettings.GetWebViewDomain();
    }

    // ボタンが押された時の処理
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case BUTTON_CLOSE:
                CloseButton();
                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }

    public void SetAction(System.Action action)
    {
        this.action = action;
    }

    /// <summary>
    /// The action is cleared after it runs, so a second close does not run it again.
    /// </summary>
    private void ExeAction()
    {
        if (action != null)
        {
            action();
            action = null;
        }
    }

    public void Init(string titleName, string accessUrl, bool full = false)
    {
        var state = Application.internetReachability;
        // When offline, the panel is removed and the error dialog is shown before any web view is
        // created.
        if (state == NetworkReachability.NotReachable)
        {
            sceneUI.Remove<WebViewDialogPanelManager>(2);
            ErrorWindow();
            return;
        }

        _webView = GetComponent<UniWebView>();
        // Handlers are subscribed only when the component is first added, so calling Init again
        // (as "gift" does) does not subscribe twice.
        if (_webView == null)
        {
            _webView = gameObject.AddComponent<UniWebView>();
            _webView.OnReceivedMessage += OnReceivedMessage;
            _webView.OnLoadComplete += OnLoadComplete;
        }

        AccessUrl = accessUrl.WithParamater("_gmd", Singleton<SystemManager>.Instance.UserSetting.GameId.ToString()).WithParamater("dt", Singleton<SystemManager>.Instance.UserSetting.DeviceType.ToString());

        int left = Mathf.FloorToInt(leftWebViewMargin / UIRoot.GetPixelSizeAdjustment(gameObject));
        int top = Mathf.FloorToInt(topWebViewMargin / UIRoot.GetPixelSizeAdjustment(gameObject));
        int right = Mathf.FloorToInt(rightWebViewMargin / UIRoot.GetPixelSizeAdjustment(gameObject));
        int bottom = Mathf.FloorToInt(bottomWebViewMargin / UIRoot.GetPixelSizeAdjustment(gameObject));

        Debug.Log(Url);
        _webView.Load(Url);
        // Windowed mode shows the title, frame and close button and insets the view; full mode
        // hides them and uses zero insets. Insets are passed as top, left, bottom, right.
        if (!full)
        {
            titleLabel.text = titleName;
            button_close.SetActive(true);
            frame.SetActive(true);
            title.SetActive(true);
            _webView.insets = new UniWebViewEdgeInsets(top, left, bottom, right);
        }
        else
        {
            button_close.SetActive(false);
            frame.SetActive(false);
            title.SetActive(false);
            _webView.insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
        }
        _webView.SetShowSpinnerWhenLoading(false);
        _webView.Show();
    }

    /// <summary>
    /// The action runs first, then the web view is torn down, then the panel is popped.
    /// </summary>
    private void CloseButton()
    {
        ExeAction();
        DeactivateWebView(_webView);
        SceneController.sharedUI.Pop(2);
    }

    /// <summary>
    /// Pause closes the dialog whatever the value of pauseStatus.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        CloseButton();
    }

    /// <summary>
    /// A blank page is loaded before the view is hidden and the component is destroyed; the
    /// object's name is then reset to the panel's prefab name.
    /// </summary>
    public void DeactivateWebView(UniWebView webView)
    {
        Debug.Log("DeactivateWebView()");
        webView.Load(string.Empty);
        webView.Hide();
        Destroy(webView);
        webView.OnReceivedMessage -= OnReceivedMessage;
        _webView = null;
        gameObject.name = "UI_Panel_WebViewDialog";
    }

    /// <summary>
    /// パラメータ付きURLをセットしない方法でURLをブラウザに飛ばす
    /// </summary>
    /// <param name="accessUrl">Access URL</param>
    public void BrowserUse(string accessUrl)
    {
        AccessUrl = accessUrl;
        Application.OpenURL(accessUrl);
    }

    //リソースの読み込みが失敗した場合、エラーを表示
    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        // A failed load tears down the view, removes this panel and shows the connection error.
        if (!success)
        {
            DeactivateWebView(webView);
            sceneUI.Remove<WebViewDialogPanelManager>(2);
            ErrorWindow();
        }
    }
    public void ErrorWindow()
    {
        var sceneUI = SceneController.sharedUI;
        // Depth 220 puts the error dialog above this one at 211; its OK button plays a click and
        // removes it.
        var panel = sceneUI.Insert<SimpleStrongPanelManagerUI>("UI_Panel_SimpleStrongPanel", 220, 1);

        panel.Init("通信に失敗しました。\n電波状況の良いところで\nリトライしてください。", "OK", () =>
        {
            Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
            SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
        }, null, null, true);

    }

    /// <summary>
    /// JavaScriptからメッセージを受け取る
    /// </summary>
    /// <param name="webView">Web view.</param>
    /// <param name="message">Message.</param>
    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Debug.Log(message.rawMessage);

        // Routes on the message path: "gift" reloads the current AccessUrl under the title お知らせ,
        // "shop" and "shop_close" go to ShopScene, "close" goes to HomeScene, and "menu_close" and
        // "input_name_close" close without changing scene. Unknown paths do nothing.
        switch (message.path)
        {
            // ガシャ受け取りボタンが押された時にお知らせを表示
            case "gift":
                Init("お知らせ", AccessUrl);
                break;
            // ショップボタンが押された時
            case "shop":
                DeactivateWebView(webView);
                SceneController.sharedUI.Pop(2);
                Singleton<SceneManager>.Instance.ChangeScene("ShopScene", true);
                break;
            // Closeボタンが押された時
            case "close":
                DeactivateWebView(webView);
                SceneController.sharedUI.Pop(2);
                Singleton<SceneManager>.Instance.ChangeScene("HomeScene", true);
                break;
            // shop_close
            case "shop_close":
                DeactivateWebView(webView);
                SceneController.sharedUI.Pop(2);
                Singleton<SceneManager>.Instance.ChangeScene("ShopScene", true);
                break;
            case "menu_close":
                DeactivateWebView(webView);
                SceneController.sharedUI.Pop(2);
                break;
            // login時名前入力ダイアログからURLをお知らせを表示したとき
            case "input_name_close":
                SceneController.sharedUI.Pop(2);
                DeactivateWebView(webView);
                break;
        }
    }
}
