/*
 * Age-band selection before a crystal purchase. Each band button writes the static YearInterval,
 * which the purchase panel reads to decide whether to check the monthly limit on the server. Bands
 * 0 and 1 fetch user base data and then insert the confirmation panel, passing battle_shop_flg on.
 * Band 2 goes straight to the purchase panel. Two buttons open legal notices in a web view, and
 * cancel leaves the battle shop for the continue screen.
 */
using UnityEngine;
using Global;

public class YearSelectPanelManager : UIPanelManager {
		
	public static bool CanBuyCrystal = true;
	/// <summary>
	/// Relative paths for the web view dialog: Button_MoneyLaw uses INFO_PATH, Button_GoodsLaw uses
	/// INFO_PATH2.
	/// </summary>
	private const string INFO_PATH = "/Policy/PaymentServicesAct?id=2";
	private const string INFO_PATH2 = "/Policy/ActOnSpecifiedCommercialTransactions?id=2";

	/// <summary>
	/// Static, so the chosen band outlives this panel; it is 0 until a band button is pressed.
	/// </summary>
	public static int YearInterval = 0;
	/// <summary>
	/// Copied onto the confirmation panel by the band 0 and 1 buttons.
	/// </summary>
	public bool battle_shop_flg = false;

	protected override void Awake () {
		base.Awake();
	}

	private System.Action _action;
	/// <summary>
	/// Outside the battle shop, the title bar's back action returns to the shop index.
	/// </summary>
	public void Init(bool isUapdate = true,System.Action action = null){
		_action = action;
		if (!battle_shop_flg) {
			GlobalMenuSceneController _sc = Singleton <SceneManager>.Instance.GetSceneController <GlobalMenuSceneController>();			
			_sc.SetTitleBar( "年齢確認", () => {
				sceneUI.Pop( 2 );
				ShopIndexPanelManager shop_index= sceneUI.Push<ShopIndexPanelManager>("UI_Panel_ShopIndex",1);
				shop_index.Init();
			});
		}
	}
	
	protected  override void HandleButton( UIWidgetActionButton caller ) {
		switch( caller.name ) {

		case "Button_16":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonPush );
			// Set before the request so the purchase panel later sees this band.
			YearInterval = 0;
            ShopConnection shop_16 = new ShopConnection();
            Singleton<ServerDataController>.Instance.InitConnectionList();
            UserinfoConnection _userinfo_16 = new UserinfoConnection();
            // Once user base data loads, this panel is popped and the confirmation panel is
            // inserted at 110.
            Singleton<ServerDataController>.Instance.AddActionListener( _userinfo_16.GetActionListenerUserBaseData(),
                                    () => {
				sceneUI.Pop( 2 );
				YearLow20PanelManager year_low_20 = sceneUI.Insert<YearLow20PanelManager>("UI_Panel_YearLow20",110,1);
				// The flag is copied before the Init decision; in the battle shop Init is skipped,
				// so no title bar is set.
				year_low_20.battle_shop_flg = battle_shop_flg;
				if (!battle_shop_flg)
					year_low_20.Init();
			} ,
                () => {
					// On failure only a log line is written and this panel stays open.
					Debug.Log( "Connection Error" );
                }
            );
            StartCoroutine( Singleton <ServerDataController>.Instance.ExecuteThread( 0.0f ) );			
			break;
			
		case "Button_19":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonPush );
			// Same flow as Button_16 with band 1.
			YearInterval = 1;
            ShopConnection shop_19 = new ShopConnection();
            Singleton<ServerDataController>.Instance.InitConnectionList();
            UserinfoConnection _userinfo_19 = new UserinfoConnection();
            Singleton<ServerDataController>.Instance.AddActionListener( _userinfo_19.GetActionListenerUserBaseData(),
                                    () => {
                sceneUI.Pop( 2 );
                YearLow20PanelManager year_low_20 = sceneUI.Insert<YearLow20PanelManager>("UI_Panel_YearLow20",110,1);
                year_low_20.battle_shop_flg = battle_shop_flg;
				if (!battle_shop_flg)
					year_low_20.Init();
			} ,
                () => {
                    Debug.Log( "Connection Error" );
                }
            );
            StartCoroutine( Singleton <ServerDataController>.Instance.ExecuteThread( 0.0f ) );			
			break;
			
		case "Button_20":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonPush );
			// Band 2 makes no server call here, and the purchase panel's buy button also skips the
			// limit check for it.
			YearInterval = 2;
			sceneUI.Pop( 2 );
			CrystalBuyPanelManager _crystal_buy = sceneUI.Push<CrystalBuyPanelManager>("UI_Panel_CrystalBuy",1);
			_crystal_buy.Init();
			break;

		case "Button_GoodsLaw":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonPush );
			// Dialogs go on the shared UI at 211 rather than this scene's UI; the third argument
			// is true for both notices.
			WebViewDialogPanelManager webview_dialog_goods = SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", 211, 1);
			webview_dialog_goods.Init("特定商引法", INFO_PATH2, true);
			break;

		case "Button_MoneyLaw":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonPush );
			WebViewDialogPanelManager webview_dialog_money = SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", 211, 1);
			webview_dialog_money.Init("資金決済法", INFO_PATH, true);
			break;
			
		case "CancelButton":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonBack );
			// Leaves the battle shop: the continue screen opens with -1, then BattleShopScene is
			// found by name before it is deactivated, because GameObject.Find skips inactive
			// objects.
			Singleton <GameplayController>.Instance.ShowContinue( -1 );
			GameObject _shop_scene = GameObject.Find("BattleShopScene");
			_shop_scene.SetActive(false);
			_shop_scene.GetComponent<BattleShopSceneController>().DisableScene(true);
			break;
			
		default:
			base.HandleButton( caller );
			break;
		}
	}
	
	protected override void HandleSlider( UIWidgetActionSlider caller ) {
		switch( caller.name ) {
			
		// Empty names are consumed here; all other sliders go to the base panel.
		case "":
			break;
			
		default:
			base.HandleSlider( caller );
			break;
		}
	}
	
	protected override void HandleToggle( UIWidgetActionToggle caller ) {
		switch( caller.name ) {
			
		// Only empty toggle names stop here; the rest go to the base panel.
		case "":
			break;
			
		default:
			base.HandleToggle( caller );
			break;
		}
	}
}
