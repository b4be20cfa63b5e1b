using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;


/// <summary>
/// Only this manager is to be used for interaction with other components.
/// It contains all the game's UI panels and enables the handling of adding, inserting, and popping UI panels.
/// If multiple UI camera system is used, this script is positioned under a GameObject parent representing "Level_UI" EmptyGameObject;
/// otherwise, this will be contained under "All_UI" in which one is the parent of the others.
/// </summary>
public partial class UIManager : ExtendedMonoBehaviour
{
	#region Common properties
	/// <summary>
	/// Panels loaded on demand live under Resources/UI/&lt;subfolder&gt;/&lt;panelName&gt;, so the
	/// prefab name must match the panel name.
	/// </summary>
	private const string pathToPanels = "UI/";

	/// <summary>
	/// Full-screen collider panel raised above every displayed panel while a transition runs, so
	/// touches can't reach panels mid-animation.
	/// </summary>
	public UIPanel noTouchFilter;
	/// <summary>
	/// Kept sorted by ascending panel depth, so the last element is the topmost panel.
	/// </summary>
	List<UIPanelManager> displayedPanelList;

	[SerializeField]
	List<UIPanelManager> panelList;
	
	
	// these two are adjusted when a panel is pushed, and are reset to default when total clear
	public int initialDepth;
	public int highestDepth;
	
	
	/// <summary>
	/// Push and pop animations run through these; each counts on the panel's tweeners reporting
	/// completion to decrement the fade counters.
	/// </summary>
	UITransition pushTransition;
	UITransition popTransition;
	
	/// <summary>
	/// When set, a new transition waits until every running fade in this scene has finished instead
	/// of overlapping it.
	/// </summary>
	bool waitForFade; 
	
	/// <summary>
	/// Gap left between consecutive panels, e.g. with top depth 10 the next push lands at 15,
	/// leaving room for a panel's offsetDepth and nested panels.
	/// </summary>
	public int depthStep = 5;
	#endregion
	
	#region Power Debugger members
	public bool enablePowerDebug;
	#endregion
	
	#region Constructors
	UIManager()
	{
		// init transitions
		pushTransition = new UITweenerPushTransition();
		popTransition = new UITweenerPopTransition();
		
		// init panel list
		if(panelList == null)
		{
			panelList = new List<UIPanelManager>();		// construct on first call
		}
		// The list is built with panelList.Count + 1 capacity, one spare slot for a user managed
		// popup on top of the registered panels.
		int count = panelList.Count + 1;	// add 1 reserve slot for user managed popups
		displayedPanelList = new List<UIPanelManager>(count);
	}
	#endregion
	
	#region Initializers
	/// <summary>
	/// Incremented on every transition start here and decremented from each panel's
	/// OnFadeAnimationComplete; other scenes can read it to tell whether any UI is still animating.
	/// </summary>
	static public int globalFadeCount { get; set; }	// globals are for interaction with other classes out of this scene
	
	/// <summary>
	/// Transitions wait for this to reach zero, so one tween that never reports completion leaves
	/// every later insert or removal waiting and touches locked.
	/// </summary>
	public int sceneFadeCount { get; set; } 		// locals are for internal use within this scene
	
	void Awake()
	{
		// adjust the collider's size to cover the entire screen
		noTouchFilter.collider.enabled = false;
		BoxCollider col = noTouchFilter.collider as BoxCollider;
		// Sized in pixels to Screen.width by Screen.height, so it covers the screen only when one
		// UI unit equals one pixel.
		col.size = new Vector3(Screen.width, Screen.height, 1.0f);
	}
	
	/// <summary>
	/// Must run before any Push by name, since it sets each panel's sceneUI and hides every panel
	/// not flagged pushImmediately.
	/// </summary>
	public void Init(string sceneName, int tweenGroup = 1)
	{
		for(int i = 0; i < panelList.Count; i++)
		{
			// first, initialize all collider bound elements before everything			
			if(panelList[i] != null)
			{
				panelList[i].sceneUI = this;
				this.InitializePanel(panelList[i], tweenGroup);
			}
			else
			{
				Debug.LogError("Failed to load a panel for " + sceneName + ". Have you properly registered it?");
			}
		}
		
		Debug.Log(panelList.Count + " panel(s) subscribed to " + sceneName + ".");
	}
	
