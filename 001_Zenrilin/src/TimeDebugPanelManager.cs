/*
 * Debug panel for shifting the game clock. Init closes any global menu, warns when no user data is
 * loaded, and fills six inputs from the system manager's current time, while Update shows that
 * time every frame. The buttons store the gap in minutes between the entered time and the device
 * clock under the PlayerPrefs key TimeDebug, delete that key, re-init the server connection list,
 * or change scene.
 */
using System;
using UnityEngine;
using Assets.Common.Scripts.Master.ConnectionControllers;

public class TimeDebugPanelManager : UIPanelManager
{
    private const float DefaultAddMinute = 0;

    [SerializeField]
    private UILabel nowLabel;
    [SerializeField]
    private UIInput yearInput;
    [SerializeField]
    private UIInput monthInput;
    [SerializeField]
    private UIInput dayInput;
    [SerializeField]
    private UIInput hourInput;
    [SerializeField]
    private UIInput minuteInput;
    [SerializeField]
    private UIInput secondInput;
    [SerializeField]
    private UILabel differenceLabel;

    private DateTime nowTime;
    private TimeSpan span;

    private void Update()
    {
        // Redrawn every frame so the label tracks the system manager's current time.
        nowLabel.text = Singleton<SystemManager>.Instance.Now.ToString("yyyy/MM/dd HH:mm:ss");
    }

    /// <summary>
    /// The scene controller calls this right after it pushes the panel.
    /// </summary>
    public void Init()
    {
        var si = Singleton<SceneManager>.Instance;
        var loginBonusScene = si.GetSceneController<GlobalMenuSceneController>();
        if (loginBonusScene != null)
        {
            loginBonusScene.EndAll();
        }

        // With no user base data, a blocking panel is stacked whose button plays a sound, removes
        // the panel and goes to the title scene; the inputs below are still filled.
        if (Singleton<SystemManager>.Instance.masterData.UserBase == null)
        {
            var simpleStrongPanelManagerUI = SceneController.sharedUI.Insert<SimpleStrongPanelManagerUI>("UI_Panel_SimpleStrongPanel", 220, 1);
            simpleStrongPanelManagerUI.Init("先にログインをしてください。", "タイトルへ", () =>
            {
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                SceneController.sharedUI.Remove<SimpleStrongPanelManagerUI>(2);
                Singleton<SceneManager>.Instance.ChangeScene("TitleScene");
            });
        }

        SetInputTime(Singleton<SystemManager>.Instance.Now);
    }

    protected override void HandleButton(UIWidgetActionButton caller)
    {
        var dConection = new DebugConnection();
        switch (caller.name)
        {
            case "Button1":
                // Stores the offset as text; inputs set one hour ahead of DateTime.Now store about
                // 60.
                PlayerPrefs.SetString("TimeDebug", SubtractDateTime(DateTime.Now).ToString());
                break;
            case "Button2":
                PlayerPrefs.DeleteKey("TimeDebug");
                // After the key is deleted, the inputs are refilled from the system manager's
                // time.
                SetInputTime(Singleton<SystemManager>.Instance.Now);
                break;
            case "Button3":
                Singleton<ServerDataController>.Instance.InitConnectionList();
                break;
            case "Button4":
                // Stores the offset first, then re-inits the connection list.
                PlayerPrefs.SetString("TimeDebug", SubtractDateTime(DateTime.Now).ToString());
                Singleton<ServerDataController>.Instance.InitConnectionList();
                break;
            case "Button6":
                Singleton<ServerDataController>.Instance.InitConnectionList();
                break;
            case "Button_Exit_Title":
                Singleton<SceneManager>.Instance.ChangeScene("TitleScene");
                break;
            case "Button_Exit_Home":
                Singleton<SceneManager>.Instance.ChangeScene("HomeScene");
                break;

            default:
                base.HandleButton(caller);
                break;
        }
    }

    /// <summary>
    /// int.Parse throws on empty or non-numeric input, and the DateTime constructor throws on parts
    /// such as month 13, so nothing is stored. The result is fractional minutes: a target 90
    /// seconds before now gives -1.5.
    /// </summary>
    private double SubtractDateTime(DateTime now)
    {
        var year = int.Parse(yearInput.value);
        var month = int.Parse(monthInput.value);
        var day = int.Parse(dayInput.value);
        var hour = int.Parse(hourInput.value);
        var minute = int.Parse(minuteInput.value);
        var second = int.Parse(secondInput.value);
        var fixTime = new DateTime(year, month, day, hour, minute, second);
        return (fixTime.Subtract(now)).TotalMinutes;
    }

    /// <summary>
    /// Each part is written without zero padding, so hour 9 shows as 9, which int.Parse reads back
    /// unchanged.
    /// </summary>
    private void SetInputTime(DateTime time)
    {
        yearInput.value = time.Year.ToString();
        monthInput.value = time.Month.ToString();
        dayInput.value = time.Day.ToString();
        hourInput.value = time.Hour.ToString();
        minuteInput.value = time.Minute.ToString();
        secondInput.value = time.Second.ToString();
    }
}
