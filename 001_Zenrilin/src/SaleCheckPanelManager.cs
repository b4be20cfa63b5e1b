/*
 * Confirmation dialog for selling the selected characters. Init shows one icon per selected
 * character, shrinks the background by one icon row when the selection fits on one grid line, and
 * shrinks it by one caution row for each caution left hidden. It then fills the count and point
 * labels and starts Reposition to lay out the grids again. Yes sends a sale request with the
 * selected EquipIds plus user data refreshes, and when they finish it closes this dialog and calls
 * Init on the sale panel again. No just closes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Zenrilin.Core.Logic;
using System.Collections;

public class SaleCheckPanelManager : UIPanelManager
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
	UIGrid cautionGrid;
	[SerializeField]
	GameObject cautionRerity_4;
	[SerializeField]
	GameObject cautionFusion;
	[SerializeField]
	GameObject cautionEvolution;
	[SerializeField]
	GameObject cautionSkill;
	[SerializeField]
	UILabel selectLabel;
	[SerializeField]
	UILabel getPointLabel;
	[SerializeField]
	GameObject window;

	#endregion

	#region PrivateNumber

	/// <summary>
	/// Window position saved by Reposition while the window is moved off screen.
	/// </summary>
	Vector3 localPosition;
	/// <summary>
	/// The height and Y position captured in Awake describe the full layout; Init subtracts from
	/// this height on every call.
	/// </summary>
	int defaultWindowHeight;
	float informationDefaultPosY;
	/// <summary>
	/// Selection kept from Init so Yes can build the sale request.
	/// </summary>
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

	#region Coroutine
	/// <summary>
	/// Moves the window far off screen, waits for end of frame, repositions both grids, turns the
	/// window off and on across two frames, then puts it back where it was. The new layout is built
	/// while the window is out of view.
	/// </summary>
	IEnumerator Reposition()
	{
		localPosition = window.transform.localPosition;
		window.transform.localPosition = new Vector3(10000f,10000f,10000f);
		yield return new WaitForEndOfFrame();

		iconGrid.Reposition();
		cautionGrid.Reposition();

		yield return null;

		window.SetActive(false);

		yield return null;

		window.SetActive(true);
		window.transform.localPosition = localPosition;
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
			Singleton<ServerDataController>.Instance.InitConnectionList();

			PartyConnection partyConnection = new PartyConnection();
			// The sale request carries the EquipId of each selected icon.
			ActionListener listener = partyConnection.GetActionListenerPartySale(selectIcons.Select(x => x.equipChara.EquipId).ToArray());
			UserinfoConnection userInfoConnection = new UserinfoConnection();
			ActionListener userBaseListener = userInfoConnection.GetActionListenerUserBaseData();
			ActionListener userCharaListener = userInfoConnection.GetActionListenerUserEquipCharacterData();

			Singleton<ServerDataController>.Instance.AddActionListener(listener);
			// Only the refresh requests get a completion callback; it closes this dialog and calls
			// Init on the already open sale panel.
			Singleton<ServerDataController>.Instance.AddActionListeners(new[]{userBaseListener, userCharaListener}, () => {
				sceneUI.Pop(2);
				CharacterSalePanelManager c = sceneUI.Find<CharacterSalePanelManager>("UI_Panel_CharacterSale");
				c.Init();
			});
			StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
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

		//Initizlize Icon
		for(int i = 0; i < icons.Length; i++)
		{
			// Extra icon slots beyond the selection are hidden, and any selection longer than
			// icons.Length is not shown.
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

		//Initialize Window
		int windowValue = defaultWindowHeight;
		// Example: with maxPerLine 5 and 3 icons selected, the second icon row is empty, so the
		// info block moves up by one cellHeight and the window shrinks by the same amount.
		if(selectIcons.Length <= iconGrid.maxPerLine)
		{
			information.transform.localPosition = new Vector3(information.transform.localPosition.x, informationDefaultPosY + (int)iconGrid.cellHeight);
			windowValue -= (int)iconGrid.cellHeight;
		}
		else
		{
			information.transform.localPosition = new Vector3(information.transform.localPosition.x, informationDefaultPosY);
		}

		//Caution obj
		bool existsRerity_4 = selectIcons.FirstOrDefault(x => x.charaMaster.Rarity >= 4) != null;
		cautionRerity_4.SetActive(existsRerity_4);
		cautionRerity_4.transform.parent.gameObject.SetActive(existsRerity_4);
		// Each hidden caution removes one cautionGrid cell. For example, a one-line selection with
		// no cautions gives a height equal to the default minus one icon cell minus four caution
		// cells.
		if(!cautionRerity_4.gameObject.activeSelf)
		{
			windowValue -= (int)cautionGrid.cellHeight;
		}

		cautionFusion.SetActive(selectIcons.FirstOrDefault(x => x.charaMaster.JobType1 == CharacterConst.JobType1.Fusion) != null);
		if(!cautionFusion.gameObject.activeSelf)
		{
			windowValue -= (int)cautionGrid.cellHeight;
		}

		cautionEvolution.SetActive(selectIcons.FirstOrDefault(x => x.charaMaster.JobType1 == CharacterConst.JobType1.Evolution) != null);
		if(!cautionEvolution.gameObject.activeSelf)
		{
			windowValue -= (int)cautionGrid.cellHeight;
		}

		cautionSkill.SetActive(selectIcons.FirstOrDefault(x => x.charaMaster.JobType1 == CharacterConst.JobType1.Skill) != null);
		if(!cautionSkill.activeSelf)
		{
			windowValue -= (int)cautionGrid.cellHeight;
		}

		backGroundSprite.height = windowValue;

		selectLabel.text = "選択数:" + string.Format("{0}", selectIcons.Length);
		getPointLabel.text = "獲得P:" + string.Format("{0}", point) + "P";

		// The layout is rebuilt after every Init, because the shown icons and cautions change.
		StartCoroutine(Reposition());
	}
	#endregion
}
