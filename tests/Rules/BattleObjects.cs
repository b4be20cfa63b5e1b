using System.IO;
using System.Reflection;
using UnityEngine;

namespace Tests.Rules
{
	/// <summary>
	/// The battle scene's objects the battle rules read, built as the scene would hold them, each with
	/// only the fields its method reads; the state the battle's own loaders would set (entity data,
	/// skill data, the element table) set as those loaders leave it.
	/// </summary>
	static class BattleObjects
	{
		/// <summary>Points Resources at a folder holding JsonBDatas/EllementsMD and lets BattleSystemManager load it.</summary>
		public static void LoadElementTable(string json)
		{
			string root = Path.Combine(EngineHost.DataRoot, "Resources");
			Directory.CreateDirectory(Path.Combine(root, "JsonBDatas"));
			File.WriteAllText(Path.Combine(root, "JsonBDatas", "EllementsMD.json"), json);
			EngineHost.ResourcesRoot = root;
			BattleSystemManager battle = NewBattleSystem();
			typeof(BattleSystemManager).GetMethod("FetchEllementsData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(battle, null);
		}

		public static BattleSystemManager NewBattleSystem()
		{
			GameObject go = new GameObject("BattleSystemManager");
			go.AddComponent<JsonReader>();
			return go.AddComponent<BattleSystemManager>();
		}

		public static EntityBase NewEntity(string name, EntityData data)
		{
			return NewEntity<EntityBase>(name, data);
		}

		/// <summary>An entity on an inactive object, with the data EntityBase.Init would have stored.</summary>
		public static T NewEntity<T>(string name, EntityData data) where T : EntityBase
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			T entity = go.AddComponent<T>();
			Fields.Set(entity, "_entityData", data);
			return entity;
		}

		public static PlayerEntity NewPlayer(string name, int skillCounter)
		{
			PlayerEntity player = NewEntity<PlayerEntity>(name, new EntityData());
			Fields.Set(player, "_mySkillData", new SkillData { counter = skillCounter });
			player.InitTurn();
			return player;
		}

		public static PlayerButton NewPlayerButton(PlayerEntity player)
		{
			GameObject go = new GameObject("PlayerButton_" + player.name);
			PlayerButton button = go.AddComponent<PlayerButton>();
			button.iconTexture = go.AddComponent<UITexture>();
			button.turnLabel = new GameObject("Label_Turn").AddComponent<UILabel>();
			button.turnLabel.gameObject.AddComponent<UIPlayTween>();
			button.arrowLeader = new GameObject("Arrow_Leader");
			button.skillReady = new GameObject("Skill_Ready");
			player.SetPlayerButton(button);
			return button;
		}

		/// <summary>
		/// The party group as the battle scene holds it: a DeckGroupManager with its formation and
		/// target marker, the given members as children, and the enemy group it listens to.
		/// </summary>
		public static DeckGroupManager NewDeck(params EntityBase[] members)
		{
			GameObject enemies = new GameObject("EnemiesGroup");
			enemies.SetActive(false);
			enemies.AddComponent<EnemiesGroupManager>().enemyHpGaugeContainer = enemies.transform;
			enemies.SetActive(true);

			GameObject root = new GameObject("DeckGroup");
			root.SetActive(false);
			DeckGroupManager deck = root.AddComponent<DeckGroupManager>();
			GameObject formation = new GameObject("Formation");
			formation.transform.parent = root.transform;
			formation.AddComponent<FormationController>();
			TargetFeedBack target = new GameObject("TargetFeedBack").AddComponent<TargetFeedBack>();
			target.targetAuto = new GameObject("Target_Auto");
			target.targetNormal = new GameObject("Target_Normal");
			deck.targetFeedback = target;
			foreach (EntityBase member in members)
			{
				member.transform.parent = root.transform;
			}
			root.SetActive(true);
			return deck;
		}

		public static T NewHpGauge<T>() where T : HPGauge
		{
			GameObject go = new GameObject("HPGauge");
			go.SetActive(false);
			T gauge = go.AddComponent<T>();
			gauge.showHpNumbers = true;
			gauge.sliderDamageTop = NewSlider("Slider_Top", go);
			gauge.sliderDamageDown = NewSlider("Slider_Down", go);
			GameObject label = new GameObject("Label_Hp");
			label.transform.parent = go.transform;
			label.AddComponent<UILabel>();
			go.SetActive(true);
			return gauge;
		}

		public static UISlider NewSlider(string name, GameObject parent)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			UISlider slider = go.AddComponent<UISlider>();
			slider.foregroundWidget = go.AddComponent<UISprite>();
			return slider;
		}

		/// <summary>A floating text pool whose prefab is a label placed in UI space.</summary>
		public static FloatingTextManager NewFloatingTextManager()
		{
			GameObject prefab = EngineHost.CreatePrefab("FloatingText");
			FloatingText text = prefab.AddComponent<FloatingText>();
			text.uiLabel = prefab.AddComponent<UILabel>();
			text.fTPositionType = FTPositionType.UIposition;
			text.animationType = FTAnim.UseEditorTween;
			prefab.AddComponent<UIPlayTween>();
			GameObject go = new GameObject("HealFloatingText");
			go.SetActive(false);
			go.AddComponent<FloatingTextManager>().pooledPrefab = prefab;
			go.SetActive(true);
			return go.GetComponent<FloatingTextManager>();
		}
	}
}
