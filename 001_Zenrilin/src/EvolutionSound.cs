/*
 * Plays party sound effects through the shared SoundController's Effect player, one public
 * parameterless method per sound, so each sound can be fired by a method call on this component.
 */
using System.Security.Cryptography;
using SpicyPixel.Threading;
using JsonFx.Json;

public class EvolutionSound : UnityEngine.MonoBehaviour {
	public void PlaySoundSpotCharacter(){ Singleton<SoundController>.Instance.Effect.Play_Party(SoundConst.SoundEffectDetail_Party.SpotCharacter); }
	public void PlaySoundCardAdvent(){ Singleton<SoundController>.Instance.Effect.Play_Party(SoundConst.SoundEffectDetail_Party.CardAdvent); }
	public void PlaySoundCardAbsorption(){ Singleton<SoundController>.Instance.Effect.Play_Party(SoundConst.SoundEffectDetail_Party.CardAbsorption); }
	/// <summary>
	/// Only this last method differs from FusionSound, which plays FusionResult instead.
	/// </summary>
	public void PlaySoundEvolutionResult(){ Singleton<SoundController>.Instance.Effect.Play_Party(SoundConst.SoundEffectDetail_Party.EvolutionResult); }
}
