/*
 * Moves an effect from its current position to an end point along a two-point DOTween path over
 * moveTime with the chosen ease. Launch aims at the target body's position at launch time. When
 * the tween completes, it calls a virtual hook that subclasses can override.
 */
using UnityEngine;
using DG.Tweening;

public class ProjectileEffect : MonoBehaviour 
{
    protected EntityBase _target;
    public float moveTime = 0.5f;
    public Ease easeType = Ease.OutQuad;
    public void Launch(EntityBase target , EntityBase sender)
    {
        _target = target;
        // The end point is taken once, so the projectile does not follow a target that moves
        // during flight.
        LunchToPosition(_target.bodyController.transform.position);
    }

    public void LunchToPosition(Vector3 Endposition)
    {
        Vector3[] path = GetStraigthPath(Endposition);
        // PathMode.Ignore leaves the object's rotation unchanged along the path.
        transform.DOPath(path, moveTime, PathType.CatmullRom, PathMode.Ignore).SetEase(easeType).OnComplete( MoveToTargetComplete );
    }

    protected virtual void MoveToTargetComplete()
    {
 
    }

    protected Vector3[] GetStraigthPath(Vector3 endPositon)
        
    {
        Vector3[] path = new Vector3[2]
        {
            transform.position,
            endPositon,
        };
        return path;
    }
}
