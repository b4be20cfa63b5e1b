using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Rules.BattleObjects;

namespace Tests.Rules
{
	/// <summary>
	/// Battle: the rules of ComboController, BattleSystemManager, DeckGroupManager,
	/// EnemyEntity, WaveController, PassiveSkillManager, TurnStateMachine and the enemy heal
	/// animations, each on GameObjects built with the fields its method reads.
	/// </summary>
	public class BattleTests : RulesTest
	{
		readonly string resourcesRoot = EngineHost.ResourcesRoot;

		public override void Dispose()
		{
			base.Dispose();
			EngineHost.ResourcesRoot = resourcesRoot;
		}

		// Damage: max(1, (atk·E − def)·((combo+1)·0.1+0.9)), E = EllementsMD[attacker−1][max(defender−1, 0)].
		[Theory]
		[InlineData(100, 20, 1, 3, 0, 180)]	// E 2.0
		[InlineData(100, 20, 1, 2, 0, 30)]	// E 0.5
		[InlineData(100, 20, 2, 0, 0, 180)]	// defender 0 reads column 1: E 2.0
		[InlineData(100, 20, 2, 2, 5, 120)]	// E 1.0, combo 5: ×1.5
		[InlineData(100, 20, 3, 1, 10, 60)]	// E 0.5, combo 10: ×2.0
		[InlineData(10, 50, 3, 3, 9, 1)]	// defence above attack: at least 1
		public void Battle_DamageFormulaUsesElementTableAndCombo(int atk, int def, int attackerElement, int defenderElement, int comboNumber, int expected)
		{
			LoadElementTable("[[1.0, 0.5, 2.0], [2.0, 1.0, 0.5], [0.5, 2.0, 1.0]]");
			EntityBase sender = NewEntity("Sender", new EntityData { element = attackerElement });
			EntityBase target = NewEntity("Target", new EntityData { element = defenderElement });
			sender.atk = atk;
			target.def = def;
			ComboController combo = new GameObject("Combo").AddComponent<ComboController>();
			for (int i = 0; i < comboNumber; i++)
			{
				combo.DebugAddCombo();
			}

			Assert.Equal(expected, combo.DamageFormula(target, sender));
		}

		// Combo windows: the first hit is always just; the just and good windows (just_h, good_h %
		// of height 6 from the bottom) shrink by justFactor and goodFactor after every hit.
		[Fact]
		public void Battle_ComboWindowsShrinkPerHitAndTheFirstHitIsJust()
		{
			EntityBase target = NewEntity("Target", new EntityData { just_h = 50f, good_h = 25f, justFactor = 0.2f, goodFactor = 0.2f });
			GameObject bodyObject = new GameObject("Body");
			bodyObject.SetActive(false);
			BodyController body = bodyObject.AddComponent<BodyController>();
			Fields.Set(target, "_bodyController", body);
			DeckGroupManager deck = NewDeck();
			Fields.Set(deck, "_target", target);
			WindowProbe combo = new GameObject("Combo").AddComponent<WindowProbe>();

			combo.ComboInit();
			combo.StartWindows();						// just [0, 3.0], good [0, 4.5]
			Assert.Equal(ComboTimingType.just, TimingAt(combo, body, 4.0f));
			Assert.Equal(ComboTimingType.good, TimingAt(combo, body, 4.0f));
			Assert.Equal(ComboTimingType.just, TimingAt(combo, body, 2.7f));
			Assert.Equal(ComboTimingType.bad, TimingAt(combo, body, 4.6f));

			combo.NextHit();							// just [0, 2.4], good [0, 3.6]
			Assert.Equal(ComboTimingType.good, TimingAt(combo, body, 2.7f));
			Assert.Equal(ComboTimingType.bad, TimingAt(combo, body, 4.0f));
			Assert.Equal(ComboTimingType.just, TimingAt(combo, body, 2.0f));

			combo.ComboInit();
			Assert.Equal(ComboTimingType.just, TimingAt(combo, body, 5.9f));
		}

