/*
 * Shows the result of a fusion or evolution as a chain of animated captions. Init reads whichever
 * result is in master data, sets up the character details, plays a voice line and sets one pending
 * flag per caption to show. ChangeAnimation then plays the first pending caption in a fixed order
 * (big success, super success, level up, skill up) and clears its flag. Each Skip press moves to
 * the next caption, and once none are left the scene changes to PartyScene. SetAnimation hides the
 * previous caption before showing the next one.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.Master;

public class AnimationResultPanelManager : UIPanelManager
{

	#region SerializeField

	[SerializeField]
	CharacterStatusDetailInfo characterInfo;
	[SerializeField]
	GameObject ResultText_bigsuccess;
	[SerializeField]
	GameObject ResultText_supersuccess;
	[SerializeField]
	GameObject ResultText_levelup;
	[SerializeField]
	GameObject ResultText_skillup;

	#endregion

	#region Private
	/// <summary>
	/// Pending captions: Init sets them and ChangeAnimation clears each one after playing it.
	/// </summary>
	bool isBigsuccess;
	bool isSupersuccess;
	bool isLevelup;
	bool isSkillup;

	/// <summary>
	/// Caption now on screen, kept so SetAnimation can hide it when the next one starts.
	/// </summary>
	GameObject animationObject;

	#endregion

	#region UnityFunction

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

	#region Function

	//Window Button
	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch(caller.name)
		{
		case "Button_Skip":
			// ChangeAnimation returns true only when no caption is pending, so early presses step
			// through the captions and the last press leaves the scene.
			if(ChangeAnimation())
			{
				Singleton<SceneManager>.Instance.ChangeScene("PartyScene");
			}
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
	public void Init()
	{
		Zenrilin.Core.ViewModel.Fusion.FusionResultViewModel result = null;
		SoundConst.SoundVoiceType voiceType;

		// The fusion result is checked first, so if both results are set, the fusion result and
		// its voice are used.
		if(Singleton<SystemManager>.Instance.masterData.FusionResult != null)
		{
			result = Singleton<SystemManager>.Instance.masterData.FusionResult;
			voiceType = SoundConst.SoundVoiceType.Fusion_Result;
		}
		else if(Singleton<SystemManager>.Instance.masterData.EvolutionResult != null)
		{
			result = Singleton<SystemManager>.Instance.masterData.EvolutionResult;
			voiceType = SoundConst.SoundVoiceType.Evolusion_Result;
		}
		else
		{
			Debug.LogError("AnimationResultPanelManager Error MasterData Not Found.");
			voiceType = SoundConst.SoundVoiceType.None;
		}

		// First needs an owned character whose EquipId matches the result, and throws if there is
		// none.
		var userEquipChara = Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x => x.EquipId == result.EquipId);

		characterInfo.Init(userEquipChara);



		// The character master entry supplies the ids the voice setup needs.
		CharacterMasterViewModel chara = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == userEquipChara.CharacterId);

		Singleton<SoundController>.Instance.Voice.Initialize();
		Singleton<SoundController>.Instance.Voice.SetVoice(voiceType, chara.CharacterId, chara.CharacterGroupId);
		Singleton<SoundController>.Instance.Voice.PlayVoice(voiceType, chara.CharacterId);

		// SuccessLevel 2 means big success and 3 means super success; any other value shows
		// neither caption.
		if(result.SuccessLevel == 2)
		{
			isBigsuccess = true;
		}
		else if(result.SuccessLevel == 3)
		{
			isSupersuccess = true;
		}
		isLevelup = result.IsLevelUp;
		isSkillup = result.IsSkillLevelUp;

		// Shows the first caption at once. For example, SuccessLevel 3 with IsLevelUp shows super
		// success now and level up on the next Skip.
		ChangeAnimation();
	}

	/// <summary>
	/// Returns false after starting a caption and true when no flag is set.
	/// </summary>
	public bool ChangeAnimation()
	{
		if(isBigsuccess)
		{
			SetAnimation(ResultText_bigsuccess);
			isBigsuccess = false;
		}
		else if(isSupersuccess)
		{
			SetAnimation(ResultText_supersuccess);
			isSupersuccess = false;
		}
		else if(isLevelup)
		{
			SetAnimation(ResultText_levelup);
			isLevelup = false;
		}
		else if(isSkillup)
		{
			SetAnimation(ResultText_skillup);
			isSkillup = false;
		}
		else
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// obj must have an Animation component; it is played from the start each time.
	/// </summary>
	public void SetAnimation(GameObject obj)
	{
		if(animationObject != null)
		{
			animationObject.SetActive(false);
		}

		obj.SetActive(true);
		var anim = obj.GetComponent<Animation>();
		anim.Play();
		animationObject = obj;
	}
	#endregion
}
