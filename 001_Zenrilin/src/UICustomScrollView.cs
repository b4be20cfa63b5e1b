/*
 * Resizes the clipping window of a UIPanel that drives a UIScrollView, and moves and resizes its
 * scroll bars to match. Awake assigns both property setters, which record the starting layout as
 * defaults: the clip region and offset, the scroll view position and content pivot, and the scroll
 * bar positions and lengths. Init builds a new clip region from a size and a pivot, then lays the
 * scroll bars out along it. Reset puts the recorded defaults back. Init, Reset and the pivot
 * helpers read the backing fields directly, so they rely on Awake having run first.
 */
using UnityEngine;

/// <summary>
/// UIScrollViewを制御する為のクラス
/// </summary>
[RequireComponent( typeof(UIPanel))]
[RequireComponent( typeof(UIScrollView))]
public class UICustomScrollView : MonoBehaviour
{

	/// <summary>
	/// Backing fields for panel and scrollView. The getters fill them lazily, and the setters fill
	/// them directly.
	/// </summary>
	private UIPanel							_panel;
	private UIScrollView					_scrollView;
	private UIProgressBar					verticalScrollBar;
	private UIProgressBar					horizontalScrollBar;

	// default parameters
	private Vector3							defaultScrollViewPosition;
	/// <summary>
	/// Recorded by the panel setter. In a clip region, x and y are the centre, and z and w are the
	/// width and height; the pivot arithmetic below depends on this.
	/// </summary>
	private Vector4							defaultBaseClipRegion;
	private Vector2							defaultClipOffset;
	private UIWidget.Pivot					defaultScrollViewPivot;
	private Vector3							defaultVerticalScrollBarPosition;
	/// <summary>
	/// Height of the vertical bar's background sprite. Reset restores it to both the background and
	/// the foreground sprite.
	/// </summary>
	private int								defaultVerticalScrollBarSize;
	private Vector3							defaultHorizontalScrollBarPosition;
	private int								defaultHorizontalScrollBarSize;

	// disp paranmeters
	private Vector4							clipRegion;


	/// <summary>
	/// UIPanelを取得する
	/// </summary>
	/// <value>The panel.</value>
	[HideInInspector]
	public UIPanel panel {
		get
		{
			if( _panel == null ){
				_panel = GetComponent<UIPanel>();
				if( _panel == null ){
					Debug.LogError( "UICustomScrollView : can not get UIPanel component.");
				}
			}
			return _panel;
		}
		set
		{
			if( value == null ){
				Debug.LogError( "UICustomScrollView : can not get UIPanel component.");
			}
			_panel							= value;
			// Assigning a panel also replaces the defaults that Reset returns to.
			defaultBaseClipRegion			= _panel.baseClipRegion;
			defaultClipOffset				= _panel.clipOffset;
		}
	}

	/// <summary>
	/// UIScorollViewを取得する
	/// </summary>
	/// <value>The scroll view.</value>
	[HideInInspector]
	public UIScrollView scrollView {
		get
		{
			if( _scrollView == null ){
				_scrollView = GetComponent<UIScrollView>();
				if( _scrollView == null ){
					Debug.LogError( "UICustomScrollView : can not get UIScrollView component.");
				}
			}
			return _scrollView;
		}
		set
		{
			if( value == null ){
				Debug.LogError( "UICustomScrollView : can not get UIScrollView component.");
			}
			_scrollView						= value;
			// Default bar lengths come only from the background UISprite: its height for the
			// vertical bar, its width for the horizontal bar.
			defaultScrollViewPosition		= _scrollView.transform.localPosition;
			defaultScrollViewPivot			= _scrollView.contentPivot;
			verticalScrollBar				= _scrollView.verticalScrollBar;
			horizontalScrollBar				= _scrollView.horizontalScrollBar;
			if( verticalScrollBar != null ){
				defaultVerticalScrollBarPosition	= verticalScrollBar.transform.localPosition;
				defaultVerticalScrollBarSize		= verticalScrollBar.backgroundWidget.GetComponent<UISprite>().height;
			}
			if( horizontalScrollBar != null ){
				defaultHorizontalScrollBarPosition	= horizontalScrollBar.transform.localPosition;
				defaultHorizontalScrollBarSize		= horizontalScrollBar.backgroundWidget.GetComponent<UISprite>().width;
			}
		}
	}