		// Finish blow: after a combo breaks it needs combo ≥ the leader's finish-blow counter and no
		// auto battle; otherwise the combo ends.
		[Theory]
		[InlineData(5, 5, false, true)]
		[InlineData(7, 5, false, true)]
		[InlineData(4, 5, false, false)]
		[InlineData(9, 5, true, false)]
		public void Battle_FinishBlowNeedsComboAtLeastTheCounterAndNoAutoBattle(int comboNumber, int counter, bool autoBattle, bool finishBlow)
		{
			EntityBase leader = NewEntity("Leader", new EntityData());
			Fields.Set(leader, "_myFinishBlowData", new SkillData { counter = counter });
			DeckGroupManager deck = NewDeck();
			deck.formationController.orderedFormation.Add(new FormationPoint(0, leader));
			Singleton<ActionButton>.Instance.autobattle = autoBattle;
			ComboController combo = new GameObject("Combo").AddComponent<ComboController>();
			combo.ComboInit();
			for (int i = 0; i < comboNumber; i++)
			{
				combo.DebugAddCombo();
			}

			combo.StartCoroutine("ComboBreakOverCoroutine");
			EngineHost.RunFrames(6);

			Assert.Equal(finishBlow ? ComboController.ComboStates.ComboFinishBlow : ComboController.ComboStates.ComboEnd, combo.GetComboStates());
			Assert.Equal(finishBlow ? 1 : 0, Singleton<BattleDataMining>.Instance.battleDatas.FinishBlow);
		}

		// Skill turns: each combo takes 1 from every member's counter (DecrementGroupTurn); at 0 it
		// stays and the button shows the skill ready; the reset refills the counter.
		[Fact]
		public void Battle_SkillTurnCountersDropPerComboAndAreReadyAtZero()
		{
			PlayerEntity first = NewPlayer("Player1", 2);
			PlayerEntity second = NewPlayer("Player2", 1);
			DeckGroupManager deck = NewDeck(first, second);
			PlayerButton firstButton = NewPlayerButton(first);
			PlayerButton secondButton = NewPlayerButton(second);
			Assert.Equal("2", firstButton.turnLabel.text);
			Assert.False(firstButton.skillReady.activeSelf);

			deck.DecrementGroupTurn();
			Assert.Equal(new[] { 1, 0 }, new[] { first.turnCounter, second.turnCounter });
			Assert.True(secondButton.skillReady.activeSelf);
			Assert.False(firstButton.skillReady.activeSelf);

			deck.DecrementGroupTurn();
			deck.DecrementGroupTurn();
			Assert.Equal(new[] { 0, 0 }, new[] { first.turnCounter, second.turnCounter });
			Assert.Equal("0", firstButton.turnLabel.text);
			Assert.True(firstButton.skillReady.activeSelf);

			first.TurnCounterReset();
			first.RefreshTurnCounter(true);
			Assert.Equal(2, first.turnCounter);
			Assert.False(firstButton.skillReady.activeSelf);
		}

		// Enemy AI: rows of trigger type 0 whose band end < HP% ≤ enemy_hp_percent (end > −1) roll
		// 1–100 in table order against their trigger %; the first success uses that skill, else the
		// enemy attacks.
		[Theory]
		[InlineData(80, 0, 100, 50, 100, 50, 0, 100, 0)]		// 80% in row 0's band
		[InlineData(50, 0, 100, 50, 100, 50, 0, 100, 1)]		// 50% is row 1's, not above row 0's end
		[InlineData(80, 0, 100, 50, 0, 100, 0, 100, 1)]			// row 0 never fires, row 1 covers 80% too
		[InlineData(80, 0, 100, 50, 0, 50, 0, 100, -1)]			// only row 0 matches and it never fires
		[InlineData(0, 0, 100, 50, 100, 50, 0, 100, -1)]		// 0% is in no band
		[InlineData(80, 1, 100, 50, 100, 50, 0, 100, -1)]		// trigger type 1 is the first-attack skill
		[InlineData(80, 0, 100, -1, 100, 50, 0, 100, -1)]		// an end of −1 turns the row off
		public void Battle_EnemyAiUsesTheSkillOfItsHpBandByTriggerPercent(int hp, int type0, int top0, int end0, int percent0, int top1, int end1, int percent1, int expectedRow)
		{
			UnityEngine.Random.seed = 7;
			ScriptedEnemy enemy = NewEntity<ScriptedEnemy>("Enemy", new EntityData
			{
				enemyAi = new[]
				{
					new EntityData.EnemyAi { trigger_type = type0, enemy_hp_percent = top0, enemy_hp_percent_end = end0, enemy_trigger_percentage = percent0, enemy_skill_ids = 41001 },
					new EntityData.EnemyAi { trigger_type = 0, enemy_hp_percent = top1, enemy_hp_percent_end = end1, enemy_trigger_percentage = percent1, enemy_skill_ids = 41002 },
				},
			});
			enemy.hpmax = 100;
			enemy.hp = hp;

			bool usedSkill = enemy.Ai();

			Assert.Equal(expectedRow >= 0, usedSkill);
			Assert.Equal(expectedRow >= 0 ? expectedRow : (int?)null, enemy.skillRow);
			Assert.Equal(expectedRow < 0, enemy.attacked);
		}

