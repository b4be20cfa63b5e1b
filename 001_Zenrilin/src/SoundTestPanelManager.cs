/*
 * Builds a sound test panel with one button for each scene-music, voice type and scene-voice enum
 * value, and one slider for each game variable. ChangeMode switches between these lists. The mode
 * string that ChangeMode sets decides what Play does with the text typed into InputID: play music
 * by number or enum name, play a passive skill's song, or load a character icon and bind every
 * character-voice button to that character. Start creates all lists and ends by selecting BGM
 * mode.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;


public class SoundTestPanelManager : UIPanelManager
{
	public UIInput InputID;
	public UILabel Label_Title;
	public GameObject ButtonBgm;
	public GameObject ButtonPassiveSkill;
	public GameObject ButtonCharacterVoice;
	public GameObject ButtonSceneVoice;
	public GameObject ButtonGameVariable;
	/// <summary>
	/// Holds "BGM", "PassiveSkill", "CharacterVoice", "SceneVoice" or "GameVariable". It stays null
	/// until the first ChangeMode call.
	/// </summary>
	private string mode;

	public GameObject BGM_List;
	public GameObject SceneMusicButtonBase;

	public GameObject Character_List;
	public GameObject CharacterVoiceButtonBase;
	public UITexture TextureCharacterIcon;

	public GameObject SceneVoice_List;
	public GameObject SceneVoiceButtonBase;

	public GameObject GameVariable_List;
	public GameObject GameVariableButtonBase;

	protected override void Awake(){
	}	
	
	// Update is called once per frame
	void Update () {
	}

	// Use this for initialization
	void Start () {
		SoundController.Instance.Music.Initialize();

		// BGMリストを列挙する
		BGM_List.transform.localPosition = new Vector3 (-200f, 0f, 0f);
		var sceneMusics = EnumEx.GetItemList<SoundConst.SceneMusic>();
		// Three-column grid with columns 200 apart and rows 100 apart going down. For example,
		// index 4 lands at column 1, row 1, position (200, -100).
		for (int i=0; i<sceneMusics.Count(); i++) {
			int x = (i % 3) * 200;
			int y = - (i / 3) * 100;

			var go = NGUITools.AddChild (BGM_List, SceneMusicButtonBase);
			go.name = sceneMusics [i].ToString () + "_Button";
			go.transform.localPosition = new Vector3 ((float)x, (float)y, 0f);

			var button = go.GetComponent<SoundTestSceneMusicButton> ();
			button.Initialize (sceneMusics [i]);
			var label = go.GetComponentInChildren<UILabel> ();
			label.text = sceneMusics [i].ToString ();
		}


		// Characterボイスリストを列挙する
		Character_List.transform.localPosition = new Vector3 (-200f, 150f, 0f);
		var soundVoiceTypes = EnumEx.GetItemList<SoundConst.SoundVoiceType>();
		// None is removed so it gets no button. This grid has four columns 150 apart, so index 5
		// lands at (150, -100).
		soundVoiceTypes.Remove (SoundConst.SoundVoiceType.None);

		for (int i=0; i<soundVoiceTypes.Count(); i++) {
			int x = (i % 4) * 150;
			int y = - (i / 4) * 100;

			var go = NGUITools.AddChild (Character_List, CharacterVoiceButtonBase);
			go.name = soundVoiceTypes [i].ToString () + "_Button";
			go.transform.localPosition = new Vector3 ((float)x, (float)y, 0f);

			var button = go.GetComponent<SoundTestSceneCharacterVoiceButton> ();
			button.Initialize (soundVoiceTypes [i]);

			var label = go.GetComponentInChildren<UILabel> ();
			// Voice labels show the value from GetValue<string>, while the other lists show the
			// enum name.
			label.text = soundVoiceTypes [i].GetValue<string>();
		}

		// SceneVoiceリストを列挙する
		SceneVoice_List.transform.localPosition = new Vector3 (-200f, 150f, 0f);
		var sceneVoices = EnumEx.GetItemList<SoundConst.SceneVoice>();
		for (int i=0; i<sceneVoices.Count(); i++) {
			int x = (i % 4) * 150;
			int y = - (i / 4) * 100;

			var go = NGUITools.AddChild (SceneVoice_List, SceneVoiceButtonBase);
			go.name = sceneVoices [i].ToString () + "_Button";
			go.transform.localPosition = new Vector3 ((float)x, (float)y, 0f);

			var button = go.GetComponent<SoundTestSceneVoiceButton> ();
			button.Initialize (sceneVoices [i]);
			var label = go.GetComponentInChildren<UILabel> ();
			label.text = sceneVoices [i].ToString ();
		}

		// ゲーム変数をスライダで操作する
		GameVariable_List.transform.localPosition = new Vector3 (-100f, 150f, 0f);
		var gameVariables = EnumEx.GetItemList<SoundConst.GameVariable>();
		for (int i=0; i<gameVariables.Count(); i++) {
			// Game variables form a single column, each slider 100 below the previous one.
			int x = 0 ;
			int y = - i * 100;

			var go = NGUITools.AddChild (GameVariable_List, GameVariableButtonBase);
			go.name = gameVariables[i].ToString () + "_Slider";
			go.transform.localPosition = new Vector3 ((float)x, (float)y, 0f);

			var button = go.GetComponent<SoundTestGameVariableSlider> ();
			button.Initialize (gameVariables[i]);
		}

		// Selecting BGM mode here also hides the other lists that were just built.
		ChangeModeByBGM ();
	}

	protected override void HandleButton(UIWidgetActionButton caller) {
		Debug.Log (caller.name);
		switch (caller.name) {
		case "Button_Play":
			// Empty input is ignored in every mode.
			if (string.IsNullOrEmpty (InputID.value) == true)
				break;

			var key = InputID.value;

			int keyId = 0;

			if (mode == "BGM") {
				// A numeric key plays music by id. Otherwise the key must equal an enum name
				// exactly, case included; if nothing matches, nothing plays.
				if (int.TryParse (key, out keyId)) {
					SoundController.Instance.Music.ChangeMusic (keyId, true, 0f, 0f, 0);
				} else {
					// enumの値と比較する
					var enums = EnumEx.GetItemList<SoundConst.SceneMusic> ();
					if (enums.Any (x => x.ToString () == key)) {
						SoundController.Instance.Music.ChangeMusic (enums.First (x => x.ToString () == key), true, 0f, 0f, 0);
					}
				}
			} else if (mode == "PassiveSkill") {
				if (int.TryParse (key, out keyId)) {
					// First throws InvalidOperationException when no passive skill has this id.
					var passiveSkill = SystemManager.Instance.masterData.PassiveSkillMaster.First (x => x.PassiveSkillId == keyId);
					SoundController.Instance.Music.ChangeMusic (passiveSkill.PassiveSkillId, passiveSkill.SongId, true, 0f, 0f, 0);
				}
			} else if (mode == "CharacterVoice") {
				if (int.TryParse (key, out keyId)) {
					SoundController.Instance.Voice.Initialize ();

					// The icon is cleared before the asynchronous load, so a failed load leaves it
					// blank rather than showing the previous character.
					TextureCharacterIcon.mainTexture = null;
					StartCoroutine (AssetBundleResourceLoader.ResourceLoadFromCache<Texture> (
						"Character_Icon_" + keyId,
						(succeeded, tex) => { TextureCharacterIcon.mainTexture = tex; },
						(failed, reason) => {
							Debug.LogError (failed + ":" + reason + " AsssetBundleError Icon " + keyId);
						})
					);

					// Every character-voice button under the list receives the id. Each button
					// ignores ids that are not in the character master.
					var list = Character_List.GetComponentsInChildren<SoundTestSceneCharacterVoiceButton> ();
					foreach (var item in list) {
						item.SetCharacterId (keyId);
					}
				}

			}
			// SceneVoice and GameVariable modes do nothing when Play is pressed.
			break;
		default:
			base.HandleButton(caller);
			break;
		}
	}

	public void ChangeModeByBGM(){
		ChangeMode (1);
	}

	public void ChangeModeByPassive(){
		ChangeMode (2);
	}

	public void ChangeModeByCharacterVoice(){
		ChangeMode (3);
	}

	public void ChangeModeBySceneVoice(){
		ChangeMode (4);
	}

	public void ChangeModeByGameVariable(){
		ChangeMode (5);
	}

	/// <summary>
	/// All mode buttons are first shown and all lists hidden. The chosen mode then hides its own
	/// button and shows its list. PassiveSkill has no list, so every list stays hidden in that
	/// mode. An unknown id hides the lists but leaves mode unchanged.
	/// </summary>
	public void ChangeMode(int buttonId){
		ButtonBgm.SetActive (true);
		ButtonPassiveSkill.SetActive (true);
		ButtonCharacterVoice.SetActive (true);
		ButtonSceneVoice.SetActive (true);
		ButtonGameVariable.SetActive (true);

		BGM_List.SetActive (false);
		Character_List.SetActive (false);
		SceneVoice_List.SetActive (false);
		GameVariable_List.SetActive (false);

		switch (buttonId) {
		case 1:
			ButtonBgm.SetActive (false);
			BGM_List.SetActive (true);
			mode = "BGM";
			break;
		case 2:
			ButtonPassiveSkill.SetActive (false);
			mode = "PassiveSkill";
			break;
		case 3:
			ButtonCharacterVoice.SetActive (false);
			Character_List.SetActive (true);
			mode = "CharacterVoice";
			break;
		case 4:
			ButtonSceneVoice.SetActive (false);
			SceneVoice_List.SetActive (true);
			mode = "SceneVoice";
			break;
		case 5:
			ButtonGameVariable.SetActive (false);
			GameVariable_List.SetActive (true);
			mode = "GameVariable";
			break;
		}

		// The title shows the current mode string.
		Label_Title.text = mode;
	}
}
