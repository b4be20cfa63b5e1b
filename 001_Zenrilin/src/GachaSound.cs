/*
 * Exposes four public methods, each of which plays one gacha sound effect (AnimShowGirl,
 * AnimTrumpIn, AnimTrumpOut, AnimRarityStar) through the shared SoundController; the class holds
 * no state.
 */
using UnityEngine;

public class GachaSound : MonoBehaviour
{
	public void PlaySoundShowGirl()
	{
		Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.AnimShowGirl);
	}
	
	public void PlaySoundTrumpIn()
	{
		Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.AnimTrumpIn);
	}
	
	public void PlaySoundTrumpOut()
	{
		Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.AnimTrumpOut);
	}
	
	public void PlaySoundRarityStar()
	{
		Singleton<SoundController>.Instance.Effect.Play_Gacha(SoundConst.SoundEffectDetail_Gacha.AnimRarityStar);
	}
}
