/*
 * Confirms one evolution. It shows status before and after, the material slots, and the
 * growth-point cost, then chooses between the evolve buttons and a warning. Init must get the
 * tapped icon. SetConsumptionPoint sets isGrowthPointError before EvolutionCheck reads it, so that
 * order matters. Pressing evolve checks readiness again with locked characters left out, then
 * opens a dialog. Confirming sends the evolution request plus a refresh of user data. On success
 * it stores the evolution id and changes to the animation scene.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using System.Linq;

public class EvolutionConfirmationPanelManager : UIPanelManager {
	/// <summary>
	/// {0} takes the nickname of the character being evolved.
	/// </summary>
	private const string EVOLUTION_MESSAGE = "{0}を\n進化させますがよろしいですか？";
	/// <summary>
	/// The string has no placeholder, so string.Format at its use returns it unchanged and the
	/// nickname argument is dropped.
	/// </summary>
	private const string EVOLUTION_NOT_READY = "素材キャラがロックされているため\n進化させることができません。";

	[SerializeField]
	private CharacterStatusDetailInfo beforCharacterStatusInfo;

	[SerializeField]
	private CharacterStatusDetailInfo afterCharacterStatusInfo;

	[SerializeField]
	private CharacterIconSelectEvolutionMaterial[] materialCharaIcons;

	[SerializeField]
	private UILabel consumptionPointTitleLabel;

	[SerializeField]
	private UILabel consumptionPointLabel;

	/// <summary>
	/// 進化ボタン
	/// </summary>
	[SerializeField]
	private GameObject evolutionButton;

	[SerializeField]
	private GameObject base_selectButton;

	[SerializeField]
	private GameObject warningButton;

	/// <summary>
	/// Set by Init; every handler and check below depends on it, so Init must run before any button
	/// press.
	/// </summary>
	private CharacterIconEvolution beforeCharacterIcon;

	/// <summary>
	/// Written by SetConsumptionPoint and read only by EvolutionCheck.
	/// </summary>
	private bool isGrowthPointError;

	#region 初期化
	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake() {
		base.Awake();
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
	#endregion

	#region イベントハンドリング
	protected override void HandleButton(UIWidgetActionButton caller) {
		switch(caller.name) {
		case "Button_BaseSelect":
			sceneUI.Pop(2);
			// Only SetGlobalMenu is called on the pushed panel here; its list is not refilled
			// through Init.
			EvolutionBaseSelectPanelManager baseSelec = sceneUI.Push<EvolutionBaseSelectPanelManager>("UI_Panel_EvolutionBaseSelect");
			baseSelec.SetGlobalMenu();
			break;
		case "Button_Evolution":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

			Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.Party);

			// Passing true counts only unlocked candidates. A recipe that EvolutionCheck showed as
			// ready can still be refused here when locked characters make up the count.
			if(!beforeCharacterIcon.IsReadyEvolution(true)) {
				// 素材ロック
				SimplePanelManager item = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 211);
				item.Init(string.Format(EVOLUTION_NOT_READY, beforeCharacterIcon.charaMaster.NickName), "閉じる", () => {
					SceneController.sharedUI.Pop(2);
				}, null, null);
			} else {
				SimplePanelManager item = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 211);
				// Both dialog actions pop the dialog first; only confirming goes on to send the
				// request.
				item.Init(string.Format(EVOLUTION_MESSAGE, beforeCharacterIcon.charaMaster.NickName), "進化する", () => {
					SceneController.sharedUI.Pop(2);
					ConnectionEvolution();
				}, "キャンセル", () => {
					SceneController.sharedUI.Pop(2);
				});
			}
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}

	protected override void HandleSlider(UIWidgetActionSlider caller) {
		switch(caller.name) {
		case "":
			break;
		default:
			base.HandleSlider(caller);
			break;
		}
	}

	protected override void HandleToggle(UIWidgetActionToggle caller) {
		switch(caller.name) {
		case "":
			break;
		default:
			base.HandleToggle(caller);
			break;
		}
	}
	#endregion

	/// <param name="icon">Icon.</param>
	public void Init(CharacterIconEvolution icon) {
		// The collider stays off unless EvolutionCheck finds every condition met.
		evolutionButton.GetComponent<BoxCollider>().enabled = false;
		beforeCharacterIcon = icon;
		beforCharacterStatusInfo.Init(icon.equipChara);
		afterCharacterStatusInfo.Init(Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == icon.evolutionMaster.AfterCharacterId));

		// evolutionMaterials holds one entry per recipe material, so index i is valid while i <
		// max. Slots past the recipe count show as empty, and materials past the slot count are
		// not shown.
		int max = icon.evolutionMaster.Materials.Length;
		// materialCharaIcons
		for(int i = 0 ; i < materialCharaIcons.Length ; i++) {
			if(i < max) {
				materialCharaIcons[i].Init(icon.evolutionMaterials[i]);
			} else {
				materialCharaIcons[i].Init(null);
			}
		}

		// Must come before EvolutionCheck, which reads the isGrowthPointError flag set here.
		SetConsumptionPoint(icon.evolutionMaster.GrowthPoint);

		EvolutionCheck(icon);

		SetGlobalMenu();
	}

	public void SetGlobalMenu() {
		GlobalMenuSceneController global = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		global.SetTitleBar("キャラクター進化", () => {
			sceneUI.Pop(2);
			EvolutionBaseSelectPanelManager manager = sceneUI.Push<EvolutionBaseSelectPanelManager>("UI_Panel_EvolutionBaseSelect");
			manager.Init();
		}, null);
	}

	/// <param name="icon">Icon.</param>
	private void EvolutionCheck(CharacterIconEvolution icon) {
		// Level, then materials (locked ones counted), then growth points are checked in that
		// order. The first that fails sets the warning text and hides both the evolve and base
		// select buttons. A level equal to MaxLevel passes.
		if(icon.equipChara.Level >= beforCharacterStatusInfo.characterMaster.MaxLevel) {
			if(!beforeCharacterIcon.IsReadyEvolution()) {
				// 素材が足りない
				warningButton.SetActive(true);
				warningButton.GetComponentInChildren<UILabel>().text = "素材キャラが足りません";
				evolutionButton.SetActive(false);
				base_selectButton.SetActive(false);
			} else {
				if(isGrowthPointError) {
					// GPが足りない
					warningButton.SetActive(true);
					warningButton.GetComponentInChildren<UILabel>().text = "成長Pが足りません";
					evolutionButton.SetActive(false);
					base_selectButton.SetActive(false);
				} else {
					// 進化可能
					warningButton.SetActive(false);
					evolutionButton.SetActive(true);
					base_selectButton.SetActive(true);
					evolutionButton.GetComponent<BoxCollider>().enabled = true;
				}
			}
		} else {
			// レベルが足りない
			warningButton.SetActive(true);
			warningButton.GetComponentInChildren<UILabel>().text = "Lvが足りません";
			evolutionButton.SetActive(false);
			base_selectButton.SetActive(false);
		}
	}

	/// <param name="point">Point.</param>
	private void SetConsumptionPoint(long point) {
		string color = string.Empty;

		// Example: with 500 points held and a cost of 800, the labels turn red and the flag is
		// set; with 800 held it is not.
		if(Singleton<SystemManager>.Instance.masterData.UserBase.GrowthPoint < point) {
			color = "[ff0000]";
			isGrowthPointError = true;
		} else {
			isGrowthPointError = false;
		}

		consumptionPointTitleLabel.text = color + "消費P ";
		consumptionPointLabel.text = color + string.Format("{0}", point);

	}

	/// <param name="isActive">If set to <c>true</c> is active.</param>
	private void SetEvolutionButton(bool isActive) {
		// Turns the evolve button on or off; when off it also greys the sprite to half brightness.
		var boxCollider = evolutionButton.GetComponent<BoxCollider>();
		var sprite = evolutionButton.GetComponentInChildren<UISprite>();

		boxCollider.enabled = isActive;
		sprite.color = isActive ? new Color(1F, 1F, 1F) : new Color(0.5F, 0.5F, 0.5F);
	}

	private void ConnectionEvolution() {
		// The connection list is reset before queuing, so only the requests added below run.
		Singleton<ServerDataController>.Instance.InitConnectionList();

		FusionConnection fusion = new FusionConnection();
		// Sends the base equip id and the material ids from GetUseEquipCharaIds: unlocked
		// candidates only, at most MaterialNum per material.
		ActionListener el = fusion.GetActionListenerEvolution(beforeCharacterIcon.equipChara.EquipId, beforeCharacterIcon.GetUseEquipCharaIds());
		Singleton<ServerDataController>.Instance.AddActionListener(el);

		UserinfoConnection user = new UserinfoConnection();
		ActionListener a = user.GetActionListenerUserBaseData();
		ActionListener b = user.GetActionListenerUserEquipCharacterData();
		ActionListener c = user.GetActionListenerUserPartyData();
		ActionListener d = user.GetActionListenerUserPartyMemberData();

		ActionListener[] als = new ActionListener[]{a, b, c, d};
		// The user, character and party data are queued for reload after the evolution request.
		// The success callback closes the global menu, stores the evolution id for the animation
		// scene, and changes scene.
		Singleton<ServerDataController>.Instance.AddActionListeners(als, () => {
			GlobalMenuSceneController globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
			globalMenu.EndAll();
			Singleton<SystemManager>.Instance.selectEvolutionId = beforeCharacterIcon.evolutionMaster.EvolutionId;
			Singleton<SceneManager>.Instance.ChangeScene("EvolutionAnimationScene", true, true);
		}, () => {
			Debug.LogError("Connection Error");
		});
		
		// The queued requests start only when this coroutine runs, and it runs on this panel.
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0.0f));
	}
}
