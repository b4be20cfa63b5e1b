/*
 * Debug harness: EventStart pushes the purchase success panel, and two on-screen buttons re-init
 * it as a character or friend slot expansion with previous counts 20 and 5.
 */
using UnityEngine;

public class SuccessDebug : MonoBehaviour {

	SuccessPanelManager successPanel;

	public void EventStart(){
		successPanel = Singleton <DebugScene>.Instance.sceneUI.Push<SuccessPanelManager>( "UI_Panel_GoodsBuySuccess",1);
	}

	void OnGUI () {
		// successPanel is null until EventStart has run.
		if (GUI.Button(new Rect (0, 0, 100, 100), "Character")) {
			successPanel.Init("キャラ枠を拡張しました",ShopIndexPanelManager.ShopGoodsType.CharacterLimit, 20,null);
		}
		if (GUI.Button(new Rect (100, 0, 100, 100), "Friend")) {
			successPanel.Init("フレンド枠を拡張しました",ShopIndexPanelManager.ShopGoodsType.FriendLimit, 5,null);
		}

	}
}
