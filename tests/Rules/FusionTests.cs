using System.Collections.Generic;
using System.Linq;
using Tests.Server;
using UnityEngine;
using Xunit;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;

namespace Tests.Rules
{
	/// <summary>
	/// Fusion and evolution: CalcMaster's costs, experience and counter caps, FusionChecker's
	/// refusals as FusionErrorCheck shows them, and the evolution material check.
	/// </summary>
	public class FusionTests : RulesTest
	{
		// Fusion cost as the material list and the confirmation panel compute it: base level ×
		// (100 per material).
		[Theory]
		[InlineData(1, 1, 100)]
		[InlineData(7, 3, 2100)]
		[InlineData(50, 5, 25000)]
		public void Fusion_GrowthPointCostIsBaseLevelTimesHundredPerMaterial(int baseLevel, int materials, int expected)
		{
			CalcMaster calc = new CalcMaster();
			int consumptionPoint = 0;
			for (int i = 0; i < materials; i++)
			{
				consumptionPoint += calc.GetSubGrowthPoint();
			}
			Assert.Equal(expected, calc.GetCalcGrowPoint(baseLevel, consumptionPoint));
		}

		// Fusion experience: FusionBaseValue × material level, ×2 for the same character, ×1.5 for the
		// same element, rounded half away from zero; a missing master is looked up in masterData.
		[Theory]
		[InlineData(100, 2, 15, 3, false, 90)]
		[InlineData(101, 2, 15, 3, false, 68)]
		[InlineData(102, 3, 15, 3, false, 45)]
		[InlineData(101, 2, 15, 3, true, 68)]
		[InlineData(102, 4, 7, 1, true, 7)]
		public void Fusion_ExperienceDependsOnSameCharacterOrElement(int characterId, int element, int fusionBaseValue, int level, bool fromMasterData, long expected)
		{
			CharacterMasterViewModel baseMaster = new CharacterMasterViewModel { CharacterId = 100, Element = 2, FusionBaseValue = 40 };
			CharacterMasterViewModel materialMaster = new CharacterMasterViewModel { CharacterId = characterId, Element = element, FusionBaseValue = fusionBaseValue };
			Master.CharacterMaster = new[] { baseMaster, materialMaster };
			UserEquipCharacterViewModel material = new UserEquipCharacterViewModel { EquipId = 9, CharacterId = characterId, Level = level };

			Assert.Equal(expected, new CalcMaster().GetAddExpPoint(baseMaster, material, fromMasterData ? null : materialMaster));
		}

		// Counters: crystals show at most 99,999 and growth points at most 99,999,999; other
		// counts pass as they are.
		[Theory]
		[InlineData(99999L, CalcMaster.item_value_counter.CRYSTAL, 99999)]
		[InlineData(100000L, CalcMaster.item_value_counter.CRYSTAL, 99999)]
		[InlineData(100000000L, CalcMaster.item_value_counter.GROW, 99999999)]
		[InlineData(5000000000L, CalcMaster.item_value_counter.GROW, 99999999)]
		[InlineData(100000L, CalcMaster.item_value_counter.NOTHING, 100000)]
		[InlineData(99999999L, CalcMaster.item_value_counter.GROW, 99999999)]
		public void Fusion_OverCounterCapsCrystalsAndGrowthPoints(long count, CalcMaster.item_value_counter kind, int expected)
		{
			CalcMaster calc = new CalcMaster();
			Assert.Equal(expected, calc.OverCounter(count, kind));
			if (count <= int.MaxValue)
			{
				Assert.Equal(expected, calc.OverCounter((int)count, kind));
			}
		}

