/*
 * Confirms use of a player entity's skill. Init must run first, because it stores the entity that
 * SkillUse acts on. It also greys out and disables the yes button while the skill is on cooldown,
 * and fills a status panel from the matching equipped character or the battle guest.
 */
using Assets.Common.Scripts;
using Zenrilin.Core.ViewModel.User;
using System.Collections.Generic;
using UnityEngine;

public class SkillVerificationPanelManagerUI : UIPanelManager
{
	public GameObject yesButton;

	public UILabel nameLabel;

	public UILabel descriptionLabel;

	public UILabel skill_use_label;

	public UISprite skill_use_back_ground;

	public UILabel skill_can_use_label;

	public CharacterStatusInfo characterStatusInfo;

	private EntityBase _parentEntity;

	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
	}

	public void Init(SkillData SkillData, EntityBase parentEntity, int entityTurn)
	{
		this.nameLabel.text = SkillData.name;
		this.descriptionLabel.text = SkillData.description;
		this._parentEntity = parentEntity;
		// Any positive turn count treats the skill as unavailable. Disabling the BoxCollider stops
		// the yes button receiving clicks, and the grey tint marks it.
		if (entityTurn > 0)
		{
			this.skill_use_back_ground.color = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
			this.skill_use_label.color = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
			// The [FAD43A]...[-] pair is NGUI colour markup. The count shown comes from the
			// entity's turnCounter, not from entityTurn.
			this.skill_can_use_label.text = "次の使用可能まで[FAD43A]" + this._parentEntity.turnCounter + "ターン[-]";
			this.yesButton.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			this.skill_use_back_ground.color = new Color(1f, 1f, 1f, 1f);
			this.skill_use_label.color = new Color(1f, 1f, 1f, 1f);
			this.yesButton.GetComponent<BoxCollider>().enabled = true;
			this.skill_can_use_label.text = "[FAD43A]使用可能の状態です[-]";
		}
		// The first equipped character whose EquipId equals the entity's primary key fills the
		// status panel and ends Init. If none matches, the guest selected for this battle is used.
		foreach (UserEquipCharacterViewModel current in Singleton<SystemManager>.Instance.masterData.UserEquipCharacter)
		{
			if (current.EquipId == this._parentEntity.entityData.primary_key)
			{
				this.characterStatusInfo.Init(current);
				return;
			}
		}
		this.characterStatusInfo.Init(Singleton<SystemManager>.Instance.masterData.GetGuestEquipCharacter(Singleton<SystemManager>.Instance.selectButtleGuestId));
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "SkillUse":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// This uses the entity stored by Init and would be null if Init has not been called.
			this._parentEntity.UseSkill();
			return;
		case "ButtleReturn":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			// The panel removes itself and puts the player turn back to Wait, so input resumes
			// without using the skill.
			Singleton<GameplayController>.Instance.gameSceneController.sceneUI.Remove<SkillVerificationPanelManagerUI>(2);
			Singleton<PlayerTurnController>.Instance.ChangePlayerState(PlayerStates.Wait);
			return;
		}
		base.HandleButton(caller);
	}
}
