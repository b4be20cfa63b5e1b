/*
 * Receives animation events. Each method plays a gacha sound effect, and HatThrow also forwards to
 * hatThrowAction.
 */
using UnityEngine;

public class BonusSheetCharaAnimeEvent : MonoBehaviour {

	public System.Action hatThrowAction;
	
	public void HatThrow() {
		// Until an action is registered, HatThrow plays no sound and does nothing.
		if (hatThrowAction != null) {
			Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.AnimThrow);
			
			hatThrowAction();
		}
	}
	
	public void HighJump() {
		Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.AnimJumpHigh);
	}
	
	public void LowJump() {
		Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.AnimJumpLow);
	}
	
	public void Rolling() {
		Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.AnimSuffle);
	}
}