		// FusionChecker: short of growth points (equal is enough), level and skill caps, same
		// character and same skill (through the masters).
		[Fact]
		public void Fusion_CheckerRefusesShortPointsCapsAndTellsSameCharacterOrSkill()
		{
			FusionChecker checker = NewChecker(Equip(1, 100, level: 10, skillLevel: 2));

			Assert.True(checker.ShortageGrowthPoint(299, 300));
			Assert.False(checker.ShortageGrowthPoint(300, 300));
			Assert.True(checker.IsCharacterLevelLimit(Equip(2, 100, level: 50)));
			Assert.True(checker.IsCharacterLevelLimit(Equip(2, 100, level: 51)));
			Assert.False(checker.IsCharacterLevelLimit(Equip(2, 100, level: 49)));
			Assert.True(checker.IsSkillLevelLimit(Equip(2, 100, skillLevel: 5)));
			Assert.False(checker.IsSkillLevelLimit(Equip(2, 100, skillLevel: 4)));
			Assert.True(checker.IsSameCharacterId(Equip(1, 100), Equip(2, 100)));
			Assert.False(checker.IsSameCharacterId(Equip(1, 100), Equip(3, 101)));
			Assert.True(checker.IsSameSkillId(Equip(1, 100), Equip(3, 101)));
			Assert.False(checker.IsSameSkillId(Equip(1, 100), Equip(4, 102)));
		}

		// FusionChecker.IsSkillLevelOverUp: same-skill materials at max level raise the skill 1 each;
		// over the cap, or reaching it while another same-skill material is not at max, is refused.
		// Characters 100 and 101 share skill 7 (max 5); 102 has skill 8. Max level is 50.
		[Theory]
		[InlineData(4, new[] { 100 }, new[] { 50 }, false)]
		[InlineData(4, new[] { 100, 101 }, new[] { 50, 50 }, true)]
		[InlineData(4, new[] { 100, 101 }, new[] { 50, 10 }, true)]
		[InlineData(3, new[] { 100, 101 }, new[] { 50, 10 }, false)]
		[InlineData(4, new[] { 101 }, new[] { 10 }, false)]
		[InlineData(5, new[] { 102, 102 }, new[] { 50, 50 }, false)]
		[InlineData(5, new[] { 100 }, new[] { 50 }, true)]
		public void Fusion_SkillLevelOverUpCountsSameSkillMaterialsAtMaxLevel(int baseSkillLevel, int[] materialCharacters, int[] materialLevels, bool refused)
		{
			UserEquipCharacterViewModel[] materials = materialCharacters.Select((c, i) => Equip(10 + i, c, level: materialLevels[i])).ToArray();
			FusionChecker checker = NewChecker(Equip(1, 100, skillLevel: baseSkillLevel), materials);

			Assert.Equal(refused, checker.IsSkillLevelOverUp());
		}

		// FusionErrorCheck (confirmation panel): growth points first, then both caps together; a
		// refusal shows its message on the shared UI's simple dialog.
		[Theory]
		[InlineData(299, 10, 1, true, "成長Pが足りません")]
		[InlineData(300, 50, 5, true, "LvとスキルLvがMAXのため\nこれ以上強化できません")]
		[InlineData(300, 50, 4, false, "")]
		[InlineData(300, 10, 5, false, "")]
		public void Fusion_ErrorCheckRefusesShortPointsOrBothCaps(long userGrowthPoint, int baseLevel, int baseSkillLevel, bool refused, string message)
		{
			EngineHost.RunFrame();
			UILabel dialogMessage = AddSimpleDialog(SceneController.sharedUI);
			Master.CharacterMaster = Characters();
			Master.CharacterSkillMaster = Skills();
			GameObject info = new GameObject("CharacterStatusDetailInfo");
			info.SetActive(false);
			CharacterStatusDetailInfo baseInfo = info.AddComponent<CharacterStatusDetailInfo>();
			Fields.Set(baseInfo, "<equipCharacter>k__BackingField", Equip(1, 100, level: baseLevel, skillLevel: baseSkillLevel));
			CharacterIconSelectFusionMaterial[] icons = { MaterialIcon(Equip(2, 101)), MaterialIcon(null) };

			FusionErrorCheck check = new FusionErrorCheck();
			check.Init(baseInfo, icons, SceneController.sharedUI);
			check.SetGrowthPoint(userGrowthPoint, 300);

			Assert.Equal(refused, check.Check());
			Assert.Equal(message, dialogMessage.text);
		}

