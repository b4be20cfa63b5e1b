/*
 * Debug starter for the evolution confirmation panel. It pushes the panel and creates one
 * CharacterIconEvolution under iconParent for each evolution whose before-character the user owns.
 * The first icon is then shown in the panel. OnGUI draws two buttons that re-initialise the panel
 * with the first or the second icon.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

public class EvolutionConfirmationSceneDebug : MonoBehaviour {

    public GameObject iconPrefab;
    public GameObject iconParent;

    private EvolutionConfirmationPanelManager confirmationPanel;

    private List<CharacterIconEvolution> icons = new List<CharacterIconEvolution>();

	public void EventStart () {
        confirmationPanel = Singleton<DebugScene>.Instance.sceneUI.Push<EvolutionConfirmationPanelManager>("UI_Panel_EvolutionConfirmation", 1);
        icons = new List<CharacterIconEvolution>();

        var master = Singleton<SystemManager>.Instance.masterData;
        // Owned characters that are not in any party; this array is handed to each icon along with
        // its evolution entry.
        var equipCharaList = master.UserEquipCharacter.Where(
            p => master.GetPartyEquipIds().Contains(p.EquipId) == false).ToArray();
        var partyEquipIds = master.GetPartyEquipIds();
        foreach (var evolutionMaster in master.EvolutionMaster)
        {
            var equipCharacter =
                master.UserEquipCharacter.FirstOrDefault(x => x.CharacterId == evolutionMaster.BeforeCharacterId);
            if (equipCharacter != null)
            {
                var target = NGUITools.AddChild(iconParent, iconPrefab).GetComponent<CharacterIconEvolution>();
                target.Awake();

                // 0 is the not-found default, so the character counts as a party member when its
                // EquipId appears in the party list.
                var isPartnar = partyEquipIds.FirstOrDefault(x => x == equipCharacter.EquipId) != 0;
                target.Init(equipCharacter, isPartnar, evolutionMaster, equipCharaList);
                icons.Add(target);
            }
        }
        // Needs at least one matching evolution; an empty list throws here.
        confirmationPanel.Init(icons[0]);
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "Window1"))
        {
            confirmationPanel.Init(icons[0]);
        }

        if (GUI.Button(new Rect(100, 0, 100, 100), "Window1"))
        {
            // icons[1] needs at least two matching evolutions.
            confirmationPanel.Init(icons[1]);
        }
    }
}
