/*
 * Collects the player's name and an optional invitation code, then registers the user and loads
 * master data before switching to the story scene. Awake records the background height that Init
 * uses to shrink the window when the invitation field is hidden. CheckEnter enables the enter
 * button only while a name is typed and the policy toggle is on. Pressing enter queues server
 * requests on ServerDataController and runs them in a coroutine, and only the success callback
 * changes scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputNamePanelManager : UIPanelManager
{
    [SerializeField]
    private ButtonActiveController enterButtonController;

    [SerializeField]
    private UISprite backGroundSprite;

    [SerializeField]
    private UIToggle policyToggle;

    [SerializeField]
    private UIInput nameInput;

    [SerializeField]
    private UIInput invitationInput;

    /// <summary>
    /// Height removed when the invitation field is hidden, so a recorded height of 500 becomes 350.
    /// </summary>
    public int InvitationHeight = 150;

    private int defaultWindowHeight;

    protected override void Awake()
    {
        // Captured once so that repeated Init calls start from the full height instead of
        // compounding the reduction.
        defaultWindowHeight = backGroundSprite.height;
    }

    #region イベント

    /// <summary>
    /// ボタン
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Policy":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                WebViewDialogPanelManager panel = SceneController.sharedUI.Insert<WebViewDialogPanelManager>(UIConst.PANEL_WEBVIEW_DIALOG, WebViewDialogPanelManager.UI_ORDER, 1);
                const string url = ConnectionURLConst.HELP_CONTENTS_URL + "/Policy/ToysDrivePolicy?id=2";
                panel.Init( UIConst.PANEL_TUTORIAL_ENTER_POLICY_TITLE, url, true);
                break;

            case "Button_Enter":
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

                TutorialConnection tutorialC = new TutorialConnection();
                MasterConnection masterC = new MasterConnection();

                List<ActionListener> actionListeners = new List<ActionListener>();
                Singleton<ServerDataController>.Instance.InitConnectionList();
                actionListeners.Add(tutorialC.GetActionListenerInituser(nameInput.value));
                // The invite-code request joins the user-creation batch only when a code was
                // typed.
                if (invitationInput.value.Length > 0) actionListeners.Add( new MenuConnection().GetActionListenerInputInviteCode(invitationInput.value) );
                Singleton<ServerDataController>.Instance.AddActionListeners(actionListeners.ToArray() );
                
                // This second batch holds seven requests, user base data plus six master tables,
                // and is passed together with the success and error callbacks.
                Singleton<ServerDataController>.Instance.AddActionListeners(new ActionListener[]
                {
				    new UserinfoConnection().GetActionListenerUserBaseData(),
				    masterC.GetActionListenerCharacterMaster(),
				    masterC.GetActionListenerFinishBlowMaster(),
				    masterC.GetActionListenerSkillMaster(),
				    masterC.GetActionListenerSongMaster(),
					masterC.GetActionListenerAnimationSetMaster(),
					masterC.GetActionListenerPassiveSkillMaster()
			    },
                () => 
                {
                    Debug.Log("InputNamePanelManager ConnectionList Success");
                    // Story 1 plays next, and the story scene is told to continue to the tutorial
                    // gacha afterwards.
                    Singleton<SystemManager>.Instance.selectStoryId = 1;
                    Singleton<SystemManager>.Instance.storyNext = StorySceneController.Next.TutorialGacha;
                    Singleton<SceneManager>.Instance.ChangeScene(SceneConst.SCENE_STORY, true);
                },
                () =>
                {
                    Debug.LogError("InputNamePanelManager ConnectionList Error");
                });

                StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
                break;

            default:
                base.HandleButton(caller);
                break;
        }
    }

    #endregion

    public void Init( bool isInvitation )
    {
        invitationInput.gameObject.SetActive( isInvitation );

        var height = isInvitation ? defaultWindowHeight : defaultWindowHeight - InvitationHeight;
        backGroundSprite.height = height;
        
        // Enter is disabled on every Init until CheckEnter sees valid input.
        enterButtonController.SetActive(false);
    }

    public void CheckEnter()
    {
        // An empty name or an unticked policy toggle keeps the button off.
        if (nameInput.value.Length > 0 &&
            policyToggle.value == true)
        {
            enterButtonController.SetActive(true);
            return;
        }

        enterButtonController.SetActive(false);
    }
}
