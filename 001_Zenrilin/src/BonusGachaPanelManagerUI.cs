/*
 * Displays a panel gacha as a carousel of featured entries, with dot indicators, auto-advance,
 * swipes, arrow buttons and an execute button that depends on the current sheet's status. Init
 * must run first. It stores the master, builds the frames and dots, reads price and draw count
 * from the shared PanelGachaView, and takes the status of the current sheet. Every index change
 * goes through UpdateView, which restarts the repeating AutoRunInformation timer, so the next
 * auto-advance waits a full changeInfoTime after any manual move. Execute checks the currency
 * type, then the crystal balance, then the member check, before it opens a confirmation panel.
 */
using UnityEngine;
using System.Linq;
using static ZenrilinCode;
using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.Master;
using Assets.Common.Scripts.Util;

public class BonusGachaPanelManagerUI : UIPanelManager {
	
	/// <summary>
	/// Shown in place of executing when the current sheet status is 終了.
	/// </summary>
	private const string TextGacha_NotExecution = "現在このガチャを\n引くことができません";
	
	[SerializeField]
	private float							changeInfoTime = 3f;
	
	[SerializeField]
	private UIDynamicLampSwitch				dotObject;
	
	[SerializeField]
	private GachaFrameInformation			gachaInfo;
	
	[SerializeField]
	private UILabel							executeNameLabel;
	[SerializeField]
	private UILabel							executePriceLabel;
	
	[SerializeField]
	private SimpleSwipe						swipe;
	
	[SerializeField]
	private GameObject						detailButton;
	
	[SerializeField]
	private GameObject						executionButton;
	
	/// <summary>
	/// Set by Init and read by almost every other method, so Init must come before any button,
	/// swipe or timer handler runs.
	/// </summary>
	private GachaMasterViewModel			gachaMaster;
	
	/// <summary>
	/// Keeps its previous value when Init finds no sheet matching CurrentSheetNumber. It decides
	/// both whether Execute runs and how the execute button is tinted.
	/// </summary>
	private PanelGachaSheetStatus			currentSheetStatus;
	
	#region MonoBehaviour
	
	void Awake() {
		base.Awake();
		// Clears handlers already on the swipe before assigning. The mapping is crossed: a left
		// swipe advances right, and a right swipe goes left.
		swipe.ResetOnEvent();
		swipe.onLeft = this.OnLeftSwipe;
		swipe.onRight = this.OnRightSwipe;
	}
	
	void OnEnable() {
		// Cancels any pending auto-advance on enable. The timer restarts only through UpdateView
		// or the return callback of Detail.
		StopInfoChange();
	}
	
	#endregion