	/// <summary>
	/// Initialize all panels with automatic actions i.e. UIDragScroll.
	/// </summary>
	void InitializePanel(UIPanelManager pm, int tweenGroup = 1)
	{
		int duplicate = 0;
		for(int i = 0; i < panelList.Count; i++)
		{
			// Panels are looked up by name everywhere, so two registered entries with one name
			// make Find and Insert pick only the first that qualifies.
			if(panelList[i] != null && panelList[i].name == pm.name)
			{
				duplicate++;
			}
		}
		if(duplicate > 1)
		{
			Debug.LogWarning("Duplicate of " + pm.name + " found in " + this.ToString() + "'s list. This can cause conflicts.");
		}

		// Panels flagged pushImmediately are shown at once instead of being deactivated.
		if(pm.pushImmediately)
		{
			// if immediately push is true, push it manually, this won't have problem on pooled elements since
			// it will be activated shortly after OnSpawn
			this.Push(pm.name, tweenGroup);
		}
		else
		{
			pm.gameObject.SetActive(false);
		}
	}
	
	void Info()
	{
		Debug.Log(displayedPanelList.Count + " panel(s) on the rack.");
		
		if(enablePowerDebug)
		{
			Debug.LogWarning("||-------- Currently displayed --------||");
			for (int i = 0; i < displayedPanelCount; i++)
			{
				Debug.Log("------ " + displayedPanelList[i].name + " at depth " + displayedPanelList[i].panel.depth + " ------");
			}
			Debug.Log("||-------------------------------------||");
			
			Debug.LogWarning("||------- Currently registered --------||");
			for (int i = 0; i < registeredPanelCount; i++)
			{
				Debug.Log("-------- " + panelList[i].name + " ---------");
			}
			Debug.Log("||-------------------------------------||");
		}
	}
	#endregion
	
	#region Query methods
	/// <summary>
	/// Find and return a registered UI panel by name, then call its methods if necessary.
	/// </summary>
	/// <param name="panelName"> Name of the UI panel to be searched. </param>
	/// <returns> Specified UI panel object with name of panelName found in scene. </returns>
	public UIPanelManager Find(string panelName)
	{		
		return panelList.Find(panel => panel.name == panelName);
	}

	public T Find<T>() where T : UIPanelManager
	{
		return panelList.Find(panel => panel.GetType() == typeof(T)) as T;
	}

	public T Find<T>(string panelName) where T : UIPanelManager
	{
		return Find(panelName) as T;
	}
	#endregion
	
	#region Panel handlers
	public int displayedPanelCount { get { return displayedPanelList.Count; } }
	public int registeredPanelCount { get { return panelList.Count; } }
	public List<UIPanelManager> displayedPanelListInfo { get{ return displayedPanelList; } }

	/// <summary>
	/// Insert a new panel by type. Depth will be automatically assigned based on recorded highest depth and offset.
	/// </summary>
	public T Push<T>(int tweenGroup = 1) where T : UIPanelManager
	{
		// Throws a NullReferenceException rather than returning null when no panel of type T is
		// registered.
		return Push(panelList.Find(panel => panel.GetType() == typeof(T)).name, tweenGroup) as T;
	}

	public T Push<T>(string panelName, int tweenGroup = 1) where T : UIPanelManager
	{
		return Push(panelName, tweenGroup) as T;
	}
	
	public UIPanelManager Push(string panelName, int tweenGroup = 1)
	{
		return Insert(panelName, CalculateNextDepth(), tweenGroup);
	}

	public T PushFromResources<T>(string panelName, string subfolder, int tweenGroup = 1) where T : UIPanelManager
	{
		T pm = Push<T>(panelName, tweenGroup);
		if(pm == null)
		{
			// Depth is recalculated because the failed Push above started no coroutine, so the top
			// of the rack is unchanged.
			pm = LoadFromResources(panelName, subfolder, CalculateNextDepth(), tweenGroup) as T;
		}
		
		return pm;
	}
	
	public T PushFromPool<T>(string poolName, string panelName, int tweenGroup = 1) where T : UIPanelManager
	{
		T pm = Push<T>(panelName, tweenGroup);
		if(pm == null)
		{
			pm = LoadFromPool(poolName, panelName, CalculateNextDepth(), tweenGroup) as T;
		}
		
		return pm;
	}

	public T Insert<T>(string panelName, int atDepth = -1, int tweenGroup = 1) where T : UIPanelManager
	{
		return Insert(panelName, atDepth, tweenGroup) as T;
	}
	
