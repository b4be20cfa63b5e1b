/*
 * Shows the members of one party as child icons and plays a fade-out followed by a fade-in on
 * every child TweenAlpha whenever the party changes. Awake collects the icons and tweens once.
 * ChangeParty fills the icons by position and starts the fade-out. When every tween has reported
 * finishing, FadeIn replays them backwards after a 0.8 second delay.
 */
using System.Linq;
using UnityEngine;

public class PartyCharacters : MonoBehaviour
{
	public PartyCharactersIconBase[] characters { get; private set; }

    private TweenAlpha[] alphaObjects;

    private int count; 

    [SerializeField]
    private UIAlphaChangerController alphaChangerController;
    
    private void Awake()
    {
        characters = gameObject.GetComponentsInChildren<PartyCharactersIconBase>();
        alphaObjects = gameObject.GetComponentsInChildren<TweenAlpha>();

    }

    public virtual void ChangeParty(Zenrilin.Core.ViewModel.User.UserEquipCharacterViewModel[] equipCharas)
    {
        for (var i = 0; i < equipCharas.Length; i++)
        {
            var positionId = i + 1;
            // The i-th equip goes to the icon with positionId i + 1. Icons beyond the equip count
            // keep their old data, and a position with no matching icon makes First throw.
            characters.First(x=>x.positionId == positionId).Init(equipCharas[i]);
        }

        FadeOut();

        {
            if (alphaChangerController != null)
            {
                alphaChangerController.ChangeStart();
            }
        }
    }
    
    private void FadeOut()
    {
        for (var i = 0; i < alphaObjects.Length; i++)
        {
            alphaObjects[i].ResetToBeginning();
            alphaObjects[i].from = 1.0f;
            alphaObjects[i].to = 0;
            alphaObjects[i].delay = 0;
            alphaObjects[i].duration = 0.2f;
            alphaObjects[i].eventReceiver = gameObject;
            alphaObjects[i].callWhenFinished = "OnComplateFadeOut";
            alphaObjects[i].PlayForward();
        }

        count = 0;
    }
    //  フェードアウト完了
    public void OnComplateFadeOut()
    {
        count++;

        // FadeIn starts only after every tween has called back, so with no TweenAlpha children it
        // never starts.
        if (count >= alphaObjects.Length)
        {
            FadeIn();
         }
    }
    //  フェードイン開始
    private void FadeIn()
    {
        for (var i = 0; i < alphaObjects.Length; i++)
        {
            alphaObjects[i].from = 1.0f;
            alphaObjects[i].to = 0;
            alphaObjects[i].delay = 0.8f;
            alphaObjects[i].duration = 0.2f;
            alphaObjects[i].eventReceiver = gameObject;
            alphaObjects[i].callWhenFinished = "OnComplateFadeIn";
            // Playing in reverse runs the same 1-to-0 range backwards, bringing alpha from 0 back
            // to 1 after the delay.
            alphaObjects[i].PlayReverse();
        }
    }
    //  フェードイン完了
    public void OnComplateFadeIn()
    {
        
    }
}
