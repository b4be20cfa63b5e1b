using UnityEngine;

/// <summary>
/// The way into the tutorial battle. A tutorial user first gets the helpers, the party in use,
/// the tutorial stage (-999999, which spends no stamina) and the tutorial quest, and the story
/// after the battle (the tutorial's last) leads to the end of the tutorial. Then the battle scene is loaded.
/// </summary>
public class BattleTutorialSceneController : SceneController
{
    public override void EnableScene()
    {
        base.EnableScene();

        if (!Singleton<SystemManager>.Instance.masterData.UserBase.IsTutorialUser())
        {
            Singleton<SceneManager>.Instance.ChangeScene("GameScene", true, true);
            return;
        }

        Singleton<ServerDataController>.Instance.InitConnectionList();
        Singleton<ServerDataController>.Instance.AddActionListener(new QuestConnection().GetActionListenerGetGuestUsers(), () => {
            Singleton<SystemManager>.Instance.selectButtleGuestId = Singleton<SystemManager>.Instance.masterData.QuestGuestUsers.QuestGuestUser[0].GameId;
        });
        Singleton<ServerDataController>.Instance.AddActionListener(new TutorialConnection().GetActionListenerQueststart(), () => {
            Singleton<SystemManager>.Instance.party_id = Singleton<SystemManager>.Instance.masterData.GetActivePartyBase().PartyId;
            Singleton<SystemManager>.Instance.selectStage = new UserQuestStageViewModel { StageId = -999999 };
            Singleton<SystemManager>.Instance.storyNext = StorySceneController.Next.TutorialEnd;
            Singleton<SystemManager>.Instance.selectStoryId = (int)TutorialStartSceneController.StoryID.Last;
            Singleton<SceneManager>.Instance.ChangeScene("GameScene", true, true);
        });
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
    }
}
