/*
 * Debug harness: EventStart pushes a goods-buy panel onto the debug scene's UI, and three OnGUI
 * buttons re-run its Init for stamina, character slots or friend slots, with no close callback.
 */
using UnityEngine;

public class GoodsBuyDebug : MonoBehaviour 
{
    GoodsBuyPanelManager goodsBuyPanel;

    public void EventStart()
    {
        // This must run before any OnGUI button is pressed, because each button calls Init on the
        // panel stored here.
        goodsBuyPanel = Singleton<DebugScene>.Instance.sceneUI.Push<GoodsBuyPanelManager>("UI_Panel_GoodsBuy", 1);
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "Stamina"))
        {
            goodsBuyPanel.Init(ShopIndexPanelManager.ShopGoodsType.Stamina);
        }
        if (GUI.Button(new Rect(100, 0, 100, 100), "Character"))
        {
            goodsBuyPanel.Init(ShopIndexPanelManager.ShopGoodsType.CharacterLimit);
        }
        if (GUI.Button(new Rect(200, 0, 100, 100), "Friend"))
        {
            goodsBuyPanel.Init(ShopIndexPanelManager.ShopGoodsType.FriendLimit);
        }
    }
}
