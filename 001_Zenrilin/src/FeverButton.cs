/*
 * Shows the fever points as pips and toggles the button's collider. In Awake it subscribes to the
 * player wait events, so the button is active (white) during a wait and inactive (gray) outside
 * one.
 */
using UnityEngine;

public class FeverButton : MonoBehaviour
{
    public UISprite[] feverpoints;
    public UISprite buttonSprite;
    public int currentNumberFever;

    void Awake()
    {
        HideAllFeverPoints();
        Singleton<PlayerTurnController>.Instance.OnPlayerWaitStop += HandleOnPlayerWaitStop;
        Singleton<PlayerTurnController>.Instance.OnPlayerWaitStart += HandleOnPlayerWaitStart;
    }

    /// <summary>
    /// Pip i is shown when i is at most feverPoint minus 1, so 3 points show pips 0 to 2. The
    /// collider is enabled only at exactly 5 points.
    /// </summary>
    public void RefreshButton(int feverPoint)
    {
        for (int i = 0; i < feverpoints.Length; i++)
        {
            if (i <= feverPoint - 1)
            {
                feverpoints[i].gameObject.SetActive(true);
            }
            else
            {
                feverpoints[i].gameObject.SetActive(false);
            }
        }

        if (feverPoint == 5)
        {
            collider.enabled = true;
        }
        else
        {
            collider.enabled = false;
        }
    }

    void HideAllFeverPoints()
    {
        foreach (UISprite s in feverpoints)
        {
            s.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Enables clicks whatever the point count, so a wait start overrides RefreshButton's collider
    /// state.
    /// </summary>
    void ActivateButton()
    {
        collider.enabled = true;
        buttonSprite.color = Color.white;
    }

    void DeactivateButton()
    {
        collider.enabled = false;
        buttonSprite.color = Color.gray;
    }

    void HandleOnPlayerWaitStart()
    {
        ActivateButton();
    }

    void HandleOnPlayerWaitStop()
    {
        DeactivateButton();
    }
}
