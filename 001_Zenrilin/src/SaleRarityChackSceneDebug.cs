/*
 * Debug harness for the rarity warning panel. It fills ten icons from two fixed UserEquipCharacter
 * entries, opens the panel with all ten and 100 points, and draws two IMGUI buttons that call Init
 * again with ten or five icons.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaleRarityChackSceneDebug : MonoBehaviour
{
	/// <summary>
	/// Must hold at least ten icons for the fixed indexes below.
	/// </summary>
	public List<CharacterIconSelect> icons;

	/// <summary>
	/// Reused for each new selection and cleared before it is filled again.
	/// </summary>
	List<CharacterIconTap> useIcon;

	SaleRarityChackPanelManager saleRarityPanel;

	/// ◆シーンスタート
	public void EventStart()
	{
		// Alternates entries 10 and 14, so UserEquipCharacter needs at least 15 entries; the shown
		// rarities depend only on those two characters.
		icons[0].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[10], false, true);
		icons[1].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[14], false, true);
		icons[2].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[10], false, true);
		icons[3].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[14], false, true);
		icons[4].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[10], false, true);
		icons[5].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[14], false, true);
		icons[6].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[10], false, true);
		icons[7].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[14], false, true);
		icons[8].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[10], false, true);
		icons[9].Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[14], false, true);

		useIcon = new List<CharacterIconTap>();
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

		// Kept after pushing, so the buttons can call Init on the same panel again.
		saleRarityPanel = Singleton<DebugScene>.Instance.sceneUI.Push<SaleRarityChackPanelManager>("UI_Panel_SaleRarityCheck", 1);
		saleRarityPanel.Init(useIcon.ToArray(), 100);
	}

	void OnGUI(){
		// Window1 selects all ten icons again.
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
			saleRarityPanel.Init(useIcon.ToArray(), 100);
		}
		// Window2 selects the first five icons, to show the layout for a shorter selection.
		if(GUI.Button(new Rect(100, 0, 100, 100), "Window2")){
			useIcon.Clear();
			useIcon.Add(icons[0]);
			useIcon.Add(icons[1]);
			useIcon.Add(icons[2]);
			useIcon.Add(icons[3]);
			useIcon.Add(icons[4]);
			saleRarityPanel.Init(useIcon.ToArray(), 100);
		}
	}
}
