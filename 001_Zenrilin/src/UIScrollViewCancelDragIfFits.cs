/*
 * Enables or disables the UIDragScrollView components under a UIScrollView, depending on whether
 * its scroll bars are showing. A bar counts as showing when its alpha is not zero. The check runs
 * in the first Update and again after each DragCheck call. The bars themselves are looked up only
 * once, in Start.
 */
using UnityEngine;

/// <summary>
/// スクロールバーが表示されていない（内容が収まっている）場合はドラッグさせない。
/// </summary>
public class UIScrollViewCancelDragIfFits : MonoBehaviour
{

	private UIScrollView		scrollView;
	private UIProgressBar		verticalScrollBar;
	private UIProgressBar		horizontalScrollBar;
	private bool				isDragCheckNeeded = true;


	/// <summary>
	/// ドラッグチェックを再度行う
	/// </summary>
	public void DragCheck()
	{
		isDragCheckNeeded = true;
	}

	// Use this for initialization
	void Start( )
	{
		scrollView = GetComponent<UIScrollView>();
		if( scrollView == null ){
			Debug.LogError( "UIScrollViewCancelDragIfFits : can not get UIScrollView.");
		}
		verticalScrollBar	= scrollView.verticalScrollBar;
		horizontalScrollBar	= scrollView.horizontalScrollBar;
	}
	

	// Update is called once per frame
	void Update()
	{
		if( isDragCheckNeeded ){
			bool enable;
			// No bars means dragging is disabled. With one bar, dragging follows whether that
			// bar's alpha is non-zero. With both bars, dragging is enabled if either alpha is
			// non-zero; for example, vertical 0 and horizontal 1 enables it.
			if( verticalScrollBar == null &&
			    horizontalScrollBar == null ){
				enable = false;
			}else if( verticalScrollBar != null &&
			    horizontalScrollBar == null ){
				if( verticalScrollBar.alpha == 0.0f ){
					enable = false;
				}else{
					enable = true;
				}
			}else if( horizontalScrollBar != null &&
			         verticalScrollBar == null ){
				if( horizontalScrollBar.alpha == 0.0f ){
					enable = false;
				}else{
					enable = true;
				}
			}else{
				if( verticalScrollBar.alpha == 0.0f &&
				   horizontalScrollBar.alpha == 0.0f ){
					enable = false;
				}else{
					enable = true;
				}
			}

			// The default GetComponentsInChildren returns the scroll view's own object and its
			// active descendants only, so drag components on inactive objects keep their current
			// state.
			Transform[] childrenTransform = scrollView.GetComponentsInChildren<Transform>();
			foreach( Transform childTransform in childrenTransform ){
				UIDragScrollView dragScrollView = childTransform.gameObject.GetComponent<UIDragScrollView>();
				if( dragScrollView != null ){
					dragScrollView.enabled = enable;
				}
			}

			// Cleared so the scan runs once per DragCheck request, not every frame.
			isDragCheckNeeded = false;
		}
	}
}