		// Formation: a tap on a member rotates the slots one to the right (ChangeToNextCharaAsLeader);
		// a party smaller than the formation's four points keeps one slot per member, the last
		// member taking the lead, and the end event fires.
		[Fact]
		public void Battle_RotatingASmallPartyKeepsOneSlotPerMember()
		{
			PlayerEntity[] members = { NewPlayer("Player1", 1), NewPlayer("Player2", 1), NewPlayer("Player3", 1) };
			FormationController formation = NewDeck(members).formationController;
			formation.points = Enumerable.Range(1, 4).Select(i => new GameObject("Point" + i).transform).ToArray();
			for (int i = 0; i < members.Length; i++)
			{
				formation.orderedFormation.Add(new FormationPoint(i, members[i]));
			}
			int ended = 0;
			formation.OnFormationChangeEnd += () => ended++;

			formation.ChangeToNextCharaAsLeader();

			Assert.Equal(new EntityBase[] { members[2], members[0], members[1] }, formation.orderedFormation.Select(x => x.entityBase));
			Assert.Equal(1, ended);
		}

		// Party HP: one pool, the sum of the members' hp; at 0 the party is dead (the enemy turn then
		// loses the battle) and takes no more damage; a heart heals the sum of heal and revives it.
		[Fact]
		public void Battle_PartyHpPoolAtZeroIsDeadUntilAHeartHeals()
		{
			EntityBase first = NewEntity("Player1", new EntityData { heal = 10 });
			EntityBase second = NewEntity("Player2", new EntityData { heal = 25 });
			first.hp = 300;
			second.hp = 200;
			DeckGroupManager deck = NewDeck(first, second);
			HPGauge gauge = NewHpGauge<HPGauge>();
			deck.deckHpGauge = gauge;
			deck.healFloatingTextManager = NewFloatingTextManager();

			deck.HpInit();
			Assert.Equal(500, deck.GetMaxHP());
			Assert.Equal("500/500", gauge.GetComponentInChildren<UILabel>().text);

			deck.Damage(450);
			Assert.Equal(50, deck.GetHP());
			Assert.False(deck.IsGroupDead());

			deck.Damage(80);
			Assert.Equal(0, deck.GetHP());
			Assert.True(deck.IsGroupDead());
			Assert.Equal(0f, gauge.sliderDamageTop.value);
			deck.Damage(5);
			Assert.Equal(0, deck.GetHP());

			deck.DropHeartHeal();
			Assert.Equal(35, deck.GetHP());
			Assert.False(deck.IsGroupDead());
			Assert.Equal("+35", deck.healFloatingTextManager.GetComponentInChildren<FloatingText>().uiLabel.text);
		}

