/*
 * Shows and hides a loading screen by counting requests. The first LoadingOn activates the object,
 * and the LoadingOff that brings the count back to zero deactivates it. LoadingOffComplete clears
 * every pending request at once. The Force methods ignore the count and set forcerLoading, which
 * makes both release methods return early until ForceLoadingOff clears it. SetLoading can show the
 * short variant first and swap to the long one after a delay, and EndLoading cancels that pending
 * swap.
 */
using UnityEngine;

public class LoadingController : Singleton<LoadingController>
{
    public bool isLoadingOn = false;

    private UIPanel uiPanel;
    [SerializeField]
    private int loadingRequests = 0;

    [SerializeField]
    private GameObject longVersion;

    [SerializeField]
    private GameObject shortVersion;

    public bool forcerLoading;

	// Use this for initialization
	void Awake()
    {
        uiPanel = GetComponentInChildren<UIPanel>();
        uiPanel.alpha = 1;
        LoadingOff();
	}

    public void LoadingOn(float loadingChangeWait = 0)
    {
        if (++loadingRequests == 1)
        {
            isLoadingOn = true;
            gameObject.SetActive(true);
            SetLoading(loadingChangeWait);
        }
    }

    public void LoadingOff()
    {
        // While a forced screen is up, releases are dropped rather than counted, so requests
        // released in that time stay in loadingRequests.
        if (forcerLoading) { return; }

        if (--loadingRequests == 0)
        {
            isLoadingOn = false;
            gameObject.SetActive(false);
            EndLoading();
        }

        // Surplus LoadingOff calls would drive the count negative, so it is clamped to 0 and the
        // next LoadingOn still counts as the first.
        if (loadingRequests < 0)
        {
            loadingRequests = 0;
        }
    }

    public void LoadingOffComplete()
    {
        if (forcerLoading) { return; }

        if (loadingRequests > 0)
        {
            loadingRequests = 0;
            isLoadingOn = false;
            gameObject.SetActive(false);
            EndLoading();
        }
    }

    public void ForceLoadingOn(float loadingChangeWait = 0)
    {
        gameObject.SetActive(true);
        forcerLoading = true;
        SetLoading(loadingChangeWait);
    }

    public void ForceLoadingOff()
    {
        gameObject.SetActive(false);
        forcerLoading = false;
        EndLoading();
    }

    public void SetLoading(float loadingChangeWait = 0)
    {
        if (loadingChangeWait <= 0)
        {
            ChangeLoading(true);
        }
        else
        {
            ChangeLoading(false);
            // Invoke finds SetLongScreenInvoke by its name string, so renaming that method
            // silently breaks the delayed switch.
            Invoke("SetLongScreenInvoke", loadingChangeWait);    
        }
    }

    public void EndLoading()
    {
        CancelInvoke("SetLongScreenInvoke");
    }

    public void SetLongScreenInvoke()
    {
        Debug.Log("SetLongScreenInvoke!!!");
        ChangeLoading(true);
    }

    public void ChangeLoading(bool isLong)
    {
        longVersion.SetActive(isLong);
        shortVersion.SetActive(!isLong);
    }
}
