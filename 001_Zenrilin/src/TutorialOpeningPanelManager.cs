/*
 * Plays the tutorial opening as five numbered animation steps, showing the next button only after
 * each one finishes, and then replaces itself with the name-input panel.
 */
using System.Collections;
using UnityEngine;

public class TutorialOpeningPanelManager : UIPanelManager
{
    /// <summary>
    /// Formatted with the step number, giving TutorailOP_P1_Anim through TutorailOP_P5_Anim.
    /// </summary>
    private const string AnimationName = "TutorailOP_P{0}_Anim";
    private const int MaxStep = 5;

    [SerializeField]
    private AnimationControllerBasic anm;

    [SerializeField]
    private GameObject nextButton;

    [SerializeField]
    private GameObject nextCursor;

    [SerializeField]
    private GameObject chara1;

    [SerializeField]
    private GameObject chara1_2;

    private int step = 0;

    protected override void Awake()
    {
        base.Awake();
    }
    
    #region イベント

    /// <summary>
    /// ボタン
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            case "Button_Next":
                Debug.Log("NextStep");
                // Init plays step 1, presses at steps 1 to 4 play steps 2 to 5, and the press at
                // step 5 leaves the opening.
                if (step < MaxStep)
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    StartAnimation();
                }
                else
                {
                    Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                    // Two panels are popped before the name panel is pushed. The invitation field
                    // is shown only when the standard master exists and has invites open.
                    sceneUI.Pop(2);
                    InputNamePanelManager inputNameUI = sceneUI.Push<InputNamePanelManager>(UIConst.PANEL_INPUT_NAME, 1);
                    var master = (Singleton<SystemManager>.Instance.masterData.GameStandardMaster);
                    var isInvitation = master != null && master.IsInviteOpen;
                    inputNameUI.Init(isInvitation);
                }
                break;

            default:
                base.HandleButton(caller);
                break;
        }
    }

    #endregion
    
    public void Init()
    {
        step = 0;

        Hashtable option = new Hashtable();
        option.Add("y", -0.05f);
        option.Add("time", 0.5f);
        option.Add("easetype", iTween.EaseType.linear);
        option.Add("looptype", iTween.LoopType.loop);
        // Starts a looping downward bob of 0.05 on the next-button cursor.
        iTween.MoveAdd(nextCursor, option);

        StartAnimation();
    }

    public void StartAnimation()
    {
        // Hidden during playback; EndAnimation, passed as the completion callback, shows it again.
        nextButton.SetActive(false);

        // Clamped at MaxStep, so step never exceeds 5.
        step = Mathf.Min(step + 1, MaxStep);

        // At step 3 the first character object is swapped for its alternate.
        if(step == 3)
        {
            chara1.SetActive(false);
            chara1_2.SetActive(true);
        }

        anm.Play(string.Format(AnimationName, step), EndAnimation);
    }
    
    public void EndAnimation()
    {
        nextButton.SetActive(true);
    }
}
