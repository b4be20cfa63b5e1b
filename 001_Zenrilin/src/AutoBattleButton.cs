/*
 * Shows or hides an auto-battle button and switches auto battle on and off through the
 * ActionButton singleton. Awake hooks the button to the player wait start and stop events and
 * decides once whether auto battle is unlocked. After that, every Show and ActiveAutoBattle call
 * is ignored while it is locked. The button appears when the player starts waiting and hides when
 * waiting stops, except when the next state is Formation.
 */
using UnityEngine;

public class AutoBattleButton : Singleton<AutoBattleButton> {
    private UISprite         btSprite;
    public bool              canShowButton = true;
    public GameObject        spriteAutoBattleFeedBack;
    public UISprite          spriteDecoActionButton;
    public GameObject        autoBattleTapCollider;
    public Animation         animCenterButon;

    /// <summary>
    /// Set only in Awake, so the unlock state stays fixed for this object's lifetime.
    /// </summary>
    private bool             canUseAutoBattle;
    
    private void Awake() {
        this.btSprite = GetComponentInChildren<UISprite>();
        this.spriteAutoBattleFeedBack.SetActive(false);
        Singleton<PlayerTurnController>.Instance.OnPlayerWaitStart += HandleOnPlayerWaitStart;
        Singleton<PlayerTurnController>.Instance.OnPlayerWaitStop += HandleOnPlayerWaitStop;
        // Unlocked only when TutorialStatus is at least 999 and the active stage's StageId matches
        // a cleared UserQuest entry; a matching entry that is not cleared leaves it locked.
        if (Singleton<SystemManager>.Instance.masterData.UserBase.TutorialStatus >= 999) {
            var activeStage = Singleton<SystemManager>.Instance.masterData.GetActiveStageMaster();
            foreach (var stage in Singleton<SystemManager>.Instance.masterData.UserQuest) {
                if (stage.StageId == activeStage.StageId && stage.IsClear) {
                    canUseAutoBattle = true;
                }
            }
        }
        if (!canUseAutoBattle) {
            this.Hide();
        }
    }
    /// <summary>
    /// The flag is set before StartAutoBattle is called, and the center button plays its off
    /// animation while the tap collider is enabled.
    /// </summary>
    public void ActiveAutoBattle() {
        if (!canUseAutoBattle) {
            return;
        }
        Singleton<ActionButton>.Instance.autobattle = true;
        Singleton<ActionButton>.Instance.StartAutoBattle();
        this.spriteAutoBattleFeedBack.SetActive(true);
        this.spriteDecoActionButton.enabled = false;
        this.autoBattleTapCollider.SetActive(true);
        this.animCenterButon.Play("CenterButtonUiOff");
    }

    /// <summary>
    /// Unlike ActiveAutoBattle, this has no unlock check, so it always resets the ActionButton flag
    /// and restores the UI.
    /// </summary>
    public void DeactiveAutoBattle() {
        Singleton<ActionButton>.Instance.autobattle = false;
        Singleton<ActionButton>.Instance.ForceStopAutoBattle();
        this.spriteAutoBattleFeedBack.SetActive(false);
        this.spriteDecoActionButton.enabled = true;
        this.autoBattleTapCollider.SetActive(false);
        this.animCenterButon.Play("CenterButtonUiOn");
    }

    void HandleOnPlayerWaitStop() {
        if (Singleton<PlayerTurnController>.Instance.GetNextState() != PlayerStates.Formation) {
            this.Hide();
        }
    }


    void HandleOnPlayerWaitStart()
    {
		if (!canUseAutoBattle)
        {
			return;
		}
        if(Singleton<PlayerTurnController>.Instance.GetNextState() != PlayerStates.Formation) {
			this.Show();
		}
    }

	/// <summary>
	/// Disables only the sprite and collider, so the GameObject and its event handlers stay active.
	/// </summary>
	public void Hide() {
        this.btSprite.enabled = false;
		this.collider.enabled = false;
	}

	public void Show() {
		// Both flags must be true; canShowButton lets other code keep the button hidden even when
		// auto battle is unlocked.
		if (!canShowButton) return;
		if (!canUseAutoBattle) {
			return;
		}
        this.btSprite.enabled = true;
		this.collider.enabled = true;
	}
}
