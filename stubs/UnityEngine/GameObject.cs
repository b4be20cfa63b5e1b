// Stand-in for the Unity engine's GameObject: a named holder of components in the transform hierarchy, with activation, tags, layers, lookup by name, tag and type, and messages by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform transformComponent;
		internal bool activeSelfFlag = true;
		internal string tagValue = "Untagged";
		internal int layerValue;
		internal bool isTemplate;
		internal bool live;
		internal bool destroying;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
			Engine.RefreshActivation(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) {
				AddComponent(t);
			}
		}

		// A GameObject that is not yet active in the scene: Instantiate's copies before they are
		// complete, and the templates Resources.Load hands out.
		internal GameObject(string name, bool activate)
		{
			this.name = name;
			transformComponent = new Transform();
			Attach(transformComponent);
			Engine.gameObjects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				Engine.behaviours.Add(mb);
			}
		}

		public Transform transform {
			get { return transformComponent; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return activeSelfFlag; }
		}

		public bool activeInHierarchy {
			get { return Engine.IsLive(this); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) {
				return;
			}
			activeSelfFlag = value;
			Engine.RefreshActivation(this);
		}

		public string tag {
			get { return tagValue; }
			set { tagValue = value; }
		}

		public int layer {
			get { return layerValue; }
			// Any int is stored, unlike Unity, which accepts only layers 0 to 31 and logs an error
			// for others.
			set { layerValue = value; }
		}

		// ---- components ----

		public Component AddComponent(Type componentType)
		{
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType) || componentType == typeof(Transform)) {
				Debug.LogError("AddComponent asking for invalid type " + componentType.Name);
				return null;
			}
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type required in rc.types) {
					if (required != null && !required.IsAbstract && GetComponent(required) == null) {
						AddComponent(required);
					}
				}
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (live) {
				Engine.Activated(c);
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (!c.isDestroyed && type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components) {
				if (!c.isDestroyed && (c.GetType().Name == type || c.GetType().FullName == type)) {
					return c;
				}
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in components) {
				if (!c.isDestroyed && type.IsInstanceOfType(c)) {
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Cast<T>(GetComponents(typeof(T)));
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !ActiveChain()) {
				return null;
			}
			Component c = GetComponent(type);
			if (c != null) {
				return c;
			}
			foreach (Transform child in transformComponent.children) {
				c = child.go.GetComponentInChildren(type, includeInactive);
				if (c != null) {
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T), false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}

		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !ActiveChain()) {
				return;
			}
			found.AddRange(GetComponents(type));
			foreach (Transform child in transformComponent.children) {
				child.go.CollectInChildren(type, includeInactive, found);
			}
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Cast<T>(GetComponentsInChildren(typeof(T), false));
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transformComponent; t != null; t = t.parentTransform) {
				if (!t.go.ActiveChain()) {
					continue;
				}
				Component c = t.go.GetComponent(type);
				if (c != null) {
					return c;
				}
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		// Whether this object and its parents are active, whether or not it is in the scene.
		internal bool ActiveChain()
		{
			for (Transform t = transformComponent; t != null; t = t.parentTransform) {
				if (!t.go.activeSelfFlag) {
					return false;
				}
			}
			return true;
		}

		internal static T[] Cast<T>(Component[] found)
		{
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++) {
				result[i] = (T)(object)found[i];
			}
			return result;
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}

		public Collider collider {
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		// ---- messages ----

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			SendMessage(methodName, value, true, options);
		}

		internal void SendMessage(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (live) {
				foreach (Component c in components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.isDestroyed && Engine.SendWithValue(mb, methodName, value, hasValue)) {
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			BroadcastMessage(methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			BroadcastMessage(methodName, value, true, options);
		}

		internal void BroadcastMessage(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			// The options argument is dropped here: every level is sent with DontRequireReceiver,
			// so nothing is logged when no object in the hierarchy receives the message, unlike
			// Unity, which logs an error for RequireReceiver when the broadcast finds no receiver.
			SendMessage(methodName, value, hasValue, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in transformComponent.children.ToArray()) {
				child.go.BroadcastMessage(methodName, value, hasValue, SendMessageOptions.DontRequireReceiver);
			}
		}

		// ---- find ----

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject go in Engine.gameObjects.ToArray()) {
				if (go.live && MatchesPath(go, path, rooted)) {
					return go;
				}
			}
			return null;
		}

		static bool MatchesPath(GameObject go, string[] path, bool rooted)
		{
			Transform t = go.transformComponent;
			int first = rooted ? 1 : 0;
			for (int i = path.Length - 1; i >= first; i--) {
				if (t == null || t.go.name != path[i]) {
					return false;
				}
				if (i > first) {
					t = t.parentTransform;
				}
			}
			return !rooted || t.parentTransform == null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws
			// because the tag is unknown; this stub has no list of defined tags.
			foreach (GameObject go in Engine.gameObjects.ToArray()) {
				if (go.live && go.tagValue == tag) {
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws because the tag is unknown.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.gameObjects.ToArray()) {
				if (go.live && go.tagValue == tag) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}
}