	public T InsertFromResources<T>(string panelName, string subfolder, int atDepth = -1, int tweenGroup = 1) where T : UIPanelManager
	{
		T pm = Insert<T>(panelName, atDepth, tweenGroup);
		if(pm == null)
		{
			pm = LoadFromResources(panelName, subfolder, atDepth, tweenGroup) as T;
		}
		
		return pm;
	}
	
	public T InsertFromPool<T>(string poolName, string panelName, int atDepth = -1, int tweenGroup = 1) where T : UIPanelManager
	{
		T pm = Insert<T>(panelName, atDepth, tweenGroup);
		if(pm == null)
		{
			pm = LoadFromPool(poolName, panelName, atDepth, tweenGroup) as T;
		}
		
		return pm;
	}

	UIPanelManager LoadFromResources(string panelName, string subfolder, int atDepth, int tweenGroup)
	{
		UIPanelManager pm = null;
		
		Debug.LogWarning("Instantiating new " + panelName + " from Resources...");
		Debug.Log("Looking into " + "Assets/Resources/" + pathToPanels + subfolder + "/" + " folder...");
		
		// Resources.Load returns null when nothing exists at that path.
		GameObject panelPrefab = Resources.Load(pathToPanels + subfolder + "/" + panelName) as GameObject;
		
		if(panelPrefab == null)
		{
			Debug.LogError(panelName + " was not found inside the specified resource folder. Returning null...");
			return null;
		}
		
		Debug.Log("Found " + panelName);
		
		GameObject panelObject = NGUITools.AddChild(this.gameObject, panelPrefab);
		panelObject.SetActive(false);
		panelObject.name = panelName;
		
		pm = panelObject.GetComponent<UIPanelManager>();
		// Registered before Insert, since Insert only finds panels already in panelList.
		panelList.Add(pm);	// register
		
		pm.sceneUI = this;
		this.Insert(pm.name, atDepth, tweenGroup);
		
		return pm;
	}

	UIPanelManager Insert(string panelName, int atDepth, int tweenGroup = 1)
	{
		UIPanelManager pm = null;
	
		for(int i = 0; i < panelList.Count; i++)
		{
			// Due to a limitation of the editor, prefabs registered within sibling pools cannot reference other sibling pools to obtain the correct component.
			// Therefore, this make sure that we don't use the prefab of other pools (component wise).
			if(panelList[i].name == panelName)
			{
				// An active popup entry is skipped so the next entry with the same name can be
				// shown, letting several copies of one popup stack.
				if(panelList[i] is UIPopupManager && panelList[i].isActive)
				{
					continue;
				}
				
				pm = panelList[i];
				// The panel joins displayedPanelList only when the coroutine runs, so a second
				// Push in the same frame computes its depth from the old top.
				StartCoroutine(this.InsertPanelCoroutine(pm, atDepth, tweenGroup));
				break;
			}
		}
		
		if(pm == null)
		{
			Debug.LogWarning("The panel " + panelName + " couldn't be found on " + this.ToString() + ". This could be an error, or the panel needs to be loaded first.");
		}
		
		return pm;
	}
	#endregion
	
	#region Remover methods
	/// <summary>
	/// Pops the topmost panel from the list.
	/// </summary>
	public T Pop<T>(int tweenGroup = 2) where T : UIPanelManager
	{
		return Pop(tweenGroup) as T;
	}

	public UIPanelManager Pop(int tweenGroup = 2)
	{
		// Peek is taken from the end of displayedPanelList, which sorting by depth makes the
		// topmost panel.
		return Remove(displayedPanelList.Peek(), string.Empty, tweenGroup);
	}
	
	/// <summary>
	/// Main interface to removing panels by name string.
	/// </summary>
	/// <typeparam name="T"> Return type. </typeparam>
	/// <param name="panelName"> UI panel name. </param>
	/// Optional parameters
	/// <param name="tweenGroup"> Tween group for panel's animation. </param>
	/// <returns> The removed panel, returns null if not found. </returns>
	public T Remove<T>(string panelName, int tweenGroup = 2) where T : UIPanelManager
	{
		string notFound = "There is no panel '" + panelName + "' in the rack. Operation cancelled.";
		return this.FindAndRemove<T>(pm => pm.name == panelName, notFound, tweenGroup);
	}
	
	public T Remove<T>(UIPanelManager pm, int tweenGroup = 2) where T : UIPanelManager
	{
		string notFound = "There is no panel '" + pm.name + "' in the rack. Operation cancelled.";
		return Remove(pm, notFound, tweenGroup) as T;
	}	
	
