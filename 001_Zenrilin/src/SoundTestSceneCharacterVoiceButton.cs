/*
 * One character-voice button on the sound test panel. It keeps its voice type and the last
 * accepted character id, prepares that voice when the id is set, and plays it on Play.
 */
using UnityEngine;
using System.Linq;

public class SoundTestSceneCharacterVoiceButton : MonoBehaviour {

	private SoundConst.SoundVoiceType VoiceType;
	private int _characterId;

	public void Initialize( SoundConst.SoundVoiceType sceneMusic ){
		this.VoiceType = sceneMusic;
	}

	public void SetCharacterId(int characterId){
		// An id missing from the character master returns early, keeping the previous id and
		// prepared voice. _characterId is 0 until a valid id arrives.
		if (SystemManager.Instance.masterData.CharacterMaster.All(x=>x.CharacterId != characterId)){
			return;
		}

		_characterId = characterId;
		var character = SystemManager.Instance.masterData.CharacterMaster.First (x => x.CharacterId == characterId);
		SoundController.Instance.Voice.SetVoice (VoiceType, characterId, character.CharacterGroupId);
	}

	public void Play(){
		SoundController.Instance.Voice.PlayVoice (VoiceType, _characterId);
	}
}
