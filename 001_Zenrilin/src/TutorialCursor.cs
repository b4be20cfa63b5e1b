/*
 * Shows a tutorial pointer at a local position, rotates it toward the requested direction, and
 * restarts a looping nudge tween each time it is placed.
 */
using System.Collections;
using UnityEngine;

public class TutorialCursor : MonoBehaviour
{
    public enum Direction
    {
        LU,
        LD,
        RU,
        RD,
        Down,
    };

    public void Init()
    {
        gameObject.SetActive(false);
    }

    public void Set(Direction dir, Vector2 pos)
    {
        gameObject.SetActive(true);
        transform.localPosition = pos;

        // LD is 0, RD 90, RU 180 and LU 270 degrees about z. Down has no case and keeps whatever
        // rotation it had before.
        switch (dir)
        {
            case Direction.LU:
                transform.localRotation = Quaternion.Euler(0, 0, 270);
                break;
            case Direction.LD:
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                break;
            case Direction.RU:
                transform.localRotation = Quaternion.Euler(0, 0, 180);
                break;
            case Direction.RD:
                transform.localRotation = Quaternion.Euler(0, 0, 90);
                break;
        }

        iTween.Stop(gameObject);
        StartCoroutine("RestartTween");
    }

    public void End()
    {
        gameObject.SetActive(false);
    }

    private IEnumerator RestartTween()
    {
        // The new tween is created at the end of the frame, after iTween.Stop has been called on
        // the previous one.
        yield return new WaitForEndOfFrame();

        Hashtable hash = new Hashtable();
        hash.Add("x", -0.05f);
        hash.Add("y", -0.05f);
        hash.Add("time", 0.5f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("looptype", iTween.LoopType.loop);
        // Moves by -0.05 on x and y over half a second, then loops back to the start.
        iTween.MoveBy(gameObject, hash);
    }
}
