/*
 * Debug harness for the sale check dialog. It fills ten icons from fixed UserEquipCharacter
 * entries and opens the dialog with two of them and 100 points. It then draws two IMGUI buttons
 * that call Init again with a larger or smaller selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaleCheckSceneDebug : MonoBehaviour
{
	/// <summary>
	/// Must hold at least ten icons for the fixed indexes below.
	/// </summary>
	public List<CharacterIconSelect> icons;

	/// <summary>
	/// Reused each time the dialog is filled again, and cleared before each new selection.
	/// </summary>
	List<CharacterIconTap> useIcon;

	SaleCheckPanelManager saleCheckPanel;

	/// ◆シーンスタート
	public void EventStart()
	{
		// UserEquipCharacter needs at least 15 entries, because icons 8 and 9 read entries 10 and
		// 14.
		icons[0].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[0], false, true);
		icons[1].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[1], false, true);
		icons[2].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[2], false, true);
		icons[3].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[3], false, true);
		icons[4].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[4], false, true);
		icons[5].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[5], false, true);
		icons[6].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[6], false, true);
		icons[7].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[7], false, true);
		icons[8].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[10], false, true);
		icons[9].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[14], false, true);

		useIcon = new List<CharacterIconTap>();
		useIcon.Add(icons[0]);
		useIcon.Add(icons[1]);

		// The dialog is pushed onto the debug scene's UI and kept, so the buttons can call Init on
		// it again.
		saleCheckPanel = Singleton<DebugScene>.Instance.sceneUI.Push<SaleCheckPanelManager>("UI_Panel_SaleCheck", 1);
		saleCheckPanel.Init(useIcon.ToArray(), 100);
	}

	void OnGUI(){
		// Window1 selects all ten icons, to show the layout for a full selection.
		if(GUI.Button(new Rect(0, 0, 100, 100), "Window1")){

			useIcon.Clear();
			useIcon.Add(icons[0]);
			useIcon.Add(icons[1]);
			useIcon.Add(icons[2]);
			useIcon.Add(icons[3]);
			useIcon.Add(icons[4]);
			useIcon.Add(icons[5]);
			useIcon.Add(icons[6]);
			useIcon.Add(icons[7]);
			useIcon.Add(icons[8]);
			useIcon.Add(icons[9]);
			saleCheckPanel.Init(useIcon.ToArray(), 100);
		}
		// Window2 selects four icons, to show the layout for a smaller selection.
		if(GUI.Button(new Rect(100, 0, 100, 100), "Window2")){
			useIcon.Clear();
			useIcon.Add(icons[5]);
			useIcon.Add(icons[6]);
			useIcon.Add(icons[7]);
			useIcon.Add(icons[8]);
			saleCheckPanel.Init(useIcon.ToArray(), 100);
		}
	}
}