	/// <summary>
	/// Removes all instances of a specified panel type.
	/// </summary>
	/// <typeparam name="T"> Return type. </typeparam>
	/// Optional parameters
	/// <param name="tweenGroup"> Tween group for panel's animationr. </param>
	/// <returns> The last removed panel, returns null if not found. </returns>
	public T Remove<T>(int tweenGroup = 2) where T : UIPanelManager
	{
		string notFound = "There is no panel of type " + typeof(T).ToString() + " in the rack. Operation cancelled.";
		return this.FindAndRemove<T>(pm => pm.GetType() == typeof(T), notFound, tweenGroup);
	}
	
	/// <summary>
	/// See Remove(int tweenGroup).
	/// </summary>
	/// <typeparam name="T">Return type.</typeparam>
	/// <param name="atDepth">The depth at which the panel is to be removed.</param>
	/// <returns> The last removed panel, returns null if not found. </returns>
	public T Remove<T>(int atDepth, int tweenGroup = 2) where T : UIPanelManager
	{
		string notFound = "There is no panel '" + typeof(T).ToString() + "' at depth " + atDepth + " in the rack. Operation cancelled.";
		return this.FindAndRemove<T>(pm => pm.panel.depth == atDepth, notFound, tweenGroup);
	}
	
	/// <summary>
	/// Finds a panel based on the provided query, then calls a removal method on the panel.
	/// </summary>
	/// <typeparam name="T"> Any UIPanelManager type. </typeparam>
	/// <param name="predicate"> Any function passed as parameter that evaluates a query. </param>
	/// <param name="notFound">What to do if no panel matching the query is found.</param>
	/// Optional parameters
	/// <param name="tweenGroup"> Tween group for panel's animation. </param>
	/// <returns> The removed panel, returns null if not found. </returns>
	T FindAndRemove<T>(Predicate<UIPanelManager> predicate, string notFound, int tweenGroup = 2) where T : UIPanelManager
	{
		return Remove(displayedPanelList.Find(predicate), notFound, tweenGroup) as T;
	}

	/// <summary>
	/// Removes the given panel.
	/// </summary>
	/// <param name="pm"> UI panel to remove. </param>
	/// <param name="tweenGroup"> Tween group for panel's animation. </param>
	/// <returns> The given panel. </returns>
	UIPanelManager Remove(UIPanelManager pm, string notFound, int tweenGroup = 2)
	{
		if(displayedPanelList.Count == 0)
		{
			Debug.LogWarning(this.ToString() + " is empty.");
			return pm;
		}
		
		if(pm != null)
		{
			// Taken off the rack right away so depth queries and later pops ignore it, while its
			// out animation still plays.
			displayedPanelList.Remove(pm);					// remove first, move to back since we want it to animate outwards on screen
			StartCoroutine(this.RemovePanelCoroutine(pm, tweenGroup));

			return pm;
		}
		else
		{
			Debug.LogWarning(notFound);
			return null;
		}
	}
	
	/// <summary>
	/// Pop panels from the list until the specified panel is the topmost.
	/// </summary>
	public void PopUntil(UIPanelManager panel, int tweenGroup = 2)
	{
		if(displayedPanelList.Count == 0)
		{
			Debug.LogWarning(this.ToString() + " is empty.");
		}
		else if(displayedPanelList.Contains(panel) == false)
		{
			Debug.LogWarning("Cannot pop until " + panel.name + " since this panel doesn't exist in the rack!");
		}
		else
		{
			if(displayedPanelList.Peek() == panel)
				Debug.LogWarning("Nothing to pop here.");
			else
				while(displayedPanelList.Peek() != panel)
				{
					this.Pop(tweenGroup);
				}
		}
	}

	/// <summary>
	/// Clears all displayed UI panels with pop animations.
	/// </summary>
	public void Clear(int tweenGroup = 2)
	{
		if(displayedPanelList.Count == 0)
		{
			Debug.LogWarning(this.ToString() + " is empty.");
		}
		else
		{
			if(displayedPanelList.Count > 0)
			{
				while(displayedPanelList.Count > 0)
				{
					this.Pop(tweenGroup);
				}
			}
			
			for(int i = 0; i < panelList.Count; i++)
			{
				// Panels marked keepEnabled stay active after a pop, so they are hidden here
				// separately with tween group 100.
				if(panelList[i].gameObject.activeInHierarchy && panelList[i].keepEnabled)
				{
					// this is triggered for initialized panels which are never actually called when it was active at awake
					// e.g.: bottom nav, coachmarks, etc.
					StartCoroutine(this.HideActivePanelCoroutine(panelList[i]));
				}
			}
			
			Debug.Log("All panels have been popped from " + this.ToString() + ".");
		}
	}
	#endregion
	
