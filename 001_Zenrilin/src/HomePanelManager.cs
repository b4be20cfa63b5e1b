/*
 * Drives the home screen panel. Init resets the news/character toggle and places the
 * main-character button by how many event banners are active. It then fills the party icons from
 * the active deck, shows the first party member, and loads a time-of-day background bundle before
 * ending the screen fade. After insertion, CheckPanel chains the tutorial, beginner login gift,
 * daily login gift and news dialogs, each passing CheckPanel back as its close callback so the
 * next check runs. Button taps arrive through HandleButton by GameObject name, and icon taps and
 * the voice button share _partyEquipCharacters and _mainSelectId, which Init fills.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Banner;
using Assets.Common.Scripts.Core;

public class HomePanelManager : UIPanelManager
{
	#region Members

	/// <summary>キャラクターデータへのパス</summary>
	[HideInInspector]
	const string JsonFileDirectory = "JsonDatas/";

	/// <summary>ホーム画面背景遷移</summary>
	const string BackGroundTexturesPath = "Textures/Home/";

	/// <summary>ニュースパネル</summary>
	[SerializeField]
	public GameObject WindowNews;

	/// <summary>キャラクターパネル</summary>
	[SerializeField]
	public GameObject WindowCharacter;

	/// <summary>メインキャラクター表示切り替え用ボタン</summary>
	[SerializeField]
	public GameObject ButtonMainCharacter;

	/// <summary>メインキャラクター画像を格納するレイヤー</summary>
	[SerializeField]
	public UITexture TextureMainCharacter;

	/// <summary> ゲームボタン初期位置 </summary>
	[HideInInspector]
	Vector2 _mainCharacterButtonInitPos;

	/// <summary> ゲームボタン初期位置（バナー表示なし） </summary>
	[SerializeField]
	Vector2 oneBannerMainCharacterInitPos;

	/// <summary> ゲームボタン初期位置（バナー表示あり） </summary>
	[SerializeField]
	Vector2 twoBannerMainCharacterInitPos;

	/// <summary> ゲームボタン移動位置 </summary>
	[SerializeField]
	Vector2 _mainCharacterButtonMovePos;

	/// <summary> 背景画像移動位置 </summary>
	[HideInInspector]
	readonly Vector2 _backGroudHomeMovePos = new Vector2(-375, 0);

	/// <summary>メインキャラクターに選択されているカウント</summary>
	[HideInInspector]
	int _mainSelectId = 0;

	/// <summary>キャラクターのクリック情報</summary>
	[HideInInspector]
	UserEquipCharacterViewModel[] _partyEquipCharacters;

	/// <summary>ユーザー名</summary>
	[SerializeField]
	public UILabel LabelUserName;

	/// <summary>キャラクターのステータス背景画像</summary>
	[SerializeField]
	public UISprite SpriteBackgroundTime;

	/// <summary>キャラクターのステータス 会話内容</summary>
	[SerializeField]
	public UILabel LabelCharacterSerif;

	/// <summary>切り替え用フラグ trueなら何も表示していない false ならニュースかキャラクターステータスを表示している </summary>
	[HideInInspector]
	bool _showMode = false;

	/// <summary>背景画像初期位置</summary>
	[HideInInspector]
	Vector2 _backGroudHomeInitPos;

	/// <summary>背景画像格納するレイヤー</summary>
	[SerializeField]
	public GameObject BackgroundHome;

	/// <summary>バナー情報格納するレイヤー</summary>
	[SerializeField]
	public BannerChangeController BannerInformation;

	/// <summary>ステータスに表示するパーティーキャラクターアイコン</summary>
	[SerializeField]
	public CharacterIconTap[] PartyMembers;

	/// <summary>体力の表示</summary>
	[SerializeField]
	ParameterBar HpParameterBar;

	/// <summary>攻撃力の表示</summary>
	[SerializeField]
	ParameterBar AttackParameterBar;

	/// <summary>回復力の表示</summary>
	[SerializeField]
	ParameterBar HealParameterBar;

	/// <summary>キャラクター情報</summary>
	[SerializeField]
	public CharacterStatusInfo CharacterStatusInfo;

	/// <summary>プレゼント通知</summary>
	[SerializeField]
	GameObject gift_number;

	/// <summary>一つ目のイベントバナー関連項目</summary>
	[SerializeField]
	EventBannerController topEventBannerController;

	/// <summary>二つ目のバナー情報</summary>
	[SerializeField]
	EventBannerController bottomEventBannerController;

	#endregion

	public void Awake()
	{
		base.Awake();

		// Captured once, before any tween moves the background, so Init and ChangeShowMode always
		// have the resting position to return to.
		this._backGroudHomeInitPos = this.BackgroundHome.transform.localPosition;
	}

	/// <summary> オブジェクト削除時の処理 </summary>
	void OnDisable()
	{
		//TweenPositionを削除
		TweenPosition tweenPosition = this.BackgroundHome.GetComponent<TweenPosition>();
		// ChangeShowMode adds this tween; removing it on disable means no leftover tween stays
		// attached when Init resets the position on the next show.
		if(tweenPosition != null) {
			Destroy(tweenPosition);
		}
	}

	public void Init()
	{
		Singleton<AsyncImageDownload>.Instance.Init();

		//グローバルメニューの設定
		SetGlobalMenu();

		//現在の時間を取得する - ホーム画面の画像遷移に使用
		DateTimeOffset now = DateTimeOffset.Now;

		//ニュースを表示するウィンドウ。初期状態ではニュースを表示する
		this.WindowNews.SetActive(true);
		this.WindowCharacter.SetActive(false);

		//グローバルメニューの設定
		SetGlobalMenu();

		//背景とゲームボタンの位置を初期化
		this.BackgroundHome.transform.localPosition = this._backGroudHomeInitPos;
		this._showMode = false;

		this.BannerInformation.Init();
		this.InitEventBanner();

		//ゲームボタンの位置を初期化する
		//バナーが表示されていない場合は高い位置にする
		this._mainCharacterButtonInitPos = topEventBannerController.isActive && bottomEventBannerController.isActive ? twoBannerMainCharacterInitPos : oneBannerMainCharacterInitPos;
		// The banner Init calls just above must run first, because their isActive flags are read
		// here: the two-banner position is used only when both top and bottom banners are active.
		// This value is also where ChangeShowMode puts the button back.
		this.ButtonMainCharacter.transform.localPosition = this._mainCharacterButtonInitPos;

		//デッキのキャラクターを取得してアイコンを初期化する
		this._partyEquipCharacters = GetDeckEquipsCharacters();
		for(int i = 0; i < _partyEquipCharacters.Length; i++) {
			this.PartyMembers[i].Init(_partyEquipCharacters[i]);
		}

		//先頭のキャラクターの情報を表示する
		this.CharacterIconClick(0);

		//ユーザー名の表示
		this.LabelUserName.text = Singleton<SystemManager>.Instance.masterData.UserBase.NickName;

		//背景画像の切り替え
		this.SpriteBackgroundTime.spriteName = GetHomeImageByHour(now);

		//アセットバンドルから背景画像取ってくる
		this.BackgroundHome.GetComponent<UITexture>().mainTexture = null;
		// The same now value feeds the sprite above and the bundle name here, so both read one
		// hour; e.g. at 17:xx the sprite is home_bg_title_ev and the bundle is "Bg_HomeBg_ev". The
		// texture was cleared just before so the old background is not shown while loading.
		StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>
			("Bg_HomeBg_" + GetHomeImageBackGroundByHour(now),
			(succeeded, tex) => {
				this.BackgroundHome.GetComponent<UITexture>().mainTexture = tex;
				SceneController.sharedUI.Find<FadeInOutPanelManagerUI>("UI_Panel_FadeInOut").FadeEnd();
			},
			(failed, reason) =>
			{
				Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + GetHomeImageBackGroundByHour(now));
				// FadeEnd runs on failure as well as success, so a missing bundle only logs an
				// error and the screen still fades in without a background texture.
				SceneController.sharedUI.Find<FadeInOutPanelManagerUI>("UI_Panel_FadeInOut").FadeEnd();
			}));

		HomeGiftView();
	}


	/// <summary> デッキに設定されているキャラクターを配置順に並べて返す </summary>
	/// <returns>配置順に並べられたキャラクター情報</returns>
	protected UserEquipCharacterViewModel[] GetDeckEquipsCharacters()
	{
		List<UserEquipCharacterViewModel> ecList = new List<UserEquipCharacterViewModel>();
		// Active party members are sorted by PositionId, then each is matched to the first
		// UserEquipCharacter with the same EquipId; Enumerable.First throws
		// InvalidOperationException when no EquipId matches. The result holds one entry per active
		// member, in deck order.
		UserPartyMemberViewModel[] deckPartyMember = Singleton<SystemManager>.Instance.masterData.GetActivePartyMember().OrderBy(x => x.PositionId).ToArray();
		//デッキに配置された順にキャラクター情報を配列に格納
		for(int i = 0; i < deckPartyMember.Length; i++)
		{
			//配置IDに基づいてキャラクター情報を取る
			ecList.Add(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter.First(x => x.EquipId == deckPartyMember[i].EquipId));
		}

		return ecList.ToArray();
	}
    /// <summary>
    /// グローバルメニューのヘッダーとフッターの状態を設定
    /// </summary>
    public void SetGlobalMenu()
	{
		GlobalMenuSceneController globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		globalMenu.SetHeader();
		globalMenu.SetFooter(true);
        globalMenu.EndTitleBar();
	}

	/// <summary>
	/// 指定したタイミングで実行される。
	/// 画面が追加された時に各Managerが継承し、このメソッドをオーバーライドし、Initなどを実行する。
	/// </summary>
	override protected void OnInsertComplete()
	{
		CheckPanel();
	}

	/// <summary> 表示するべきパネルの判定 </summary>
	void CheckPanel()
	{
		//ゲーム初めて起動したらチュートリアルパネルを出す
		if(tutorial && !Singleton<SystemManager>.Instance.GetTutorialEndPanel(name)) {
			// The tutorial is shown while tutorial is set and SystemManager does not report this
			// panel's name as ended; CheckPanel as its callback re-runs the checks when it
			// finishes.
			TutorialMessagePanelManager tutorialMessage = SceneController.sharedUI.InsertFromResources<TutorialMessagePanelManager>("UI_Panel_TutorialMessage",
				"Tutorial",
				211,
				1);
			tutorialMessage.Init(name, CheckPanel);
		} else if(Singleton<SystemManager>.Instance.masterData.BeginnerLoginGift != null
			&& Singleton<SystemManager>.Instance.masterData.BeginnerLoginGift.Available) {
			// Shown only while BeginnerLoginGift is non-null and Available, again with CheckPanel
			// as the callback so the checks run again when it finishes.
			BeginnerLoginPanelManagerUI beginnerLoginGift = SceneController.sharedUI.Insert<BeginnerLoginPanelManagerUI>("UI_Panel_BeginnerLogin", 210, 1);
			beginnerLoginGift.Init(Singleton<SystemManager>.Instance.masterData.BeginnerLoginGift, CheckPanel);
		} else if(Singleton<SystemManager>.Instance.masterData.LoginGift != null
			&& Singleton<SystemManager>.Instance.masterData.LoginGift.Length > 0) {
			// Login gifts are shown one at a time from the front. Closing removes the shown entry
			// and writes the shorter array back before re-checking, so three entries give three
			// dialogs, then the empty array fails Length > 0 and the chain reaches the news
			// branch.
			List<LoginGiftViewModel> loginGiftList = new List<LoginGiftViewModel>(Singleton<SystemManager>.Instance.masterData.LoginGift);
			LoginGiftViewModel data = loginGiftList[0];

			SimplePanelManager loginMessage = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 210, 1);

			loginMessage.Init(data.LoginTitle + "\n" + new ConvertItem().ConvertSymbol(data.LoginText), "閉じる", () => {
				Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
				loginGiftList.Remove(data);
				Singleton<SystemManager>.Instance.masterData.LoginGift = loginGiftList.ToArray();
				if(loginGiftList.Count <= 1) {
					SceneController.sharedUI.Remove<SimplePanelManager>(2);
				}
				CheckPanel();
			});
		} else {
			//ゲーム起動したときにニュースのパネルを出す
			if(!Singleton<SystemManager>.Instance.isInformation) {
				// The flag is set before opening, so the news dialog opens at most once while
				// isInformation stays true, even though CheckPanel re-runs after every other
				// dialog.
				Singleton<SystemManager>.Instance.isInformation = true;
				this.OpenNews();
			}
		}
	}

	#region ChangeModeState

	/// <summary>
	/// パネルを切り替え表示する(ニュースとキャラクターステータス)
	/// </summary>
	/// <param name="mode">ニュース表示ならtrue、キャラクターステータスならfalse</param>
	void ChangeShowMode(bool mode)
	{
		//表示切り替えパネルを切り替える
		this.WindowNews.SetActive(mode);
		// Callers pass the current _showMode and the last line stores its negation, so taps
		// toggle: false shows the character window and sets _showMode true; true shows news and
		// sets it back to false.
		this.WindowCharacter.SetActive(!mode);

		//グローバルメニューを切り替えを行う(モードの切り替えでフッターが効かなくなる対策)
		SetGlobalMenu();

		//モードによって表示を変える
		if(mode)
		{
			HomeGiftView();

			//ゲームボタンと背景を戻す
			this.ButtonMainCharacter.transform.localPosition = this._mainCharacterButtonInitPos;
			// Only the background slides, over 0.5 seconds; the button jumps straight to its
			// position.
			TweenPosition.Begin(this.BackgroundHome, 0.5f, this._backGroudHomeInitPos);
		}
		else
		{
			gift_number.SetActive(false);

			//ゲームボタンと背景を移動する
			this.ButtonMainCharacter.transform.localPosition = this._mainCharacterButtonMovePos;
			TweenPosition.Begin(this.BackgroundHome, 0.5f, this._backGroudHomeMovePos);
		}
		this._showMode = !mode;
	}

	/// <summary>背景スプライト名を渡す 今の時間を見て渡す</summary>
	/// <returns>スプライト名</returns>
	string GetHomeImageByHour(DateTimeOffset now)
	{
		int hour = now.Hour;

		// Hours 6–10 give "mo", 11–15 "lu", 16–18 "ev"; 19–23 and 0–5 fall through to "ni", so
		// hour 5 gives "ni" because 5 < hour fails.
		if(5 < hour && hour <= 10)
			return "home_bg_title_mo";
		else if(10 < hour && hour <= 15)
			return "home_bg_title_lu";
		else if(15 < hour && hour <= 18)
			return "home_bg_title_ev";
		else
			return "home_bg_title_ni";
	}

	/// <summary>背景スプライト名を渡す</summary>
	/// <returns>スプライト名</returns>
	string GetHomeImageBackGroundByHour(DateTimeOffset now)
	{
		int hour = now.Hour;

		// Bands differ from the title sprite: 6–16 "mo", 17–19 "ev", all else "ni", so at 16:xx
		// the sprite is already "ev" while the background stays "mo".
		if(5 < hour && hour <= 16)
			return "mo";
		else if(16 < hour && hour <= 19)
			return "ev";
		else
			return "ni";
	}

	#endregion

	#region TapEvent

	/// <summary>
	/// それぞれの Button や Menu が触られた際の処理が記述されています。
	/// </summary>
	/// <param name="caller">UIWidgetActionButtonがついたGameObject</param>
	protected override void HandleButton(UIWidgetActionButton caller)
	{
		switch(caller.name)
		{
		case "Button_ShowCharacterStatus":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			ChangeShowMode(_showMode);
			break;
		case "Button_MainCharacter":
			// Plays the voice of the member last chosen through CharacterIconClick, without the
			// button sound the other cases play.
			Singleton<SoundController>.Instance.Voice.PlayHomeSceneVoice(_partyEquipCharacters[_mainSelectId].CharacterId);
			break;
		case "Character_Icon1":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			CharacterIconClick(0);
			break;
		case "Character_Icon2":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			CharacterIconClick(1);
			break;
		case "Character_Icon3":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			CharacterIconClick(2);
			break;
		case "Character_Icon4":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			CharacterIconClick(3);
			break;
		case "Button_Gift":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			Singleton<SceneManager>.Instance.ChangeScene("GiftScene", true, true, null, null, false);
			break;
		case "Button_News":
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
			this.OpenNews();
			break;
		default:
			// Banner buttons are recognised by an EventBannerController among their parents rather
			// than by name; other unlisted objects do nothing.
			EventBannerController bannerController = caller.GetComponentInParent<EventBannerController>();
			if(bannerController != null)
				bannerController.ChangeScene();
			break;
		}
	}

	#endregion

	/// <summary>全体のお知らせを表示する</summary>
	void OpenNews()
	{
		string url = "/News";
		WebViewDialogPanelManager informationPannel = SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", 210, 1);
		informationPannel.SetAction(() => {
			Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
		});
		informationPannel.Init("お知らせ", url, false);
	}

	void HomeGiftView()
	{
		// Counts gifts whose ReadFlg is false: 0 hides the badge, 1–99 show the number, 100 or
		// more show "+99".
		int giftCount = Singleton<SystemManager>.Instance.masterData.UserGiftsInfo.UserGift.Where(x => !x.ReadFlg).Count();
		if(giftCount >= 1)
		{
			gift_number.SetActive(true);
			if(giftCount >= 100)
			{
				gift_number.GetComponentInChildren<UILabel>().text = "+99";
			}
			else
			{
				gift_number.GetComponentInChildren<UILabel>().text = giftCount.ToString();
			}
		}
		else
		{
			gift_number.SetActive(false);
		}
	}

	/// <summary>プレイヤーユーザーのキャラクターアイコン タップ情報 渡した番号をもとに切り替え</summary>
	void CharacterIconClick(int num)
	{
		this._mainSelectId = num;

		// The index is stored first so the main-character button plays this member's voice later;
		// the CharacterMaster lookup throws if no row has this CharacterId.
		UserEquipCharacterViewModel character = _partyEquipCharacters[num];
		CharacterMasterViewModel cmData = Singleton<SystemManager>.Instance.masterData.CharacterMaster.First(x => x.CharacterId == character.CharacterId);

		// 画像ローダを利用
		this.LoadFullTexture(cmData.TextureId);

		//キャラクターの基本情報の表示
		int hp = character.Hp;
		int atack = character.Attack;
		int heal = character.Heal;

		this.CharacterStatusInfo.SetParameter(character.Hp, character.Attack, character.Heal);

		//ゲージの表示
		this.HpParameterBar.Action(0.0f, hp / 4000.0f);
		this.AttackParameterBar.Action(0.0f, atack / 2000.0f);
		this.HealParameterBar.Action(0.0f, heal / 1000.0f);

		//会話中身の表示
		var talkContent = Singleton<SystemManager>.Instance.masterData.CharacterTalkMasterViewModel
				.Where(x => x.CharacterId == character.CharacterId).FirstToRandom();

		// 会話内容の書き込み
		this.LabelCharacterSerif.text = (talkContent == null ? string.Empty : talkContent.TalkContent);

		//ボイスチャットの再生準備
		Singleton<SoundController>.Instance.Voice.Initialize();

		// Voice state is reset, then prepared for this character and the current time, so the next
		// main-button tap matches the new selection.
		Singleton<SoundController>.Instance.Voice.SetHomeSceneVoice(character.CharacterId, Singleton<SystemManager>.Instance.masterData.CharacterMaster, DateTimeOffset.Now);
	}

	/// <summary>
	/// メインの画像をロードする
	/// </summary>
	/// <param name="textureId">メインのキャラクター画像</param>
	public void LoadFullTexture(int textureId)
	{
		// Clearing first keeps the previous character hidden while "Character_Full_" plus the id
		// (e.g. "Character_Full_12") loads; on failure the texture stays empty and only an error
		// is logged.
		TextureMainCharacter.mainTexture = null;
		StartCoroutine(AssetBundleResourceLoader.ResourceLoadFromCache<Texture>("Character_Full_" + textureId,
			(succeeded, tex) =>
			{
				TextureMainCharacter.mainTexture = tex;
			},
			(failed, reason) =>
			{
				Debug.LogError(failed + ":" + reason + " AsssetBundleError Full " + textureId);
			}));
	}

	/// <summary> イベントバナー初期化 </summary>
	public void InitEventBanner()
	{
		// Both controllers are still initialised with null here, so Init has isActive flags to
		// read.
		if(Singleton<SystemManager>.Instance.masterData.Banners == null) {
			Debug.LogError("BannerMasters Not Found.");
			this.topEventBannerController.Init(null);
			this.bottomEventBannerController.Init(null);
			return;
		}

		// Each slot takes the first banner whose PlaceType matches its place, or null when none
		// matches.
		this.topEventBannerController.Init(Singleton<SystemManager>.Instance.masterData.Banners.FirstOrDefault(x => x.PlaceType == (int)PlaceTypes.HomeScene));
		this.bottomEventBannerController.Init(Singleton<SystemManager>.Instance.masterData.Banners.FirstOrDefault(x => x.PlaceType == (int)PlaceTypes.CharacterScene));
	}
}