    protected override void HandleButton(UIWidgetActionButton caller) {
        switch (caller.name) {
            case "Button_Execute":
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				// When the status is 終了, a one-button notice opens instead, and its OK button
				// removes it again.
				if (currentSheetStatus != PanelGachaSheetStatus.終了) {
					Execute();
				} else {
					SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 211, 1);
					panel.Init(TextGacha_NotExecution, "OK", () => {
						Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
						SceneController.sharedUI.Remove<SimplePanelManager>(2);
					});
				}
				break;
			case "Button_Detail":
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				Detail();
				break;
			case "Button_Right":
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				ChangeRight();
				break;
			case "Button_Left":
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				ChangeLeft();
				break;
			default:
				base.HandleButton(caller);
				break;
		}
	}
	
	#region Event
	
	/// <summary>
	/// dispIndex must be within 0 to GachaFeaturedMasters.Length-1, because UpdateView indexes the
	/// array with it directly.
	/// </summary>
	public void Init(GachaMasterViewModel gachaMaster, int dispIndex = 0) {
		this.gachaMaster = gachaMaster;
		
		dotObject.Init(gachaMaster.GachaFeaturedMasters.Length);
		gachaInfo.Init(gachaMaster, dispIndex);
		
		UpdateView(dispIndex);
		
		//実行ボタンの更新
		int price = Singleton<SystemManager>.Instance.PanelGachaView.Price;
		int num = Singleton<SystemManager>.Instance.PanelGachaView.ExecuteNum;
		// With ExecuteNum 10 and Price 300, the labels read "10連ガチャ" and "300個". Price is the cost
		// of the whole execution, the same value CrystalGacha compares with the balance.
		executeNameLabel.text = num + "連ガチャ";
		executePriceLabel.text = price + "個";
		
		//サーバーから持ってきた情報はここではコマごとになっていて、シートを取り出すことは不可能
		//ので、今いるシートの情報を持ってきているので、ここで取得するためにシートを取り出す
		PanelGachaSheetViewModel sheet = Singleton<SystemManager>.Instance.PanelGachaView.PanelGachaSheetViewModels.FirstOrDefault(x => x.SheetNumber == Singleton<SystemManager>.Instance.PanelGachaView.CurrentSheetNumber);
		// If no sheet has the current number, the status is left unchanged.
		if (sheet != null) {
			currentSheetStatus = (PanelGachaSheetStatus)sheet.SheetStatus;
		}
		
		// Must come after the status is read, because the tint depends on it.
		SetExecutionButtonColor();

		SetGlobalMenu();
	}

	/// <summary>
	/// Rebuilds the title bar with the gacha name, a list button that opens the gacha list, and a
	/// web button that opens the rate page. Called from Init and again from Detail's return
	/// callback.
	/// </summary>
	public void SetGlobalMenu() {
		GlobalMenuSceneController gmCtrl = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		gmCtrl.SetTitleBar(gachaMaster.Name,
					()=>{
						GachaListPanelManagerUI panel = SceneController.sharedUI.Insert<GachaListPanelManagerUI>("UI_Panel_GachaList", 211, 1);
						panel.Init(GachaListPanelManagerUI.Type.List);
					}, 
					"gacha_btn_session", 
					()=>{
						// The rate path gets gid first, then sid appended, both through
						// WithParamater.
						string _url = StringUtil.WithParamater("/Gacha/Rate2","gid", gachaMaster.GachaId.ToString());
						_url = StringUtil.WithParamater(_url,"sid", gachaMaster.SelectId.ToString());
						SetWebViewDialogPanel("確率表記", _url);
					},
					"gacha_btn_web"
			);
	}

	//左側に移動
	public void ChangeLeft() {
		// Reads the current position from dotObject.dispIndex and wraps: with 5 entries, moving
		// left from 0 gives 4.
		int index = (dotObject.dispIndex <= 0) ? gachaMaster.GachaFeaturedMasters.Length - 1 : dotObject.dispIndex - 1;
		UpdateView(index);
	}
	
	//右側に移動
	public void ChangeRight() {
		// Wraps the other way: with 5 entries, moving right from 4 gives 0.
		int index = (dotObject.dispIndex >= gachaMaster.GachaFeaturedMasters.Length - 1) ? 0 : dotObject.dispIndex + 1;
		UpdateView(index);
	}
	
	/// <summary>
	/// Stopping before starting keeps a single repeating invoke and resets its countdown. The
	/// detail button is shown only when the entry's CharacterId is greater than 0.
	/// </summary>
	private void UpdateView(int dispIndex) {
		dotObject.On(dispIndex);
		gachaInfo.Change(dispIndex);
		
		StopInfoChange();
		StartInfoChange();
		
		detailButton.SetActive(gachaMaster.GachaFeaturedMasters[dispIndex].CharacterId > 0);
	}
	
	//WebViewDialogを表示させる
	private void SetWebViewDialogPanel(string titleName, string accessUrl) {
		WebViewDialogPanelManager panel = SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", 211);
		panel.Init(titleName, accessUrl, false);
		// Empty close action: this panel has nothing to restore when the web view closes.
		panel.SetAction(()=>{

		});
	}

	//キャラクター詳細に移動
	private void Detail() {
		
		// The character comes from the entry the dots currently mark.
		int charaID = gachaMaster.GachaFeaturedMasters[dotObject.dispIndex].CharacterId;
		
		CharacterMasterViewModel charaMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.FirstOrDefault(x => x.CharacterId == charaID);
		// When no character master has that id, nothing happens and the carousel keeps running.
		if (charaMaster != null) {
			StopInfoChange();
			// The timer is stopped and this panel removed before the detail panel opens. The
			// callback pushes the panel back by name, rebuilds the title bar and restarts the
			// carousel.
			sceneUI.Remove<BonusGachaPanelManagerUI>(name, 2);
			
			CharacterDetailInfoSceneManager detailSceneManager = SceneController.sharedUI.Insert<CharacterDetailInfoSceneManager>("UI_Panel_CharacterDetailInfo", 99, 1);
			
			detailSceneManager.Init(charaMaster,
									()=>{
										sceneUI.Push<BonusGachaPanelManagerUI>(name);
										SetGlobalMenu();
										StartInfoChange();
									}, "キャラ詳細", true);
		}
	}

	//ガチャ実行確認
	public void Execute() {
		
		// Only 虹の結晶 is handled. Any other currency type logs an error and executes nothing.
		switch ((CurrencyType)gachaMaster.CurrencyType) {
			case CurrencyType.虹の結晶 :
				CrystalGacha();
				break;
			default :
				Debug.LogError("CurrencyType Type Error");
				break;
		}
		
	}
	
	//課金ガチャ実行確認
	private void CrystalGacha() {
		
		//必要な虹の結晶
		int needCrystalNum = Singleton<SystemManager>.Instance.PanelGachaView.Price;
		
		//自分の虹の結晶
		int crystalNum = Singleton<SystemManager>.Instance.masterData.UserBase.GetTotalCrystal();
		
		// The price is taken as is, not multiplied by ExecuteNum. With a balance of 250 and a
		// price of 300, the shortage dialog opens.
		if(crystalNum < needCrystalNum) {
			SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 101);
			panel.Init("虹の結晶が足りません\n虹の結晶を購入しますか？",
					   "購入する",
						()=>{
							// Both buttons pop the dialog, and the buy button then also changes to
							// ShopScene.
							panel.sceneUI.Pop(2);
							Singleton<SceneManager>.Instance.ChangeScene("ShopScene", true, true, null, null,false);
						},
					   "キャンセル",
						()=>{
							panel.sceneUI.Pop(2);
						});
		} else {
			CharacterMemberCheck c = new CharacterMemberCheck();
			// The confirmation opens only when the check returns false. When it returns true,
			// nothing more happens here.
			if(!c.Execute()) {
				GachaConfirmationPanelManager gcPanel = sceneUI.Insert<GachaConfirmationPanelManager>("UI_Panel_GachaConfirmation", 101);
				// The button's label text is reused as the confirmation title, with Mode.Bonus and
				// an empty callback.
				gcPanel.Init(string.Format("★3以上が確定!!\n[ffff00]{0}個[ffffff]の[ffff00]虹の結晶[ffffff]を使って\n{1}に挑戦しますか？", needCrystalNum, gachaMaster.Name), string.Format("所持 虹の結晶：{0}個", crystalNum), executeNameLabel.text, true, gachaMaster.GachaId, gachaMaster.SelectId, Singleton<SystemManager>.Instance.PanelGachaView.ExecuteNum, GachaIndexPanelManager.Mode.Bonus, ()=>{});
			}
		}
	}
	
	//自動カルーセル開始
	private void StartInfoChange() {
		// The method is named by a string here and in StopInfoChange, so renaming
		// AutoRunInformation breaks both calls without a compile error.
		this.InvokeRepeating("AutoRunInformation", changeInfoTime, changeInfoTime);
	}
	
	//自動カルーセル破棄
	private void StopInfoChange() {
		this.CancelInvoke("AutoRunInformation");
	}

	//紹介キャラ自動で変更
	private void AutoRunInformation() {
		// Auto-advance always moves right and wraps back to the first entry after the last.
		ChangeRight(); 
	}
	
	//左にのスワイプ
	private void OnLeftSwipe(SwipeGesture gesture) {
		Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
		ChangeRight();
	}
	
	private void OnRightSwipe(SwipeGesture gesture) {
		Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
		ChangeLeft();
	}
	
	//実行ボタンのカラーの調整
	private void SetExecutionButtonColor() {
		// With the default overload, inactive child widgets are not returned and so keep their
		// color. Widgets turn gray (0.5) when the status is 終了 and white otherwise.
		UIWidget[] widgets = executionButton.GetComponentsInChildren<UIWidget>();
		foreach (UIWidget w in widgets) {
			if (currentSheetStatus != PanelGachaSheetStatus.終了) {
				w.color = new Color(1, 1, 1);
			} else {
				w.color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
	}
	
	#endregion

}
