// Stand-in for the Unity engine's Object: the base of every engine object, with Unity's null semantics for destroyed objects, Destroy, Instantiate and the Find calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId = 1;

		int instanceId;
		string objectName = "";
		internal bool isDestroyed;

		public Object()
		{
			instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
		}

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null) {
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		internal static bool IsAlive(Object o)
		{
			return (object)o != null && !o.isDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) {
				return true;
			}
			bool aAlive = IsAlive(a);
			bool bAlive = IsAlive(b);
			if (!aAlive && !bAlive) {
				return true;
			}
			return false;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		// ---- destroy ----

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		// Scenes are only ever added here, never unloaded, so every object already survives.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		// ---- instantiate ----

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!IsAlive(original)) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if (source == null && original is Component) {
				source = ((Component)original).go;
			}
			if (source == null) {
				// The memberwise copy shares reference-type fields, such as arrays and lists, with
				// the original. Unity instead copies the object's serialized fields into a new
				// instance.
				Object copy = (Object)original.MemberwiseClone();
				copy.instanceId = System.Threading.Interlocked.Increment(ref nextInstanceId);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			root.name = source.name + "(Clone)";
			if (place) {
				root.transform.localPosition = position;
				root.transform.localRotation = rotation;
			}
			Engine.RefreshActivation(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.tagValue = source.tagValue;
			copy.layerValue = source.layerValue;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.isDestroyed) {
					continue;
				}
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CopyTree(child.go, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			Behaviour b = source as Behaviour;
			if (b != null) {
				((Behaviour)copy).enabledFlag = b.enabledFlag;
			}
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				// Every instance field not marked NonSerialized is copied, private fields and
				// dictionaries included. Unity copies only the fields it serializes: public ones
				// and those marked SerializeField, of types it can serialize. Its other fields
				// start at their initial values in Unity's clone.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						continue;
					}
					f.SetValue(copy, CopyValue(f.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType) {
					for (int i = 0; i < copy.Length; i++) {
						copy.SetValue(CopyValue(copy.GetValue(i), map), i);
					}
				}
				return copy;
			}
			if (value != null && value.GetType().IsGenericType) {
				Type g = value.GetType().GetGenericTypeDefinition();
				if (g == typeof(List<>)) {
					IList copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in (IList)value) {
						copy.Add(CopyValue(item, map));
					}
					return copy;
				}
				if (g == typeof(Dictionary<,>)) {
					return Activator.CreateInstance(value.GetType(), value);
				}
			}
			return value;
		}

		// ---- find ----

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.gameObjects.ToArray()) {
				if (!go.live) {
					continue;
				}
				if (type.IsInstanceOfType(go)) {
					return go;
				}
				foreach (Component c in go.components) {
					if (!c.isDestroyed && type.IsInstanceOfType(c)) {
						return c;
					}
				}
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.gameObjects.ToArray()) {
				if (!go.live) {
					continue;
				}
				if (type.IsInstanceOfType(go)) {
					found.Add(go);
				}
				foreach (Component c in go.components) {
					if (!c.isDestroyed && type.IsInstanceOfType(c)) {
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] found = FindObjectsOfType(typeof(T));
			T[] result = new T[found.Length];
			Array.Copy(found, result, found.Length);
			return result;
		}
	}
}
