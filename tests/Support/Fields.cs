using System;
using System.Reflection;

namespace Tests
{
	/// <summary>
	/// Inspector fields and the state the game's own loaders set, which the code keeps private or
	/// protected (possibly inherited): set and read as the engine's serializer would.
	/// </summary>
	static class Fields
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Sets a field, or else a property, of that name.</summary>
		public static void Set(object target, string name, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Flags);
				if (f != null)
				{
					f.SetValue(target, value);
					return;
				}
				PropertyInfo p = t.GetProperty(name, Flags);
				if (p != null)
				{
					p.SetValue(target, value);
					return;
				}
			}
			throw new MissingMemberException(target.GetType().Name, name);
		}

		public static T Get<T>(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Flags);
				if (f != null)
				{
					return (T)f.GetValue(target);
				}
			}
			throw new MissingFieldException(target.GetType().Name, name);
		}
	}
}
