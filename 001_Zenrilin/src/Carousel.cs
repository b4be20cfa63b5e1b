/*
 * Drives a horizontally paged NGUI grid from swipe and tap gestures on one collider. Init binds a
 * grid and an index range and snaps the grid to the first page. Swipes shift the index and spring
 * the grid toward the new page. When the spring finishes, MoveEnd wraps an out-of-range index to
 * the other end and reports it, and taps report the current index.
 */
using UnityEngine;
using System;

[RequireComponent( typeof( ScreenRaycaster ) )]
[RequireComponent( typeof( TapRecognizer ) )]
[RequireComponent( typeof( SwipeRecognizer ) )]
public class Carousel : MonoBehaviour
{
    #region -- 変数宣言 ----------
    /// <summary>
    /// Only gestures whose raycast hit this collider are handled; hits on any other collider are
    /// ignored.
    /// </summary>
    [SerializeField]
    BoxCollider collider;

    UIGrid grid = null;
    SpringPosition springPosition = null;

    int index = 0;
    int indexMin = 0;
    int indexMax = 0;

    /// <summary>
    /// Grid position for index 0; each step of index shifts x one cellWidth to the left.
    /// </summary>
    public Vector3 originGridPos = Vector3.zero;

    System.Action<int> tapAction = null;
    System.Action<int> moveAction = null;

    #endregion

    void Awake()
    {
        ScreenRaycaster raycaster = this.GetComponent<ScreenRaycaster>();
        // When no camera was assigned in the inspector, the raycaster falls back to the Camera on
        // the object named UI_Camera.
        if (raycaster.Cameras.Length == 0)
        {
            GameObject uiCamera = GameObject.Find( "UI_Camera" );
            Camera camera = uiCamera.GetComponent<Camera>();

            Debug.Log( "camera = " + camera );
            raycaster.Cameras = new Camera[1];
            raycaster.Cameras[0] = camera;
        }
    }

    public void Init(
        UIGrid grid,
        int indexMin,
        int indexMax,
        System.Action<int> tapAction,
        System.Action<int> moveAction = null )
    {
        this.grid = grid;
        springPosition = grid.GetComponent<SpringPosition>();
        if ( springPosition == null )
        {
            springPosition = grid.gameObject.AddComponent<SpringPosition>();
        }
        // The spring stays off until a move sets a target, so Init only snaps and does not
        // animate.
        springPosition.enabled = false;
        springPosition.callWhenFinished = "MoveEnd";
        this.index = indexMin;
        this.indexMin = indexMin;
        this.indexMax = indexMax;
        this.tapAction = tapAction;
        this.moveAction = moveAction;

        // Lays out the cells before the snap so the grid and cellWidth agree.
        grid.Reposition();
        MoveGrid();
    }

    void MoveGrid()
    {
        this.grid.transform.localPosition = new Vector3(
			originGridPos.x - grid.cellWidth * index,
            originGridPos.y,
            originGridPos.z );
    }

    void OnSwipe( SwipeGesture gesture )
    {
        var dir = gesture.Direction;
        if ( gesture.Hit.collider != null )
        {
            if ( gesture.Hit.collider == collider )
            {
                // A rightward swipe lowers the index, moving the grid right to reveal the previous
                // cell.
                if ( dir == FingerGestures.SwipeDirection.Right )
                {
                    MoveLeft();
                }
                else if ( dir == FingerGestures.SwipeDirection.Left )
                {
                    MoveRight();
                }
            }
        }
    }

    void OnTap( TapGesture gesture )
    {
        var hit = gesture.Hit;
        if ( gesture.Hit.collider != null )
        {
            if ( gesture.Hit.collider == collider )
            {
                // tapAction is called without a null check, so Init must be given one before any
                // tap reaches this collider.
                this.tapAction( index );
            }
        }
    }

    /// <summary>
    /// Index may pass indexMin or indexMax here; MoveEnd wraps it once the spring has finished.
    /// </summary>
    public void MoveLeft( int move = 1 )
    {
        index -= move;
        this.SetSpringPositionTarget();
    }

    public void MoveRight( int move = 1 )
    {
        index += move;
        this.SetSpringPositionTarget();
    }

    void SetSpringPositionTarget()
    {
		springPosition.target = new Vector3(
			originGridPos.x - grid.cellWidth * index,
			originGridPos.y,
            originGridPos.z );
        springPosition.enabled = true;
    }

    /// <summary>
    /// call when finished to spring
    /// </summary>
    void MoveEnd()
    {
        // Example: indexMin 0, indexMax 4, cellWidth 100, origin x 0. MoveLeft from 0 springs
        // toward x 100 with index -1, then here index becomes 4 and the grid jumps to x -400, the
        // last page.
        if ( index < indexMin ) {
            index = indexMax;
            MoveGrid();
        }
        else if ( index > indexMax ) {
            index = indexMin;
            MoveGrid();
        }
        if ( this.moveAction != null ) {
            this.moveAction( this.index );
        }
    }
}
