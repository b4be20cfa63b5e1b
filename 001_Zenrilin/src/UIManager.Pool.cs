using UnityEngine;
using PathologicalGames;

/// <summary>
/// Panels spawned from a pool, and the Insert and Push forms the scenes call besides the ones in
/// UIManager.cs; each hands on to those.
/// </summary>
public partial class UIManager
{
	/// <summary>
	/// Tween groups for Clear: Consistency pops every panel with the same tween group as Pop.
	/// </summary>
	public static class OverWriteType
	{
		public const int Consistency = 2;
	}

	#region Panel handlers
	/// <summary>
	/// Insert a panel by type at the given depth.
	/// </summary>
	public T Insert<T>(int atDepth, int tweenGroup = 1) where T : UIPanelManager
	{
		// Throws a NullReferenceException rather than returning null when no panel of type T is
		// registered, as Push<T>(int) does.
		return Insert<T>(panelList.Find(panel => panel.GetType() == typeof(T)).name, atDepth, tweenGroup);
	}

	/// <summary>
	/// Insert at a depth given as a draw order (ZenrilinCode.DrawOrder and the like).
	/// </summary>
	public T Insert<T>(string panelName, uint atDepth, int order = 1) where T : UIPanelManager
	{
		return Insert<T>(panelName, (int)atDepth, order);
	}

	/// <summary>
	/// Insert at the next depth with the tween group given as a SceneController.Order. The order is
	/// a long only so that this form is told apart from Insert&lt;T&gt;(string, int, int), which
	/// takes a plain int.
	/// </summary>
	public T Insert<T>(string panelName, long order) where T : UIPanelManager
	{
		return Insert<T>(panelName, CalculateNextDepth(), (int)order);
	}

	/// <summary>
	/// Push with the tween group given as a SceneController.Order; a long for the same reason as
	/// in Insert&lt;T&gt;(string, long).
	/// </summary>
	public T Push<T>(string panelName, long order) where T : UIPanelManager
	{
		return Push<T>(panelName, (int)order);
	}

	UIPanelManager LoadFromPool(string poolName, string panelName, int atDepth, int tweenGroup)
	{
		UIPanelManager pm = null;
		
		Debug.LogWarning("Spawning new " + panelName + " from pool " + poolName + "...");
		
		Transform panelTransform = PoolManager.Pools[poolName].Spawn(panelName);
		
		if(panelTransform == null)
		{
			Debug.LogError(panelName + " was not found inside the pool " + poolName + ". Returning null...");
			return null;
		}
		
		GameObject panelObject = panelTransform.gameObject;
		panelObject.SetActive(false);
		panelObject.name = panelName;
		
		pm = panelObject.GetComponent<UIPanelManager>();
		// Registered before Insert, since Insert only finds panels already in panelList.
		panelList.Add(pm);	// register
		
		pm.sceneUI = this;
		this.Insert(pm.name, atDepth, tweenGroup);
		
		return pm;
	}
	#endregion
}