		// Evolution: ready when each material has enough candidates of its character, the base never
		// counting; with isIgnoreLocked (and for the ids sent) locked ones do not count.
		[Fact]
		public void Evolution_ReadyOnlyWithEnoughMaterialsLeavingOutTheBaseAndLocked()
		{
			EvolutionMasterViewModel evolution = new EvolutionMasterViewModel
			{
				EvolutionId = 1,
				BeforeCharacterId = 100,
				AfterCharacterId = 200,
				Materials = new[]
				{
					new EvolutionMaterialMasterViewModel { MaterialCharacterId = 100, MaterialNum = 1 },
					new EvolutionMaterialMasterViewModel { MaterialCharacterId = 150, MaterialNum = 2 },
				},
			};
			UserEquipCharacterViewModel baseChara = Equip(1, 100);
			GameObject go = new GameObject("CharacterIconEvolution");
			CharacterIconEvolution icon = go.AddComponent<CharacterIconEvolution>();
			icon.evolutionMaster = evolution;

			UserEquipCharacterViewModel[] owned = { baseChara, Equip(2, 150), Equip(3, 150, locked: true) };
			AddMaterials(icon, evolution, owned, baseChara);
			Assert.False(icon.IsReadyEvolution());

			owned = owned.Concat(new[] { Equip(4, 100) }).ToArray();
			AddMaterials(icon, evolution, owned, baseChara);
			Assert.True(icon.IsReadyEvolution());
			Assert.False(icon.IsReadyEvolution(true));
			Assert.Equal(new long[] { 4, 2 }, icon.GetUseEquipCharaIds());

			owned = owned.Concat(new[] { Equip(5, 150), Equip(6, 150) }).ToArray();
			AddMaterials(icon, evolution, owned, baseChara);
			Assert.True(icon.IsReadyEvolution(true));
			Assert.Equal(new long[] { 4, 2, 5 }, icon.GetUseEquipCharaIds());
			Assert.Equal(new[] { 100, 150 }, icon.GetUseCharacterIds());
		}

		/// <summary>The materials CharacterIconEvolution.Init builds from the evolution master.</summary>
		static void AddMaterials(CharacterIconEvolution icon, EvolutionMasterViewModel evolution, UserEquipCharacterViewModel[] owned, UserEquipCharacterViewModel baseChara)
		{
			icon.evolutionMaterials.Clear();
			foreach (EvolutionMaterialMasterViewModel material in evolution.Materials)
			{
				icon.evolutionMaterials.Add(new EvolutionMaterial(material, owned, baseChara.EquipId));
			}
		}

		/// <summary>Characters 100 and 101 share skill 7, 102 has skill 8; all reach level 50.</summary>
		static CharacterMasterViewModel[] Characters()
		{
			return new[]
			{
				new CharacterMasterViewModel { CharacterId = 100, Element = 1, SkillId = 7, MaxLevel = 50 },
				new CharacterMasterViewModel { CharacterId = 101, Element = 1, SkillId = 7, MaxLevel = 50 },
				new CharacterMasterViewModel { CharacterId = 102, Element = 2, SkillId = 8, MaxLevel = 50 },
			};
		}

		static CharacterSkillMasterViewModel[] Skills()
		{
			return new[]
			{
				new CharacterSkillMasterViewModel { SkillId = 7, MaxLevel = 5 },
				new CharacterSkillMasterViewModel { SkillId = 8, MaxLevel = 3 },
			};
		}

		static FusionChecker NewChecker(UserEquipCharacterViewModel baseChara, params UserEquipCharacterViewModel[] materials)
		{
			return new FusionChecker(Characters(), Skills(), baseChara, materials);
		}

		static UserEquipCharacterViewModel Equip(long equipId, int characterId, int level = 1, int skillLevel = 1, bool locked = false)
		{
			return new UserEquipCharacterViewModel { EquipId = equipId, CharacterId = characterId, Level = level, SkillLevel = skillLevel, IsLocked = locked };
		}

