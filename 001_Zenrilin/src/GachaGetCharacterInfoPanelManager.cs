/*
 * Panel wrapper that puts CharaGetController on the gacha character info screen. Init looks up the
 * character's master record to get its group id, then sets up and plays the gacha-result voice. It
 * then passes the character to the controller with a callback that pops the panel and afterward
 * runs the caller's endAction if one was given. The button, slider and toggle handlers otherwise
 * forward to the base class.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using System.Linq;
using Zenrilin.Core.ViewModel.User;
using SoundConst;

public class GachaGetCharacterInfoPanelManager : UIPanelManager {

	[SerializeField]
	CharaGetController charaGetController;

    protected override void Awake()
    {
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            default:
                break;

        }
        // Every button is forwarded, since the switch above has only an empty default.
        base.HandleButton(caller);
    }

    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            case "":
                break;
            default:
                base.HandleSlider(caller);
                break;

        }
    }

    protected override void HandleToggle(UIWidgetActionToggle caller)
    {
        switch (caller.name)
        {
            case "":
                break;
            default:
                base.HandleToggle(caller);
                break;

        }
    }

    public void Init(UserEquipCharacterViewModel equipCharacter, bool isAnimation, System.Action endAction)
	{
		// First throws if no master entry matches the CharacterId.
		CharacterMasterViewModel characterMaster = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == equipCharacter.CharacterId);
        // The voice is initialized before SetVoice and PlayVoice use the same type and character
        // id.
        Singleton<SoundController>.Instance.Voice.Initialize();
        Singleton<SoundController>.Instance.Voice.SetVoice(SoundConst.SoundVoiceType.Gacha_Result, equipCharacter.CharacterId, characterMaster.CharacterGroupId);
        Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Gacha_Result, equipCharacter.CharacterId);
        charaGetController.Init(equipCharacter, isAnimation, () => {
			// Pop runs before endAction, so any panel the callback pushes is added after the pop.
			sceneUI.Pop(2);
			if(endAction != null)
			{
				endAction();
			}
		});
	}
}
