/*
 * Sets up the party scene each time it becomes active: header, footer and home music, then the
 * first UI panel. A pending fusion result takes precedence over an evolution result, and each
 * result is cleared after use so the next enable shows the party index.
 */
using System.Linq;
using UnityEngine;

public class PartySceneController : SceneController {

	// シーンが有効になるときに通る.
	public override void EnableScene() {
		base.EnableScene();
		GlobalMenuSceneController scene = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		scene.SetHeader();
		scene.SetFooter(false);
		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.Home, true);

		if(Singleton<SystemManager>.Instance.masterData.FusionResult != null) {
			// First throws if no equip, character or skill record matches, so all three master
			// lookups must succeed.
			var equipCharacter = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x => x.EquipId == Singleton<SystemManager>.Instance.masterData.FusionResult.EquipId);
			var charaMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == equipCharacter.CharacterId);
			var skillMaster = Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster.First(x => x.SkillId == charaMaster.SkillId);

			// Only when both character level and skill level are at or above their maxima does it
			// return to base selection; otherwise it confirms with the same character.
			if(equipCharacter.Level >= charaMaster.MaxLevel && equipCharacter.SkillLevel >= skillMaster.MaxLevel) {
				var fusionBaseSelect = sceneUI.Push<FusionBaseSelectPanelManager>("UI_Panel_FusionBaseSelect");
				fusionBaseSelect.Init();
			} else {
				var fusionConfirm = sceneUI.Push<FusionConfirmationPanelManager>("UI_Panel_FusionConfirmation");
				fusionConfirm.Init(equipCharacter);
			}

			Singleton<SystemManager>.Instance.masterData.FusionResult = null;
		} else if(Singleton<SystemManager>.Instance.masterData.EvolutionResult != null) {
			var evolutionBaseSelect = sceneUI.Push<EvolutionBaseSelectPanelManager>("UI_Panel_EvolutionBaseSelect");
			evolutionBaseSelect.Init();

			Singleton<SystemManager>.Instance.masterData.EvolutionResult = null;
		} else {
			var top = sceneUI.Push<PartyIndexPanelManager>("UI_Panel_PartyIndex");
			top.Init();
		}
	}
}
