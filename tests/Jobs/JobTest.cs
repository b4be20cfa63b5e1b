using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using Tests.Server;
using UnityEngine;
using Xunit;
using static Tests.Fields;

namespace Tests.Jobs
{
	/// <summary>
	/// A player's job against the server stand-in: ServerTest plus what the scene files would hold
	/// for the panels a job goes through (their widgets) and a tap on a panel's button.
	/// </summary>
	public abstract class JobTest : ServerTest
	{
		/// <summary>
		/// Runs the listeners as ServerTest.Execute does and fails the test when a batch fails.
		/// </summary>
		protected static void Load(params ActionListener[] listeners)
		{
			Assert.True(Execute(listeners), "a request failed");
		}

		/// <summary>
		/// An object as a scene holds it, built inactive under parent (so Awake has not run yet) with
		/// the component T and its widget fields filled (see <see cref="Wire"/>).
		/// </summary>
		protected static T Build<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
			}
			T component = go.AddComponent<T>();
			Wire(component);
			return component;
		}

		/// <summary>
		/// Fills each empty inspector field (public or [SerializeField]) of type GameObject,
		/// Transform, UILabel, UISprite or UITexture with a child object named after the field; a
		/// GameObject gets a UISprite and a UILabel child, as buttons and rows have, or is itself the
		/// UILabel or UISprite its name says it is.
		/// </summary>
		protected static void Wire(Component component)
		{
			for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(component) != null)
					{
						continue;
					}
					if (f.FieldType == typeof(GameObject))
					{
						GameObject child = Child(component.gameObject, f.Name);
						if (f.Name.ToLowerInvariant().Contains("label"))
						{
							child.AddComponent<UILabel>();
						}
						else if (f.Name.ToLowerInvariant().Contains("sprite"))
						{
							child.AddComponent<UISprite>();
						}
						else
						{
							Child(child, "Sprite").AddComponent<UISprite>();
							Child(child, "Label").AddComponent<UILabel>();
						}
						f.SetValue(component, child);
					}
					else if (f.FieldType == typeof(Transform))
					{
						f.SetValue(component, Child(component.gameObject, f.Name).transform);
					}
					else if (f.FieldType == typeof(UILabel) || f.FieldType == typeof(UISprite) || f.FieldType == typeof(UITexture))
					{
						f.SetValue(component, Child(component.gameObject, f.Name).AddComponent(f.FieldType));
					}
				}
			}
		}

		/// <summary>
		/// Frames until the loading cover, which keeps taps from the screen while requests run, is
		/// off and ServerDataController has no batch left to run (a success callback that starts
		/// the next requests drops the cover early, e.g. GiftsList.GridRefrash).
		/// </summary>
		protected static void WaitForLoading()
		{
			LoadingController loading = Singleton<LoadingController>.Instance;
			PropertyInfo queue = typeof(ServerDataController).GetProperty("ThreadConnection", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.True(RunUntil(() => !loading.isLoadingOn && !loading.forcerLoading && ((List<ThreadAction>)queue.GetValue(DataController)).All(x => x.ThreadAllEnd)), "still loading");
		}

		/// <summary>
		/// Taps the panel's button of that name as NGUI does: OnClick on a widget registered to
		/// the panel.
		/// </summary>
		protected static void Press(UIPanelManager panel, string buttonName)
		{
			Press(panel, Child(panel.gameObject, buttonName));
		}

		/// <summary>
		/// Taps a button object under the panel (a row carrying ButtonStage, ButtonGuest, ...).
		/// </summary>
		protected static void Press(UIPanelManager panel, GameObject button)
		{
			UIWidgetActionButton widget = button.GetComponent<UIWidgetActionButton>() ?? button.AddComponent<UIWidgetActionButton>();
			widget.muted = true;
			widget.RegisterToPanel(panel);
			button.SendMessage("OnClick");
		}

		/// <summary>
		/// Loads a scene as the engine does (BaseScene.LoadScene) and runs the frame in which its
		/// controller registers with SceneManager.
		/// </summary>
		protected static T Scene<T>(string sceneName) where T : SceneController
		{
			Assert.True(BaseScene.LoadScene(sceneName));
			EngineHost.RunFrame();
			return Singleton<SceneManager>.Instance.GetSceneController<T>();
		}

		/// <summary>
		/// The battle scene's objects that GameplayController reaches, built in GameScene:
		/// BattleSystemManager with its JsonReader, and the controller with its preload cover.
		/// </summary>
		protected static BattleSystemManager Battle(out GameplayController gameplay)
		{
			GameObject scene = GameObject.Find("GameScene");
			BattleSystemManager manager = Build<BattleSystemManager>(scene, "BattleSystemManager");
			manager.gameObject.AddComponent<JsonReader>();
			manager.gameObject.SetActive(true);
			gameplay = Build<GameplayController>(scene, "GameplayController");
			gameplay.gameObject.SetActive(true);
			return manager;
		}

		/// <summary>
		/// What the scene file holds: when the engine loads that scene (BaseScene.LoadScene), content
		/// runs with the scene's UI before its controller starts and enables the scene.
		/// </summary>
		protected static void SceneContent(string sceneName, Action<UIManager> content)
		{
			Func<string, bool> load = EngineHost.SceneLoader;
			EngineHost.SceneLoader = name =>
			{
				bool loaded = load(name);
				if (loaded && name == sceneName)
				{
					content(GameObject.Find(name).GetComponent<SceneController>().sceneUI);
				}
				return loaded;
			};
		}

		/// <summary>
		/// A panel of the scene's UI (Build, then UIManager.RegisterPanel with the sceneUI that
		/// UIManager.Init gives it), shown by the code's own Push or Insert.
		/// </summary>
		protected static T Register<T>(UIManager ui, string name) where T : UIPanelManager
		{
			T panel = Build<T>(ui.gameObject, name);
			panel.sceneUI = ui;
			ui.RegisterPanel(panel);
			return panel;
		}

		/// <summary>
		/// A pooled list as a scene holds it, built inactive: its scroll view and grid, and a spawn
		/// pool under it whose prefab is a wired TIcon (with what prefabSetup adds to it). A
		/// PoolManagerScrollView names them scrollView, grid and pool; the lists that name their
		/// prefab in a field (itemField) name them ScrollView, Grid and Pool.
		/// </summary>
		protected static TList PooledList<TList, TIcon>(GameObject parent, string name, Action<TIcon> prefabSetup = null, string itemField = null) where TList : Component where TIcon : Component
		{
			TList list = Build<TList>(parent, name);
			GameObject scroll = Child(list.gameObject, "ScrollView");
			Set(list, itemField == null ? "scrollView" : "ScrollView", scroll.AddComponent<UIScrollView>());
			Set(list, itemField == null ? "grid" : "Grid", Child(scroll, "Grid").AddComponent<UIGrid>());
			GameObject prefab = EngineHost.CreatePrefab(typeof(TIcon).Name);
			TIcon icon = prefab.AddComponent<TIcon>();
			Wire(icon);
			if (prefabSetup != null)
			{
				prefabSetup(icon);
			}
			if (itemField != null)
			{
				Set(list, itemField, icon);
			}
			SpawnPool pool = Build<SpawnPool>(list.gameObject, name + "Pool");
			pool.poolName = name + "Pool";
			pool._perPrefabPoolOptions.Add(new PrefabPool(prefab.transform));
			pool.gameObject.SetActive(true);
			Set(list, itemField == null ? "pool" : "Pool", pool);
			return list;
		}

		/// <summary>
		/// A button greyed by ButtonActiveController: its collider, sprite and label.
		/// </summary>
		protected static ButtonActiveController ActiveButton(GameObject parent, string name)
		{
			ButtonActiveController button = Build<ButtonActiveController>(parent, name);
			button.gameObject.AddComponent<BoxCollider>();
			Child(button.gameObject, "Sprite").AddComponent<UISprite>();
			Child(button.gameObject, "Label").AddComponent<UILabel>();
			button.gameObject.SetActive(true);
			return button;
		}

		/// <summary>
		/// The global menu scene, enabled as SceneManager.AddAsynchronusScene leaves it, showing the
		/// header and footer of the user base loaded before, and the title bar the panels set.
		/// </summary>
		protected static GlobalMenuSceneController Menu()
		{
			GlobalMenuSceneController menu = Scene<GlobalMenuSceneController>("GlobalMenuScene");
			Register<FooterPanelManager>(menu.sceneUI, "UI_Panel_Footer");
			Register<TitleBarPanelManager>(menu.sceneUI, "UI_Panel_TitleBar");
			Register<HeaderPanelManager>(menu.sceneUI, "UI_Panel_Header");
			menu.EnableScene();
			menu.SetHeaderFooter();
			return menu;
		}

		/// <summary>
		/// The text of a wired label (a child named after its field).
		/// </summary>
		protected static string Text(Component owner, string field)
		{
			return owner.transform.Find(field).GetComponent<UILabel>().text;
		}

		/// <summary>
		/// An empty child object, active as its parent is.
		/// </summary>
		protected static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
