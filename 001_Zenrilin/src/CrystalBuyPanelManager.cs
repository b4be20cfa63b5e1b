/*
 * Runs a crystal purchase from selection to result message. Init sets the title bar outside the
 * battle shop and subscribes four result handlers on the shared purchase controller. The buy
 * button may first check a monthly limit on the server. buy() then opens a purchase on the game
 * server and passes its id to the purchase controller. Results return through the handlers, which
 * clear the forced loading overlay and show a message panel; CrystalType.CrystalIndex selects
 * which PurchaseCristalMaster entry is bought.
 */
using UnityEngine;
using Global;

public class CrystalBuyPanelManager : UIPanelManager {

	[SerializeField]
	private CrystalsListSale crystalsListSale;

	/// <summary>
	/// Texts that ErrorMessage shows for a general failure, a user cancel, and a purchase that
	/// could not be started.
	/// </summary>
	private const string PurchaseFailedErrorMessage = "購入に失敗しました";
	private const string PurchaseFailedCanceledMessage = "購入をキャンセルしました";
	private const string PurchaseFailedNotStartErrorMessage = "購入処理を開始できませんでした\n" +
	                                                          "時間をおいて再度お試しください";

	/// <summary>
	/// When true the panel runs inside the battle shop: Init sets no title bar, and a successful
	/// purchase ends in the continue panel instead of a header refresh.
	/// </summary>
	public bool battle_shop_flg = false;

	protected override void Awake () {
		base.Awake();
	}
	void Start(){
		crystalsListSale.Init();
	}

	void Update(){
	}
	
	public void Init(bool isUpdate = true){
		if (!battle_shop_flg) {
			// Outside the battle shop, the title bar's back action pops this panel and reopens the
			// shop index.
			GlobalMenuSceneController _sc = Singleton <SceneManager>.Instance.GetSceneController <GlobalMenuSceneController>();			
			_sc.SetTitleBar( "ショップ", () => {
				sceneUI.Pop( 2 );
				ShopIndexPanelManager shop_index= sceneUI.Push<ShopIndexPanelManager>("UI_Panel_ShopIndex",1);
				shop_index.Init();
			});
		}
		
		// Each handler is removed before it is added again, so a second Init leaves one
		// subscription per event instead of two; removing a delegate that is not subscribed does
		// nothing.
		Singleton<SystemManager>.Instance.purchaseCont.OnGameserverPurchaseFailed -=  HandleOnGameserverPurchaseFailed;  // イベントハンドラを解除するには、+= の代わりに -= を使う
		Singleton<SystemManager>.Instance.purchaseCont.OnGameserverPurchaseSucceeded -=  HandleOnGameserverPurchaseSucceeded;  // イベントハンドラを解除するには、+= の代わりに -= を使う
		Singleton<SystemManager>.Instance.purchaseCont.OnPlatformPurchaseFailed -=  HandleOnPlatformPurchaseFailed;  // イベントハンドラを解除するには、+= の代わりに -= を使う
		Singleton<SystemManager>.Instance.purchaseCont.OnGameserverPurchaseCanceled -=  HandleOnGameserverPurchaseCanceled;

		Singleton<SystemManager>.Instance.purchaseCont.OnGameserverPurchaseFailed +=  HandleOnGameserverPurchaseFailed;  // イベントハンドラを登録するには、-= ではなく += を使う
		Singleton<SystemManager>.Instance.purchaseCont.OnGameserverPurchaseSucceeded +=  HandleOnGameserverPurchaseSucceeded;  // イベントハンドラを登録するには、-= ではなく += を使う
		Singleton<SystemManager>.Instance.purchaseCont.OnPlatformPurchaseFailed +=  HandleOnPlatformPurchaseFailed;  // イベントハンドラを登録するには、-= ではなく += を使う
		Singleton<SystemManager>.Instance.purchaseCont.OnGameserverPurchaseCanceled +=  HandleOnGameserverPurchaseCanceled;
	}



	
	/// <summary>
	/// Dispatches on the pressed button's GameObject name; unknown names fall through to the base
	/// panel.
	/// </summary>
	protected  override void HandleButton( UIWidgetActionButton caller ) {
		switch( caller.name ) {
			
		case "Button_Buy":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonPush );
			
			// YearInterval 2 is written by Button_20 on the year select panel and skips the limit
			// check; values 0 and 1 go through the server check first.
			if (YearSelectPanelManager.YearInterval != 2) {
				ShopConnection shop = new ShopConnection();
				// The connection queue is reset, then the limit request for the chosen age band
				// and item is queued, followed by a user base-data fetch whose success callback
				// decides on ShopResultMaster.IsChargeable.
				Singleton<ServerDataController>.Instance.InitConnectionList();
				Singleton<ServerDataController>.Instance.AddActionListener( shop.GetActionListenerIsLimitAmount( YearSelectPanelManager.YearInterval, Singleton <SystemManager>.Instance.masterData.PurchaseCristalMaster[CrystalType.CrystalIndex].ItemId), null, null );
				UserinfoConnection _userinfo = new UserinfoConnection();
				Singleton<ServerDataController>.Instance.AddActionListener( _userinfo.GetActionListenerUserBaseData(),
				                                                           () => {
					if( Singleton <SystemManager>.Instance.masterData.ShopResultMaster.IsChargeable ) {
					buy();
							} else {
							// Not chargeable: a simple panel reports the monthly cap; its OK
							// closes the message and, outside the battle shop, this panel too.
							SimplePanelManager simple = SceneController.sharedUI.Insert<SimplePanelManager>( "UI_Panel_Simple", 210, 1 );
							simple.Init("当月分の課金上限に達しています", "OK",
							            () => {
							if (!battle_shop_flg)
								sceneUI.Pop(2);
							simple.sceneUI.Pop(2);
							} );
						}
					},
					() => {
					Debug.Log( "Connection Error" );
					}
				);
				// Requests run only once ExecuteThread is started as a coroutine on this
				// component.
				StartCoroutine( Singleton<ServerDataController>.Instance.ExecuteThread( 0.0f ) );
			}else{
				buy();
			}

			break;
			
		// Cancel returns to the age selection panel.
		case "CancelButton":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonBack );
			sceneUI.Pop<CrystalBuyPanelManager>( 2 );
			sceneUI.Push<YearSelectPanelManager>( 1 );
			break;
			
