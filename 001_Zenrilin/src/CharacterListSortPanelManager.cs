/*
 * Hosts a SortWindow and reports the chosen sort type to a callback supplied by the caller. Init
 * stores the current type and the callback and presets the window. Pressing Sort invokes the
 * callback only when the selection differs from that stored type. Both Sort and Cancel close with
 * sceneUI.Pop(2). Slider and toggle widgets with an empty name are ignored, and all other widget
 * events go to the base class. The callback is invoked without a null check, so a null callback
 * works only while the selection stays unchanged.
 */
using UnityEngine;
using System;

/// <summary>
/// キャラクターリストソート
/// </summary>
public class CharacterListSortPanelManager : UIPanelManager
{

    /// <summary>
    /// ソート定義
    /// </summary>
    public SortWindow sortWindow;
    /// <summary>
    /// デフォルトのタイプ
    /// </summary>
    private SortWindow.SortType defaultType;

    /// <summary>
    ///  UI生成時の初期化
    /// </summary>
    protected override void Awake()
    {

    }

    private void Start() 
    {

    }

    private void Update()
    {
    }

    /// <summary>
    /// ボタンイベント設定
    /// </summary>
    /// <param name="caller"></param>
    protected override void HandleButton(UIWidgetActionButton caller)
	{
	    // Events are routed by the pressed widget's GameObject name, so a button renamed in the
	    // scene falls through to the base handler.
	    string switchKey  = caller.name;

	    switch(switchKey)
	    {
		    /// 戻る
	        case "Button_Cancel":
			{
			    SoundController.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
				sceneUI.Pop(2);
				break;
			}
		    /// ソート
	        case "Button_Sort":
			{
			    SoundController.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				SortWindow.SortType type = sortWindow.GetSelectSortType();
				// Comparing against the type given to Init skips a re-sort when the user confirms
				// the selection already in use.
				if(defaultType != type)
				{
				    sortAction(type);
				}
				sceneUI.Pop(2);
				break;
			}
		    default:
			{
				base.HandleButton(caller);
				break;
			}
	    }
	}
	
		/// <summary>
		/// スライダーイベント設定
		/// </summary>
		/// <param name="caller"></param>
	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
	    string switchKey  = caller.name;

	    switch(switchKey)
	    {
            // A widget whose name is empty is handled as a no-op; every other slider goes to the
            // base class.
            case "":
			{
				break;
			}
            default:
			{
				base.HandleSlider(caller);
				break;
			}
	    }
	}

		/// <summary>
		/// トグルイベント設定
		/// </summary>
		/// <param name="caller"></param>
	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
	    string switchKey  = caller.name;

	    switch(switchKey)
	    {
            // Same empty-name no-op as for sliders.
            case "":
			{
				break;
			}
            default:
			{
				base.HandleToggle(caller);
				break;
			}
	    }
	}

    /// <summary>
    /// ソート動作定義
    /// </summary>
    private System.Action<SortWindow.SortType> sortAction;
    
    /// <summary>
    /// イニシャライズ
    /// </summary>
    /// <param name="type"></param>
    /// <param name="sortAction"></param>
	public void Init(SortWindow.SortType type, System.Action<SortWindow.SortType> sortAction)
	{
		// チェック用にdefaultを保持しておく
		defaultType = type;
		// Kept for the Sort button handler, which passes it the newly selected type.
		this.sortAction = sortAction;
		sortWindow.Init(defaultType);
	}
}
