/*
 * Holds serialized references to a rank-up animation object, its label and message groups, and
 * before/after rank and message labels; Init, StartAnimation and CompleteAnimation have empty
 * bodies.
 */
using UnityEngine;

public class RankUpAnimation : MonoBehaviour
{
    [SerializeField]
    private GameObject animationObj;
    [SerializeField]
    private GameObject labelsObj;
    [SerializeField]
    private GameObject messageObj;
    [SerializeField]
    private UILabel beforeRankLabel;
    [SerializeField]
    private UILabel afterRankLabel;
    [SerializeField]
    private UILabel messageLabel;

    public void Init()
    {

    }

    public void StartAnimation()
    {

    }

    public void CompleteAnimation()
    {

    }
}
