/*
 * Drives the quest-clear result screen. Init fills the stage name and starts a chain of counters:
 * when the growth counter finishes it starts the experience counter and gauge, and when experience
 * finishes the screen either goes straight to the rank-up step or shows the next button. Each next
 * press calls NextEvent, which opens one queued follow-up panel at a time. Once nothing is left,
 * ChangeNextScene moves to the story or quest scene. A leader character world object exists while
 * the panel is enabled.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zenrilin.Core.ViewModel;
using Zenrilin.Core.ViewModel.User;

public class ResultCounterPanelManager : UIPanelManager
{
    /// <summary>
    /// Upper bound for the displayed max-damage text once its counter finishes; any larger value is
    /// shown as 99999999.
    /// </summary>
    const int MAX_DAMAGE = 99999999;

    CalcMaster _calcMaster = new CalcMaster();

    /// <summary>
    /// Instance of leader_character_world owned by this panel; null means none exists, which Start
    /// and OnEnable both check so only one copy is created.
    /// </summary>
    GameObject use_leader_character_world = null;
	[SerializeField] GameObject userInfo;
	[SerializeField] UILabel stageNameLabel;
	[SerializeField] CounterUILabel getGrowthPointLabel;
	[SerializeField] CounterUILabel getExpPointLabel;
	[SerializeField] CounterUILabel getComboPointLabel;
	[SerializeField] CounterUILabel getDamegePointLabel;
    [SerializeField] UserExpGauge expGauge;
	[SerializeField] GameObject nextButton;
	[SerializeField] GameObject skipButton;
	[SerializeField] public GameObject leader_character_world;
    [SerializeField] Transform chara_position;

	/// <summary>
	/// Queue state consumed by NextEvent: set in Init, then cleared or shrunk as each follow-up
	/// panel is shown.
	/// </summary>
	bool isRankUp;
	List<Zenrilin.Core.ViewModel.Quest.ItemViewModel> dispItems;
    List<Zenrilin.Core.ViewModel.Quest.DropCharacterViewModel> dispCharas;
	bool isEvent;
	Zenrilin.Core.ViewModel.Quest.QuestClearViewModel questClear;

	protected override void Awake()
	{
	}

    void Start ()
    {
        if (use_leader_character_world == null)
        {
            // The position is assigned before Init is called, so Init runs with the anchor taken
            // from chara_position.
            use_leader_character_world = Instantiate (leader_character_world, Vector3.zero, Quaternion.identity) as GameObject;
            use_leader_character_world.GetComponentInChildren<ResultCharaMannager> ().chara_position = chara_position.position;
            use_leader_character_world.GetComponentInChildren<ResultCharaMannager>().Init();
        }
    }

    /// <summary>
    /// Same creation as Start; after OnDisable has destroyed the object, re-enabling the panel
    /// builds a fresh copy here.
    /// </summary>
    void OnEnable ()
    {
        if (use_leader_character_world == null)
        {
            use_leader_character_world = Instantiate (leader_character_world, Vector3.zero, Quaternion.identity) as GameObject;
            use_leader_character_world.GetComponentInChildren<ResultCharaMannager> ().chara_position = chara_position.position;
            use_leader_character_world.GetComponentInChildren<ResultCharaMannager>().Init();
        }
    }
    void OnDisable()
    {
        // Nulling after Destroy lets the next OnEnable create a new instance instead of keeping a
        // reference to a destroyed one.
        Destroy (use_leader_character_world);
        use_leader_character_world = null;
    }
    void OnDestory()
    {
        Destroy (use_leader_character_world);
        use_leader_character_world = null;
    }

    // Update is called once per frame
    void Update ()
    {
    }
    
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Skip":
                // While growth is still counting, only growth is skipped; experience, gauge, combo
                // and damage are skipped together once the experience counter is active. If
                // neither is active, the press does nothing.
                if (getGrowthPointLabel.isActive)
                {
                    getGrowthPointLabel.Skip();
                }
                else if (getExpPointLabel.isActive)
                {
                    expGauge.CounterSkip();
                    getExpPointLabel.Skip();
                    getComboPointLabel.Skip();
                    getDamegePointLabel.Skip();
                }
                break;
            case "Button_Next":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // NextEvent returns false when no follow-up step remains, so the press leaves the
                // result screen.
                if (!NextEvent())
                    ChangeNextScene();
                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }
    protected override void HandleSlider(UIWidgetActionSlider caller)
    {
        switch (caller.name)
        {
            // A slider with an empty name is ignored; every other name goes to the base handler.
            case "":
                break;
            default:
                base.HandleSlider(caller);
                break;
        }
    }
    protected override void HandleToggle (UIWidgetActionToggle caller)
    {
        switch(caller.name)
        {
            // A toggle with an empty name is ignored; all others go to the base handler.
            case "":
                break;
            default:
                base.HandleToggle (caller);
                break;
        }
    }

	public void Init()
	{
		// Looks up the name by the selected stage's id; a missing entry logs an error and leaves
		// the label empty instead of throwing.
		var questStageMaster = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.FirstOrDefault(x => x.StageId == Singleton<SystemManager>.Instance.selectStage.StageId);
		if(questStageMaster != null)
		{
			stageNameLabel.text = "「" + questStageMaster.Name + "」";
		}
		else
		{
			Debug.LogError("QuestStageMasterViewModel Not Found");
			stageNameLabel.text = string.Empty;
		}

		questClear = Singleton<SystemManager>.Instance.masterData.QuestClear;
        getGrowthPointLabel.SetValue(0);
		// The counter starts at 0 and counts up to the target; GetGrowthPointComplete runs when it
		// finishes, and that is what starts the experience stage.
		int getGrowthPoint = _calcMaster.OverCounter(questClear.GetGrowthPoint, CalcMaster.item_value_counter.GROW);
		getGrowthPointLabel.SetTarget(getGrowthPoint, GetGrowthPointComplete);

        getExpPointLabel.SetValue(0);
        int getExpPoint = _calcMaster.OverCounter(questClear.GetExp,CalcMaster.item_value_counter.NOTHING);
        getExpPointLabel.SetTarget(getExpPoint, GetExpPointComplete);

        // 金額より多い場合はカウンター上限を見た目合わせる
        int BeforeExp = _calcMaster.OverCounter(questClear.BeforeExp, CalcMaster.item_value_counter.NOTHING);
        // The gauge is seeded with the rank and experience from before the quest, plus the rank-up
        // data; its counting starts later, in GetGrowthPointComplete.
        expGauge.Init(questClear.BeforeRank, BeforeExp, questClear.UserRankUps);

        SetGlobalMenu();

		// Skip stays available while the counters run; next stays hidden until GetExpPointComplete
		// or a follow-up panel ends.
		skipButton.SetActive(true);
		SetNextButton(false);

		// Combo and damage start right away, alongside growth, and only when battle results exist.
		if(questClear.BattleResultViewModel != null)
		{
            getComboPointLabel.SetValue(0);
            int getcombo = _calcMaster.OverCounter(questClear.BattleResultViewModel.MaxCombo, CalcMaster.item_value_counter.NOTHING);
            // Pads the counting value to the final width: a max combo of 123 gives "{0:D3}", so an
            // intermediate 7 shows as 007.
            getComboPointLabel.format = "{0:D" + getcombo.ToString().Length + "}";
            getComboPointLabel.SetTarget(getcombo,null);
            getComboPointLabel.StartCounter();
		}

		if(questClear.BattleResultViewModel != null)
		{
            getDamegePointLabel.SetValue(0);
            int getdamege = _calcMaster.OverCounter(questClear.BattleResultViewModel.MaxDamage,CalcMaster.item_value_counter.NOTHING);
            // Same fixed-width padding as the combo; the completion callback then caps the shown
            // text at MAX_DAMAGE.
            getDamegePointLabel.format = "{0:D" + getdamege.ToString().Length + "}";
            getDamegePointLabel.SetTarget(getdamege, delegate(CounterUILabel x)
            {
                if (int.Parse(x.label.text) > MAX_DAMAGE)
                {
                    x.label.text = MAX_DAMAGE.ToString();
                }
            });
            getDamegePointLabel.StartCounter();
		}

		isRankUp = questClear.BeforeRank != questClear.AfterRank;
		// ToList makes new lists, so NextEvent can remove entries without changing the master data
		// collections.
		dispItems = questClear.RewardItems.ToList();
        dispCharas = questClear.DropCharacters.ToList();
		isEvent = questClear.EventResultViewModel != null;


		// Growth starts last, after all queue state is set, because its completion chain can reach
		// NextEvent.
		getGrowthPointLabel.StartCounter();
	}

    public void SetGlobalMenu()
    {
        GlobalMenuSceneController globalMenuSceneController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        globalMenuSceneController.SetTitleBar(
            "クリア報酬",
            null,
            null,
            null
        );
    }


	public void GetGrowthPointComplete(CounterUILabel counter)
	{
		getExpPointLabel.StartCounter();

        // Recomputes the experience amount the same way Init did, so the label and the gauge count
        // toward the same value.
        int amount = _calcMaster.OverCounter(Singleton<SystemManager>.Instance.masterData.QuestClear.GetExp, CalcMaster.item_value_counter.NOTHING);
        expGauge.StartCounter(amount);
	}

	public void GetExpPointComplete(CounterUILabel counter)
	{
		// Counting is over, so skip is hidden; on a rank-up, the rank-up panel opens directly
		// instead of waiting for a next press.
		skipButton.SetActive(false);

		if(isRankUp)
			NextEvent();
		else
			SetNextButton(true);
	}

	/// <summary>
	/// Steps are checked in a fixed order and each one consumes its own state, so repeated calls
	/// advance: rank-up once, one reward item per call, all dropped characters in one panel, the
	/// event panel once, then the friend request. Each panel gets PanelEndAction, which shows the
	/// next button again.
	/// </summary>
	public bool NextEvent()
	{
		//ResultCounterPanelMananer自身はPanels配下に存在していないので、開いているパネルを閉じる処理
		if(isRankUp)
		{
            sceneUI.PopUntil(this,2);
			SetNextButton(false);
            var panelResultRankUp = sceneUI.Push<ResultRankUpPanelManager> ("UI_Panel_ResultRankUp", 1);
			panelResultRankUp.Init(PanelEndAction);
			isRankUp = false;
			return true;
		}
		else if(dispItems.Count > 0)
		{
            sceneUI.PopUntil(this, 2);
			SetNextButton(false);
			// The item panel is reused if it is already active and pushed only otherwise, so
			// successive items replace each other in one panel.
			var panelItemDetail = sceneUI.Find<ResultGetItemPanelManager>("UI_Panel_ResultGetItem");
            if (!panelItemDetail.isActive)
            {
                panelItemDetail = sceneUI.Push<ResultGetItemPanelManager>("UI_Panel_ResultGetItem", 1);
            }
			panelItemDetail.Init(dispItems[0], PanelEndAction);
			// Removing the shown item makes the next call show the following one; three items take
			// three calls.
			dispItems.RemoveAt(0);
			return true;
		}
        else if(dispCharas.Count > 0)
		{
            sceneUI.PopUntil(this, 2);
			SetNextButton(false);
            var panelResultGetCharacters = sceneUI.Push <ResultGetCharactersPanelManager>("UI_Panel_ResultGetCharacters", 1);
            panelResultGetCharacters.Init(dispCharas.ToArray(), PanelEndAction);
			dispCharas.Clear();
			return true;
		}
        else if(isEvent)
        {
            sceneUI.PopUntil(this, 2);
            SetNextButton(false);
            // User info and the character world are hidden for the event collection panel, which
            // is loaded from resources.
            userInfo.SetActive(false);
            use_leader_character_world.SetActive(false);

			var panelResultEvent = sceneUI.PushFromResources<ResultEventCollectionPanelManagerUI>("UI_Panel_ResultEventCollection", "Event", 1);
			panelResultEvent.Init(PanelEndAction);
			isEvent = false;
			return true;
        }
		else if (Singleton<SystemManager>.Instance.masterData.QuestClear.CanSubmitFriendRequest)
		{
			sceneUI.PopUntil (this, 2);
			use_leader_character_world.SetActive(false);
			// The result panel itself is removed here, so a false return below leads straight to
			// ChangeNextScene through the next-button handler.
			sceneUI.Remove<ResultCounterPanelManager>(2);

			// Find guest info.
			var selectedGuest = Singleton<SystemManager>.Instance.masterData.QuestGuestUsers.QuestGuestUser
				.FirstOrDefault(x => x.GameId == Singleton<SystemManager>.Instance.selectButtleGuestId);

			// Guest does not exist, should not arrive here though.
			if(selectedGuest == null)
				return false;

			var existingFriend = Singleton<SystemManager>.Instance.masterData.UserFriends
				.FirstOrDefault (x => x.GameId == Singleton<SystemManager>.Instance.selectButtleGuestId);

			// The user is a friend already, no friend request should be sent.
			if(existingFriend != null)
				return false;

			// Push friend request panel.
			var panel = sceneUI.Insert<ResultFriendRequestPanelManager>("UI_Panel_ResultFriendRequest",101, 1);
			// The friend panel's end action is ChangeNextScene rather than PanelEndAction, so
			// closing it leaves the result screen.
			panel.Init(new UserFriendViewModel {
				GameId = selectedGuest.GameId,
				UserRank = selectedGuest.UserRank,
				LastPlayDate = selectedGuest.LastPlayDate,
				NickName = selectedGuest.NickName,
				UserEquipCharacter = selectedGuest.UserEquipCharacter
			}, ChangeNextScene);

			return true;
		}

		// Nothing left to show; the caller moves on to the next scene.
		return false;
	}

	public void SetNextButton(bool isActive)
	{
		nextButton.SetActive(isActive);
	}

    public void PanelEndAction()
    {
        SetNextButton(true);
    }


	public void ChangeNextScene()
	{
		// Any open type other than the three listed falls back to the world panel.
		switch(questClear.OpenType)
		{
        case ZenrilinCode.OpenType.ワールド:
				Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.World;
				break;
        case ZenrilinCode.OpenType.エリア:
				Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.Area;
				break;
        case ZenrilinCode.OpenType.ステージ:
				Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.Stage;
				break;
			default:
				Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.World;
				break;

		}

		Singleton<SystemManager>.Instance.openQuestPanelId = questClear.OpenId;

		var stage = Singleton<SystemManager>.Instance.masterData.QuestStageMaster.FirstOrDefault(x => x.StageId == Singleton<SystemManager>.Instance.selectStage.StageId);
		// The stage's ending story plays only when IsClear is false, the stage is found and
		// EndStoryId is above 0. The story scene is set to return to the quest scene, and the
		// global menu is ended before switching.
		if(!Singleton<SystemManager>.Instance.selectStage.IsClear && stage != null && stage.EndStoryId > 0)
		{
			Singleton<SystemManager>.Instance.selectStoryId = stage.EndStoryId;
			Singleton<SystemManager>.Instance.storyNext = StorySceneController.Next.Quest;
			GlobalMenuSceneController globalMenuSceneController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
			globalMenuSceneController.EndAll();
			Singleton<SceneManager>.Instance.ChangeScene("StoryScene",true,true,null,null,false);
		}
		else
		{
            Singleton<SceneManager>.Instance.ChangeScene("QuestScene",true,true,null,null,true);
		}
	}
}
