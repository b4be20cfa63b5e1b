/*
 * Runs a popup that lists gachas. Awake saves the starting heights of the two frame sprites. Init
 * fills the scroll list from the gacha master data, grows both frames by up to three grid rows,
 * repositions the window and shows one button set. HandleButton closes the panel, or records
 * today's date and closes it, or stores the chosen gacha and switches to the gacha scene. Init
 * depends on the heights saved in Awake, so it must run after Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaListPanelManagerUI : UIPanelManager
{
    /// <summary>
    /// 表示タイプ
    /// </summary>
    public enum Type
    {
        /// <summary>
        /// The enum values double as indices into buttonGroup through SetActive((int)type), so
        /// reordering them changes which button set appears.
        /// </summary>
        NotDispButton,      // ボタンなし
        List,               // リスト表示
    }

    /// <summary>
    /// ガチャリスト
    /// </summary>
    [SerializeField]
    private ScrollViewGachaList gachaList;

    /// <summary>
    /// グリッド
    /// </summary>
    [SerializeField]
    private UIGrid grid;

    /// <summary>
    /// フレーム
    /// </summary>
    [SerializeField]
    private UISprite frame1Sprite, frame2Sprite;

    /// <summary>
    /// ウィンドウ
    /// </summary>
    [SerializeField]
    private ScreenOutReposition window;
    
    /// <summary>
    /// ボタングループ
    /// </summary>
    [SerializeField]
    private SwitchObject buttonGroup;

    /// <summary>
    /// 初期フレームの高さ
    /// </summary>
    private int defaultFrame1Height;
    private int defaultFrame2Height;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();

        // The original heights are kept so that each Init adds rows to the unmodified size instead
        // of stacking on an earlier enlargement.
        defaultFrame1Height = frame1Sprite.height;
        defaultFrame2Height = frame2Sprite.height;
    }

    /// <summary>
    /// ボタン処理
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            // 閉じる
            case "Button_Close":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                sceneUI.Remove<GachaListPanelManagerUI>("UI_Panel_GachaList");
                break;
            // 今日は表示しない
            case "Button_NotDisp":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // Stores the current date as an eight-digit year-month-day string; the panel is
                // removed right after.
                Singleton<SystemManager>.Instance.GachaListDispDay = Singleton<SystemManager>.Instance.Now.ToString("yyyyMMdd");
                sceneUI.Remove<GachaListPanelManagerUI>("UI_Panel_GachaList");
                break;
            default:

                // ガチャリスト
                ButtonGachaList buttonGachaList = caller.GetComponent<ButtonGachaList>();
                // A button with no ButtonGachaList component, or one with a null gachaMaster, is
                // passed to the base handler instead.
                if (buttonGachaList != null && buttonGachaList.gachaMaster != null)
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

                    // 選択ガチャセット
                    Singleton<SystemManager>.Instance.SelectGacha = buttonGachaList.gachaMaster;

                    // パネル削除
                    sceneUI.Remove<GachaListPanelManagerUI>("UI_Panel_GachaList");

                    // メニューシーン再生成後のガチャ表示
                    const string nextSceneName = "GachaScene";
                    var sceneController = Singleton<SceneManager>.Instance.GetSceneController<GachaSceneController>();
                    // The gacha scene controller is ended only when one exists and is active; a
                    // null or inactive controller is skipped.
                    if (sceneController != null && sceneController.isActive)
                    {
                        sceneController.End();
                    }

                    // The lambda, passed to ChangeScene, removes three panels from the shared UI.
                    Singleton<SceneManager>.Instance.ChangeScene(nextSceneName, true, true, () =>
                    {
                        SceneController.sharedUI.Remove<SimplePanelManager>();
                        SceneController.sharedUI.Remove<CharacterDetailInfoSceneManager>();
                        SceneController.sharedUI.Remove<WebViewDialogPanelManager>();
                    });

                }
                else
                {
                    base.HandleButton(caller);
                }
                break;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(Type type = Type.NotDispButton)
    {
        gachaList.Init(Singleton<SystemManager>.Instance.masterData.GachaMaster);
        
        // ガチャオブジェクトの数によりフレーム拡大
        int objectCount = gachaList.objects.Count > 3 ? 3 : gachaList.objects.Count;
        // The row count is capped at three. For example, five gachas with a cellHeight of 100 give
        // 3 × 100 = 300, added to each frame's default height.
        int frameHeight = (objectCount * (int)grid.cellHeight);
        frame1Sprite.height = defaultFrame1Height + frameHeight;
        frame2Sprite.height = defaultFrame2Height + frameHeight;

        // 座標調整
        window.Reposition();
        
        // ボタン調整
        switch (type)
        {
            case Type.List:
                buttonGroup.SetActive((int)Type.List);
                break;
            case Type.NotDispButton:
            // Any value other than List, including an out-of-range cast, falls through to the
            // NotDispButton set.
            default:
                buttonGroup.SetActive((int)Type.NotDispButton);
                break;
        }
    }
}
