/*
 * Draws an OnGUI debug panel for inspecting and adjusting battle entities while debug is true. Its
 * fields form a small state machine. With no flag and no selection set, it offers Player, Enemy
 * and Reset. A list flag shows the deck's or enemy group's entities, and choosing a row's button
 * stores that entity in one of three selection fields and clears the list flags, so the next pass
 * opens the detail, HP or skill view. Close clears every flag and selection, and the HP and skill
 * views write back into the selected enemy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DebugCharaMenu : MonoBehaviour
{
	/// <summary>
	/// Master switch for the panel; DebugMenu's "Chara debug" button sets it and Close clears it.
	/// </summary>
	public bool debug;
	/// <summary>
	/// List-mode flags; OnGUI tests playerMenu before enemyMenu, so the player list wins if both
	/// are set.
	/// </summary>
	public bool playerMenu;
	public bool enemyMenu;
	/// <summary>
	/// Selections for the detail, HP and skill views, checked in that order; each menu button sets
	/// only one of them.
	/// </summary>
	public EntityBase showDetailEntity;
	public EntityBase showHpPerlEntity;
	public EntityBase showSkillEntity;
	/// <summary>
	/// Written as a side effect of GetMonsterIdByPosition and only displayed; when no position
	/// matches it keeps its previous value.
	/// </summary>
	private int enemyId = 0;

	//operation val
	private string hpPerVal = "100";
	/// <summary>
	/// Text-field buffers kept across frames; this one holds a trigger percentage shared by every
	/// skill row.
	/// </summary>
	private string skillTrigerVal = "100";
	
	// スクロールビューに表示する座標
	public Vector2 scrollViewVector = Vector2.zero;

	/// <summary>
	/// Close is handled first, so the same pass falls through to the type selection because
	/// everything has just been cleared.
	/// </summary>
	void OnGUI ()
	{
		if (debug) {
			if (GUI.Button (new Rect (100, 100, 100, 50), "Close")) {
				debug = false;
				playerMenu = false;
				enemyMenu = false;
				showDetailEntity = null;
				showHpPerlEntity = null;
				showSkillEntity = null;
			}
			if (!playerMenu && !enemyMenu && showDetailEntity == null &&
				showHpPerlEntity == null && showSkillEntity == null) {
				ShowTypeSelection ();
			} else if (playerMenu) {
				ShowCharaMenu (DeckGroupManager.Instance.entities);

			} else if (enemyMenu) {
				ShowCharaMenu (EnemiesGroupManager.Instance.entities);
			} else if (showDetailEntity != null) {
				ShowDetail ();
			} else if (showHpPerlEntity != null) {
				//hp operation
				ShowHpOperation ();
			} else if (showSkillEntity != null) {
				ShowSkillOperation ();
			}
		}
	}

	private void ShowTypeSelection ()
	{
		if (GUI.Button (new Rect (200, 100, 100, 50), "Player")) {
			playerMenu = true;
		}
		
		if (GUI.Button (new Rect (300, 100, 100, 50), "Enemy")) {
			enemyMenu = true;
		}
		// Ends the enemies' turn through TurnManager and restores the regular background colour.
		if (GUI.Button (new Rect (500, 100, 200, 200), "Reset")) {
			Singleton<TurnManager>.Instance.OnEnemiesTurnOver ();
			Singleton<BackgroundManager>.Instance.ChangeColor (Singleton<BackgroundManager>.Instance.GetColorRegularBackground ());
		}
	}

	/// <summary>
	/// One row per entity, 60 pixels apart (row 2 sits at y = 220). Each button selects the entity
	/// for its view and clears both list flags so OnGUI's chain reaches that view.
	/// </summary>
	private void ShowCharaMenu (List<EntityBase> list)
	{
		for (int i = 0; i < list.Count; i++) {
			if (GUI.Button (new Rect (300, 100 + i * 60, 100, 50), list [i].entityData.character_id.ToString ())) {
				showDetailEntity = list [i];
				playerMenu = false;
				enemyMenu = false;
			}
			if (GUI.Button (new Rect (400, 100 + i * 60, 100, 50), "HP Op")) {
				showHpPerlEntity = list [i];
				playerMenu = false;
				enemyMenu = false;							
			}
			if (GUI.Button (new Rect (500, 100 + i * 60, 100, 50), "Skill")) {
				showSkillEntity = list [i];
				playerMenu = false;
				enemyMenu = false;
			}			
		}		
	}
	/// <summary>
	/// Lists each entry of the selected enemy's AI table with its effects, a trigger-percentage
	/// editor and a fire button. It expects the selected entity to carry an EnemyEntity component.
	/// </summary>
	private void ShowSkillOperation ()
	{
		EnemyEntity enemy = showSkillEntity.gameObject.GetComponent<EnemyEntity> ();		
		
		GUI.BeginGroup (new Rect (50, 200, 500, 1000));
		GUI.Box (new Rect (0, 0, 500, 1000), "infos");
		
		//スクロール バーの表示
		scrollViewVector = GUI.BeginScrollView (new Rect (0, 0, 500, 500), scrollViewVector, new Rect (0, 0, 1000, 2000));
		// The early return still ends the scroll view and group, keeping Begin/End calls paired.
		if (enemy.entityData.enemyAi == null) {
			//エネミーに対応するAIが見つからなかったらリターンする
			GUI.EndScrollView ();
			GUI.EndGroup ();
			return;
		}			
		// Each AI entry i starts at y = 20 + i*220, so entry 1 has labels from 240, its text field
		// at 400 and buttons at 430.
		int sessh = 220;
		for (int i = 0; i < enemy.entityData.enemyAi.Length; i++) {
			GUI.Label (new Rect (5, 20 + i*sessh, 500, 20), "skill_id:" + enemy.entityData.enemyAi [i].enemy_skill_ids);
			GUI.Label (new Rect (5, 40+ i*sessh, 500, 20), "hp_percent:" + enemy.entityData.enemyAi [i].enemy_hp_percent);
			GUI.Label (new Rect (5, 60+ i*sessh, 500, 20), "trigger_percentage:" + enemy.entityData.enemyAi [i].enemy_trigger_percentage);
			
			GUI.Label (new Rect (5, 80+ i*sessh, 500, 20), "trigger_percentage");
				
			// Effects are found by matching SkillId to the entry's skill id in the quest's enemy
			// skill master list, so each listed skill must exist there.
			GUI.Label (new Rect (5, 100+ i*sessh, 500, 20), "Eff1 = " + Singleton<SystemManager>.Instance.masterData.QuestStart.EnemySkillMasterViewModels.FirstOrDefault (x => x.SkillId == enemy.entityData.enemyAi [i].enemy_skill_ids).Eff1);
			GUI.Label (new Rect (5, 120+ i*sessh, 500, 20), "Eff2 = " + Singleton<SystemManager>.Instance.masterData.QuestStart.EnemySkillMasterViewModels.FirstOrDefault (x => x.SkillId == enemy.entityData.enemyAi [i].enemy_skill_ids).Eff2);
			GUI.Label (new Rect (5, 140+ i*sessh, 500, 20), "Eff3 = " + Singleton<SystemManager>.Instance.masterData.QuestStart.EnemySkillMasterViewModels.FirstOrDefault (x => x.SkillId == enemy.entityData.enemyAi [i].enemy_skill_ids).Eff3);
			GUI.Label (new Rect (5, 160+ i*sessh, 500, 20), "Eff4 = " + Singleton<SystemManager>.Instance.masterData.QuestStart.EnemySkillMasterViewModels.FirstOrDefault (x => x.SkillId == enemy.entityData.enemyAi [i].enemy_skill_ids).Eff4);
			skillTrigerVal = GUI.TextField (new Rect (50, 180+ i*sessh, 100, 50), skillTrigerVal, 3);
			if (GUI.Button (new Rect (50, 210+ i*sessh, 100, 20), "決定")) {
				// Every row edits the same buffer, and int.Parse throws on empty or non-numeric
				// text.
				enemy.entityData.enemyAi [i].enemy_trigger_percentage = int.Parse (skillTrigerVal);
			}
			if (GUI.Button (new Rect (160, 210+ i*sessh, 100, 20), "発動")) {
				enemy.DebugUseSkill(i);
				
			}
		}		
		GUI.EndScrollView ();
		GUI.EndGroup ();
	}

	/// <summary>
	/// Sets HP to a percentage of max by restoring full HP and then dealing the missing share
	/// through EnemyEntity.ReceiveDamage, passing the entity itself as the second argument.
	/// </summary>
	private void ShowHpOperation ()
	{			
		GUI.BeginGroup (new Rect (50, 200, 500, 1000));
		GUI.Box (new Rect (0, 0, 500, 1000), "infos");
						
		GUI.BeginGroup (new Rect (5, 0, 500, 1000));
		GUI.Box (new Rect (0, 0, 500, 180), "chara infos");			
		GUI.Label (new Rect (5, 20, 500, 20), "hp:" + showHpPerlEntity.hp + "  hpmax:" + showHpPerlEntity.hpmax);
		GUI.Label (new Rect (5, 40, 500, 20), "atk:" + showHpPerlEntity.atk);
		GUI.Label (new Rect (5, 60, 500, 20), "def:" + showHpPerlEntity.def);
		GUI.Label (new Rect (5, 80, 500, 20), "Heal:" + showHpPerlEntity.heal);				
		GUI.Label (new Rect (5, 100, 500, 20), "HP/HPMAX");	
		hpPerVal = GUI.TextField (new Rect (5, 120, 100, 50), hpPerVal, 3);
		if (GUI.Button (new Rect (5, 170, 100, 100), "決定")) {
			showHpPerlEntity.hp = showHpPerlEntity.hpmax;
			// Integer arithmetic truncates: hpmax 2000 with "25" gives 2000*75/100 = 1500 damage,
			// and hpmax 999 with "50" gives 499. "100" gives 0, and values above 100 give negative
			// damage.
			int dmg = showHpPerlEntity.hpmax * (100 - int.Parse (hpPerVal)) / 100;
			EnemyEntity enemy = showHpPerlEntity.gameObject.GetComponent<EnemyEntity> ();
			enemy.ReceiveDamage (dmg, showHpPerlEntity);					
		}		
		GUI.EndGroup ();
		GUI.EndGroup ();
		
	}
	/// <summary>
	/// Shows base stats and type data, then either an enemy section with growth points and ids, or
	/// for other entities their skill and finish-blow data.
	/// </summary>
	private void ShowDetail ()
	{
		GUI.BeginGroup (new Rect (50, 200, 500, 500));
		GUI.Box (new Rect (0, 0, 500, 500), "infos");
		
		GUI.BeginGroup (new Rect (5, 0, 500, 180));
		GUI.Box (new Rect (0, 0, 500, 180), "chara infos");			
		GUI.Label (new Rect (5, 20, 500, 20), "hp:" + showDetailEntity.hp + "  hpmax:" + showDetailEntity.hpmax);
		GUI.Label (new Rect (5, 40, 500, 20), "atk:" + showDetailEntity.atk);
		GUI.Label (new Rect (5, 60, 500, 20), "def:" + showDetailEntity.def);
		GUI.Label (new Rect (5, 80, 500, 20), "Heal:" + showDetailEntity.heal);		
		GUI.Label (new Rect (5, 100, 500, 20), "element:" + showDetailEntity.entityData.element + " //atk type:" +
			showDetailEntity.entityData.atk_type + " //body_type:" + showDetailEntity.entityData.body_type);
		GUI.Label (new Rect (5, 120, 500, 20), "animset:" + showDetailEntity.entityData.animset_id + " //effect set:" +
			showDetailEntity.entityData.effect_set_id);
		GUI.Label (new Rect (5, 140, 500, 20), "force:" + showDetailEntity.entityData.force + " //element:" + showDetailEntity.entityData.element);
		GUI.Label (new Rect (5, 160, 500, 20), "Chara id:" + showDetailEntity.entityData.character_id + "  Sprite id:" + showDetailEntity.entityData.sprite_id);
		
		GUI.EndGroup ();
		
		// Both groups are ended here because returning skips the final EndGroup.
		if (showDetailEntity.myGroupController.entityType == EntityType.ENEMY) {
			GUI.BeginGroup (new Rect (5, 190, 500, 150));
			GUI.Box (new Rect (0, 0, 500, 500), "other");			
			GUI.Label (new Rect (5, 10, 500, 20), "GrowthPoint" + showDetailEntity.entityData.GrowthPoint + " BonusGrowthPoint:" + showDetailEntity.entityData.BonusGrowthPoint);
			// GetMonsterIdByPosition runs before enemyId is read in this concatenation, so the
			// label shows the id it just stored.
			GUI.Label (new Rect (5, 30, 500, 20), "Monster id:" + GetMonsterIdByPosition (showDetailEntity.myGroupController.formationController.GetIndexPosition (showDetailEntity))
				+ "Enemy ID:" + enemyId);
			
			GUI.EndGroup ();
			GUI.EndGroup ();
			return;
		}
		GUI.BeginGroup (new Rect (5, 190, 500, 150));
		GUI.Box (new Rect (0, 0, 500, 500), "skill");
		GUI.Label (new Rect (5, 10, 500, 20), "skillid" + showDetailEntity.skillData.id + " id_formula:" + showDetailEntity.skillData.id_formula);
		GUI.Label (new Rect (5, 30, 500, 20), "value:" + showDetailEntity.skillData.value + " element:" + showDetailEntity.skillData.element + " match :" + showDetailEntity.skillData.match);
		GUI.Label (new Rect (5, 50, 500, 20), "SkillType" + showDetailEntity.skillData.skill_type + " id_anim:" + showDetailEntity.skillData.id_anim);			
		GUI.Label (new Rect (5, 70, 500, 20), "eff1" + showDetailEntity.skillData.eff1 + " eff2:" + showDetailEntity.skillData.eff2 + " eff3:" + showDetailEntity.skillData.eff3);
		
		GUI.EndGroup ();
		
		
		GUI.BeginGroup (new Rect (5, 350, 500, 150));
		GUI.Box (new Rect (0, 0, 500, 500), "FinishBlow");			
		GUI.Label (new Rect (5, 10, 500, 20), "id" + showDetailEntity.myFinishBlowData.id + " id_formula:" + showDetailEntity.myFinishBlowData.id_formula);
		GUI.Label (new Rect (5, 30, 500, 20), "value:" + showDetailEntity.myFinishBlowData.value + " element:" + showDetailEntity.myFinishBlowData.element
			+ " match :" + showDetailEntity.myFinishBlowData.match);		
		GUI.Label (new Rect (5, 50, 500, 20), "type" + showDetailEntity.myFinishBlowData.skill_type + " id_anim:" + showDetailEntity.myFinishBlowData.id_anim);			
		GUI.Label (new Rect (5, 70, 500, 20), "eff1" + showDetailEntity.myFinishBlowData.eff1 + " eff2:" + showDetailEntity.myFinishBlowData.eff2 + " eff3:" + showDetailEntity.myFinishBlowData.eff3);		
		GUI.EndGroup ();
		
		GUI.EndGroup ();
	}
	
	/// <summary>
	/// Finds the current wave's entry in quest master data, then the monster position for the given
	/// formation index. It stores that monster's EnemyId in enemyId and returns its MonsterId, or 0
	/// when nothing matches.
	/// </summary>
	private int GetMonsterIdByPosition (int positionId)
	{
		QuestStartViewModel startData = Singleton<SystemManager>.Instance.masterData.QuestStart;
		foreach (QuestWaveViewModel viewModel in startData.WaveInfo) {
			//wave is start at 1
			if (viewModel.WaveId == Singleton<WaveController>.Instance.GetCurrentWave () + 1) {

				// For example, with current wave 0 and position index 2, this matches WaveId 1 and
				// PositionId 3.
				foreach (MonsterPositionViewModel monsterPosition in viewModel.MonsterPosition) {
					//position is start at 1
					if (monsterPosition.PositionId == positionId + 1) {
						// First throws if no monster status has this MonsterId.
						enemyId = startData.MonsterStatusViewModels.First (x => x.MonsterId == monsterPosition.MonsterId).EnemyId;
						return startData.MonsterStatusViewModels.First (x => x.MonsterId == monsterPosition.MonsterId).MonsterId;
					}
				}					
			}
		}					
		return 0;
	}
	
}
