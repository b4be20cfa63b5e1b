/*
 * Shows a single event banner and, when it is pressed, loads that event's data from the server
 * before switching to the quest scene's collection-event panel. Init stores the banner, hides the
 * button when it is null, and otherwise starts the image download. ChangeScene queues one event
 * request with success and failure callbacks, then runs the queue as a coroutine.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Banner;

public class EventBannerController : MonoBehaviour {
    [SerializeField]
    private GameObject EventBanner_Button;

    private BannerViewModel bannerMaster;

    /// <summary>
    /// True only when Init received a banner and the button object itself is active.
    /// </summary>
    public bool isActive
    {
        get
        {
            return (bannerMaster != null && EventBanner_Button.activeSelf);
        }
    }

    public void Init(BannerViewModel bannerMaster)
    {
        this.bannerMaster = bannerMaster;

        if(bannerMaster == null)
        {
            Debug.LogWarning("Banner Master Not Found.");
            EventBanner_Button.SetActive(false);
            return;
        }

        EventBanner_Button.SetActive(true);
        Singleton<AsyncImageDownload>.Instance.SetAsyncImage(bannerMaster.ImageUrl, EventBanner_Button.GetComponentInChildren<UITexture>());

    }

    public void ChangeScene()
    {
        if(bannerMaster == null)
        {
            Debug.LogWarning("Banner Master Not Found.");
            return;
        }

        Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
        var connection = new EventConnection();
        // Follows the same reset, add, execute order as every request sequence in these files;
        // ExecuteThread runs as a coroutine on this component.
        Singleton<ServerDataController>.Instance.InitConnectionList();
        Singleton<ServerDataController>.Instance.AddActionListener(
            connection.GetActionListenerGetEvent(bannerMaster.EventId),
            () =>
            {
                // The panel type is set before the scene change so the quest scene can read which
                // panel to open.
                Singleton<SystemManager>.Instance.openQuestPanelType = QuestSceneController.PanelType.CollectionEvent;
                Singleton<SceneManager>.Instance.ChangeScene("QuestScene", true, true, null, null, true);
            },
            () =>
            {
                Debug.Log("GuestSelectSceneDebug Error");
            }
        );

        StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread(0f));
    }
}
