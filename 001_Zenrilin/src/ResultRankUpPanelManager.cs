/*
 * Shows the player's rank-up after a quest clear. Init plays the level-up sound and starts the
 * animation with AnimationComplete as its completion handler. It fills the before and after rank
 * labels and the status message from the shared quest-clear data, then shows the skip button.
 * AnimationComplete runs the callback passed to Init.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Quest;
using System;

public class ResultRankUpPanelManager : UIPanelManager
{
    [SerializeField]
    private AnimationControllerBasic animationController;
    [SerializeField]
    private UILabel beforeRankLabel;
    [SerializeField]
    private UILabel afterRankLabel;
    [SerializeField]
    private UILabel messageLabel;

    [SerializeField]
    private GameObject skipButton;

    private Action endAction;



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
            case "Button_Skip":
				// Guarded by the controller's isOnComplete flag, so taps after the animation has
				// completed do not skip again.
				if (!animationController.isOnComplete)
				{
					animationController.Skip();
				}
				break;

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

    public void Init(Action endAction)
    {
        Singleton<SoundController>.Instance.Effect.Play_Quest(SoundConst.SoundEffectDetail_Quest.LevelUp);

        this.endAction = endAction;
        animationController.Play(null, AnimationComplete);

        // Ranks are zero-padded to three digits, e.g. 12 becomes "012".
        beforeRankLabel.text = string.Format("{0:000}", Singleton<SystemManager>.Instance.masterData.QuestClear.BeforeRank);
        afterRankLabel.text = string.Format("{0:000}", Singleton<SystemManager>.Instance.masterData.QuestClear.AfterRank);
        // Each [br] marker becomes a line break, e.g. "HP up[br]ATK up" shows on two lines.
        messageLabel.text = Singleton<SystemManager>.Instance.masterData.QuestClear.StatusUpdateInfo.Replace("[br]", "\n");

        skipButton.SetActive(true);
    }

    public void AnimationComplete()
    {
        endAction();
    }
}
