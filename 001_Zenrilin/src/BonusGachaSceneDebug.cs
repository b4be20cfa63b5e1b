/*
 * Debug entry that initialises the image downloader and the connection list, then queues the gacha
 * master request. When it completes, it pushes the bonus gacha panel for the first panel-gacha
 * master.
 */
using System.Linq;
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;

public class BonusGachaSceneDebug : MonoBehaviour {

	public void EventStart() {
		Singleton<AsyncImageDownload>.Instance.Init();
		
		Singleton<ServerDataController>.Instance.InitConnectionList();
		Singleton<ServerDataController>.Instance.AddActionListener(new MasterConnection().GetActionListenerGachaMaster(), () => {
			// First throws if no master has the パネルガチャ type.
			GachaMasterViewModel gachaMaster = Singleton<SystemManager>.Instance.masterData.GachaMaster.First(x=>x.GachaType == (int)ZenrilinCode.GachaType.パネルガチャ);
			BonusGachaPanelManagerUI panel = Singleton<DebugScene>.Instance.sceneUI.Push<BonusGachaPanelManagerUI>("UI_Panel_BonusGacha");
			panel.Init(gachaMaster);
		}, null);
		
		// The listener runs only once this coroutine processes the queued connection.
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}

}
