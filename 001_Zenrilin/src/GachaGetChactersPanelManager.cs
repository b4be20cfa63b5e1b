/*
 * Shows a multi-character gacha result and reveals the icons one after another. Init fills the
 * icons from the results, hides the unused icons, sets the title and message, and starts a chain
 * at getCount 0. SetCharacterIconAction plays the current icon, and its completion calls
 * GetCharacterAction. That method either opens the info panel for a new character or goes straight
 * to NextCharacterIconAction. After the last result, OnComplete shows the OK button. HandleButton
 * ignores input until then, and afterward tapping an icon reopens that character's info panel.
 */
using Zenrilin.Core.ViewModel.Gacha;
using UnityEngine;
using SoundConst;
using System.Linq;
using Zenrilin.Core.ViewModel.User;
using Assets.Common.Scripts.Core;

public class GachaGetChactersPanelManager : UIPanelManager 
{
	[SerializeField]
	private UILabel getCharacterLabel;
	[SerializeField]
	private GameObject okButton;
	[SerializeField]
	private Animation newWhiteAnim;
	[SerializeField]
	private UITexture whiteAllTexture;
	[SerializeField]
	private CharacterIconLetter[] charaIcons;
	[SerializeField]
	private UILabel naviMessageLabel;

	/// <summary>
	/// Index into both gachaResults and charaIcons of the icon being revealed. It is shared by the
	/// chain methods and the info-panel callback.
	/// </summary>
	int getCount;
	GachaResult[] gachaResults;
	System.Action endAction;
	string title;

	protected override void Awake()
    {
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
		// Every button, icons included, does nothing until OnComplete shows the OK button.
		if(okButton.activeSelf)
		{
			switch (caller.name)
	        {
				case "Button_OK":
	                Singleton<SoundController>.Instance.Effect.Play_System(SoundEffectDetail_System.ButtonPush);
					if(endAction != null)
					{
						endAction();
					}
					else
					{
						// Without a callback, OK goes back to the gacha scene.
						Singleton<SceneManager>.Instance.ChangeScene("GachaScene");
					}
	                break;
	            
	            default:
					CharacterIconLetter icon =  caller.gameObject.GetComponent<CharacterIconLetter>();
				if(icon != null)
				{
					Singleton<SoundController>.Instance.Effect.Play_System(SoundEffectDetail_System.ButtonPush);
					sceneUI.Pop(2);
					GachaGetCharacterInfoPanelManager panelManager = sceneUI.Push<GachaGetCharacterInfoPanelManager>("UI_Panel_GachaGetCharacterInfo", 1);
					// The callback pushes the results panel back and restores its title bar once
					// the info panel finishes.
					panelManager.Init(icon.equipCharacter, false, () => {
						GachaGetChactersPanelManager panel = sceneUI.Push<GachaGetChactersPanelManager>("UI_Panel_GachaGetChacters", 1);
						panel.SetGlobalMenu();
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

	public void Init(GachaIndexPanelManager.Mode mode, GachaResultViewModel gachaResults, System.Action endAction = null)
	{		
		this.gachaResults = gachaResults.GachaResults;
		this.endAction = endAction;
		okButton.SetActive(false);
		for(int i = 0; i < charaIcons.Length; i++)
		{
			// Icons past the result count are hidden, e.g. with 10 icons and 3 results, icons 3 to
			// 9 are hidden.
			if(i < gachaResults.GachaResults.Count())
			{
				charaIcons[i].gameObject.SetActive(true);
				// First throws if no equipped character has the result's EquipId.
				UserEquipCharacterViewModel character = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x => x.EquipId == gachaResults.GachaResults[i].EquipId);
				charaIcons[i].Init(character, gachaResults.GachaResults[i].IsNew);
			}
			else
			{
				charaIcons[i].gameObject.SetActive(false);
			}
		}

        switch (mode)
        {
            case GachaIndexPanelManager.Mode.Tutorial:
                title = "ノーマルガチャ";
                break;
            default:
                // Outside the tutorial, the title is the selected gacha's name, with a fixed
                // fallback when none is selected.
                title = Singleton<SystemManager>.Instance.SelectGacha != null
                  ? Singleton<SystemManager>.Instance.SelectGacha.Name
                  : "プレミアムガチャ";
                break;
        }
		getCharacterLabel.text = title;
		naviMessageLabel.text = new ConvertItem().ConvertSymbol(gachaResults.ResultText);
		// Starts the reveal chain at the first icon.
		getCount = 0;
		SetCharacterIconAction();
		SetGlobalMenu();
	}

    public void SetGlobalMenu()
    {
        var globalmenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        globalmenu.SetTitleBar(title);
    }

	void GetCharacterAction()
	{
		if(gachaResults[getCount].IsNew)
		{			
			sceneUI.Pop(2);
			GachaGetCharacterInfoPanelManager panelManager = sceneUI.Push<GachaGetCharacterInfoPanelManager>("UI_Panel_GachaGetCharacterInfo", 1);
			// Runs when the info panel finishes: it restores this panel, stops the white flash,
			// makes the overlay fully transparent and plays the icon's new-character ending. Only
			// then does it advance, so the reveals stay strictly one at a time.
			panelManager.Init(charaIcons[getCount].equipCharacter, true, ()=> {
				GachaGetChactersPanelManager panel = sceneUI.Push<GachaGetChactersPanelManager>("UI_Panel_GachaGetChacters", 1);
				panel.SetGlobalMenu();
				newWhiteAnim.Stop();
				whiteAllTexture.color = new Color(1f, 1f, 1f, 0f);
				charaIcons[getCount].PlayNewAnimation();
				NextCharacterIconAction();
			});
		}
		else
		{
			NextCharacterIconAction();
		}
	}

	void NextCharacterIconAction()
	{
		// Increments first, so after the last result getCount equals gachaResults.Length and the
		// last result is read at getCount - 1.
		getCount ++;
		if(getCount < gachaResults.Length)
		{
			SetCharacterIconAction();
		}
		else
		{
			if(gachaResults[getCount - 1].IsNew)
			{
				// Invoke finds OnComplete by name, so renaming that method breaks this one-second
				// delay.
				Invoke ("OnComplete", 1f);
			}
			else
			{
				OnComplete();
			}
		}
	}

	void SetCharacterIconAction()
	{
		if(gachaResults[getCount].IsNew)
		{			
			// The white flash for a new character starts together with the icon animation and is
			// stopped in the info-panel callback.
			newWhiteAnim.Play();
		}
		charaIcons[getCount].PlayAnimation(GetCharacterAction);
	}

	void OnComplete()
	{
		okButton.SetActive(true);
	}
}