		default:
			base.HandleButton( caller );
			break;
		}
	}

	/// <summary>
	/// The forced overlay goes on first and covers the server round trip; every path below turns it
	/// off or leaves that to a result handler.
	/// </summary>
	private void buy(){
		Singleton<LoadingController>.Instance.ForceLoadingOn(0f);
		// Not purchasable: the controller is asked to resolve unconsumed purchases and buy()
		// stops. The generic failure text is shown only when purchaseErrorMessageType is None; for
		// any other type no message is shown here.
		if(!Singleton<SystemManager>.Instance.purchaseCont.IsPurchasable(true)){
			/* 購入できない状態を検出した場合の動作
			 * ・消化されていない収益が溜まっている場合：
			 * 	　未消化の収益を消化してから問題なく購入できる状態を確認した場合は
			 * 　消化した収益の情報の送信からサーバーへのやり直しを行なって
			 * 　サーバーへの送信に成功したら consume ( 消化する処理 ) を行なう
			 * */
			Singleton<SystemManager>.Instance.purchaseCont.ResolveUnconsumedPurchase();
			
			Singleton<LoadingController>.Instance.ForceLoadingOff();
			Debug.LogError("MessageType = "+Singleton<SystemManager>.Instance.purchaseCont.purchaseErrorMessageType);
			if( Singleton<SystemManager>.Instance.purchaseCont.purchaseErrorMessageType == PurchaseController.PurchaseMessageType.None ){
				ErrorMessage (PurchaseFailedErrorMessage);
			}
			return;
		}
		
		ShopConnection shop = new ShopConnection();
		Singleton<ServerDataController>.Instance.InitConnectionList();

		int _before_total = Singleton<SystemManager>.Instance.masterData.UserBase.GetTotalCrystal();

		Debug.Log("----======= Item ID"+Singleton <SystemManager>.Instance.masterData.PurchaseCristalMaster[CrystalType.CrystalIndex].ItemId);
		Singleton<ServerDataController>.Instance.InitConnectionList();

		// Opens a purchase for the selected item on the game server; on success the platform
		// purchase starts with that item id and the server's OpenPurchase.PurchaseId as a string.
		// No error callback is passed.
		Singleton<ServerDataController>.Instance.AddActionListener( 
		                                           shop.GetActionListenerOpenPurchase( Singleton<SystemManager>.Instance.masterData.PurchaseCristalMaster[CrystalType.CrystalIndex].ItemId), 
		                                           () => {
			bool _status = Singleton<SystemManager>.Instance.purchaseCont.Purchase( Singleton <SystemManager>.Instance.masterData.PurchaseCristalMaster[CrystalType.CrystalIndex].ItemId, Singleton<SystemManager>.Instance.masterData.OpenPurchase.PurchaseId.ToString() );

			// true means the purchase started; the overlay stays and the outcome arrives through
			// the handlers. false clears it and shows the could-not-start message.
			if( _status ){
				Singleton<LoadingController>.Instance.LoadingOn(0f);
			}else{
				Singleton <LoadingController>.Instance.ForceLoadingOff();
				ErrorMessage(PurchaseFailedNotStartErrorMessage);
			}
        },null);
		StartCoroutine( Singleton<ServerDataController>.Instance.ExecuteThread( 0.0f ) );


	}

	/// <summary>
	/// Platform payment failure: clears the overlay and shows the generic failure text.
	/// </summary>
	private void HandleOnPlatformPurchaseFailed(string error) {	// 課金決済失敗イベントハンドラ
		// エラーメッセージを表示する必要がある場合はここで表示の処理を行なう
		Debug.LogError("HandleOnPlatformPurchaseFailed:"+ error);
		
			Singleton<LoadingController>.Instance.ForceLoadingOff();
			ErrorMessage(PurchaseFailedErrorMessage);
	}

	/// <summary>
	/// Game server confirmed the purchase: clears both loading states and reports the amount using
	/// the statics set by the last CrystalType.ButtonBuy.
	/// </summary>
	private void HandleOnGameserverPurchaseSucceeded(string error) {	// ゲームサーバー購入成功イベントハンドラ
		Singleton<LoadingController>.Instance.ForceLoadingOff();
		Singleton<LoadingController>.Instance.LoadingOffComplete();		
		SimplePanelManager buySuccessPanel = SceneController.sharedUI.Insert<SimplePanelManager>( "UI_Panel_Simple", 102, 1 );

		// For example CrystalPrice 1000 and CrystalNum 13 give "虹の結晶を1000円で13個購入しました。".
		buySuccessPanel.Init("虹の結晶を" + CrystalType.CrystalPrice + "円で" + CrystalType.CrystalNum + "個購入しました。", "OK",
                    () =>
                    {
                        // OK closes the message, then refetches user base data so the next step
                        // sees the new crystal total.
                        buySuccessPanel.sceneUI.Pop(2);
                        Singleton<ServerDataController>.Instance.InitConnectionList();
                        Singleton<ServerDataController>.Instance.AddActionListener(new UserinfoConnection().GetActionListenerUserBaseData(), () =>
                        {
                            if (!battle_shop_flg)
                            {
                                // Outside the battle shop only the header parameters are redrawn.
                                Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().headePanel.UpdateParameter();
                            }
                            else
                            {
                                // In the battle shop this panel closes, then the continue panel
                                // opens with -1. GameObject.Find returns only active objects, so
                                // BattleShopScene must be looked up before SetActive(false) hides
                                // it.
                                sceneUI.Pop<CrystalBuyPanelManager>(2);
                                GameObject _shop_scene = GameObject.Find("BattleShopScene");
                                _shop_scene.SetActive(false);
                                _shop_scene.GetComponent<BattleShopSceneController>().DisableScene(true);
                                ContinuePanelManagerUI _continue_panel = Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Push<ContinuePanelManagerUI>(1);
                                _continue_panel.Init(-1);
                            }
                        }, null);
                        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0.0f));
                    } );
	}
	
	/// <summary>
	/// Game server rejected the purchase: logs the error, clears the overlay and shows the generic
	/// failure text.
	/// </summary>
	private void HandleOnGameserverPurchaseFailed(string error) {	// ゲームサーバー購入失敗イベントハンドラ
		// エラーメッセージを表示する必要がある場合はここで表示の処理を行なう
        Debug.LogError("HandleOnGameserverPurchaseFailed:" + error);
		Singleton<LoadingController>.Instance.ForceLoadingOff();
		ErrorMessage(PurchaseFailedErrorMessage);
	}

	/// <summary>
	/// Inserts a simple panel on the shared UI at 102, like the success panel, with just the
	/// message.
	/// </summary>
	private void ErrorMessage(string Message){
		SimplePanelManager buySuccessPanel = SceneController.sharedUI.Insert<SimplePanelManager>( "UI_Panel_Simple", 102, 1 );
		buySuccessPanel.Init( Message );
	}

	/// <summary>
	/// Purchase canceled: clears the overlay and shows the cancel text.
	/// </summary>
	private void HandleOnGameserverPurchaseCanceled(string error)
	{	// ゲームサーバー購入キャンセルイベントハンドラ
		Singleton<LoadingController>.Instance.ForceLoadingOff();
		ErrorMessage(PurchaseFailedCanceledMessage);
	}
}
