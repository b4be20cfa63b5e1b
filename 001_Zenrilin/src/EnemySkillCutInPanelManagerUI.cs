/*
 * Fills an enemy skill cut-in from skill data looked up through BattleSystemManager. The skill's
 * type picks the name colour, the icon sprite and a type caption. Input events fall through to
 * UIPanelManager.
 */
using Assets.Common.Scripts;
using UnityEngine;

public class EnemySkillCutInPanelManagerUI : UIPanelManager
{
	public UILabel skillName_text;

	public UILabel skilltype_text;

	public UILabel skilldesc_text;

	public UISprite icon;

	public Color[] colors;

	protected override void Awake()
	{
		base.Awake();
	}

	public void Init(EntityData entityData, int skill_id)
	{
		SkillData skillDataByPrimaryKeyAndSkillId = Singleton<BattleSystemManager>.Instance.GetSkillDataByPrimaryKeyAndSkillId(entityData.primary_key, skill_id, entityData.Enemyflg);
		this.skillName_text.text = skillDataByPrimaryKeyAndSkillId.name;
		// skill_type is 1-based, so type 1 uses colors[0]. The colors array needs at least
		// skill_type entries, and a type of 0 or less is out of range.
		this.skillName_text.color = this.colors[skillDataByPrimaryKeyAndSkillId.skill_type - 1];
		this.skilldesc_text.text = skillDataByPrimaryKeyAndSkillId.description;
		// For example, type 3 gives the sprite name "icon_3".
		this.icon.spriteName = "icon_" + skillDataByPrimaryKeyAndSkillId.skill_type;
		// Only types 1 to 4 set a caption. Any other type leaves skilltype_text with its previous
		// text.
		switch (skillDataByPrimaryKeyAndSkillId.skill_type)
		{
		case 1:
			this.skilltype_text.text = "攻撃系スキル";
			break;
		case 2:
			this.skilltype_text.text = "回復系スキル";
			break;
		case 3:
			this.skilltype_text.text = "ステータスアップ ";
			break;
		case 4:
			this.skilltype_text.text = "状態異常";
			break;
		}
	}

	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch (caller.name)
		{
		case "":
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
