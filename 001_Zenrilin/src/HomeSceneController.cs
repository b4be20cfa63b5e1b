/*
 * On each enable, drops day-bound data once the stored day-change expiry has passed, then builds
 * request lists for each piece of masterData still null and queues them with ServerDataController
 * in a fixed group order. The last queued group's completion callback runs InitPurchase, which
 * sets up purchasing from the crystal master and then waits for the global menu scene; when
 * nothing is missing the wait starts directly. Once that scene is active, Init preloads the
 * party's character bundles and all three home backgrounds before pushing the home panel and
 * calling its Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenrilin.Core.ViewModel.Master;
using System;
using System.Linq;

public class HomeSceneController : SceneController
{
	IEnumerator GlobalMenuSceneWait()
	{
		GlobalMenuSceneController gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		// When the controller is missing, the scene is loaded asynchronously and polled once per
		// frame until it exists and reports isActive; if it already exists, Init runs at once
		// without the isActive check.
		if(gm == null) {
			Singleton<SceneManager>.Instance.AddAsynchronusScene("GlobalMenuScene");
			while(true) {
				gm = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
				if(gm != null)
					if(gm.isActive)
						break;
				yield return 0;
			}
		}

		Init(gm);
	}

	public override void EnableScene()
	{
		base.EnableScene();

		// API接続管理を作成
		MasterConnection mastConnections = new MasterConnection();
		UserinfoConnection uConnections = new UserinfoConnection();
		GiftConnection giftConnection = new GiftConnection();
		FriendConnection friendConnection = new FriendConnection();

		//日界跨ぎ処理
		var dateCalc = Singleton<SystemManager>.Instance.masterData.DayChangeExpireDate;
		if(dateCalc != null)
		{
			// Once the expiry has passed it is cleared, so it is requested again below; the two
			// login gift fields are also cleared, and refetched, only when the expiry fell on an
			// earlier calendar date. E.g. expiry 04:00 checked at 05:00 the same day clears only
			// the expiry; checked the next day it clears the gifts too.
			if((dateCalc != null ? dateCalc.Value : default(DateTimeOffset)) < Singleton<SystemManager>.Instance.Now)
			{
				if(dateCalc.Value.Date < Singleton<SystemManager>.Instance.Now.Date)
				{
					Singleton<SystemManager>.Instance.masterData.LoginGift = null;
					Singleton<SystemManager>.Instance.masterData.BeginnerLoginGift = null;
				}
				Singleton<SystemManager>.Instance.masterData.DayChangeExpireDate = null;
			}
		}

		// Resets the request list before the groups below are added.
		Singleton<ServerDataController>.Instance.InitConnectionList();

		//何も持ってない時の処理 必要ならば追加
		List<ActionListener> globalMenuListenerList = new List<ActionListener>();
		// Each check adds a request only for data still null, so returning home with everything
		// loaded leaves all lists empty.
		if(Singleton<SystemManager>.Instance.masterData.UserBase == null)
		{
			globalMenuListenerList.Add(uConnections.GetActionListenerUserBaseData());
		}
		if(Singleton<SystemManager>.Instance.masterData.DayChangeExpireDate == null)
		{
			globalMenuListenerList.Add(uConnections.GetActionListenerGetDayChangeExpireDate());
		}
		if(Singleton<SystemManager>.Instance.masterData.LoginGift == null)
		{
			globalMenuListenerList.Add(giftConnection.GetActionListenerLoginGift());
		}
		if(Singleton<SystemManager>.Instance.masterData.BeginnerLoginGift == null)
		{
			globalMenuListenerList.Add(giftConnection.GetActionListenerBeginnerLoginGift());
		}
		if(Singleton<SystemManager>.Instance.masterData.UserFriendBadge == null)
		{
			globalMenuListenerList.Add(friendConnection.GetActionListenerGetFriendBadgeInfo());
		}

		//ユーザー情報関連
		List<ActionListener> userInfoListenerList = new List<ActionListener>();
		if(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter == null)
		{
			userInfoListenerList.Add(uConnections.GetActionListenerUserEquipCharacterData());
		}
		if(Singleton<SystemManager>.Instance.masterData.UserPartyBase == null)
		{
			userInfoListenerList.Add(uConnections.GetActionListenerUserPartyData());
		}
		if(Singleton<SystemManager>.Instance.masterData.UserPartyMember == null)
		{
			userInfoListenerList.Add(uConnections.GetActionListenerUserPartyMemberData());
		}
		if(Singleton<SystemManager>.Instance.masterData.UserPassiveSkill == null)
		{
			userInfoListenerList.Add(uConnections.GetActionListenerUserPassiveSkillData());
		}

		//マスター情報関連
		if(Singleton<SystemManager>.Instance.masterData.CharacterMaster == null)
		{
			// Master requests join the user info group, so they are queued together with it.
			userInfoListenerList.Add(mastConnections.GetActionListenerCharacterMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.PassiveSkillMaster == null)
		{
			userInfoListenerList.Add(mastConnections.GetActionListenerPassiveSkillMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.SongMaster == null)
		{
			userInfoListenerList.Add(mastConnections.GetActionListenerSongMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.CharacterTalkMasterViewModel == null)
		{
			userInfoListenerList.Add(mastConnections.GetActionListenerCharacterTalkMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.CharacterSkillMaster == null)
		{
			userInfoListenerList.Add(mastConnections.GetActionListenerSkillMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.CharacterFinishBlowMaster == null)
		{
			userInfoListenerList.Add(mastConnections.GetActionListenerFinishBlowMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.EvolutionMaster == null)
		{
			userInfoListenerList.Add(mastConnections.GetActionListenerEvolutionMaster());
		}

		//ガチャマスター
		List<ActionListener> gachaMasterInfoListnerList = new List<ActionListener>();
		if(Singleton<SystemManager>.Instance.masterData.GachaMaster == null)
		{
			gachaMasterInfoListnerList.Add(mastConnections.GetActionListenerGachaMaster());
		}

		//クエストマスター
		List<ActionListener> questMasterInfoListnerList = new List<ActionListener>();
		if(Singleton<SystemManager>.Instance.masterData.QuestWorldMaster == null)
		{
			questMasterInfoListnerList.Add(mastConnections.GetActionListenerQuestWorldMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.QuestAreaMaster == null)
		{
			questMasterInfoListnerList.Add(mastConnections.GetActionListenerQuestAreaMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.QuestStageMaster == null)
		{
			questMasterInfoListnerList.Add(mastConnections.GetActionListenerQuestStageMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.UserQuest == null)
		{
			QuestConnection quest = new QuestConnection();
			questMasterInfoListnerList.Add(quest.GetActionListenerGetQuest());
		}

		//マスター情報関連 後に呼んでいいもの
		List<ActionListener> masteretcInfoListenerList = new List<ActionListener>();
		// This group holds the data that can come later, including PurchaseCristalMaster, which
		// InitPurchase reads.
		if(Singleton<SystemManager>.Instance.masterData.Banners == null)
		{
			BannerConnection bannersCon = new BannerConnection();
			masteretcInfoListenerList.Add(bannersCon.GetActionListenerGetBanner());
		}
		if(Singleton<SystemManager>.Instance.masterData.AnimationSetMaster == null)
		{
			masteretcInfoListenerList.Add(mastConnections.GetActionListenerAnimationSetMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.TelopMaster == null)
		{
			masteretcInfoListenerList.Add(mastConnections.GetActionListenerTelopMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.GameStandardMaster == null)
		{
			masteretcInfoListenerList.Add(mastConnections.GetActionListenerGameStandardMaster());
		}
		if(Singleton<SystemManager>.Instance.masterData.PurchaseCristalMaster == null)
		{
			masteretcInfoListenerList.Add(mastConnections.GetActionListenerGetPurchaseCrystalMaster());
		}

		//課金の初期化のためにデータが足りない場合の処理
		//呼び出す順番を正しくしておくことで課金の初期化を後で呼ぶ
		if(globalMenuListenerList.Any() ||
			userInfoListenerList.Any() ||
			gachaMasterInfoListnerList.Any() ||
			questMasterInfoListnerList.Any() ||
			masteretcInfoListenerList.Any())
		{
			// UserGiftsInfo is requested only in this branch, so it is not fetched here when every
			// other list is empty.
			List<ActionListener> purchaseMusterList = new List<ActionListener>();
			if(Singleton<SystemManager>.Instance.masterData.UserGiftsInfo == null)
			{
				purchaseMusterList.Add(giftConnection.GetActionListenerGetUserGifts());
			}

			if(purchaseMusterList.Any())
			{
				//通信リストの順番に依存する
				Singleton<ServerDataController>.Instance.AddActionListeners(globalMenuListenerList.ToArray(), null, null);
				Singleton<ServerDataController>.Instance.AddActionListeners(userInfoListenerList.ToArray(), null, null);
				Singleton<ServerDataController>.Instance.AddActionListeners(gachaMasterInfoListnerList.ToArray(), null, null);
				Singleton<ServerDataController>.Instance.AddActionListeners(questMasterInfoListnerList.ToArray(), null, null);
				Singleton<ServerDataController>.Instance.AddActionListeners(masteretcInfoListenerList.ToArray(), null, null);
				// With gifts to fetch, the gift group is queued last and carries the InitPurchase
				// callback.
				Singleton<ServerDataController>.Instance.AddActionListeners(purchaseMusterList.ToArray(), () => { InitPurchase(); }, null);
			}
			else
			{
				Singleton<ServerDataController>.Instance.AddActionListeners(globalMenuListenerList.ToArray(), null, null);
				Singleton<ServerDataController>.Instance.AddActionListeners(userInfoListenerList.ToArray(), null, null);
				Singleton<ServerDataController>.Instance.AddActionListeners(gachaMasterInfoListnerList.ToArray(), null, null);
				Singleton<ServerDataController>.Instance.AddActionListeners(questMasterInfoListnerList.ToArray(), null, null);
				// Without gifts, the callback moves to the last master group, still queued after
				// the PurchaseCristalMaster request.
				Singleton<ServerDataController>.Instance.AddActionListeners(masteretcInfoListenerList.ToArray(), () => { InitPurchase(); }, null);
			}

			// Starts processing the queued requests.
			StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
		}
		else
		{
			// Everything is loaded, so InitPurchase is not called here and the global menu wait
			// starts at once.
			StartCoroutine(GlobalMenuSceneWait());
		}

		//BGMの切り替えとシステム効果音のロード
		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.Home);
		// Music and system effects are set on every enable, whether or not requests were queued.
		Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.System);
	}

	void Init(GlobalMenuSceneController gm)
	{
		//プレイヤーのユーザー情報からプレイヤーのパーティーキャラクターを取る
		CharacterMasterViewModel[] partyMemberData = MasterDataSelecter.GetCharacterMasterDistinctByParty();
		//同じキャラクターのアセットを複数ロードしないように、リストに入れて渡す
		List<string> BundleList = new List<string>();
		//キャラクターの各種アセット
		BundleList.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterIcon, partyMemberData));
		BundleList.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, partyMemberData));
		BundleList.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterBattle, partyMemberData));
		//時間によるホーム画面背景
		BundleList.Add(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.HomeBg, "mo"));
		BundleList.Add(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.HomeBg, "ev"));
		// All three background bands are preloaded, matching the "mo", "ev" and "ni" suffixes
		// HomePanelManager picks by hour.
		BundleList.Add(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.HomeBg, "ni"));
		//アセットバンドルを事前ロードしてからホーム画面を表示する
		Singleton<SystemManager>.Instance.AssetBundlePreLoad(BundleList.ToArray(), () =>
			{
				// The panel is pushed and initialised only in the preload callback, so the bundles
				// it requests by name have already been through preloading.
				HomePanelManager panel = sceneUI.Push<HomePanelManager>("UI_Panel_Home", 1);
				panel.Init();
			});
	}

	void InitPurchase()
	{
		// Takes the ItemId of every PurchaseCristalMaster row, which needs the crystal master
		// loaded by the queue above; the global menu wait begins only after purchase setup is
		// called.
		Singleton<SystemManager>.Instance.InitPurchaseController(Singleton<SystemManager>.Instance.masterData.PurchaseCristalMaster.Select(x => x.ItemId).ToArray());
		StartCoroutine(GlobalMenuSceneWait());
	}
}