		/// <summary>A material slot of the confirmation panel: set when it holds a character.</summary>
		static CharacterIconSelectFusionMaterial MaterialIcon(UserEquipCharacterViewModel chara)
		{
			GameObject go = new GameObject("Material");
			go.SetActive(false);
			CharacterIconSelectFusionMaterial icon = go.AddComponent<CharacterIconSelectFusionMaterial>();
			icon.equipChara = chara;
			icon.isSet = chara != null;
			return icon;
		}

		/// <summary>
		/// The shared UI's "UI_Panel_Simple" dialog with the widgets its Awake and Init read,
		/// registered as UIManager.Init registers its panels; returns its message label.
		/// </summary>
		static UILabel AddSimpleDialog(UIManager sharedUI)
		{
			GameObject panel = new GameObject("UI_Panel_Simple");
			panel.SetActive(false);
			panel.transform.parent = sharedUI.transform;
			panel.AddComponent<UIPanel>();
			SimplePanelManager dialog = panel.AddComponent<SimplePanelManager>();
			UILabel message = Child(panel, "Label_Message").AddComponent<UILabel>();
			Fields.Set(dialog, "messageLabel", message);
			Fields.Set(dialog, "backGroundSprite", Child(panel, "Sprite_Back").AddComponent<UISprite>());
			Fields.Set(dialog, "filterSprite", Child(panel, "Sprite_Filter").AddComponent<UISprite>());
			dialog.singleButton = Child(panel, "Button_Single");
			Child(dialog.singleButton, "Label_1").AddComponent<UILabel>();
			dialog.doubleButton = Child(panel, "Button_Double");
			Child(dialog.doubleButton, "Sprite_Button").AddComponent<UISprite>();
			GameObject notes = Child(panel, "Notes");
			Child(notes, "Sprite_Notes").AddComponent<UISprite>();
			Fields.Set(dialog, "notesObject", notes);
			Fields.Get<List<UIPanelManager>>(sharedUI, "panelList").Add(dialog);
			dialog.sceneUI = sharedUI;
			return message;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}

	/// <summary>
	/// Fusion against the server stand-in: the request FusionCheckPanelManager sends.
	/// </summary>
	public class FusionServerTests : ServerTest
	{
		// The confirmation's yes sends /fusion/executefusion, then reloads the characters.
		// Data/user.json: material 105 (8101, element 1, level 1) onto base 101 (1001, element 1,
		// level 5 at its lowest exp 400) gives the preview's 500 × 1.5 = 750 exp: 1150, level 12 in
		// CharacterExp/Type1 (LowerExp 1100), so the level only rises. 8101 shares 1001's skill and
		// is at its max level 1: the skill rises one level, as FusionChecker counts it.
		[Fact]
		public void Fusion_ServerAddsThePreviewExpAndTakesTheLevelFromTheExpTable()
		{
			SignUp();
			UserinfoConnection info = new UserinfoConnection();
			Assert.True(Execute(new MasterConnection().GetActionListenerCharacterMaster(), info.GetActionListenerUserEquipCharacterData()));
			CharacterMasterViewModel baseMaster = System.masterData.CharacterMaster.Single(x => x.CharacterId == 1001);
			long preview = new CalcMaster().GetAddExpPoint(baseMaster, System.masterData.UserEquipCharacter.Single(x => x.EquipId == 105), null);

			Assert.True(Execute(new FusionConnection().GetActionListenerFusion(101, new long[] { 105 }), info.GetActionListenerUserEquipCharacterData()));

			UserEquipCharacterViewModel fused = System.masterData.UserEquipCharacter.Single(x => x.EquipId == 101);
			Assert.Equal(750, preview);
			Assert.Equal(400 + preview, fused.Exp);
			Assert.Equal(12, fused.Level);
			Assert.True(System.masterData.FusionResult.IsLevelUp);
			Assert.Equal(2, fused.SkillLevel);
			Assert.True(System.masterData.FusionResult.IsSkillLevelUp);
		}
	}
}
