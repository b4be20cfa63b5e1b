/*
 * Mirrors EvolutionSound: each public method plays one party sound effect through the
 * SoundController singleton, with the last one playing the fusion result sound.
 */
using System.Security.Cryptography;
using SpicyPixel.Threading;
using JsonFx.Json;

public class FusionSound : UnityEngine.MonoBehaviour {
	/// <summary>
	/// These first three sounds match EvolutionSound's.
	/// </summary>
	public void PlaySoundSpotCharacter(){ Singleton<SoundController>.Instance.Effect.Play_Party(SoundConst.SoundEffectDetail_Party.SpotCharacter); }
	public void PlaySoundCardAdvent(){ Singleton<SoundController>.Instance.Effect.Play_Party(SoundConst.SoundEffectDetail_Party.CardAdvent); }
	public void PlaySoundCardAbsorption(){ Singleton<SoundController>.Instance.Effect.Play_Party(SoundConst.SoundEffectDetail_Party.CardAbsorption); }
	public void PlaySoundFusionResult(){ Singleton<SoundController>.Instance.Effect.Play_Party(SoundConst.SoundEffectDetail_Party.FusionResult); }
}
