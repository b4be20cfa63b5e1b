/*
 * Debug harness for the gacha list panel. EventStart sets up image downloading and the server
 * connection list, registers a callback for the gacha master request, and starts the server
 * coroutine. When the callback runs, it keeps a copy of the full gacha master array in masters and
 * pushes the list panel. Each OnGUI button then overwrites the shared masterData.GachaMaster with
 * a subset of that copy and calls listPanel.Init again. The "def" button puts the full copy back.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using System.Linq;

public class GachaListSceneDebug : MonoBehaviour {
	GachaListPanelManagerUI listPanel;
	GachaMasterViewModel[] masters;

	List<GachaMasterViewModel> useList = new List<GachaMasterViewModel>();

	 public void EventStart () {

		Singleton<AsyncImageDownload> .Instance.Init ();

		Singleton<ServerDataController>.Instance.InitConnectionList ();

		MasterConnection mc = new MasterConnection ();
		ActionListener action = mc.GetActionListenerGachaMaster ();
		Singleton<ServerDataController>.Instance.AddActionListener (action, () => { 
			// The array is copied into a separate one because the buttons below replace
			// GachaMaster. Without this copy, the full list could not be restored or re-filtered.
			masters=new GachaMasterViewModel[Singleton<SystemManager>.Instance.masterData.GachaMaster.Length];
			Singleton<SystemManager>.Instance.masterData.GachaMaster.CopyTo(masters,0);

			listPanel=Singleton<DebugScene>.Instance.sceneUI.Push<GachaListPanelManagerUI>("UI_Panel_GachaList");
			listPanel.Init(GachaListPanelManagerUI.Type.NotDispButton);
		});

		// The listener is registered before the coroutine starts, so the callback is already in
		// place when the request is processed.
		StartCoroutine (Singleton<ServerDataController>.Instance.ExecuteThread (0f));
	}
		
	/// <summary>
	/// The buttons sit 100px apart along the top row. The else-if chain handles at most one click
	/// per GUI event.
	/// </summary>
	void OnGUI(){
		if (GUI.Button (new Rect (0f, 0f, 100f, 100f), "def")) {
			Singleton<SystemManager>.Instance.masterData.GachaMaster=masters;
			listPanel.Init(GachaListPanelManagerUI.Type.NotDispButton);
		} else if (GUI.Button (new Rect (100f, 0f, 100f, 100f), "1")) {
			useList.Clear ();
			// First throws if no master of type 2 or type 1 exists, so every numbered button
			// requires both types.
			useList.Add (masters.First (x => x.GachaType == 2));
			useList.Add (masters.First (x => x.GachaType == 1));
			Singleton<SystemManager>.Instance.masterData.GachaMaster=useList.ToArray();
			listPanel.Init(GachaListPanelManagerUI.Type.NotDispButton);
		} else if (GUI.Button (new Rect (200f, 0f, 100f, 100f), "2")) {
			useList.Clear ();
			useList.Add (masters.First (x => x.GachaType == 2));
			useList.Add (masters.First (x => x.GachaType == 1));
			// Take(1) returns zero or one element, so a missing type 3 master is tolerated here,
			// unlike with First.
			useList.AddRange (masters.Where (x=>x.GachaType==3).Take(1).ToArray());
			Singleton<SystemManager>.Instance.masterData.GachaMaster=useList.ToArray();
			listPanel.Init(GachaListPanelManagerUI.Type.NotDispButton);
		} else if (GUI.Button (new Rect (300f, 0f, 100f, 100f), "3")) {
			useList.Clear ();
			useList.Add (masters.First (x => x.GachaType == 2));
			useList.Add (masters.First (x => x.GachaType == 1));
			useList.AddRange (masters.Where (x=>x.GachaType==3).Take(2).ToArray());
			Singleton<SystemManager>.Instance.masterData.GachaMaster=useList.ToArray();
			listPanel.Init(GachaListPanelManagerUI.Type.NotDispButton);
		}else if (GUI.Button (new Rect (400f, 0f, 100f, 100f), "4")) {
			useList.Clear ();
			useList.Add (masters.First (x => x.GachaType == 2));
			useList.Add (masters.First (x => x.GachaType == 1));
			useList.AddRange (masters.Where (x=>x.GachaType==3).Take(3).ToArray());
			Singleton<SystemManager>.Instance.masterData.GachaMaster=useList.ToArray();
			listPanel.Init(GachaListPanelManagerUI.Type.NotDispButton);
		}else if (GUI.Button (new Rect (500f, 0f, 100f, 100f), "5")) {
			useList.Clear ();
			useList.Add (masters.First (x => x.GachaType == 2));
			useList.Add (masters.First (x => x.GachaType == 1));
			useList.AddRange (masters.Where (x=>x.GachaType==3).Take(4).ToArray());

			// The list is topped up with a repeat of the first type 3 master. With 3 type 3
			// masters, the list holds 2 + 3 = 5 entries, so one duplicate is added to make 6. With
			// 4 or more, it already holds 6 and nothing is added. With none, First throws.
			if(useList.Count<6){
				useList.Add (masters.First (x => x.GachaType == 3));
			}

			Singleton<SystemManager>.Instance.masterData.GachaMaster=useList.ToArray();

			listPanel.Init(GachaListPanelManagerUI.Type.NotDispButton);
		}
	}
}
