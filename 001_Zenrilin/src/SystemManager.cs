/*
 * Scene-wide singleton that holds shared game state: controllers taken from other scene objects,
 * master data, selections passed between scenes, and gacha and quest state. Player preferences
 * back most settings, including battle toggles, sort orders, tutorial flags and an optional debug
 * time offset that shifts Now. Awake looks up its controllers and loads master data, and Start
 * publishes the shared UI rack to SceneController. Helpers build relative-time text, confirm
 * before an edited party is dropped, set up purchasing once from master data, and preload asset
 * bundles, showing a dialog that returns to the title on failure.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using JsonFx.Json;
using SpicyPixel.Threading;
using SpicyPixel.Threading.Unity;

public class SystemManager : Singleton<SystemManager>
{
	/// <summary>
	/// Taken from this object in Awake and reused by InitMasterData to rebuild master data.
	/// </summary>
	[HideInInspector]
	private JsonReader jsonReader;

	/// <summary>
	/// Selections carried between scenes; this class only stores them.
	/// </summary>
	[HideInInspector]
	public UserQuestStageViewModel selectStage;

	[HideInInspector]
	public int selectButtleGuestId;

	[HideInInspector]
	public int[] selectFusionCharacterIds;

	[HideInInspector]
	public int selectEvolutionId;

	[HideInInspector]
	public int selectStoryId;

	[HideInInspector]
	public StorySceneController.Next storyNext;

	[HideInInspector]
	public int party_id;

	[HideInInspector]
	public bool isInformation;

	/// <summary>
	/// Cleared when the user confirms discarding in DiscardPartyChange.
	/// </summary>
	public ButtonPartyChange buttonPartyChange;

	/// <summary>
	/// Initialized in Start and then published as the static SceneController.sharedUI.
	/// </summary>
	public UIManager sharedUI;

	public AssetBundleDownloader AssetBundleDownloader;

	public SNSController sns
	{
		get;
		private set;
	}

	public KPISender kpi
	{
		get;
		private set;
	}

	public ConnectionController connector
	{
		get;
		private set;
	}

	public MaintenanceController maintenance
	{
		get;
		private set;
	}

	public SydazaAPIController platformApiCont
	{
		get;
		private set;
	}

	public PurchaseController purchaseCont
	{
		get;
		private set;
	}

	/// <summary>
	/// Lets InitPurchaseController run only once per instance.
	/// </summary>
	private bool purchaseControllerInit;

	[HideInInspector]
	public MasterData masterData;

	private UserSetting _UserSetting;

	public sydazaProjectSettings _ProjectSettings;

	public DateTime Now
	{
		get
		{
			// When the debug key exists, its string is parsed as minutes added to the device
			// clock, so "90" moves Now an hour and a half ahead; the cache check and DateTimeSpan
			// both read Now.
			if (PlayerPrefs.HasKey(ZenrilinCode.DebugTimePlayerPrefName))
			{
				return DateTime.Now.AddMinutes(double.Parse(PlayerPrefs.GetString(ZenrilinCode.DebugTimePlayerPrefName)));
			}
			return DateTime.Now;
		}
	}

	public UserSetting UserSetting
	{
		get
		{
			// Created and initialized on first read, then reused.
			if (this._UserSetting == null)
			{
				this._UserSetting = new UserSetting();
				this._UserSetting.Initialize();
			}
			return this._UserSetting;
		}
	}

	public sydazaProjectSettings ProjSettings
	{
		get
		{
			if (this._ProjectSettings == null)
			{
				// Falls back to a new instance created by type name when no asset was assigned.
				this._ProjectSettings = (ScriptableObject.CreateInstance("sydazaProjectSettings") as sydazaProjectSettings);
			}
			return this._ProjectSettings;
		}
	}

	public bool BattleElementDisplay
	{
		get
		{
			// A missing key defaults to 1, so both battle toggles start on; values are stored as 1
			// or 0.
			int @int = PlayerPrefs.GetInt("BattleElementDisplay", 1);
			return @int == 1;
		}
		set
		{
			int value2 = (!value) ? 0 : 1;
			PlayerPrefs.SetInt("BattleElementDisplay", value2);
		}
	}

	public bool BattleAutoTarget
	{
		get
		{
			int @int = PlayerPrefs.GetInt("BattleAutoTarget", 1);
			return @int == 1;
		}
		set
		{
			int value2 = (!value) ? 0 : 1;
			PlayerPrefs.SetInt("BattleAutoTarget", value2);
		}
	}

	public int AllWorldClear
	{
		get
		{
			// A missing key reads as 0.
			return PlayerPrefs.GetInt("AllWorldClear");
		}
		set
		{
			int value2 = value;
			PlayerPrefs.SetInt("AllWorldClear", value2);
		}
	}

	public void ImageCacheClearChack()
	{
		string @string = PlayerPrefs.GetString("ImageCacheClearDateTime");
		// The first run only stores today's date, so the 30-day count starts now.
		if (@string.Equals(string.Empty))
		{
			PlayerPrefs.SetString("ImageCacheClearDateTime", this.Now.ToShortDateString());
			return;
		}
		// The stored string comes from ToShortDateString; one that the current culture cannot read
		// (the culture changed since it was written) restarts the count from today.
		DateTime dateTime;
		if (!DateTime.TryParse(@string, out dateTime))
		{
			PlayerPrefs.SetString("ImageCacheClearDateTime", this.Now.ToShortDateString());
			return;
		}
		TimeSpan timeSpan = this.Now - dateTime;
		// A stored date 30 or more whole days before Now clears the image cache and restarts the
		// count; at 29 days nothing changes.
		if (timeSpan.Days >= 30)
		{
			Singleton<AsyncImageDownload>.Instance.CacheReset();
			PlayerPrefs.SetString("ImageCacheClearDateTime", this.Now.ToShortDateString());
		}
	}

	public SortWindow.SortType FriendSortType
	{
		get
		{
			// Default values when no key is stored: 1 for friends, 4 for guests, 10 for
			// characters, 15 for songs and 14 for archive characters, each cast straight to
			// SortType.
			return (SortWindow.SortType)PlayerPrefs.GetInt("FriendSortType", 1);
		}
		set
		{
			PlayerPrefs.SetInt("FriendSortType", (int)value);
		}
	}

	public SortWindow.SortType GuestSortType
	{
		get
		{
			return (SortWindow.SortType)PlayerPrefs.GetInt("GuestSortType", 4);
		}
		set
		{
			PlayerPrefs.SetInt("GuestSortType", (int)value);
		}
	}

	public SortWindow.SortType CharacterSortType
	{
		get
		{
			return (SortWindow.SortType)PlayerPrefs.GetInt("CharacterSortType", 10);
		}
		set
		{
			PlayerPrefs.SetInt("CharacterSortType", (int)value);
		}
	}

	public SortWindow.SortType SongSortType
	{
		get
		{
			return (SortWindow.SortType)PlayerPrefs.GetInt("SongSortType", 15);
		}
		set
		{
			PlayerPrefs.SetInt("SongSortType", (int)value);
		}
	}

	public SortWindow.SortType ArchiveCharacterSortType
	{
		get
		{
			return (SortWindow.SortType)PlayerPrefs.GetInt("ArchiveCharacterSortType", 14);
		}
		set
		{
			PlayerPrefs.SetInt("ArchiveCharacterSortType", (int)value);
		}
	}

	public string GachaListDispDay
	{
		get
		{
			return PlayerPrefs.GetString("GachaListDispDay", "000000");
		}
		set
		{
			PlayerPrefs.SetString("GachaListDispDay", value);
		}
	}

	public bool GetTutorialEndPanel(string panelName)
	{
		// Completed panel names live in one string array under TutorialPanel, searched linearly.
		string[] stringArray = PlayerPrefsX.GetStringArray("TutorialPanel");
		foreach (string text in stringArray)
		{
			if (text == panelName)
			{
				return true;
			}
		}
		return false;
	}

	public void SetTutorialEndPanel(string panelName)
	{
		// Duplicates are skipped, so each name is stored once; otherwise the whole array is read,
		// extended and written back.
		if (this.GetTutorialEndPanel(panelName))
		{
			UnityEngine.Debug.Log("Finishing [ " + panelName + " ] of a save already ");
			return;
		}
		List<string> list = new List<string>(PlayerPrefsX.GetStringArray("TutorialPanel"));
		list.Add(panelName);
		PlayerPrefsX.SetStringArray("TutorialPanel", list.ToArray());
	}

	[ContextMenu("DeleteTutorialEndPanels")]
	public void DeleteTutorialEndPanels()
	{
		// Clears every completed tutorial panel at once; also offered on the component's context
		// menu in the editor.
		PlayerPrefs.DeleteKey("TutorialPanel");
	}

	[HideInInspector]
	public GachaResultViewModel GachaResult
	{
		get;
		set;
	}

	[HideInInspector]
	public GachaIndexPanelManager.Mode GachaMode
	{
		get;
		set;
	}

	[HideInInspector]
	public GachaMasterViewModel SelectGacha
	{
		get;
		set;
	}

	[HideInInspector]
	public PanelGachaViewModel PanelGachaView
	{
		get;
		set;
	}

	[HideInInspector]
	public PanelGachaViewModel BackUpPanelGachaView
	{
		get;
		set;
	}

	[HideInInspector]
	public long[] UserArchiveCharacterIds
	{
		get;
		set;
	}

	public ArchiveCharacterIconBase.Param BookCharaParam
	{
		get;
		set;
	}

	[HideInInspector]
	public QuestSceneController.PanelType openQuestPanelType
	{
		get;
		set;
	}

	[HideInInspector]
	public int openQuestPanelId
	{
		get;
		set;
	}

	public void DiscardPartyChange(Action action1, Action action2 = null)
	{
		// The confirm dialog appears only when a party editor is registered and reports changes;
		// otherwise action1 runs immediately.
		if (this.buttonPartyChange != null && this.buttonPartyChange.IsPartyInfoChanged())
		{
			Action action3 = delegate
			{
				this.buttonPartyChange = null;
				SceneController.sharedUI.Remove<SimplePanelManager>(SceneController.PopType.Fast);
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			};
			// Combine keeps order, so on Yes the editor is cleared, the dialog closes and the push
			// sound plays before the caller's action1.
			action3 = (Action)Delegate.Combine(new Delegate[]
            {
                action3,
                action1
            });
			// On No the caller's action2, if any, runs first, then the dialog closes with the back
			// sound; adding to a null action2 just yields this delegate.
			action2 += delegate
			{
				SceneController.sharedUI.Remove<SimplePanelManager>(SceneController.PopType.Fast);
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
			};
			// Inserted at depth 210 on the shared UI rack.
			SimplePanelManager simplePanelManager = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, SceneController.PanelType.Upper1);
			simplePanelManager.Init("パーティの切り替え\nまたは変更がされています。\n変更を破棄して移動しますか？", "はい", action3, "いいえ", action2, true, null);
		}
		else
		{
			action1.Invoke();
		}
	}

	private void Awake()
	{
		// FWObject and AssetBundleController must exist in the scene when this wakes, because
		// their components are fetched here.
		GameObject gameObject = GameObject.Find("FWObject");
		this.sns = gameObject.GetComponent<SNSController>();
		this.kpi = gameObject.GetComponent<KPISender>();
		this.connector = gameObject.GetComponent<ConnectionController>();
		this.maintenance = gameObject.GetComponent<MaintenanceController>();
		this.platformApiCont = gameObject.GetComponent<SydazaAPIController>();
		this.jsonReader = base.GetComponent<JsonReader>();
		// Master data is built before the cache check and the asset bundle setup.
		this.masterData = new MasterData(this.jsonReader);
		this.ImageCacheClearChack();
		GameObject gameObject2 = GameObject.Find("AssetBundleController");
		this.AssetBundleDownloader = gameObject2.GetComponent<AssetBundleDownloader>();
		AssetBundleSettings.Initialize();
		AssetBundleResourceLoader.Initialize();
	}

	private void Start()
	{
		// The rack is initialized before it is published as SceneController.sharedUI, the static
		// through which panels here are inserted and removed.
		this.sharedUI.Init("Shared UI Rack", SceneController.PlayMode.Single);
		SceneController.sharedUI = this.sharedUI;
	}

	public JsonReader GetJsonReader()
	{
		return this.jsonReader;
	}

	public string DateTimeSpan(DateTime getoldTime)
	{
		// Duration makes the gap absolute, so future times read the same as past ones.
		DateTime time = new DateTime(Now.Ticks);
        TimeSpan time3 = time.Subtract(new DateTime(getoldTime.Ticks)).Duration();
		// Example: a gap of 2 days 5 hours gives the day text with 2; 3 hours 40 minutes gives the
		// hour text with 3; 40 seconds gives the fixed one-minute text. Up to 30 whole days counts
		// in days, and 31 or more gives the over-30-days text.
		if (time3.Days <= 30)
		{
			if (time3.Days >= 1)
			{
				return string.Format("{0}日前", time3.Days);
			}
			if (time3.Hours >= 1)
			{
				return string.Format("{0}時間前", time3.Hours);
			}
			return (time3.Minutes >= 1) ? string.Format("{0}分前", time3.Minutes) : "1分前";
		}
		return "30日以上前";
	}

	public void InitMasterData()
	{
		// Rebuilds master data from the same reader, replacing the previous object.
		this.masterData = new MasterData(this.GetJsonReader());
	}

	public void InitPurchaseController(string[] productIdentifiers)
	{
		if (this.purchaseControllerInit)
		{
			return;
		}
		// The passed array is replaced by the item ids of the crystal purchase master, in master
		// order.
		productIdentifiers = new string[this.masterData.PurchaseCristalMaster.Length];
		for (int i = 0; i < this.masterData.PurchaseCristalMaster.Length; i++)
		{
			productIdentifiers[i] = this.masterData.PurchaseCristalMaster[i].ItemId;
		}
		this.purchaseCont = new PurchaseController(productIdentifiers);
		this.purchaseControllerInit = true;
	}

	public void AssetBundlePreLoad(string[] resourceNames, Action action)
	{
		// The coroutine runs on this singleton, not on the calling panel.
		base.StartCoroutine(this.AssetBundlePreLoadCoroutine(resourceNames, action));
	}

	public IEnumerator AssetBundlePreLoadCoroutine(string[] resourceNames, Action action)
	{
		// The last callback handles load failure: unless the strong panel is already active, it
		// inserts one at depth 20000 whose button closes it and any web view dialog and returns to
		// TitleScene.
		return AssetBundleResourceLoader.PreLoadCache(resourceNames, action, delegate
		{
			SimpleStrongPanelManagerUI simpleStrongPanelManagerUI = SceneController.sharedUI.Find<SimpleStrongPanelManagerUI>("UI_Panel_SimpleStrongPanel");
			if (!simpleStrongPanelManagerUI.isActive)
			{
				simpleStrongPanelManagerUI = SceneController.sharedUI.Insert<SimpleStrongPanelManagerUI>("UI_Panel_SimpleStrongPanel", 20000, SceneController.PanelType.Upper1);
				simpleStrongPanelManagerUI.Init("画像の読み込みに失敗しました", "タイトルへ", delegate
				{
					Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
					SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(SceneController.PopType.Fast);
					SceneController.sharedUI.Remove<WebViewDialogPanelManager>(SceneController.PopType.Fast);
					Singleton<SceneManager>.Instance.ChangeScene("TitleScene", true, true, null, null, false);
				}, null, null, true, null);
			}
		});
	}
}
