/*
 * Shows the detail panel for a newly obtained character. Init looks up the character's master
 * record to get its group ID, resets the voice player and plays that character's gacha-result
 * voice, then closes the global menu title bar. It then hands the character to CharaGetController.
 * When that controller finishes, the panel calls sceneUI.Pop(2) and then runs the optional
 * completion callback.
 */
using UnityEngine;
using System;
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

public class ResultGetCharacterInfoPanelManager : UIPanelManager
{
    [SerializeField]
    private CharaGetController charaGetController;



    #region Initialize/Main/Terminate

    protected override void Awake ()
    {
	}
	
	
	void Start ()
    {
	
	}
	
	
	void Update ()
    {
	
	}



    #endregion

    #region UI_Actions

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            default:
                base.HandleButton(caller);
                break;
        }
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

    #endregion

    public void Init(UserEquipCharacterViewModel equipCharacter, bool isAnimation, Action endAction)
    {
        // First throws if no master record has this CharacterId, so the character must exist in
        // master data.
        CharacterMasterViewModel baseCharacter = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == equipCharacter.CharacterId);
        Singleton<SoundController>.Instance.Voice.Initialize();
        Singleton<SoundController>.Instance.Voice.SetVoice(SoundConst.SoundVoiceType.Gacha_Result, equipCharacter.CharacterId, baseCharacter.CharacterGroupId);
        Singleton<SoundController>.Instance.Voice.PlayVoice(SoundConst.SoundVoiceType.Gacha_Result, equipCharacter.CharacterId);

        GlobalMenuSceneController gMenuController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        gMenuController.EndTitleBar();

        charaGetController.Init(equipCharacter, isAnimation, () =>
        {
            // The pop runs before the callback, so a callback that pushes panels, as the character
            // list panel's callbacks do, stacks them after this pop.
            sceneUI.Pop(2);

            if (endAction != null)
            {
                endAction();
            }
        });
    }
}
