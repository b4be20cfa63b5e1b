/*
 * A target marker that follows a world point seen by the deck camera. It restarts its animation on
 * each SetNewPosition and hides itself 1.5 s after the last show, or as soon as player waiting
 * stops.
 */
using UnityEngine;

public class TargetFeedBack : MonoBehaviour {

    Animation anim;
    public GameObject targetNormal;
    public GameObject targetAuto;

    Vector3 _position;

	void Awake () {
        anim = GetComponentInChildren<Animation>();
        // The event subscription above still runs before the object disables itself.
        gameObject.SetActive(false);
        Singleton<PlayerTurnController>.Instance.OnPlayerWaitStop += HandleOnPlayerWaitStop;
    }

    void HandleOnPlayerWaitStop()
    {
        Hide();
    }

    public void SetNewPosition(Vector3 position)
    {
        _position = position;
        Show();
    }

    public void Show()
    {
        // Toggling off before on restarts the object even when it is already visible.
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
        gameObject.SetActive(true);
        // Cancelling first makes the 1.5 s count from the latest show.
        CancelInvoke("Hide");
        anim.Stop();
        anim.Play();
        Invoke("Hide", 1.5f);
    }

    public void Hide()
    {
        CancelInvoke("Hide");
        gameObject.SetActive(false);
    }

    public void SetTargetType(bool auto)
    {
        if(auto)
        {
            targetAuto.SetActive(true);
            targetNormal.SetActive(false);
        }
        else
        {
            targetAuto.SetActive(false);
            targetNormal.SetActive(true);
        }
    }

    void Update()
    {
        if (gameObject.activeInHierarchy)
        {   
            // Projects the point to the screen with the deck camera and back into UI camera space
            // every frame, so the marker tracks it on screen.
            transform.position = Singleton<CameraManager>.Instance.UICamera.ScreenToWorldPoint(
                Singleton<CameraManager>.Instance.deckCamera.WorldToScreenPoint(_position)
                );
        }
    }
}
