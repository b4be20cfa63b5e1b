/*
 * Holds five values describing a gift: id, points, a time value, a sprite name and a protection
 * flag. All are set through the constructor and stay publicly settable afterwards.
 */
using UnityEngine;

public class GiftViewModel : MonoBehaviour
{
    public int GiftId { get; set; }

    public int GetPoint { get; set; }

    public int TimeMsg { get; set; }

    public string SpriteName { get; set; }

    public bool IsProtected { get; set; }

    public GiftViewModel(int id, int point, int time, string spritename,bool isprotect)
    {
        GiftId = id;
        GetPoint = point;
        TimeMsg = time;
        SpriteName = spritename;
        IsProtected = isprotect;
    }
}
