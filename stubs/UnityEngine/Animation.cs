// Stand-in for the Unity engine's animation and particle types: they keep what is set and animate nothing, so an animation is never playing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}

	public class RuntimeAnimatorController : Object
	{
		internal AnimationClip[] animationClips = new AnimationClip[0];
	}

	public class AnimationClipPair
	{
		public AnimationClip originalClip;
		public AnimationClip overrideClip;
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();
		RuntimeAnimatorController controller;

		public RuntimeAnimatorController runtimeAnimatorController {
			get { return controller; }
			set {
				controller = value;
				animationClips = value == null ? new AnimationClip[0] : value.animationClips;
			}
		}

		public AnimationClip this[string name] {
			get {
				AnimationClip clip;
				return overrides.TryGetValue(name, out clip) ? clip : null;
			}
			set { overrides[name] = value; }
		}

		// The clips of the controller, each with its override if one is set under its name.
		public AnimationClipPair[] clips {
			get {
				List<AnimationClipPair> pairs = new List<AnimationClipPair>();
				foreach (AnimationClip clip in animationClips) {
					AnimationClipPair pair = new AnimationClipPair();
					pair.originalClip = clip;
					pair.overrideClip = clip == null ? null : this[clip.name];
					pairs.Add(pair);
				}
				return pairs.ToArray();
			}
		}
	}

	public class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string>();

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		public void ResetTrigger(string name)
		{
			triggers.Remove(name);
		}
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Always false here, while Unity reports true for as long as a clip is playing.
		/// </summary>
		public bool isPlaying {
			get { return false; }
		}

		/// <summary>
		/// Nothing is played and true is always returned; Unity's Play returns false when it has no
		/// clip to play.
		/// </summary>
		public bool Play()
		{
			return true;
		}

		public bool Play(string animation)
		{
			return true;
		}

		public void Stop()
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Clear()
		{
		}

		public void Simulate(float t, bool withChildren, bool restart)
		{
		}
	}
}
