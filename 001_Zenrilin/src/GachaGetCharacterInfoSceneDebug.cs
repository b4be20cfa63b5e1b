/*
 * Debug harness for the character info panel. EventStart hides the touch filter, queues a gacha
 * execute request and the user base and equipped-character requests, then starts them. When the
 * user data succeeds, GachaExecute pushes the info panel and keeps a reference to it. OnGUI draws
 * six buttons, each passing the stored result at index 0 to 5 to PushPanel. PushPanel shows the
 * touch filter and starts the animated reveal for that result's equipped character.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using System.Linq;
using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.User;

public class GachaGetCharacterInfoSceneDebug : MonoBehaviour {

	public GameObject touchFilter;

	GachaGetCharacterInfoPanelManager getCharaInfoPanel;

	public void EventStart() {
		touchFilter.gameObject.SetActive(false);
		Singleton<ServerDataController>.Instance.InitConnectionList();
		Singleton<ServerDataController>.Instance.AddActionListener(
			new GachaConnection().GetActionListenerExecute(100, 1, 10),
			()=>{},
			()=>{
				Debug.LogError("Connection Error");
			}
		);

		UserinfoConnection userinfo = new UserinfoConnection();
		var listener0 = userinfo.GetActionListenerUserBaseData();
		var listener1 = userinfo.GetActionListenerUserEquipCharacterData();
		Singleton<ServerDataController>.Instance.AddActionListeners(
			new ActionListener[]{listener0, listener1},			
			GachaExecute, 
			()=>{
				Debug.LogError("Connection Error");
			}
		);
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));
	}

	void GachaExecute() {
		getCharaInfoPanel = Singleton<DebugScene>.Instance.sceneUI.Push<GachaGetCharacterInfoPanelManager>("UI_Panel_GachaGetCharacterInfo", 1);
	}

	void OnGUI() {
		if(GUI.Button(new Rect(0f, 0f, 100f, 100f), "rarity1"))
		{
			// Each button needs the stored result to have an entry at its index and needs
			// GachaExecute to have already assigned getCharaInfoPanel.
			PushPanel(Singleton<SystemManager>.Instance.GachaResult.GachaResults[0]);
		}
		if(GUI.Button(new Rect(100f, 0f, 100f, 100f), "rarity2"))
		{
			PushPanel(Singleton<SystemManager>.Instance.GachaResult.GachaResults[1]);
		}
		if(GUI.Button(new Rect(200f, 0f, 100f, 100f), "rarity3"))
		{
			PushPanel(Singleton<SystemManager>.Instance.GachaResult.GachaResults[2]);
		}
		if(GUI.Button(new Rect(300f, 0f, 100f, 100f), "rarity4"))
		{
			PushPanel(Singleton<SystemManager>.Instance.GachaResult.GachaResults[3]);
		}
		if(GUI.Button(new Rect(400f, 0f, 100f, 100f), "rarity5"))
		{
			PushPanel(Singleton<SystemManager>.Instance.GachaResult.GachaResults[4]);
		}
		if(GUI.Button(new Rect(500f, 0f, 100f, 100f), "rarity6"))
		{
			PushPanel(Singleton<SystemManager>.Instance.GachaResult.GachaResults[5]);
		}
	}

	void PushPanel(GachaResult result)
	{
		// The touch filter is turned on here and is not turned off again in this class.
		touchFilter.gameObject.SetActive(true);
		// Passing true opens the reveal stage first; with no endAction, finishing only pops the
		// panel.
		getCharaInfoPanel.Init(
			Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x=>x.EquipId == result.EquipId), 
			true, null
		);
	}
}
