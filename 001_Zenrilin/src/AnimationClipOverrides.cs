/*
 * Swaps clips in an Animator by wrapping its controller in an AnimatorOverrideController built
 * from a serialized list of name-to-clip pairs. OverideMotionByName queues more pairs, loading
 * each clip from Resources. Init applies every queued pair and then empties the list, so pairs
 * added after an Init take effect only at the next Init call.
 */
using System.Collections.Generic;
using UnityEngine;



public class AnimationClipOverrides : MonoBehaviour {

	Animator _animator;

	[SerializeField]
	List<AnimationClipOverride> clipOverrides;

	#region Monobehaviour Functions

	void Awake () 
	{
	}

	void Start () {
	}

	#endregion
	
	#region Functions

	public void Init (Animator animator)
	{
		_animator = animator;

		var overrideController = new AnimatorOverrideController ();
		overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;

		foreach (var item in clipOverrides)
		{
			// Each key names a clip in the wrapped controller; a later pair with the same name
			// replaces the earlier one.
			overrideController[item.clipNamed] = item.overrideWith;
		}

		animator.runtimeAnimatorController = overrideController;

		// Init直後にリストを初期化する
		clipOverrides.Clear();
	}

	public void OverideMotionByName(string previousMotion, string newMotion)
	{
		// An empty new motion name queues nothing.
		if (newMotion == string.Empty)
		{
			return;
		}

		AnimationClipOverride clipOverride = new AnimationClipOverride();
		clipOverride.clipNamed = previousMotion;
		clipOverride.overrideWith = GetMotionFormRessources(newMotion);
		clipOverrides.Add (clipOverride);
	}

	private AnimationClip GetMotionFormRessources(string motionName)
	{
		// Clips are looked up under Resources/Animations; a missing clip is only logged, and the
		// null result is still queued.
		AnimationClip newAnimationClip = Resources.Load<AnimationClip> ("Animations/" + motionName);
		if (newAnimationClip == null) {
			Debug.LogWarning ("No animation clip of name:" + motionName);
		}

		return newAnimationClip;
	}

	#endregion

	#region Debug
	
		/// <summary>
		/// DebugUses
		/// </summary>
	public void LogAllAnimation()
	{
		var ao = new AnimatorOverrideController {
			runtimeAnimatorController = _animator.runtimeAnimatorController
		};
		var anims = ao.clips;

		foreach (var anim in anims)
		{
			Debug.Log(anim.originalClip.name);
		}
	}

	#endregion
	
	#region Classes

	[System.Serializable]
	class AnimationClipOverride 
	{
		public string clipNamed;
		public AnimationClip overrideWith;
	}

	#endregion

}
