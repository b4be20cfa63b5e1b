/*
 * Reveals the characters dropped after a quest one icon at a time, then signals completion. Init
 * activates one icon per reward and starts a chain: SetCharacterIconAction plays the current
 * icon's animation, and its end calls GetCharacterAction. A new character detours through the
 * character info panel before NextCharacterIconAction advances getCount. Once every reward has
 * been shown, OnComplete runs the callback and sets isComplete, after which tapping an icon
 * reopens that character's info panel. getCount indexes both rewardCharacters and charaIcons, so
 * the two arrays must line up.
 */
using System.Linq;
using UnityEngine;
using System;
using Zenrilin.Core.ViewModel.Quest;
using Zenrilin.Core.ViewModel.User;

public class ResultGetCharactersPanelManager : UIPanelManager
{
    [SerializeField]
	private Animation newWhiteAnim;
    [SerializeField]
    private UITexture whiteAllTexture;
    [SerializeField]
    private CharacterIconLetter[] charaIcons;

    private int getCount = 0;
    private DropCharacterViewModel[] rewardCharacters;
    /// <summary>
    /// Gates HandleButton, which ignores every tap until the reveal sequence finishes.
    /// </summary>
    private bool isComplete = false;

    private Action endAction;



    #region Initialize/Main/Terminate

    protected override void Awake()
    {
    }


    void Start()
    {

    }


    void Update()
    {

    }



    #endregion

    #region UI_Actions

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        // Before completion all buttons are swallowed, including non-icon buttons that would
        // otherwise reach the base handler.
        if (isComplete)
        {
            switch (caller.name)
            {
                case "":
                    break;

                default:
                    var charaIcon = caller.gameObject.GetComponent<CharacterIconLetter>();

                    if (charaIcon != null)
                    {
                        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

                        // Removes the counter panel and pops before pushing the info panel, and
                        // its callback pushes the counter and list panels back.
                        sceneUI.Remove<ResultCounterPanelManager>(2);
                        sceneUI.Pop(2);
                        var rCharaInfoPanel = sceneUI.Push<ResultGetCharacterInfoPanelManager>("UI_Panel_ResultGetCharacterInfo", 1);
                        rCharaInfoPanel.Init(charaIcon.equipCharacter, false, () =>
                        {
                            sceneUI.Push<ResultCounterPanelManager>("UI_Panel_ResultCounter", 1).SetGlobalMenu();
                            sceneUI.Push<ResultGetCharactersPanelManager>("UI_Panel_ResultGetCharacters", 1);
                        });
                    }
                    else
                    {
                        base.HandleButton(caller);
                    }

                    break;
            }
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

    public void Init(DropCharacterViewModel[] rewardCharacters, Action endAction)
    {
        this.endAction = endAction;
        getCount = 0;
        this.rewardCharacters = rewardCharacters;
        isComplete = false;

        // Icons beyond the reward count are hidden, e.g. 5 icons and 3 rewards leave icons 0-2
        // active and 3-4 inactive.
        for (int i = 0; i < charaIcons.Length; i++)
        {
            if (i < rewardCharacters.Length)
            {
                charaIcons[i].gameObject.SetActive(true);
                // First throws if the user has no equipped character with this EquipId.
                var equipChara = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x => x.EquipId == rewardCharacters[i].EquipId);
                charaIcons[i].Init(equipChara, rewardCharacters[i].IsNew);
            }
            else
            {
                charaIcons[i].gameObject.SetActive(false);
            }
        }

        // Starts the reveal chain at getCount 0.
        SetCharacterIconAction();
    }

    private void GetCharacterAction()
    {
        // A new character interrupts the sequence, and only the info panel's completion callback
        // moves on to the next icon.
        if (rewardCharacters[getCount].IsNew)
        {
            sceneUI.Remove<ResultCounterPanelManager>(2);
            sceneUI.Pop(2);
            var rCharaInfoPanel = sceneUI.Push<ResultGetCharacterInfoPanelManager>("UI_Panel_ResultGetCharacterInfo", 1);
            rCharaInfoPanel.Init(charaIcons[getCount].equipCharacter, true, () =>
            {
                sceneUI.Push<ResultCounterPanelManager>("UI_Panel_ResultCounter", 1).SetGlobalMenu();
                sceneUI.Push<ResultGetCharactersPanelManager>("UI_Panel_ResultGetCharacters", 1);
                // Stops the white flash started in SetCharacterIconAction and makes the overlay
                // fully transparent before the icon's new-badge animation.
                newWhiteAnim.Stop();
                whiteAllTexture.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                charaIcons[getCount].PlayNewAnimation();
                NextCharacterIconAction();
            });
        }
        else
        {
            NextCharacterIconAction();
        }
    }

    private void NextCharacterIconAction()
    {
        getCount += 1;

        if (getCount < rewardCharacters.Length)
        {
            SetCharacterIconAction();
        }
        else
        {
            // getCount now equals the array length, so getCount - 1 is the last reward. If that
            // reward was new, OnComplete is invoked by name one second later, so the method must
            // keep its name.
            if (rewardCharacters[getCount - 1].IsNew)
            {
                Invoke("OnComplete", 1.0f);
            }
            else
            {
                OnComplete();
            }
        }
    }

    private void SetCharacterIconAction()
    {
        if (rewardCharacters[getCount].IsNew)
        {
            // New characters get the white flash alongside the icon animation.
            newWhiteAnim.Play();
        }
        charaIcons[getCount].PlayAnimation(GetCharacterAction);
    }

    private void OnComplete()
    {
        // The callback runs before isComplete is set, so icon taps are still ignored while it
        // runs.
        endAction();
        isComplete = true;
    }
}
