/*
 * Shows a countdown label and starts hidden until Show is called.
 */
using UnityEngine;

public class FeverUI : MonoBehaviour
{
    public UILabel timerLabel;

    void Awake()
    {
        Hide();
    }

    public void RefreshTimer(float timer)
    {
        // "F2" keeps two decimals, e.g. 3.14159 shows "3.14".
        timerLabel.text = timer.ToString("F2");
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
