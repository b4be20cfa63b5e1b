/*
 * Shows or hides the event banner button for one banner, loading the banner's image from its URL.
 * ChangeScene requests the banner's event from the server and, on success, swaps the top panels
 * for the event index panel. sceneUI comes from a parent UIManager in Awake, and ChangeScene
 * returns at once without it. ChangeScene reads bannerMaster.EventId, so Init must have stored a
 * banner first.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Banner;

public class QuestEventBannerController : MonoBehaviour
{
    [SerializeField]
    GameObject EventBanner_Button;

    BannerViewModel bannerMaster;
    UIManager sceneUI;

    public void Awake()
    {
        sceneUI = gameObject.GetComponentInParent<UIManager>();
    }

    /// <summary>
    /// The return value tells the caller whether a banner is shown, so it can size its layout.
    /// Passing null hides the button and returns false.
    /// </summary>
    public bool Init(BannerViewModel bannerMaster)
    {
        this.bannerMaster = bannerMaster;
        if (bannerMaster != null)
        {
            EventBanner_Button.SetActive(true);
            Singleton<AsyncImageDownload>.Instance.SetAsyncImage(bannerMaster.ImageUrl, EventBanner_Button.GetComponentInChildren<UITexture>());
            return true;
        }
        else
        {
            EventBanner_Button.SetActive(false);
            return false;
        }
    }

    public void ChangeScene()
    {
        if (sceneUI == null) return;

        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);

        var connection = new EventConnection();

        // Clears queued connections before registering this request. The success handler pops two
        // panels and pushes the event index; the error handler only logs.
        Singleton<ServerDataController>.Instance.InitConnectionList();
        Singleton<ServerDataController>.Instance.AddActionListener(
            connection.GetActionListenerGetEvent(bannerMaster.EventId),
            () =>
            {
                sceneUI.Pop(2);
                var ui = sceneUI.PushFromResources<CollectionEventIndexPanelManagerUI>("UI_Panel_CollectionEventIndex", "Event", 1);
                ui.Init();
            },
            () => { UnityEngine.Debug.Log("GetActionListenerGetEvent Error"); }
        );

        // Starts the queued request with no delay; the listener must already be registered by this
        // point.
        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0.0f));
    }
}
