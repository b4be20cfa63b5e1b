// Stand-in for DOTween (DG.Tweening.DOTween, Tweener): a tween sets its end value at once and calls its OnComplete callback on a later frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public enum Ease { Unset, OutQuad, InQuart, InOutBack, InCirc }
	public enum LoopType { Yoyo }
	public enum PathType { CatmullRom }
	public enum PathMode { Ignore }

	public static class DOTween
	{
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			setter(endValue);
			return new Tweener(setter.Target, () => setter(startValue));
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			Color startValue = getter();
			setter(endValue);
			return new Tweener(setter.Target, () => setter(startValue));
		}

		/// <summary>Kills the tweens of this target that have not completed: their callbacks are not called.</summary>
		public static void Kill(object target)
		{
			DOTweenRunner.Kill(target);
		}
	}

	/// <summary>A tween that is already at its end value; it completes on the next frame of the runner.</summary>
	public class Tweener
	{
		internal readonly object target;
		readonly System.Action rewind;
		TweenCallback onComplete;
		bool completed;
		internal bool killed;

		internal Tweener(object target, System.Action rewind = null)
		{
			this.target = target;
			this.rewind = rewind;
			DOTweenRunner.Add(this);
		}

		public Tweener OnComplete(TweenCallback action)
		{
			onComplete = action;
			if (completed && action != null)
				action();
			return this;
		}

		public Tweener SetEase(Ease ease)
		{
			return this;
		}

		/// <summary>Infinite loops (-1) never complete; a Yoyo with an even count ends back at the start value.</summary>
		public Tweener SetLoops(int loops, LoopType loopType)
		{
			if (loops < 0)
				DOTweenRunner.Kill(this);
			else if (loopType == LoopType.Yoyo && loops % 2 == 0 && rewind != null)
				rewind();
			return this;
		}

		internal void Complete()
		{
			if (killed)
				return;
			completed = true;
			if (onComplete != null)
				onComplete();
		}
	}

	/// <summary>The hidden object whose Update completes the tweens started before this frame.</summary>
	public class DOTweenRunner : MonoBehaviour
	{
		static DOTweenRunner instance;
		readonly List<Tweener> running = new List<Tweener>();

		internal static void Add(Tweener tween)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				instance = go.AddComponent<DOTweenRunner>();
			}
			instance.running.Add(tween);
		}

		internal static void Kill(object targetOrTween)
		{
			if (instance == null)
				return;
			foreach (Tweener t in instance.running.FindAll(t => ReferenceEquals(t, targetOrTween) || (t.target != null && ReferenceEquals(t.target, targetOrTween))))
			{
				t.killed = true;
				instance.running.Remove(t);
			}
		}

		void Update()
		{
			Tweener[] due = running.ToArray();
			running.Clear();
			foreach (Tweener tween in due)
			{
				try
				{
					tween.Complete();
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}