		// Waves: clearing a wave that is not the last starts the next one (Wave state, header n/total);
		// clearing the last one wins.
		[Fact]
		public void Battle_ClearingAWaveStartsTheNextAndTheLastWins()
		{
			Master.UserPartyBase = new[] { new Zenrilin.Core.ViewModel.User.UserPartyBaseViewModel { PartyId = 1, UsingFlg = true } };
			Master.PassiveSkillMaster = new Zenrilin.Core.ViewModel.Master.PassiveSkillMasterViewModel[0];
			BattleSystemManager battle = NewBattleSystem();
			Fields.Set(battle, "_questWaveViewModel", new[] { new QuestWaveViewModel { WaveId = 1 }, new QuestWaveViewModel { WaveId = 2 } });
			GameplayController gameplay = new GameObject("GameplayController").AddComponent<GameplayController>();
			HeaderUI header = new GameObject("HeaderUI").AddComponent<HeaderUI>();
			header.waveLabel = header.gameObject.AddComponent<UILabel>();
			header.pauseButon = new GameObject("Button_Pause");
			BoxCollider pauseCollider = header.pauseButon.AddComponent<BoxCollider>();
			WaveController waves = Singleton<WaveController>.Instance;

			waves.NextWave();
			Assert.Equal(1, waves.GetCurrentWave());
			Assert.Equal(GameplayController.GameplayStates.Wave, gameplay.stateMachine.CurrentState);
			Assert.Equal("2/2", header.waveLabel.text);
			Assert.True(pauseCollider.enabled);

			waves.NextWave();
			Assert.Equal(1, waves.GetCurrentWave());
			Assert.False(pauseCollider.enabled);
			Assert.Equal(PlayerStates.Transition, Singleton<PlayerTurnController>.Instance.GetState());
		}

		// Passive skills of one element (33014, 33016, 33018) raise two stats of the party's
		// characters of that element by value %; the others keep theirs.
		[Theory]
		[InlineData(33014, 1200, 600, 100)]
		[InlineData(33016, 1200, 500, 120)]
		[InlineData(33018, 1000, 600, 120)]
		public void Battle_ElementPassiveSkillRaisesTwoStatsOfItsElementByValue(int formula, int hp, int atk, int heal)
		{
			BattleSystemManager battle = NewBattleSystem();
			EntityData match = new EntityData { element = 3, hp = 1000, atk = 500, heal = 100 };
			EntityData other = new EntityData { element = 2, hp = 1000, atk = 500, heal = 100 };
			Fields.Set(battle, "_characterDatas", new[] { match, other });
			Fields.Set(battle, "_passiveSkillData", new PassiveSkillData { id_formula = formula, value = 120f, element = 3 });

			Singleton<PassiveSkillManager>.Instance.SetPassiveSkill();

			Assert.Equal(new[] { hp, atk, heal }, new[] { match.hp, match.atk, match.heal });
			Assert.Equal(new[] { 1000, 500, 100 }, new[] { other.hp, other.atk, other.heal });
		}

		// Turns: a turn's start may end the turn at once; it starts at the Start sub-state, so its
		// TurnOver runs even though the turn before it ended in Over.
		[Fact]
		public void Battle_ATurnStartedByTheLastTurnsEndCanEndItself()
		{
			TurnStateMachine<TurnStates> turns = new TurnStateMachine<TurnStates>();
			int enemyTurnsOver = 0;
			turns.AddState(TurnStates.PlayerTurn, () => { }, () => { }, () => turns.ChangeState(TurnStates.EnemyTurn));
			turns.AddState(TurnStates.EnemyTurn, () => turns.TurnOver(), null, () => enemyTurnsOver++);
			turns.ChangeState(TurnStates.PlayerTurn);

			turns.TurnOver();

			Assert.Equal(1, enemyTurnsOver);
			Assert.Equal(TurnSubStates.Over, turns.currentSubState);
		}

