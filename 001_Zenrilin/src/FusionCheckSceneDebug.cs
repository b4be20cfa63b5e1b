/*
 * Debug harness for the fusion check window. EventStart fills ten CharacterIconSelect slots from
 * fixed indices of the user's equip characters, which needs at least 15 entries because index 14
 * is used. It then pushes the check panel with the first two icons. The OnGUI buttons re-run Init
 * with ten or four icons, so layouts for different selection counts can be compared without
 * leaving the scene. The List<CharacterIconSelect> entries are added to a List<CharacterIconTap>,
 * so CharacterIconSelect must derive from CharacterIconTap.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FusionCheckSceneDebug : MonoBehaviour {
    public List<CharacterIconSelect> icons;
    List<CharacterIconTap> useIcon;
    FusionCheckPanelManager fusionCheckPanel;

    // debugScene Enable時に呼び出し
    public void EventStart() {

        // Indices 8 and 9 take equip characters 10 and 14 rather than 8 and 9, which gives this
        // list a different mix of characters.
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

        // useIcon is reused by the OnGUI buttons, which clear and refill it before each re-Init.
        useIcon  = new List<CharacterIconTap>();
        useIcon.Add(icons[0]);
        useIcon.Add(icons[1]);

        fusionCheckPanel = Singleton<DebugScene>.Instance.sceneUI.Push<FusionCheckPanelManager>("UI_Panel_FusionCheck", 1);
        // The base equip id 0 and cost 100 are fixed. They only affect the point label and what
        // Yes would send.
        fusionCheckPanel.Init(0, useIcon.ToArray(), 100);
    }

    void OnGUI() {
        if (GUI.Button(new Rect(0, 0, 100, 100), "Window1")) {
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
            // Calling Init again on the same panel relies on its Awake-cached defaults, so the
            // window size is recomputed from the original each time.
            fusionCheckPanel.Init(0, useIcon.ToArray(), 100);
        }

        if (GUI.Button(new Rect(100, 0, 100, 100), "Window2")) {
            useIcon.Clear();
            useIcon.Add(icons[5]);
            useIcon.Add(icons[6]);
            useIcon.Add(icons[7]);
            useIcon.Add(icons[8]);
            fusionCheckPanel.Init(0, useIcon.ToArray(), 100);
        }
    }
}
