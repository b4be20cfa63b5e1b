using System;
using System.Reflection;
using Tests.Support;
using UnityEngine;

namespace Tests.Rules
{
	/// <summary>
	/// A rules test on a clean engine with the base scene built (BaseScene.Build), so that
	/// Singleton&lt;SystemManager&gt;.Instance is the base scene's, with its own MasterData.
	/// </summary>
	public abstract class RulesTest : TestEngine
	{
		protected RulesTest()
		{
			BaseScene.Build();
		}

		/// <summary>The base scene's master data, which each test fills as the server's answers would.</summary>
		protected static MasterData Master
		{
			get { return Singleton<SystemManager>.Instance.masterData; }
		}
	}

	/// <summary>
	/// Inspector fields and the state the game's own loaders set, which the code keeps private or
	/// protected: set and read as the engine's serializer would.
	/// </summary>
	static class Fields
	{
		public static void Set(object target, string name, object value)
		{
			Find(target, name).SetValue(target, value);
		}

		public static T Get<T>(object target, string name)
		{
			return (T)Find(target, name).GetValue(target);
		}

		static FieldInfo Find(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					return f;
				}
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}
	}
}
