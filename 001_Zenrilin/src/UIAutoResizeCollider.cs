/*
 * Sets the BoxCollider on this object to the cell size of the nearest parent UIGrid. This happens
 * once, and again each time Resize clears isResized.
 */
using UnityEngine;

public class UIAutoResizeCollider : MonoBehaviour
{
	private UIGrid		grid;
	private bool		isResized;

	/// <summary>
	/// ResizeflagをOnにする。大きさが変わった時にResizeをコールすることで再度リサイズするために使う
	/// </summary>
	public void Resize()
	{
		isResized = false;
	}

	// Use this for initialization
	void Start( )
	{
	}
	

	// Update is called once per frame
	void Update()
	{
		if( isResized == false ){
			if( grid == null ){
				grid = GetComponentInParent<UIGrid>();
			}
			if( grid == null ){
				Debug.LogError( "UIAutoResizeCell() : can not get UIGrid.");
				return;
			}
			BoxCollider box = GetComponent<BoxCollider>();
			if( box == null ){
				return;
			}
			float	x, y;
			// A zero cell size keeps the collider's current size on that axis. For example,
			// cellWidth 0 and cellHeight 80 on a 200×50 collider give 200×80.
			if( grid.cellWidth == 0 ){
				x = box.size.x;
			}else{
				x = grid.cellWidth;
			}
			if( grid.cellHeight == 0 ){
				y = box.size.y;
			}else{
				y = grid.cellHeight;
			}
			box.size = new Vector3( x, y, box.size.z );
			isResized = true;
		}
	}
}
