// Stand-in for the Unity engine's player loop: the live objects, the messages sent by name, the frame phases, coroutines, invokes and deferred destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal enum FramePhase
	{
		Idle,
		Start,
		Update,
		Coroutines,
		LateUpdate,
		EndOfFrame
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		internal static FramePhase phase = FramePhase.Idle;
		internal static readonly object logLock = new object();

		static readonly Dictionary<(Type, string, int), MethodInfo> messageCache = new Dictionary<(Type, string, int), MethodInfo>();

		internal sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string methodName;
			public double dueTime;
			public int dueFrame;
			public float repeatRate;
			public bool repeating;
		}

		// ---- logging ----

		internal static void Log(string text)
		{
			lock (logLock) {
				Action<string> sink = EngineHost.LogSink;
				if (sink != null) {
					sink(text);
				}
			}
		}

		/// <summary>
		/// Messages, coroutines and invokes are called through reflection, which wraps what they
		/// throw in TargetInvocationException. Unwrapping it logs the exception the game code
		/// threw, as Unity would show it.
		/// </summary>
		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) {
				e = e.InnerException;
			}
			Debug.LogException(e);
		}

		// ---- messages by name ----

		// Finds a method of the given name declared on the type or a base class below MonoBehaviour,
		// taking no parameter, or one parameter when argCount is 1. Cached per type and name.
		internal static MethodInfo FindMessage(Type type, string name, int argCount)
		{
			(Type, string, int) key = (type, name, argCount);
			MethodInfo found;
			lock (messageCache) {
				if (messageCache.TryGetValue(key, out found)) {
					return found;
				}
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition) {
						found = m;
						break;
					}
				}
				if (found != null) {
					break;
				}
			}
			lock (messageCache) {
				messageCache[key] = found;
			}
			return found;
		}

		// Calls a message on a behaviour when it has one; returns whether it had one. An exception is
		// logged. A message that returns an IEnumerator is started as a coroutine.
		internal static bool Send(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMessage(mb.GetType(), name, 0);
			if (m == null) {
				return false;
			}
			Call(mb, m, null);
			return true;
		}

		// SendMessage's lookup: a one-parameter method that takes the value, else a parameterless one.
		internal static bool SendWithValue(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo m = null;
			if (hasValue) {
				m = FindMessage(mb.GetType(), name, 1);
				if (m != null) {
					Type p = m.GetParameters()[0].ParameterType;
					if (value == null ? p.IsValueType : !p.IsInstanceOfType(value)) {
						m = null;
					}
				}
			}
			if (m != null) {
				Call(mb, m, new object[] { value });
				return true;
			}
			m = FindMessage(mb.GetType(), name, 0);
			if (m == null) {
				return false;
			}
			Call(mb, m, null);
			return true;
		}

		static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try {
				object result = m.Invoke(mb, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) {
					mb.StartCoroutine(routine);
				}
			} catch (Exception e) {
				LogException(e);
			}
		}

		// ---- registration and activation ----

		internal static bool IsLive(GameObject go)
		{
			if ((object)go == null || go.isDestroyed) {
				return false;
			}
			Transform t = go.transform;
			while (true) {
				if (t.go.destroying || !t.go.activeSelfFlag) {
					return false;
				}
				if (t.parentTransform == null) {
					return !t.go.isTemplate;
				}
				t = t.parentTransform;
			}
		}

		// Brings the messages of a hierarchy in line with its activity: Awake and OnEnable for what
		// became active, OnDisable (and the end of its coroutines) for what became inactive. The whole
		// hierarchy changes state first, then the messages go out, parents before children.
		internal static void RefreshActivation(GameObject root)
		{
			if ((object)root == null || root.isDestroyed) {
				return;
			}
			List<GameObject> changed = new List<GameObject>();
			CollectChanged(root, changed);
			foreach (GameObject go in changed) {
				bool nowLive = go.live;
				foreach (Component c in go.components.ToArray()) {
					if (go.live != nowLive || go.isDestroyed) {
						break;
					}
					if (nowLive) {
						Activated(c);
					} else {
						Deactivated(c);
					}
				}
			}
		}

		static void CollectChanged(GameObject go, List<GameObject> changed)
		{
			bool nowLive = IsLive(go);
			if (nowLive != go.live) {
				go.live = nowLive;
				changed.Add(go);
			}
			foreach (Transform child in go.transform.children) {
				CollectChanged(child.go, changed);
			}
		}

		internal static void Activated(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.isDestroyed) {
				return;
			}
			if (!mb.awoken) {
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.go.live && mb.enabledFlag && !mb.enabledState && !mb.isDestroyed) {
				mb.enabledState = true;
				Send(mb, "OnEnable");
			}
		}

		internal static void Deactivated(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) {
				return;
			}
			StopCoroutines(mb, null);
			if (mb.enabledState) {
				mb.enabledState = false;
				Send(mb, "OnDisable");
			}
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float delay)
		{
			if (!Object.IsAlive(obj)) {
				return;
			}
			if (delay > 0f) {
				timedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.now + delay));
				return;
			}
			if (!pendingDestroys.Exists(o => ReferenceEquals(o, obj))) {
				pendingDestroys.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj)) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.destroying) {
					return;
				}
				go.destroying = true;
				RefreshActivation(go);
				SendDestroyAndRelease(go);
				if (go.transform.parentTransform != null) {
					RemoveRef(go.transform.parentTransform.children, go.transform);
					go.transform.parentTransform = null;
				}
				return;
			}
			Component c = obj as Component;
			if (c != null) {
				if (c is Transform) {
					Debug.LogError("Destroying the transform component is not allowed.");
					return;
				}
				Deactivated(c);
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken) {
					Send(mb, "OnDestroy");
				}
				Release(c);
				if (c.go != null) {
					RemoveRef(c.go.components, c);
				}
				return;
			}
			obj.isDestroyed = true;
		}

		static void SendDestroyAndRelease(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.isDestroyed) {
					Send(mb, "OnDestroy");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				child.go.destroying = true;
				child.go.live = false;
				SendDestroyAndRelease(child.go);
			}
			foreach (Component c in go.components) {
				Release(c);
			}
			go.isDestroyed = true;
			RemoveRef(gameObjects, go);
		}

		static void Release(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				StopCoroutines(mb, null);
				CancelInvokes(mb, null);
				RemoveRef(behaviours, mb);
			}
			c.isDestroyed = true;
		}

		// Lists of engine objects are searched by reference: a destroyed Object equals every other
		// destroyed Object, as in Unity.
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0) {
				list.RemoveAt(i);
			}
		}

		static void RunDestroys()
		{
			for (int i = timedDestroys.Count - 1; i >= 0; i--) {
				if (timedDestroys[i].Value <= Time.now + 1e-6) {
					Object o = timedDestroys[i].Key;
					timedDestroys.RemoveAt(i);
					Destroy(o, 0f);
				}
			}
			while (pendingDestroys.Count > 0) {
				Object o = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(o);
			}
		}

		// ---- coroutines ----

		internal static int CurrentFrameTarget()
		{
			return Time.frameCount + 1;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName, Coroutine parent)
		{
			if (routine == null) {
				return null;
			}
			if (owner.go == null || !owner.go.live) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			co.parent = parent;
			if (parent != null) {
				parent.child = co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void Step(Coroutine co)
		{
			if (co.done) {
				return;
			}
			co.waitKind = Coroutine.WaitKind.Running;
			bool moved;
			try {
				moved = co.routine.MoveNext();
			} catch (Exception e) {
				LogException(e);
				moved = false;
			}
			if (co.done) {
				return;
			}
			if (!moved) {
				Finish(co, true);
				return;
			}
			SetWait(co, co.routine.Current);
		}

		static void SetWait(Coroutine co, object y)
		{
			co.resumeFrame = CurrentFrameTarget();
			co.waitObject = null;
			if (y == null || y is int || y is float || y is double || y is long || y is short || y is byte || y is uint) {
				co.waitKind = Coroutine.WaitKind.NextFrame;
			} else if (y is WaitForSeconds) {
				co.waitKind = Coroutine.WaitKind.Seconds;
				co.resumeTime = Time.now + ((WaitForSeconds)y).seconds;
			} else if (y is WaitForEndOfFrame) {
				co.waitKind = Coroutine.WaitKind.EndOfFrame;
				bool beforeEnd = phase != FramePhase.Idle && phase != FramePhase.EndOfFrame;
				co.resumeFrame = beforeEnd ? Time.frameCount : Time.frameCount + 1;
			} else if (y is Coroutine) {
				Coroutine other = (Coroutine)y;
				if (other.done) {
					co.waitKind = Coroutine.WaitKind.NextFrame;
				} else {
					co.waitKind = Coroutine.WaitKind.Coroutine;
					co.waitObject = other;
					other.waiters.Add(co);
				}
			} else if (y is IEnumerator) {
				Coroutine nested = StartCoroutine(co.owner, (IEnumerator)y, null, co);
				if (co.done) {
					return;
				}
				if (nested == null || nested.done) {
					co.waitKind = Coroutine.WaitKind.NextFrame;
				} else {
					co.waitKind = Coroutine.WaitKind.Coroutine;
					co.waitObject = nested;
					nested.waiters.Add(co);
				}
			} else if (y is WWW) {
				co.waitKind = Coroutine.WaitKind.Download;
				co.waitObject = y;
			} else if (y is AsyncOperation) {
				co.waitKind = Coroutine.WaitKind.Operation;
				co.waitObject = y;
			} else {
				co.waitKind = Coroutine.WaitKind.NextFrame;
			}
		}

		static void Finish(Coroutine co, bool naturally)
		{
			co.done = true;
			coroutines.Remove(co);
			if (co.child != null && !co.child.done) {
				Finish(co.child, false);
			}
			if (naturally) {
				foreach (Coroutine waiter in co.waiters.ToArray()) {
					if (!waiter.done && waiter.waitKind == Coroutine.WaitKind.Coroutine && waiter.waitObject == co) {
						Step(waiter);
					}
				}
			}
		}

		internal static void StopCoroutine(Coroutine co)
		{
			if (co != null && !co.done) {
				Finish(co, false);
			}
		}

		// Stops the owner's coroutines: all of them when methodName is null, else those started by that name.
		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner == owner && !co.done && (methodName == null || co.methodName == methodName)) {
					Finish(co, false);
				}
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) {
					continue;
				}
				if (endOfFrame) {
					if (co.waitKind == Coroutine.WaitKind.EndOfFrame && Time.frameCount >= co.resumeFrame) {
						Step(co);
					}
					continue;
				}
				switch (co.waitKind) {
				case Coroutine.WaitKind.NextFrame:
					if (Time.frameCount >= co.resumeFrame) {
						Step(co);
					}
					break;
				case Coroutine.WaitKind.Seconds:
					if (Time.frameCount >= co.resumeFrame && Time.now + 1e-6 >= co.resumeTime) {
						Step(co);
					}
					break;
				case Coroutine.WaitKind.Coroutine:
					if (((Coroutine)co.waitObject).done) {
						Step(co);
					}
					break;
				case Coroutine.WaitKind.Download:
					if (Time.frameCount >= co.resumeFrame) {
						((WWW)co.waitObject).WaitUntilDone();
						Step(co);
					}
					break;
				case Coroutine.WaitKind.Operation:
					if (Time.frameCount >= co.resumeFrame && ((AsyncOperation)co.waitObject).isDone) {
						Step(co);
					}
					break;
				}
			}
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate, bool repeating)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.methodName = methodName;
			e.dueTime = Time.now + Math.Max(0f, time);
			e.dueFrame = CurrentFrameTarget();
			e.repeatRate = repeatRate;
			e.repeating = repeating;
			invokes.Add(e);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName)
		{
			invokes.RemoveAll(e => e.owner == owner && (methodName == null || e.methodName == methodName));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName)
		{
			return invokes.Exists(e => e.owner == owner && (methodName == null || e.methodName == methodName));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray()) {
				if (!invokes.Contains(e) || Time.frameCount < e.dueFrame || Time.now + 1e-6 < e.dueTime) {
					continue;
				}
				if (e.repeating) {
					e.dueTime = Time.now + e.repeatRate;
					e.dueFrame = Time.frameCount + 1;
				} else {
					invokes.Remove(e);
				}
				if (e.owner.isDestroyed) {
					invokes.Remove(e);
					continue;
				}
				MethodInfo m = FindMessage(e.owner.GetType(), e.methodName, 0);
				if (m == null) {
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
					invokes.Remove(e);
					continue;
				}
				Call(e.owner, m, null);
			}
		}

		// ---- the frame ----

		static void ForEachBehaviour(Func<MonoBehaviour, bool> when, string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (!mb.isDestroyed && when(mb)) {
					Send(mb, message);
				}
			}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray()) {
					if (!mb.started && mb.enabledState && !mb.isDestroyed) {
						mb.started = true;
						any = true;
						Send(mb, "Start");
					}
				}
			}
		}

		static void RunLoads()
		{
			foreach (AsyncOperation op in pendingLoads.ToArray()) {
				pendingLoads.Remove(op);
				bool loaded = false;
				Func<string, bool> loader = EngineHost.SceneLoader;
				try {
					loaded = loader != null && loader(op.sceneName);
				} catch (Exception e) {
					LogException(e);
					loaded = true;
				}
				if (!loaded) {
					Debug.LogError("Level '" + op.sceneName + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				}
				op.progress = 1f;
				op.isDone = true;
			}
		}

		/// <summary>
		/// The frame has no rendering and no OnGUI phase, which Unity runs between LateUpdate and
		/// the WaitForEndOfFrame coroutines; the host sends OnGUI apart from the frame. Time moves
		/// by the host's fixed FrameStep rather than by the measured frame time as in Unity.
		/// </summary>
		internal static void RunFrame()
		{
			Time.Advance(EngineHost.FrameStep);
			try {
				phase = FramePhase.Start;
				RunLoads();
				RunStarts();
				phase = FramePhase.Update;
				// FixedUpdate is sent exactly once per frame, just before Update. Unity runs it on
				// its own fixed timestep, zero or several times in a frame.
				ForEachBehaviour(mb => mb.started && mb.enabledState, "FixedUpdate");
				ForEachBehaviour(mb => mb.started && mb.enabledState, "Update");
				phase = FramePhase.Coroutines;
				RunCoroutines(false);
				RunInvokes();
				phase = FramePhase.LateUpdate;
				ForEachBehaviour(mb => mb.started && mb.enabledState, "LateUpdate");
				phase = FramePhase.EndOfFrame;
				RunCoroutines(true);
				// Destroys run after the end-of-frame coroutines, so those coroutines still see
				// objects destroyed during this frame as alive. In Unity the destroys happen
				// before rendering, and so before WaitForEndOfFrame resumes.
				RunDestroys();
			} finally {
				phase = FramePhase.Idle;
			}
		}

		// Sends a message with a value to every behaviour of an active object.
		internal static void SendToActive(string message, object value)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) {
				if (!mb.isDestroyed && mb.go != null && mb.go.live) {
					SendWithValue(mb, message, value, true);
				}
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in gameObjects.ToArray()) {
				foreach (Component c in go.components) {
					c.isDestroyed = true;
				}
				go.live = false;
				go.isDestroyed = true;
			}
			gameObjects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			timedDestroys.Clear();
			pendingLoads.Clear();
			phase = FramePhase.Idle;
			Time.ResetClock();
			PlayerPrefs.ClearCache();
			Resources.ClearCache();
		}
	}
}
