/*
 * Shows a signed time-bonus label with a punch-scale pop, then hides it one second after the
 * latest call.
 */
using UnityEngine;
using DG.Tweening;

public class AddTimeUI : Singleton<AddTimeUI>
{
    public GameObject texts;
    public UILabel addTimeLabel;

    void Awake()
    {
        Hide();
    }

    public void ShowAndAnim(float addtime)
    {
        string addString = addtime.ToString();
        // Positive values get a "+", negatives keep their own minus sign, and zero prints as "0".
        if (addtime > 0)
        {
            addString = "+" + addtime;
        }
        addTimeLabel.text = addString;
        texts.transform.DOKill();
        texts.transform.localScale = Vector3.one;
        texts.transform.DOPunchScale(new Vector3(1.05f, 1.05f, 1.05f), 0.2f, 5, 1f);
        Show();
        // Cancelling the pending Hide restarts the one-second timer on repeated calls.
        CancelInvoke("Hide");
        Invoke("Hide", 1.0f);
    }

    public void Show()
    {
        texts.SetActive(true);
    }

    public void Hide()
    {
        texts.SetActive(false);
    }
}
