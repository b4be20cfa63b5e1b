/*
 * Shows the result of a shop purchase. Init sets the message and an optional callback. For
 * character or friend limit goods, it renders the previous count next to the current maximum and
 * shows the matching icon. OK runs the callback, refreshes the global header, closes the panel and
 * updates the shop index panel found on the same UI.
 */
using UnityEngine;
using DG.Tweening;
using Global;

public class SuccessPanelManager : UIPanelManager {

	[SerializeField]
	private UILabel messageLabel;

	[SerializeField]
	public UILabel possessionLabel;

	[SerializeField]
	private GameObject charaIcon;
	
	[SerializeField]
	private GameObject friendIcon;

	/// <summary>
	/// Set by Init; may be null.
	/// </summary>
	private System.Action _action;

	/// <summary>
	/// Handles the button.
	/// </summary>
	/// <param name="caller">Caller.</param>
	protected  override void HandleButton( UIWidgetActionButton caller ) {
		switch( caller.name ) {

		case "Button_OK":
				Singleton <SoundController>.Instance.Effect.Play_System( SoundConst.SoundEffectDetail_System.ButtonPush );
				if (_action != null)
					_action.Invoke();
				// Callback first, then header refresh, then closing this panel and refreshing the
				// shop index frame.
				Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().headePanel.UpdateParameter();
				sceneUI.Pop( 2 );
				ShopIndexPanelManager shopPanel = sceneUI.Find <ShopIndexPanelManager>( "UI_Panel_ShopIndex" );
				shopPanel.UpdateFrame();
			break;
		default:
			base.HandleButton( caller );
			break;
		}
	}

	public void Init(string message, ShopIndexPanelManager.ShopGoodsType type,int preNum, System.Action action = null){
		messageLabel.text = message;
		_action = action;
		
		// Other goods types leave the possession label and icons as they were.
		switch (type) {
		case ShopIndexPanelManager.ShopGoodsType.CharacterLimit:
			// preNum 20 with a maximum of 25 shows "20→[ffff00]25[FFFFFF]": NGUI color tags turn
			// the new value yellow and reset to white.
			possessionLabel.text = string.Format("所持 キャラ枠：{0}→[ffff00]{1}[FFFFFF]",preNum, Singleton <SystemManager>.Instance.masterData.UserBase.GetMaxCharacterNum());
			charaIcon.SetActive(true);
			friendIcon.SetActive(false);
			break;
		case ShopIndexPanelManager.ShopGoodsType.FriendLimit:
			possessionLabel.text = string.Format("所持 フレンド枠：{0}→[ffff00]{1}[FFFFFF]", preNum,Singleton <SystemManager>.Instance.masterData.UserBase.GetMaxFriendNum());
			charaIcon.SetActive(false);
			friendIcon.SetActive(true);
			break;
		}
	}
}
