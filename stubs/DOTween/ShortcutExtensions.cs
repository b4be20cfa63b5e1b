// Stand-in for DOTween's shortcut extensions (DG.Tweening.ShortcutExtensions) on Transform and Material: each sets its end value at once.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		/// <summary>
		/// Unlike DOTween, which moves the transform over the given duration, this stub and the
		/// other shortcuts here set the end value at once and ignore duration.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			target.position = endValue;
			return new Tweener(target);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			Vector3 position = target.position;
			position.y = endValue;
			target.position = position;
			return new Tweener(target);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			Vector3 position = target.localPosition;
			position.x = endValue;
			target.localPosition = position;
			return new Tweener(target);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			Vector3 position = target.localPosition;
			position.y = endValue;
			target.localPosition = position;
			return new Tweener(target);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			target.localScale = endValue;
			return new Tweener(target);
		}

		/// <summary>A punch ends where it started.</summary>
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			return new Tweener(target);
		}

		/// <summary>A shake ends where it started.</summary>
		public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping = false)
		{
			return new Tweener(target);
		}

		/// <summary>Ends on the last point of the path.</summary>
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
		{
			target.position = path[path.Length - 1];
			return new Tweener(target);
		}

		public static void DOKill(this Transform target)
		{
			DOTween.Kill(target);
		}

		public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
		{
			target.SetColor(property, endValue);
			return new Tweener(target);
		}
	}
}
