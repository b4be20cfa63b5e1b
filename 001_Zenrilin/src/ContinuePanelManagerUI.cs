/*
 * Drives the continue prompt. Init picks which of two child objects is shown, and the button
 * handlers send the player to the confirm dialog, to Continue, or back to the quest scene.
 * ContinueConfirmPanelManagerUI and ContinueShopConfirmPanelManagerUI both return here through
 * GameplayController.ShowContinue(-1).
 */
using Assets.Common.Scripts;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

public class ContinuePanelManagerUI : UIPanelManager
{
	[SerializeField]
	public UILabel rainbow_label;

	[SerializeField]
	private GameObject continue_limitless;

	[SerializeField]
	private GameObject continue_limit;

	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Both objects are switched off first so that exactly one ends up active. For example, -1 (the
	/// default) shows continue_limitless and writes the user's total crystal count into
	/// rainbow_label. A value of 3 shows only continue_limit and leaves the label as it was. Music
	/// is reinitialized on every call.
	/// </summary>
	public void Init(int continue_num = -1)
	{
		this.continue_limitless.SetActive(false);
		this.continue_limit.SetActive(false);
		Singleton<SoundController>.Instance.Music.Initialize();
		if (continue_num < 0)
		{
			this.continue_limitless.SetActive(true);
			this.rainbow_label.text = "所持　虹の結晶：" + Singleton<SystemManager>.Instance.masterData.UserBase.GetTotalCrystal() + "個";
			return;
		}
		// When control reaches this check, continue_num is always zero or more, because the
		// negative case has already returned.
		if (continue_num >= 0)
		{
			this.continue_limit.SetActive(true);
		}
	}

	private void OnEnable()
	{
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "CancelButton":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			Singleton<GameplayController>.Instance.HideContinue();
			Singleton<GameplayController>.Instance.ShowContinueConfirm();
			return;
		case "ContinueButton":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// The only test is for exactly zero crystals. In that case the player is sent to the
			// shop prompt instead of continuing.
			if (Singleton<SystemManager>.Instance.masterData.UserBase.GetTotalCrystal() == 0)
			{
				Singleton<GameplayController>.Instance.HideContinue();
				Singleton<GameplayController>.Instance.ShowContinueShopConfirm();
				return;
			}
			Singleton<GameplayController>.Instance.Continue();
			return;
		case "Retire":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Pop<LoosePanelManagerUI>(2);
			// The quest panel type and area are stored on SystemManager before the scene change is
			// requested.
			Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.Stage;
			Singleton<SystemManager>.Instance.openQuestPanelId = Singleton<SystemManager>.Instance.selectStage.AreaId;
			Singleton<SceneManager>.Instance.ChangeScene("QuestScene", true, true, null, null, true);
			return;
		}
		base.HandleButton(caller);
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		switch (caller.name)
		{
		case "":
			return;
		}
		base.HandleSlider(caller);
	}

	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		switch (caller.name)
		{
		case "":
			return;
		}
		base.HandleToggle(caller);
	}
}
