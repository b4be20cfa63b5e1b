using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Tests.Server
{
	/// <summary>
	/// What a scene file would hold, built by hand for the tests that press a panel's buttons: child
	/// objects with their widgets, inspector fields the code keeps private, and a panel registered
	/// in a UIManager.
	/// </summary>
	internal static class SceneParts
	{
		/// <summary>A new child object of the parent carrying a T.</summary>
		public static T Child<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}

		/// <summary>Adds the panel to the UIManager's registered panels, as the scene file lists it.</summary>
		public static void Register(UIManager ui, UIPanelManager panel)
		{
			FieldInfo f = typeof(UIManager).GetField("panelList", BindingFlags.Instance | BindingFlags.NonPublic);
			List<UIPanelManager> list = (List<UIPanelManager>)f.GetValue(ui);
			if (list == null)
			{
				list = new List<UIPanelManager>();
				f.SetValue(ui, list);
			}
			list.Add(panel);
			panel.sceneUI = ui;
		}
	}
}
