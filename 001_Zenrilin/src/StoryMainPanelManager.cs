using System;
using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.Master;
using UnityEngine;
using Assets.Common.Scripts.Master.ViewModel.Story;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Story panel; it hands story data to the process controller and decides which scene comes next
/// once the story ends.
/// </summary>
public class StoryMainPanelManager : UIPanelManager {
	[SerializeField] private StoryProcessController processController;
	
	
	/// <summary>
	/// Overridden with an empty body, so no base Awake runs through this override.
	/// </summary>
	protected override void Awake() {
	}
	
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}
	
	protected override void HandleButton(UIWidgetActionButton caller) {
		// Only a caller with an empty name is swallowed here; every other button goes to the base
		// handler. The slider and toggle handlers below work the same way.
		switch( caller.name ){
		case "":
			return;
		}
		
		base.HandleButton( caller );
	}
	
	protected override void HandleSlider(UIWidgetActionSlider caller) {
		switch( caller.name ){
		case "":
			return;
		}
		
		base.HandleSlider( caller );
	}
	
	protected override void HandleToggle(UIWidgetActionToggle caller) {
		switch( caller.name ){
		case "":
			return;
		}
		
		base.HandleToggle( caller );
	}
	
	public void Init(StoryInfoMasterViewModel storyData){
		// EndAction is passed on as the callback that the process controller calls when its
		// closing fade-out finishes.
		processController.Init(storyData, EndAction);
	}
	
	/// <summary>
	/// Called once the story has ended: it resets voice playback, deletes this story's voice files,
	/// clears the revision master list, then changes scene according to storyNext.
	/// </summary>
	public void EndAction(){
		Singleton<SoundController>.Instance.Voice.Initialize();
		
		// The voice cue sheet name is built from the selected story id, and both its ACB and AWB
		// files are deleted.
		ZenrilinStoryVoice storyVoice = new ZenrilinStoryVoice(Singleton<SystemManager>.Instance.selectStoryId, 0);
		Singleton<DownloadController>.Instance.DeleteFiles(new string[] {
			storyVoice.GetCueSheetName() + SoundConst.CriWareExtensions.ACB.GetValue<string>(),
			storyVoice.GetCueSheetName() + SoundConst.CriWareExtensions.AWB.GetValue<string>(),
		});
		
		// Replaced with an empty array rather than null.
		Singleton<SystemManager>.Instance.masterData.CriwareRevisionMaster = new CriwareRevisionMasterViewModel[0];
		switch(Singleton<SystemManager>.Instance.storyNext){
			case StorySceneController.Next.Battle:
				Singleton<SceneManager>.Instance.ChangeScene("GameScene", true, true);
				break;
			case StorySceneController.Next.Quest:
				Singleton<SceneManager>.Instance.ChangeScene("QuestScene", true, true);
				break;
			// The tutorial gacha path queues the gacha request first and then a batch of four user
			// data requests. When that batch succeeds, the character bundles for the gacha results
			// are preloaded before the gacha animation scene opens.
			case StorySceneController.Next.TutorialGacha:
				Singleton<ServerDataController>.Instance.InitConnectionList();
					
				// ガチャ
				Singleton<ServerDataController>.Instance.AddActionListener(new TutorialConnection().GetActionListenerGachaexecute(), () => {}, () => {
					Debug.LogError("Connection Error");
				});
				
				List<ActionListener> list = new List<ActionListener>();
				UserinfoConnection userInfo = new UserinfoConnection();
					
				list.Add(userInfo.GetActionListenerUserEquipCharacterData());
				list.Add(userInfo.GetActionListenerUserPassiveSkillData());
				list.Add(userInfo.GetActionListenerUserPartyData());
				list.Add(userInfo.GetActionListenerUserPartyMemberData());
				
				Singleton<ServerDataController>.Instance.AddActionListeners(list.ToArray(), () => {
					// Characters are looked up from the equip ids of the gacha results, through a
					// distinct lookup, so each character's bundles are requested once.
					CharacterMasterViewModel[] characters = MasterDataSelecter.GetCharacterMasterDistinct(Singleton<SystemManager>.Instance.GachaResult.GachaResults.Select(x => x.EquipId).ToArray()); 
					List<string> assetBundleList = new List<string>();
					assetBundleList.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterIcon, characters));
					assetBundleList.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, characters));
					// The scene change waits until both icon and full-size bundles have been
					// preloaded.
					Singleton<SystemManager>.Instance.AssetBundlePreLoad(assetBundleList.ToArray(), () => {
						Singleton<SystemManager>.Instance.GachaMode = GachaIndexPanelManager.Mode.Tutorial;
						Singleton<SceneManager>.Instance.ChangeScene("NormalGachaAnimationScene", true);
					});
				}, () => {
					Debug.LogError("Connection Error");
				});
				// The queue runs only after every listener above has been added, so all three
				// requests are in it when it starts.
				StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
				break;
			case StorySceneController.Next.TutorialBattle:
				Singleton<SceneManager>.Instance.ChangeScene("BattleTutorialScene",true, true);
				break;
			case StorySceneController.Next.TutorialEnd:
				Singleton<SceneManager>.Instance.ChangeScene("TutorialEndScene", true, false);
				break;
			case StorySceneController.Next.None:
			default:
				Singleton<SceneManager>.Instance.ChangeScene("HomeScene",true, true);
				break;
		}
	}
}