	/// <summary>
	/// 初期サイズに戻す
	/// </summary>
	public void Reset()
	{
		// Only the backing fields are checked, and Awake normally sets them.
		if( _panel == null ){
			Debug.LogError( "UICustomScrollView : Panel is null.");
			return;
		}
		if( _scrollView == null ){
			Debug.LogError( "UICustomScrollView : ScrollView is null.");
			return;
		}
		_panel.baseClipRegion	= defaultBaseClipRegion;
		_panel.clipOffset		= defaultClipOffset;
		_scrollView.contentPivot= defaultScrollViewPivot;
		if( verticalScrollBar != null ){
			verticalScrollBar.transform.localPosition	= defaultVerticalScrollBarPosition;
			verticalScrollBar.backgroundWidget.GetComponent<UISprite>().height		= defaultVerticalScrollBarSize;
			// The foreground gets the same default length as the background.
			verticalScrollBar.foregroundWidget.GetComponent<UISprite>().height		= defaultVerticalScrollBarSize;
		}
		if( horizontalScrollBar != null ){
			horizontalScrollBar.transform.localPosition	= defaultHorizontalScrollBarPosition;
			horizontalScrollBar.backgroundWidget.GetComponent<UISprite>().width		= defaultHorizontalScrollBarSize;
			horizontalScrollBar.foregroundWidget.GetComponent<UISprite>().width		= defaultHorizontalScrollBarSize;
		}

		_scrollView.transform.localPosition	= defaultScrollViewPosition;

		// Called last so the scroll view repositions its content against the restored clip region
		// and transform.
		_scrollView.ResetPosition();
	}

	/// <summary>
	/// UIScrollViewのPivotを設定する
	/// </summary>
	/// <param name="scrollViewPivot">Scroll view pivot.</param>
	public void SetScrollViewPivot( UIWidget.Pivot scrollViewPivot )
	{
		// Writes the backing field directly, without the null check that Reset does.
		_scrollView.contentPivot	= scrollViewPivot;
	}

	/// <summary>
	/// 初期設定を行う
	/// </summary>
	/// <param name="clipSize">Clip Size(pixel)</param>
	/// <param name="panelPivot">Panel anchors.</param>
	public void Init( Vector2 clipSize, UIWidget.Pivot panelPivot )
	{

		// Starts from the default centre and the requested size. SetPanelPivot then shifts the
		// centre so the chosen edge stays where the default edge was. Example: with default
		// (0,0,400,600), clipSize (400,300), pivot Top and vertical movement, y becomes 150, so
		// the top edge stays at 300.
		clipRegion				= new Vector4( defaultBaseClipRegion.x, defaultBaseClipRegion.y, clipSize.x , clipSize.y );
		// The pivot is applied before the region is assigned and before SetScrollBar, because both
		// of them read the adjusted clipRegion.
		SetPanelPivot( panelPivot );
		_panel.baseClipRegion			= clipRegion;
		SetScrollBar();
	}

	/// <summary>
	/// スクロールバーの表示位置を変更する
	/// </summary>
	private void SetScrollBar()
	{
		if( verticalScrollBar != null ){
			// The bar length becomes the clip height truncated to an int. The bar moves by as much
			// as the clip centre moved from its default, so a centre 150 higher moves the bar 150
			// up.
			verticalScrollBar.backgroundWidget.GetComponent<UISprite>().height		= (int)clipRegion.w;
			verticalScrollBar.foregroundWidget.GetComponent<UISprite>().height		= (int)clipRegion.w;
			verticalScrollBar.transform.localPosition	= new Vector3( defaultVerticalScrollBarPosition.x,
			                                                           defaultVerticalScrollBarPosition.y + (clipRegion.y -defaultBaseClipRegion.y),
			                                                           defaultVerticalScrollBarPosition.z );
		}
		if( horizontalScrollBar != null ){
			// Same as the vertical bar, using the clip width and the horizontal shift of the
			// centre.
			horizontalScrollBar.backgroundWidget.GetComponent<UISprite>().width		= (int)clipRegion.z;
			horizontalScrollBar.foregroundWidget.GetComponent<UISprite>().width		= (int)clipRegion.z;

			horizontalScrollBar.transform.localPosition	= new Vector3( defaultHorizontalScrollBarPosition.x + (clipRegion.x - defaultBaseClipRegion.x),
			                                                           defaultHorizontalScrollBarPosition.y,
			                                                           defaultHorizontalScrollBarPosition.z );
		}
	}