	#region Panel depth manipulators
	/// <summary>
	/// Returns the topmost panel on the rack.
	/// </summary>
	public T GetTopmostPanel<T>() where T : UIPanelManager
	{
		return GetTopmostPanel() as T;
	}

	public UIPanelManager GetTopmostPanel()
	{
		return displayedPanelList.Peek();
	}
	
	/// <summary>
	/// Get the currently recorded highest depth of this scene.
	/// </summary>
	/// <returns> The highest depth. </returns>
	public int GetHighestDepth()
	{
		int currentDepth = 0;
		if(displayedPanelList.Count > 0)
		{
			// The last element is the highest depth because the list is re-sorted on every insert.
			currentDepth = displayedPanelList[displayedPanelList.Count - 1].panel.depth;
		}
		else
		{
			// With nothing displayed, the next push lands at initialDepth + depthStep.
			currentDepth = initialDepth;
		}
		
		return currentDepth;
	}
	
	/// <summary>
	/// Basically computes the next available depth on the rack.
	/// </summary>
	/// <returns> The next depth. </returns>
	public int CalculateNextDepth()
	{
		int currentDepth = GetHighestDepth();
		int newDepth = currentDepth + depthStep;

		return newDepth;
	}
	#endregion
	
	#region Panel registrars
	public void RegisterPanel<T>(T newPanel) where T : UIPanelManager
	{
		panelList.Add(newPanel);
	}
	
	public T UnregisterPanel<T>(string panelName) where T : UIPanelManager
	{
		T pm = panelList.Find(x => x.name == panelName) as T;
		panelList.Remove(pm);
		
		return pm;
	}

	public T UnregisterPanel<T>() where T : UIPanelManager
	{
		// Finds the first panel of exactly type T; each call removes one, so repeated calls walk
		// through all matches.
		T pm = panelList.Find(x => x.GetType() == typeof(T)) as T;	// this might find the first element and on second call will find the next elem
		panelList.Remove(pm);
		
		return pm;
	}
	#endregion
	
	#region Lockdown settings
	public void Lock(bool isLocked)
	{
		if(isLocked)
		{
			noTouchFilter.collider.enabled = true;
			// highestDepth only grows during inserts, so the filter always ends up above every
			// panel pushed so far.
			noTouchFilter.depth = highestDepth + depthStep;
		}
		else
		{
			noTouchFilter.collider.enabled = false;
		}
	}
	
	public void BeginQueue()
	{
		waitForFade = true;
	}
	
	public void EndQueue()
	{
		waitForFade = false;
	}
	#endregion
	
	#region Error handlers
	bool IsDuplicate(string panelName)
	{
		bool isDuplicate = false;
		
		if(displayedPanelList.Count > 0)
		{
			for(int i = 0; i < displayedPanelList.Count; i++)
			{
				// Popups may appear several times, so they are left out of the duplicate check.
				if(displayedPanelList[i] is UIPopupManager)
				continue;			// ignore panels of this type
				
				if(displayedPanelList[i].name == panelName)
				{
					Debug.LogWarning("The panel " + panelName + " cannot be inserted twice on the same rack. Consider making a duplicate of it under a different name.");
					isDuplicate = true;
				}
			}
		}
		
		return isDuplicate;
	}
	#endregion
	
	#region Queries
	/// <summary>
	/// Checks if the specified panel is currently displayed on the rack.
	/// </summary>
	/// <param name="panelName"> Panel name to check for. </param>
	/// <returns> Whether the panel is currently displayed or not. </returns>
	public bool IsActive<T>(string panelName) where T : UIPanelManager
	{
		T pm = Find(panelName) as T;
		if(!pm)
		{
			Debug.LogWarning(panelName + " Not Found.");
			return false;
		}
		
		if(pm.isActive)
		{
			return true;
		}
		
		return false;
	}
	#endregion
	
