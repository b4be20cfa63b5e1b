/*
 * Fills the skill cut-in panel for one entity: it swaps the full illustration texture, sets the
 * element colour, and shows the skill's name, colour, type label and icon from its skill type.
 */
using UnityEngine;


public class SkillCutInPanelManagerUI : UIPanelManager {
	
	public UITexture illustrationTexture;
	public UISprite elementColorBack;
	public UISprite typeSprite;
	public UILabel skillNameLabel;
	public UILabel skillTypeLabel;

	public Color[] colorText;

	protected override void Awake() {
		base.Awake();

	}
	
	public void Init(EntityData entityData){
		// The previous illustration's asset is unloaded by name before clearing, so repeated Init
		// calls release the old texture.
		if(illustrationTexture.mainTexture != null){
			AssetBundleResourceLoader.UnloadByFileName(illustrationTexture.mainTexture.name);
		}
		illustrationTexture.mainTexture = null;
		// The texture is assigned only in the success callback; a failed load just logs and leaves
		// the texture empty.
		Singleton<SystemManager>.Instance.gameObject.StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>("Character_Full_" + entityData.texture_id, delegate(string succeeded,Texture tex){
			illustrationTexture.mainTexture = tex;
			
		},delegate(string failed, string reason){
			Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + entityData.texture_id);
			
		}, false));

		elementColorBack.color = Singleton<Element>.Instance.GetColorByElement(entityData.element);

		SkillData selectSkill = Singleton<BattleSystemManager>.Instance.GetSkillDataByPrimaryKey(entityData.primary_key,entityData.Enemyflg);

		skillNameLabel.text = selectSkill.name;
		// The colour index is skill_type minus one, so type 1 uses colorText[0]; colorText needs
		// at least skill_type entries.
		skillNameLabel.color = colorText [selectSkill.skill_type - 1];
		// A type outside 1–4 leaves skillTypeLabel showing its earlier text.
		switch (selectSkill.skill_type) {
		case 1:
			skillTypeLabel.text = "攻撃系スキル";
			break;
		case 2:
			skillTypeLabel.text = "回復系スキル";
			break;
		case 3:
			skillTypeLabel.text = "ステータスアップ ";
			break;
		case 4:
			skillTypeLabel.text = "状態異常";
			break;
		}

		Debug.Log (selectSkill.skill_type);
		// For example, skill type 2 selects the sprite "icon_2".
		typeSprite.spriteName = "icon_"+selectSkill.skill_type;
	}



	void Start () {
	}
	
	void Update () {
	}
	
	protected override void HandleButton(UIWidgetActionButton caller) {
		// ButtonClose is handled here by doing nothing; every other button name goes to the base
		// handler.
		switch(caller.name){
		case "ButtonClose":
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}

}
