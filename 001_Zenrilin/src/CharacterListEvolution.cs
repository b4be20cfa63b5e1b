/*
 * Rebuilds the list of evolution bases. For each evolution recipe it adds one icon for every owned
 * character whose id matches the recipe's before-character, marking party members. It then sorts
 * the list, refreshes the info panel if there is one, and starts the alpha changers.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.User;

public class CharacterListEvolution : CharacterListBase {

	public void Init() {
		MasterData master = Singleton<SystemManager>.Instance.masterData;

		AllDelete();

		// Material candidates leave out characters in a party, but the base candidates below do
		// not, so a party member can be a base and never a material.
		UserEquipCharacterViewModel[] allEquipedCharacter = master.UserEquipCharacter.Where(x => !master.GetPartyEquipIds().Contains(x.EquipId)).ToArray();

		// The alpha targets are rebuilt alongside the icons, so only icons from this pass get
		// animated by ChangeStart.
		alphaChangerController.changeObjects.Clear();
		long[] partyEquipIds = master.GetPartyEquipIds();
		foreach(var evolutionMaster in master.EvolutionMaster) {
			UserEquipCharacterViewModel[] candidateCharas = master.UserEquipCharacter.Where(x => x.CharacterId == evolutionMaster.BeforeCharacterId).ToArray();
			foreach(UserEquipCharacterViewModel equipCharacter in candidateCharas) {
				if(equipCharacter != null) {
					CharacterIconEvolution icon = AddObject<CharacterIconEvolution>();

					// FirstOrDefault returns 0 when the equip id is absent, so this relies on 0
					// never being a real equip id.
					bool isParty = !(partyEquipIds.FirstOrDefault(x => x == equipCharacter.EquipId) == 0);
					icon.Init(equipCharacter, isParty, evolutionMaster, allEquipedCharacter);

					UIAlphaChanger alpha = icon.GetComponent<UIAlphaChanger>();
					if(alpha != null) {
						alphaChangerController.changeObjects.Add(alpha);
					}
				}
			}
		}
		Sort(Singleton<SystemManager>.Instance.CharacterSortType);

		//　ステータス情報を持っているなら
		if(characterListInfo != null) {
			characterListInfo.Init();
		}

		alphaChangerController.ChangeStart();
	}
}
