// Stand-in for the Unity engine's Component and Behaviour: a part of a GameObject that forwards the lookups to it; a Behaviour can be enabled and disabled.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject {
			get { return go; }
		}

		public Transform transform {
			get { return go == null ? null : go.transformComponent; }
		}

		public override string name {
			get { return go == null ? base.name : go.name; }
			set {
				if (go == null) {
					base.name = value;
				} else {
					go.name = value;
				}
			}
		}

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		public Component GetComponent(Type type)
		{
			return go.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return go.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return go.GetComponents<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return go.GetComponents(type);
		}

		public Component GetComponentInChildren(Type type)
		{
			return go.GetComponentInChildren(type);
		}

		public T GetComponentInChildren<T>()
		{
			return go.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return go.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return go.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public Component GetComponentInParent(Type type)
		{
			return go.GetComponentInParent(type);
		}

		public T GetComponentInParent<T>()
		{
			return go.GetComponentInParent<T>();
		}

		public Camera camera {
			get { return go.camera; }
		}

		public Animation animation {
			get { return go.animation; }
		}

		public Collider collider {
			get { return go.collider; }
		}

		public Renderer renderer {
			get { return go.renderer; }
		}

		public void SendMessage(string methodName)
		{
			go.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			go.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			go.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			go.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName)
		{
			go.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			go.BroadcastMessage(methodName, value);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			go.BroadcastMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		// Set while the behaviour is active and enabled, i.e. between its OnEnable and OnDisable.
		internal bool enabledState;
		internal bool awoken;
		internal bool started;

		public bool enabled {
			get { return enabledFlag; }
			// Only a MonoBehaviour reacts to the change, with OnEnable or OnDisable. For any other
			// Behaviour, such as Animator, only the flag is stored, whereas Unity also stops or
			// resumes that built-in component's own work.
			set {
				if (enabledFlag == value) {
					return;
				}
				enabledFlag = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || go == null || !go.live || !awoken || isDestroyed) {
					return;
				}
				if (value && !enabledState) {
					enabledState = true;
					Engine.Send(mb, "OnEnable");
				} else if (!value && enabledState) {
					enabledState = false;
					Engine.Send(mb, "OnDisable");
				}
			}
		}

	}
}
