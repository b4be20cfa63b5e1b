using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Any UI panel MUST derive from this base class to be visible in the hierarchy with UIManager.
/// Subclasses from this script MUST be attached on a UIPanel gameObject, which automatically inserts a UIPanel script to itself.
/// The UIPanelManager is the one that actually handles most of input methodologies of a UI panel, while the UIPanel controls its automatic.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public abstract class UIPanelManager : ExtendedMonoBehaviour
{
	#region Properties
	/// <summary>
	/// Panels start hidden unless pushImmediately is set, so the push tween fades them in from zero
	/// alpha.
	/// </summary>
	[HideInInspector]
	public SceneController parentScene;
	
	UIPanel _panel;					// this is actually more like a pointer to UIPanel component, not to be manually set through inspector
	
	public UIManager sceneUI;
	[HideInInspector] public bool isActive;
	[HideInInspector] public bool pushImmediately;
	[HideInInspector] public bool keepEnabled;
	[HideInInspector] public bool crossFade;
	
	/// <summary>
	/// Offset added to the depth given at insert, so the panel can sit above or below its assigned
	/// slot.
	/// </summary>
	[HideInInspector] public string pathParentScene;	// for editor only, relative to project path, used for registering into the ds file within those paths
	
	[HideInInspector] public int offsetDepth;
	
	[HideInInspector] public bool automaticCollider = true;
	
	
	List<UIWidgetAction> _widgetList; // Required by the UIWidgetAction scheme
	
	[HideInInspector]
	public bool hasNestedPanels;
	UIPanel[] nestedPanels;
	
	int previousDepth;
	
	[SerializeField] protected bool tutorial = false;

	#endregion

	protected UIPanelManager() {}

	#region Initializers
	public UIPanel panel 
	{
		get
		{
			if(_panel == null)
				_panel = GetComponent<UIPanel>();
			
			return _panel;
		}
	}

	public List<UIWidgetAction> widgetList
	{
		get 
		{
			if(_widgetList == null)
				_widgetList = new List<UIWidgetAction>();
			
			return _widgetList;
		}
	}
	#endregion 
	
	#region Monobehavior
	protected virtual void Awake()
	{
		// make always hide initially
		if(!pushImmediately)
			panel.alpha = 0;
		
		// set a default collider
		if(automaticCollider)
			this.SetTouchCollider();
		
		// Overwrites whatever sceneUI was set to with the nearest UIManager among the parents.
		sceneUI = this.GetComponentInParent<UIManager>();
	}
	
	void SetTouchCollider()
	{
		BoxCollider col = NGUITools.AddChild<BoxCollider>(this.gameObject);
		NGUITools.AddSprite(col.gameObject, null, string.Empty);
		// A 2000 by 2000 box behind the panel's content catches touches meant for panels below.
		col.size = new Vector3(2000, 2000, 1);
	}
	#endregion

	#region Pool methods
	void OnSpawn()
	{
		
	}
	
	void OnDespawn()		// this only despawns back bottom of the pool list
	{

	}
	#endregion
	
	#region UIManager events
	/// <summary>
	/// Event fires up when the transition for this panel has started.
	/// </summary>
	protected virtual void OnInsertStart()
	{
		
	}
	
	/// <summary>
	/// Event fires up when this panel is already hiding out of screen.
	/// </summary>
	protected virtual void OnRemoveStart()
	{
		
	}
	
	/// <summary>
	/// Event fires up when this panel transition has completed.
	/// </summary>
	protected virtual void OnInsertComplete()
	{
		// Starts the tutorial only for flagged panels whose tutorial has not been marked finished
		// under this panel's name.
		if(this.tutorial && !SystemManager.Instance.GetTutorialEndPanel(name))
		{
			FadeInOutPanelManagerUI fade_ie_pm = SceneController.sharedUI.Find<FadeInOutPanelManagerUI>();
			// While the shared fade panel is still fading, the tutorial is deferred until that
			// fade completes.
			if(fade_ie_pm != null && fade_ie_pm.fading_flg){
				fade_ie_pm.SetAddComplete(StartTutorial);
			}
			else
			{
				this.StartTutorial();
			}
		}
	}
	
	/// <summary>
	/// Event fires up when attempting to remove this panel, skipping all checks made to complete a removal.
	/// </summary>
	protected virtual void OnRemoveComplete()
	{
		
	}
	
	// this is an event that is fired when any tweener has completed tweening
	void OnFadeAnimationComplete()
	{
		// notify this panel
		UIManager.globalFadeCount--;
		// Every UIPanelManager must have a sceneUI here, or the counter stays raised and
		// transitions wait forever.
		sceneUI.sceneFadeCount--;
	}
	#endregion

	void OnWidgetClicked(UIWidgetAction caller)
	{
		if(caller is UIWidgetActionButton)
		{
			this.HandleButton(caller as UIWidgetActionButton);
		}
		else if(caller is UIWidgetActionSlider)
		{
			this.HandleSlider(caller as UIWidgetActionSlider);
		}
		else if(caller is UIWidgetActionToggle)
		{
			this.HandleToggle(caller as UIWidgetActionToggle);
		}
		else if(caller is UIWidgetActionPopupList)
		{
			this.HandlePopupList(caller as UIWidgetActionPopupList);
		}
	}
	
	protected virtual void HandleButton(UIWidgetActionButton caller)
	{
		Debug.LogError("No suitable window could be found. (" + caller.name + ", " + this.gameObject.name + ").\nHave you made sure a panel is handling callbacks from this button?");
	}

	protected virtual void HandleSlider(UIWidgetActionSlider caller)
	{
		
	}
	
	protected virtual void HandleToggle(UIWidgetActionToggle caller)
	{
		
	}
	
	protected virtual void HandlePopupList(UIWidgetActionPopupList caller)
	{
		
	}

	#region Query methods
	/// <summary>
	/// Registers a widget for further callbacks.
	/// </summary>
	public void RegisterWidget(UIWidgetAction widget, ref System.Action<UIWidgetAction> onWidgetEvent)
	{
		widgetList.Add(widget);
		
		// Overwrites the caller's delegate rather than adding to it, so a widget reports to only
		// one panel.
		onWidgetEvent = this.OnWidgetClicked;
	}
	
	/// <summary>
	/// Removes the widget from the panel.
	/// </summary>
	/// <param name="widgetName"> Name of the widget. </param>
	public void UnregisterWidget(string widgetName)
	{
		UIWidgetAction widget = this.FindWidget(widgetName);
		if(widget != null)
		{
			widgetList.Remove(widget);
			widget.UnregisterFromPanel();
		}
		else
		{
			Debug.LogWarning("Widget " + widgetName + " doesn't exist or wasn't registered to " + name + ". Operation cancelled.");
		}
	}
	
	/// <summary>
	/// Finds the widget based on its name from the panel's widget list.
	/// </summary>
	/// <param name="widgetName"> Name of the widget. </param>
	public UIWidgetAction FindWidget(string widgetName)
	{
		return widgetList.Find(widget => widget.name == widgetName);
	}
	
	/// <summary>
	/// Finds all widgets with the same name from the panel's widget list.
	/// </summary>
	/// <param name="widgetName"> Name of the widget. </param>
	public List<UIWidgetAction> FindWidgets(string widgetName)
	{
		return widgetList.FindAll(widget => widget.name == widgetName);
	}
	
	/// <summary>
	/// Finds all widgets of the same type from the panel's widget list.
	/// </summary>
	public List<T> FindWidgetsOfType<T>() where T : UIWidgetAction
	{
		return widgetList.FindAll(widget => widget.GetType() == typeof(T)).ConvertAll(widget => widget as T);
	}
	#endregion
	
	#region UIPanel depth manipulators
	/// <summary>
	/// Adjusts the depths on a per-panel basis, this is useful for panels with same parent,
	/// thus they can't be unlinked, and you need those items which occupies larger depths e.g.
	/// backgrounds, to be removed first before the other (upper) items are removed.
	/// 
	/// You need to call this method before pushing the panel onto the stack (recommended).
	/// </summary>
	public void AdjustRelativeDepths()
	{
		if(nestedPanels == null)
		{
			nestedPanels = GetComponentsInChildren<UIPanel>(true);
		}
		
		for(int j = 0, count = nestedPanels.Length; j < count; j++)
		{
			if(nestedPanels[j] == panel)	// exception on the same script bearer
				continue;
			
			// Removes the previous base depth before adding the new one, so nested offsets survive
			// repeated inserts, e.g. a child at 12 with old base 10 and new base 20 becomes 22.
			nestedPanels[j].depth -= previousDepth;
			nestedPanels[j].depth += panel.depth;
		}
		
		previousDepth = panel.depth;
	}
	#endregion

	void StartTutorial()
	{
		// Inserted at fixed depth 211 so the tutorial message sits above panels at the usual
		// depths.
		TutorialMessagePanelManager tutorial_message_pm = SceneController.sharedUI.InsertFromResources<TutorialMessagePanelManager>("UI_Panel_TutorialMessage", "Tutorial", 211);
		tutorial_message_pm.Init(this.name);
	}
}
