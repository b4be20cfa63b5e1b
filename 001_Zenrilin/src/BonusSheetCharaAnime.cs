/*
 * Plays a hat-throw stamp sequence toward a target. Init stores the target and completion callback
 * and hooks the animation event's hatThrowAction. HatThrow then tweens the hat to the target,
 * Stamp spawns the stamp animation there, and OnComprete runs the callback and destroys the stamp
 * and this object.
 */
using UnityEngine;
using System.Collections;
using Assets.Common.Scripts.Util;

public class BonusSheetCharaAnime : MonoBehaviour {

	private const string		StampResourcePath = "Prefabs/Gacha/BonusStampAnime";
	
	[SerializeField]
	private BonusSheetCharaAnimeEvent		charaAnimeEvent;
	
	[SerializeField]
	private GameObject						hat;
	
	private Transform						target;
	private System.Action					completeAction;
	
	private GameObject						stampObject;

	public void Init(Transform target, System.Action completeAction) {
		this.target = target;
		this.completeAction = completeAction;
		
		charaAnimeEvent.hatThrowAction = HatThrow;
	}

	public void HatThrow() {
		hat.SetActive(true);
		
		Hashtable hashTable = new Hashtable();
		hashTable.Add("x", target.position.x);
		hashTable.Add("y", target.position.y);
		hashTable.Add("time", 0.5f);
		hashTable.Add("easetype", iTween.EaseType.linear);
		// iTween calls Stamp by name on this gameObject when the move ends, so renaming Stamp
		// breaks the chain.
		hashTable.Add("oncomplete", "Stamp");
		hashTable.Add("oncompletetarget", this.gameObject);
		
		// Only x and y are tweened, over 0.5 seconds.
		iTween.MoveTo(hat.gameObject, hashTable);
	}

	public void Stamp() {
		hat.SetActive(false);
		
		stampObject = NGUITools.AddChild(this.gameObject, Resources.Load<GameObject>(StampResourcePath));
		stampObject.transform.position = target.position;
		
		AnimationControllerBasic anim = stampObject.GetComponent<AnimationControllerBasic>();
		// The stamp animation's completion drives the final cleanup.
		anim.completeAction = OnComprete;
		
		Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.AnimHit);
	}

	public void OnComprete() {
		if (completeAction != null) completeAction();
		if (stampObject != null) NGUITools.Destroy(stampObject);
		
		// Destroying itself makes each instance single-use.
		NGUITools.Destroy(this.gameObject);
	}
}
