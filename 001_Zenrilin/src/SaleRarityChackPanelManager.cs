/*
 * Warning step before the sale confirmation. Init shows the selected icons and finds their highest
 * rarity. The warning and its text are shown only if that rarity is 4 or more, and the background
 * shrinks by one icon row when the selection fits on one grid line. Yes closes this panel and
 * inserts the sale check dialog with the same selection and points; No just closes.
 */
using UnityEngine;
using Zenrilin.Core.Logic;

public class SaleRarityChackPanelManager : UIPanelManager
{
	#region SerializeField

	[SerializeField]
	CharacterIconTap[] icons;
	[SerializeField]
	UISprite backGroundSprite;
	[SerializeField]
	GameObject information;
	[SerializeField]
	UIGrid iconGrid;
	[SerializeField]
	UILabel label;

	#endregion

	#region PrivateNumber

	int defaultWindowHeight;
	float informationDefaultPosY;

	/// <summary>
	/// Kept from Init only to pass on to the sale check dialog.
	/// </summary>
	long point;
	CharacterIconTap[] selectIcons;

	#endregion

	#region UnityFunction

	protected override void Awake()
	{
		defaultWindowHeight = backGroundSprite.height;
		informationDefaultPosY = information.transform.localPosition.y;
	}

	void Start()
	{

	}

	void Update()
	{

	}

	#endregion

	#region Function

	//Window Button
	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch(caller.name)
		{
		case "Button_No":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			sceneUI.Pop(2);
			break;
		case "Button_Yes":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			sceneUI.Pop(2);
			// The selection and points saved by Init are passed on unchanged.
			SaleCheckPanelManager s = sceneUI.Insert<SaleCheckPanelManager>("UI_Panel_SaleCheck", 101);
			s.Init(selectIcons, point);
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}
	//Window Slider
	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch(caller.name)
		{
		case "":
			break;
		default:
			base.HandleSlider(caller);
			break;
		}
	}
	//Window Toggle
	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		switch(caller.name)
		{
		case "":
			break;
		default:
			base.HandleToggle(caller);
			break;
		}
	}

	//Inilialize
	public void Init(CharacterIconTap[] selectIcons, long point)
	{
		this.selectIcons = selectIcons;
		this.point = point;

		//Initizlize Icon
		for(int i = 0; i < icons.Length; i++)
		{
			if(i < selectIcons.Length)
			{
				icons[i].gameObject.SetActive(true);
				icons[i].Init(selectIcons[i]);
			}
			else
			{
				icons[i].gameObject.SetActive(false);
			}
		}

		//Initialize Ririty
		int dSelectRarity = 0;
		int selectMaxRarity = 0;
		// Finds the highest rarity, for example 5 for rarities 2, 5 and 3. It stays 0 for an empty
		// selection, which hides the warning.
		foreach(CharacterIconTap icon in selectIcons)
		{
			if(selectMaxRarity < icon.charaMaster.Rarity)
			{
				selectMaxRarity = icon.charaMaster.Rarity;
			}
		}
		dSelectRarity = selectMaxRarity;

		int windowValue = defaultWindowHeight;
		// Rarity 4 or higher shows the warning text; anything lower clears the text and hides the
		// block.
		if(dSelectRarity >= 4)
		{
			information.SetActive(true);
			label.text = "[ffed1f]★4以上のキャラ[ffa44b]が選択されています";
		}
		else
		{
			label.text = string.Empty;
			information.SetActive(false);
		}

		// Same one-row shrink as the sale check dialog, measured from the defaults captured in
		// Awake.
		if(selectIcons.Length <= iconGrid.maxPerLine)
		{
			information.transform.localPosition = new Vector3(information.transform.localPosition.x, informationDefaultPosY + (int)iconGrid.cellHeight);
			windowValue -= (int)iconGrid.cellHeight;
		}
		else
		{
			information.transform.localPosition = new Vector3(information.transform.localPosition.x, informationDefaultPosY);
		}

		backGroundSprite.height = windowValue;
	}
	#endregion
}
