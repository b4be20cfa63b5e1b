/*
 * Confirmation panel inserted by the year select panel for age bands 0 and 1. OK replaces it with
 * the crystal purchase panel. Cancel returns to the shop index, or to year select in the battle
 * shop. Init sets a title bar only outside the battle shop.
 */
using UnityEngine;
using Global;

public class YearLow20PanelManager : UIPanelManager {

	public bool battle_shop_flg = false;

	protected override void Awake () {
		base.Awake();
	}

	public void Init(){
		if (!battle_shop_flg) {
			GlobalMenuSceneController _sc = Singleton <SceneManager>.Instance.GetSceneController <GlobalMenuSceneController>();			
			// The title bar's back action opens the purchase panel at 211 instead of returning to
			// the shop.
			_sc.SetTitleBar( "年齢確認", () => {
				sceneUI.Pop( 2 );
				CrystalBuyPanelManager crystal_buy= sceneUI.Push<CrystalBuyPanelManager>("UI_Panel_CrystalBuy",211);
				crystal_buy.Init();
			});
		}
	}
	
	protected  override void HandleButton( UIWidgetActionButton caller ) {
		switch( caller.name ) {
			
		case "Button_Ok":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonPush );
			Button_Ok();
			break;
			
		// Outside the battle shop cancel returns to the shop index; in the battle shop it reopens
		// year select at 211.
		case "Button_Cancle":
			Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonBack );
			if (!battle_shop_flg) {
				sceneUI.Pop( 2 );
				ShopIndexPanelManager shop_index= sceneUI.Push<ShopIndexPanelManager>("UI_Panel_ShopIndex",1);
				shop_index.Init();
			} else {
				sceneUI.Pop( 2 );
				YearSelectPanelManager year_select= sceneUI.Push<YearSelectPanelManager>("UI_Panel_YearSelect",211);
				year_select.Init();
			}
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
			
		// Same as the slider handler: only empty names stop here.
		case "":
			break;
			
		default:
			base.HandleToggle( caller );
			break;
		}
	}

	/// <summary>
	/// Pops this panel and opens the purchase panel at 99; its Init subscribes the purchase result
	/// handlers.
	/// </summary>
	private void Button_Ok(){
		if (!battle_shop_flg) {
			sceneUI.Pop(2);
			CrystalBuyPanelManager crystal_buy = sceneUI.Push<CrystalBuyPanelManager>("UI_Panel_CrystalBuy",99);
			crystal_buy.Init();
		} else {
			sceneUI.Pop( 2 );
			CrystalBuyPanelManager crystal_buy = sceneUI.Push<CrystalBuyPanelManager>("UI_Panel_CrystalBuy",99);
			crystal_buy.Init();
		}
	}
}