	#region Coroutines
	IEnumerator InsertPanelCoroutine(UIPanelManager pm, int atDepth, int tweenGroup)
	{
		// check if duplicate first and safely abort operation if so
		if(this.IsDuplicate(pm.name))
		{
			Debug.LogWarning("Operation cancelled.");
			yield break;
		}
		
		// wait till there are no more fading panels
		if(waitForFade && !pm.crossFade)
		{
			while(this.sceneFadeCount > 0)
			{
				yield return null;
			}
		}

		UIPanel panel = pm.panel;
		
		// Records the highest depth ever assigned; Lock uses it to place the touch filter.
		if(highestDepth < atDepth + pm.offsetDepth)
		{
			highestDepth = atDepth + pm.offsetDepth;
		}
		
		// lockdown all
		this.Lock(true);
		
		// set the depth after calculation
		if(atDepth != -1)
		{
			panel.depth = atDepth + pm.offsetDepth;

			if(pm.hasNestedPanels)
			{
				pm.AdjustRelativeDepths();
			}
		}

		displayedPanelList.Add(pm);
		
		// sort depths - ascending order
		displayedPanelList.Sort(delegate (UIPanelManager pm1, UIPanelManager pm2) 
		{
			return pm1.panel.depth.CompareTo(pm2.panel.depth);
		});
		
		// Activated before the transition so the tweeners on the object can run.
		pm.gameObject.SetActive(true);	// make it active first since if pooled, this prevents undesired events on awake
		pm.isActive = true;
		
		// trigger transitions
		++globalFadeCount;
		// Paired with the decrement in UIPanelManager.OnFadeAnimationComplete.
		++sceneFadeCount;
		
		pm.SendMessage("OnInsertStart");
		Debug.Log("Insert start: " + panel.name);
		pushTransition.Execute(panel, tweenGroup);
		
		// wait for animation to finish - use sceneFadeCount as condition
		while(sceneFadeCount > 0)
		{
			yield return null;
		}
		
		pm.SendMessage("OnInsertComplete");
		Debug.Log("Insert complete: " + pm.name);
		
		// normalize
		this.Lock(false);
		
		// debug info
		this.Info();
	}
	
	IEnumerator RemovePanelCoroutine(UIPanelManager pm, int tweenGroup)
	{
		// wait till there are no more fading panels
		if(waitForFade)
		{
			while(this.sceneFadeCount > 0)
			{
				yield return null;
			}
		}

		UIPanel panel = pm.panel;
		
		// lockdown all
		this.Lock(true);
		
		// use this condition for defining the counters
		++globalFadeCount;
		++sceneFadeCount;

		// raise delegate
		pm.SendMessage("OnRemoveStart");
		Debug.Log("Removal start: " + panel.name);
		
		popTransition.Execute(panel, tweenGroup);
		
		// wait for animation to finish - use sceneFadeCount as condition
		while(sceneFadeCount > 0)
		{
			yield return null;
		}
		
		pm.SendMessage("OnRemoveComplete");
		Debug.Log("Removal complete: " + pm.name);
		
		if(!pm.keepEnabled)
			panel.gameObject.SetActive(false);
		
		pm.isActive = false;
		
		// normalize
		this.Lock(false);
		
		// debug info
		this.Info();
	}
	
	IEnumerator HideActivePanelCoroutine(UIPanelManager pm)
	{
		// wait till there are no more fading panels
		if(waitForFade)
		{
			while(this.sceneFadeCount > 0)
			{
				yield return null;
			}
		}
		
		UIPanel panel = pm.panel;
		
		// lockdown all
		this.Lock(true);
		
		++globalFadeCount;
		++sceneFadeCount;
		
		// Group 100 is used only for hiding kept-enabled panels, and those tweeners are reset
		// below so the panel can animate in again later.
		popTransition.Execute(pm.GetComponent<UIPanel>(), 100);
		
		// wait for animation to finish - use sceneFadeCount as condition
		while(sceneFadeCount > 0)
		{
			yield return null;
		}
		
		pm.gameObject.SetActive(false);
		
		// reset all tweeners
		UITweener[] tweeners = panel.GetComponents<UITweener>();
		for(int i = 0; i < tweeners.Length; i++)
		{
			if(tweeners[i].tweenGroup == 100)
				tweeners[i].ResetToBeginning();
		}
		
		// normalize
		this.Lock(false);
	}
	#endregion

	public void ReferencesChildUiPanelManager()
	{
		Debug.Log ("UIManager");

		List<UIPanelManager> dst_child_pm = new List<UIPanelManager>();
		
		UIPanelManager[] findUIPanelManager = gameObject.transform.GetComponentsInChildren<UIPanelManager>(true);
		foreach( UIPanelManager ui_panel in findUIPanelManager )
		{
			dst_child_pm.Add(ui_panel);
		}
		// Replaces the registered list with every UIPanelManager below this object, inactive ones
		// included.
		panelList = dst_child_pm;
	}
}
