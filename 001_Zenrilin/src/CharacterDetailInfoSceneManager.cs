/*
 * Shows a character's detail panel in one of two modes: an equipped character with current stats,
 * a lock toggle and the experience frame, or a master record with base stats and no lock. Both
 * Init overloads fill the status view, set the global menu title and back action, size three stat
 * gauges against inspector maxima, and show the voice button only when a home voice setting
 * exists. HandleButton drives the whole-body view, voice playback and the lock toggle. The lock
 * toggle sends the new lock state to the server and then refetches the equipped list. Update ties
 * a touch-blocking filter to texture loading.
 */
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using System;
using System.Linq;
using UnityEngine;

public class CharacterDetailInfoSceneManager : UIPanelManager
{
	[SerializeField]
	private CharacterStatusDetailInfo characterInfo;

	[SerializeField]
	private UILabel readingLabel;

	[SerializeField]
	private CharacterWholeBody wholeBody;

	[SerializeField]
	private GameObject lockButton;

	[SerializeField]
	private GameObject notLockButton;

	[SerializeField]
	private GameObject dispExpFrame;

	[SerializeField]
	private GameObject notDispExpFrame;

	[SerializeField]
	private UISprite hpGaugeSprite;

	[SerializeField]
	private UISprite attackGaugeSprite;

	[SerializeField]
	private UISprite healGaugeSprite;

	[SerializeField]
	private GameObject noTouchFilterAll;

	/// <summary>
	/// Stat values that fill a gauge to exactly MaxGaugeWidth; see SetGaugeWidth.
	/// </summary>
	[SerializeField]
	private int HPMax;

	[SerializeField]
	private int AttackMax;

	[SerializeField]
	private int HealMax;

	[SerializeField]
	public int MaxGaugeWidth;

	/// <summary>
	/// Set only by the equipped-character Init; the lock button reads and flips its IsLocked, and
	/// the master-record Init leaves it as it was.
	/// </summary>
	private UserEquipCharacterViewModel equipCharacter;

	[SerializeField]
	private GameObject buttonVoice;

	[HideInInspector]
	private SoundConst.SoundVoiceType _homePlayVoiceType;

	protected override void Awake()
	{
		base.Awake();
	}