		// Enemy heal: skill 42003, played by animation 1023 or 2023, heals the enemy once per use,
		// its heal × value, and shows that amount.
		[Theory]
		[InlineData(1023)]
		[InlineData(2023)]
		public void Battle_EnemyHealSkillHealsOncePerUse(int animation)
		{
			BattleSystemManager battle = NewBattleSystem();
			Fields.Set(battle, "_enemySkillDatas", new[] { new SkillData { primary_key = 7, id = 42003, id_formula = 42003, id_anim = animation, skill_type = 2, value = 1.5f } });
			NewDeck().healFloatingTextManager = NewFloatingTextManager();
			new GameObject("BackgroundManager").AddComponent<BackgroundManager>()._bgControllerList = new BackGroundController[0];
			GameplayController gameplay = new GameObject("GameplayController").AddComponent<GameplayController>();
			gameplay.floatingTextManagerEnemyHeal = NewFloatingTextManager();
			gameplay.gamePanel = NewSkillCutIn();
			EnemyEntity enemy = NewEntity<EnemyEntity>("Enemy", new EntityData { primary_key = 7, Enemyflg = true, enemyAi = new[] { new EntityData.EnemyAi { enemy_skill_ids = 42003 } } });
			enemy.hpmax = 500;
			enemy.hp = 100;
			enemy.heal = 20;
			EnemyHpGauge gauge = NewHpGauge<EnemyHpGauge>();
			gauge.CountTurn = new GameObject("Label_Turn").AddComponent<UILabel>();
			gauge.CountTurn.gameObject.AddComponent<UIPlayTween>();
			Fields.Set(enemy, "_enemyHpGauge", gauge);
			Fields.Set(enemy, "_entityAnimController", enemy.gameObject.AddComponent<EntityAnimController>());
			Fields.Set(enemy.GetComponent<EntityAnimController>(), "_animator", enemy.gameObject.AddComponent<Animator>());
			Fields.Set(EnemiesGroupManager.Instance, "_formationController", new GameObject("Formation").AddComponent<FormationController>());
			Fields.Set(enemy, "_myGroupController", EnemiesGroupManager.Instance);
			EnemiesGroupManager.Instance.entities.Add(enemy);
			enemy.gameObject.SetActive(true);

			enemy.DebugUseSkill(0);
			EngineHost.RunFrames(200);

			Assert.Equal(100 + 30, enemy.hp);
			Assert.Equal("+30", DeckGroupManager.Instance.healFloatingTextManager.GetComponentInChildren<FloatingText>(true).uiLabel.text);
		}

		/// <summary>
		/// The battle scene's UI as a skill's cut-in reaches it: GameScene loaded, with the cut-in
		/// panel registered in its UIManager. Returns the game panel.
		/// </summary>
		static UIPanelManager NewSkillCutIn()
		{
			Assert.True(BaseScene.LoadScene("GameScene"));
			EngineHost.RunFrame();
			UIManager ui = Singleton<SceneManager>.Instance.GetSceneController<GameSceneController>().sceneUI;
			GameObject cutIn = new GameObject("UI_Panel_SkillCutIn");
			cutIn.SetActive(false);
			cutIn.transform.parent = ui.transform;
			cutIn.AddComponent<UIPanel>();
			SkillCutInPanelManagerUI panel = cutIn.AddComponent<SkillCutInPanelManagerUI>();
			panel.illustrationTexture = cutIn.AddComponent<UITexture>();
			panel.elementColorBack = cutIn.AddComponent<UISprite>();
			panel.typeSprite = panel.elementColorBack;
			panel.skillNameLabel = cutIn.AddComponent<UILabel>();
			panel.skillTypeLabel = new GameObject("Label_Type").AddComponent<UILabel>();
			panel.colorText = new Color[4];
			panel.sceneUI = ui;
			ui.RegisterPanel(panel);
			GameObject game = new GameObject("UI_Panel_Game");
			game.AddComponent<UIPanel>();
			return game.AddComponent<GamePanelManager>();
		}

		/// <summary>A ComboController whose window steps (protected) the test calls as OnStartComboRunning and each hit do.</summary>
		class WindowProbe : ComboController
		{
			public void StartWindows()
			{
				InitComboTimingValue();
			}

			public void NextHit()
			{
				SetComboTimingValue();
			}
		}

		/// <summary>An enemy whose skill and attack only note that they were chosen.</summary>
		class ScriptedEnemy : EnemyEntity
		{
			public int? skillRow;
			public bool attacked;

			public override void UseSkill()
			{
				skillRow = entityData.skill_use_index;
			}

			public override void Attack()
			{
				attacked = true;
			}
		}

		static ComboTimingType TimingAt(ComboController combo, BodyController body, float height)
		{
			body.transform.localPosition = new Vector3(0f, height, 0f);
			return combo.CheckComboTimingType();
		}
	}
}
