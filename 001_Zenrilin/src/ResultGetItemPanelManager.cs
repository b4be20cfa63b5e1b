/*
 * Shows a reward item obtained from a quest with an animation the player can skip. Init stores the
 * callback and starts the animation with AnimationComplete as its completion handler. It loads the
 * item texture from an asset bundle when a bundle file name exists, builds the message from the
 * item's reward format text, and shows the skip button. AnimationComplete then runs the callback.
 */
using UnityEngine;
using Assets.Common.Scripts.Core;
using Zenrilin.Core.ViewModel.Quest;
using System;

public class ResultGetItemPanelManager : UIPanelManager
{
    [SerializeField]
    private AnimationControllerBasic animationController;
    [SerializeField]
    private UITexture itemTexture;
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
				// Skip acts only while the animation is playing, so taps after it has stopped do
				// nothing.
				if (animationController.animation.isPlaying)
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

    public void Init(ItemViewModel rewardItems, Action endAction)
    {
        this.endAction = endAction;
        animationController.Play(null, AnimationComplete);
        
        // Clears any earlier texture; it stays empty when no bundle file name is found.
        itemTexture.mainTexture = null;
        ConvertItem convertItem = new ConvertItem();
        string fileName = convertItem.GetBundleFileName(rewardItems.ItemCategory, rewardItems.ItemId);
        if (fileName != null)
        {
            // The load coroutine runs on the SystemManager's GameObject rather than on this panel.
            Singleton<SystemManager>.Instance.gameObject.StartCoroutine(convertItem.AssetBundleTextureLoad(fileName, this.itemTexture));
        }

        string itemName = convertItem.ConvertItemName(rewardItems.ItemCategory, rewardItems.ItemId, rewardItems.ItemNum, true);
        // The converted item name fills the {0} placeholder of RewardFormatText.
        messageLabel.text = string.Format(rewardItems.RewardFormatText, itemName);

        skipButton.SetActive(true);
    }

    public void AnimationComplete()
    {
        endAction();
    }
}