	private void Update()
	{
		// Every frame the filter is active only while both the full and the icon textures report
		// loaded, replacing the true set at the end of Init.
		this.SetNoTouchFilterAll(this.characterInfo.isLoadFullTexture && this.characterInfo.isLoadIconTexture);
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		string name = caller.name;
		switch (name)
		{
		case "Button_WholeBody":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// Opens the whole-body view with the full texture that characterInfo has loaded.
			this.wholeBody.Init(this.characterInfo.fullTexture.mainTexture, this.characterInfo.characterMaster);
			return;
		case "Button_WholeBodyEnd":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			this.wholeBody.End();
			return;
		case "Button_Lock":
		{
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// The first request sends the inverted lock flag for this single EquipId; on success a
			// second request reloads the equipped character data and redraws the buttons. Either
			// request logs an error on failure.
			Singleton<ServerDataController>.Instance.InitConnectionList();
			UserinfoConnection user_info = new UserinfoConnection();
			Singleton<ServerDataController>.Instance.AddActionListener(user_info.GetActionListenerUserEquipCharacterLockStatus(new long[]
			{
				this.equipCharacter.EquipId
			}, !this.equipCharacter.IsLocked), delegate
			{
				Singleton<ServerDataController>.Instance.InitConnectionList();
				Singleton<ServerDataController>.Instance.AddActionListener(user_info.GetActionListenerUserEquipCharacterData(), delegate
				{
					this.SetLockButton(true);
				}, delegate
				{
					Debug.LogError("CharacterDetailInfoSceneManager : Button_Lock failed");
				});
				base.StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));
			}, delegate
			{
				Debug.LogError("CharacterDetailInfoSceneManager : Button_Lock failed");
			});
			base.StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));
			// The request value was taken before this line flips the local flag, so the buttons
			// show the new state at once without waiting for the server reply.
			this.equipCharacter.IsLocked = !this.equipCharacter.IsLocked;
			this.SetLockButton(true);
			return;
		}
		case "Button_Voice":
			// Uses the voice setting prepared for this character in Init.
			Singleton<SoundController>.Instance.Voice.PlayHomeSceneVoice(this.characterInfo.characterMaster.CharacterId);
			return;
		}
		base.HandleButton(caller);
	}

	private void SetLockButton(bool isActive)
	{
		// True shows exactly one of the two buttons, matching IsLocked; false hides both, as for
		// long presses and master records.
		if (isActive)
		{
			this.lockButton.SetActive(this.equipCharacter.IsLocked);
			this.notLockButton.SetActive(!this.equipCharacter.IsLocked);
		}
		else
		{
			this.lockButton.SetActive(false);
			this.notLockButton.SetActive(false);
		}
	}

	protected override void HandleSlider(UIWidgetActionSlider caller)
	{
		string name = caller.name;
		if (name != null && name == string.Empty)
		{
			return;
		}
		base.HandleSlider(caller);
	}

	protected override void HandleToggle(UIWidgetActionToggle caller)
	{
		string name = caller.name;
		if (name != null && name == string.Empty)
		{
			return;
		}
		base.HandleToggle(caller);
	}

	public void Init(UserEquipCharacterViewModel equipCharacter, Action backAction, bool isLongPress = false)
	{
		// characterInfo must be initialized first, because the nickname label reads its
		// characterMaster.
		this.characterInfo.Init(equipCharacter);
		this.readingLabel.text = this.characterInfo.characterMaster.NickNameDetail;
		this.equipCharacter = equipCharacter;
		this.wholeBody.gameObject.SetActive(false);
		if (isLongPress)
		{
			this.SetLockButton(false);
		}
		else
		{
			// The lock buttons appear only when this EquipId is still in the owned list in master
			// data; a character not found there has both buttons hidden.
			this.SetLockButton(Enumerable.FirstOrDefault<UserEquipCharacterViewModel>(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter, (UserEquipCharacterViewModel x) => x.EquipId == equipCharacter.EquipId) != null);
		}
		this.dispExpFrame.SetActive(true);
		this.notDispExpFrame.SetActive(false);
		this.SetGlobalMenu("キャラ詳細", backAction);
		this.SetGaugeWidth(this.hpGaugeSprite, equipCharacter.Hp, this.HPMax);
		this.SetGaugeWidth(this.attackGaugeSprite, equipCharacter.Attack, this.AttackMax);
		this.SetGaugeWidth(this.healGaugeSprite, equipCharacter.Heal, this.HealMax);
		Singleton<SoundController>.Instance.Voice.Initialize();
		// The voice setting is chosen for the current device time; the voice button is shown only
		// when a setting exists.
		Singleton<SoundController>.Instance.Voice.SetHomeSceneVoice(equipCharacter.CharacterId, Singleton<SystemManager>.Instance.masterData.CharacterMaster, DateTimeOffset.Now);
		if (!Singleton<SoundController>.Instance.Voice.HasHomeSceneVoiceSetting())
		{
			this.buttonVoice.SetActive(false);
		}
		else
		{
			this.buttonVoice.SetActive(true);
		}
		// Starts active; Update then keeps it in step with texture loading.
		this.SetNoTouchFilterAll(true);
	}

	public void Init(CharacterMasterViewModel characterMaster, Action backAction, string titleName = "キャラ詳細", bool isWholeBody = false)
	{
		this.characterInfo.Init(characterMaster);
		this.readingLabel.text = this.characterInfo.characterMaster.NickNameDetail;
		// isWholeBody opens the full-body view at once; otherwise any view left open from an
		// earlier use is closed.
		if (isWholeBody)
		{
			this.wholeBody.Init(this.characterInfo.fullTexture.mainTexture, this.characterInfo.characterMaster);
		}
		else
		{
			this.wholeBody.End();
		}
		this.SetLockButton(false);
		this.dispExpFrame.SetActive(false);
		this.notDispExpFrame.SetActive(true);
		this.SetGlobalMenu(titleName, backAction);
		// Master records show base stats and the frame without experience.
		this.SetGaugeWidth(this.hpGaugeSprite, characterMaster.BaseHp, this.HPMax);
		this.SetGaugeWidth(this.attackGaugeSprite, characterMaster.BaseAttack, this.AttackMax);
		this.SetGaugeWidth(this.healGaugeSprite, characterMaster.BaseHeal, this.HealMax);
		Singleton<SoundController>.Instance.Voice.Initialize();
		Singleton<SoundController>.Instance.Voice.SetHomeSceneVoice(characterMaster.CharacterId, Singleton<SystemManager>.Instance.masterData.CharacterMaster, DateTimeOffset.Now);
		if (!Singleton<SoundController>.Instance.Voice.HasHomeSceneVoiceSetting())
		{
			this.buttonVoice.SetActive(false);
		}
		else
		{
			this.buttonVoice.SetActive(true);
		}
		this.SetNoTouchFilterAll(true);
	}

	private void SetNoTouchFilterAll(bool isActive)
	{
		this.noTouchFilterAll.SetActive(isActive);
	}

	private void SetGlobalMenu(string titleName, Action backAction)
	{
		GlobalMenuSceneController sceneController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		// Back first pops the top shared panel fast, then runs the caller's action.
		sceneController.SetTitleBar(titleName, delegate
		{
			SceneController.sharedUI.Pop(SceneController.PopType.Fast);
			backAction.Invoke();
		}, null, null);
		sceneController.EndInformation();
	}

	private void SetGaugeWidth(UISprite sprite, int val, int max)
	{
		// Linear scale in float, then truncated: Hp 1500 with HPMax 3000 and MaxGaugeWidth 240
		// gives 0.5 × 240 = 120. Nothing clamps the result, so a value above max draws wider than
		// MaxGaugeWidth.
		int width = (int)((float)val / (float)max * (float)this.MaxGaugeWidth);
		sprite.width = width;
	}
}