	/// <summary>
	/// UIPanelのPivotを設定する
	/// </summary>
	/// <param name="panelPivot">Panel pivot.</param>
	private void SetPanelPivot( UIWidget.Pivot panelPivot )
	{
		// Each pivot applies one horizontal placement and one vertical placement. A value not
		// listed here leaves clipRegion at the default centre.
		switch( panelPivot ){
		case UIWidget.Pivot.TopLeft:
			SetPanelPivotTop();
			SetPanelPivotLeft();
			break;
		case UIWidget.Pivot.Top:
			SetPanelPivotTop();
			SetPanelPivotCenterX();
			break;
		case UIWidget.Pivot.TopRight:
			SetPanelPivotTop();
			SetPanelPivotRight();
			break;
			
		case UIWidget.Pivot.Left:
			SetPanelPivotLeft();
			SetPanelPivotCenterY();
			break;
		case UIWidget.Pivot.Center:
			SetPanelPivotCenterX();
			SetPanelPivotCenterY();
			break;
		case UIWidget.Pivot.Right:
			SetPanelPivotRight();
			SetPanelPivotCenterY();
			break;
			
		case UIWidget.Pivot.BottomLeft:
			SetPanelPivotBottom();
			SetPanelPivotLeft();
			break;
		case UIWidget.Pivot.Bottom:
			SetPanelPivotBottom();
			SetPanelPivotCenterX();
			break;
		case UIWidget.Pivot.BottomRight:
			SetPanelPivotBottom();
			SetPanelPivotRight();
			break;
		}
	}
	/// <summary>
	/// 描画窓の上端と一致させる
	/// </summary>
	private void SetPanelPivotTop()
	{
		// Applies only when movement is Vertical; the Bottom, Left and Right helpers carry the
		// same condition. Otherwise y stays at whatever Init gave it, which is the default centre.
		if( _scrollView.movement == UIScrollView.Movement.Vertical ){
			clipRegion.y = defaultBaseClipRegion.y + ( defaultBaseClipRegion.w - clipRegion.w ) / 2;
		}
	}
	/// <summary>
	/// 描画窓の下端端と一致させる
	/// </summary>
	private void SetPanelPivotBottom()
	{
		if( _scrollView.movement == UIScrollView.Movement.Vertical ){
			// Mirror of Top. With default height 600 and new height 300, y = 0 - 150 = -150, which
			// keeps the bottom edge at -300.
			clipRegion.y = defaultBaseClipRegion.y - ( defaultBaseClipRegion.w - clipRegion.w ) / 2;
		}
	}
	/// <summary>
	/// 描画窓の左端と一致させる
	/// </summary>
	private void SetPanelPivotLeft()
	{
		if( _scrollView.movement == UIScrollView.Movement.Vertical ){
			// Example: with default width 400, new width 200 and centre 0, x = -100, so the left
			// edge stays at -200.
			clipRegion.x = defaultBaseClipRegion.x - ( defaultBaseClipRegion.z - clipRegion.z ) / 2;
		}
	}
	/// <summary>
	/// 描画窓の右端と一致させる
	/// </summary>
	private void SetPanelPivotRight()
	{
		if( _scrollView.movement == UIScrollView.Movement.Vertical ){
			clipRegion.x = defaultBaseClipRegion.x + ( defaultBaseClipRegion.z - clipRegion.z ) / 2;
		}
	}
	/// <summary>
	/// 描画窓の真ん中と一致させる
	/// </summary>
	private void SetPanelPivotCenterX( )
	{
		// Unlike the edge helpers, this one ignores the movement type.
		clipRegion.x = defaultBaseClipRegion.x;
	}
	/// <summary>
	/// 描画窓の真ん中と一致させる
	/// </summary>
	private void SetPanelPivotCenterY()
	{
		clipRegion.y = defaultBaseClipRegion.y;
	}

// ---- private ----


	void Awake()
	{
		// get UIPanel component
		panel = GetComponent<UIPanel>();
		// get UIScrollview component
		scrollView = GetComponent<UIScrollView>();
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
