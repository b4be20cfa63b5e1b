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

		/// <summary>Sets an inspector field ([SerializeField], possibly private or inherited).</summary>
		public static void Set(object target, string name, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					f.SetValue(target, value);
					return;
				}
			}
			throw new MissingFieldException(target.GetType().Name, name);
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
