/*
 * Checks whether the app's downloaded data revisions are still current, and groups server requests
 * into sets. CheckAppData records the current AssetBundle and Criware revisions and queues a fresh
 * game standard master request on the shared ServerDataController. Its callback compares the new
 * revisions with the old ones: a match calls success, and any change shows a panel that sends the
 * player back to the title scene. Each GetMastersActionListener method builds an array of request
 * listeners for one area (equip, quest, user, gacha, general) for callers to queue.
 * ViewReturnTitleWindow can also be called directly.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using JsonFx.Json;

using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;


public class DataCheck
{
	private static Action acp;

	public IEnumerator CheckAppData(Action success, Action failed = null)
	{
		// The revisions are read before the request so they can be compared with what the
		// refreshed master holds; the master data must already be loaded.
		int nowAssetBundleRevision = Singleton<SystemManager>.Instance.masterData.GameStandardMaster.AssetBundleRevision;
		int nowCriwareRevision = Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision;
		Debug.Log("DataCheck CheckAppData-------------");
		Debug.Log("AssetBundle NowVersion:" + nowAssetBundleRevision);
		Debug.Log("Criware     NowVersion:" + nowCriwareRevision);

		// The shared request list is reset before the single master request is added, so this
		// batch carries only that request.
		Singleton<ServerDataController>.Instance.InitConnectionList();
		Singleton<ServerDataController>.Instance.AddActionListener( new MasterConnection().GetActionListenerGameStandardMaster(),()=>{

			Debug.Log("AssetBundle newVersion:" + Singleton<SystemManager>.Instance.masterData.GameStandardMaster.AssetBundleRevision);
			Debug.Log("Criware     newVersion:" + Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision);

			//バージョン比較
			if(nowAssetBundleRevision == Singleton<SystemManager>.Instance.masterData.GameStandardMaster.AssetBundleRevision
			   && nowCriwareRevision == Singleton<SystemManager>.Instance.masterData.GameStandardMaster.CriwareRevision)
			{
				success();
			}
			else
			{
				ViewReturnTitleWindow();
			}

		},failed);
		// The method has no yield, so the listener is registered as soon as it is called; the
		// caller must run the returned ExecuteThread enumerator.
		return Singleton<ServerDataController>.Instance.ExecuteThread();
	}

	public ActionListener[] GetMastersActionListenerEquip()
	{
		MasterConnection master = new MasterConnection();
		UserinfoConnection userinfo = new UserinfoConnection();

		// Listeners appear in the array in the order they are added here.
		List<ActionListener> listener = new List<ActionListener>();

		listener.Add( userinfo.GetActionListenerUserEquipCharacterData() );
		listener.Add( userinfo.GetActionListenerUserPartyData() );
		listener.Add( userinfo.GetActionListenerUserPartyMemberData() );
		listener.Add( userinfo.GetActionListenerUserPassiveSkillData() );
		listener.Add( master.GetActionListenerCharacterMaster() );
		listener.Add( master.GetActionListenerSkillMaster() );
		listener.Add( master.GetActionListenerFinishBlowMaster() );
		listener.Add( master.GetActionListenerPassiveSkillMaster() );
		listener.Add( master.GetActionListenerSongMaster() );
		listener.Add( master.GetActionListenerEvolutionMaster() );
		listener.Add( master.GetActionListenerCharacterTalkMaster() );
		return listener.ToArray();
	}

	public ActionListener[] GetMastersActionListenerQuest()
	{
		MasterConnection master = new MasterConnection();
		QuestConnection quest = new QuestConnection();

		List<ActionListener> listener = new List<ActionListener>();

		listener.Add( master.GetActionListenerQuestWorldMaster() );
		listener.Add( master.GetActionListenerQuestAreaMaster() );
		listener.Add( master.GetActionListenerQuestStageMaster() );
		listener.Add( master.GetActionListenerAnimationSetMaster() );
		listener.Add( quest.GetActionListenerGetQuest() );
		return listener.ToArray();
	}

	public ActionListener[] GetMastersActionListenerUser()
	{
		UserinfoConnection info = new UserinfoConnection();
		GiftConnection gift = new GiftConnection();
		FriendConnection friend = new FriendConnection();

		List<ActionListener> listener = new List<ActionListener>();
		listener.Add( info.GetActionListenerUserBaseData() );
		listener.Add( gift.GetActionListenerGetUserGifts() );
		listener.Add( gift.GetActionListenerLoginGift() );
		listener.Add( gift.GetActionListenerBeginnerLoginGift() );
		listener.Add( friend.GetActionListenerGetFriendBadgeInfo() );
		listener.Add( friend.GetActionListenerGetUserFriends() );
		return listener.ToArray();
	}

	public ActionListener[] GetMastersActionListenerGacha()
	{
		MasterConnection master = new MasterConnection();

		List<ActionListener> listener = new List<ActionListener>();

		listener.Add( master.GetActionListenerGachaMaster() );
		return listener.ToArray();
	}

	public ActionListener[] GetMastersActionListenerGeneral()
	{
		MasterConnection master = new MasterConnection();
		UserinfoConnection info = new UserinfoConnection();
		BannerConnection banner = new BannerConnection();

		List<ActionListener> listener = new List<ActionListener>();
		
		listener.Add( info.GetActionListenerGetDayChangeExpireDate() );
		listener.Add( banner.GetActionListenerGetBanner() );
		listener.Add( master.GetActionListenerTelopMaster() );
		// The general set also reloads the game standard master, whose revisions CheckAppData
		// compares.
		listener.Add( master.GetActionListenerGameStandardMaster() );
		listener.Add( master.GetActionListenerGetPurchaseCrystalMaster() );

		return listener.ToArray();
	}

	public void ViewReturnTitleWindow()
	{
		SimplePanelManager simplePanelManager = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 211, 1);
		simplePanelManager.Init("更新情報をダウンロードします",
		                        "タイトルへ", () => {
			// The single button removes the panel through sharedUI before changing to TitleScene,
			// so the player has no way to stay.
			SceneController.sharedUI.Remove<SimplePanelManager>(2);
			Singleton<SceneManager>.Instance.ChangeScene("TitleScene");
		});
	}
}
