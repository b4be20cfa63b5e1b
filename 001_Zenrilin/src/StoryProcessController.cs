/*
 * Plays a story line by line. Init stores the talk lines and character image data, then starts the
 * Process coroutine. Process advances count, applies fade, music, background, the three characters
 * and the item, and passes straight through lines with no text until it reaches one with a Body.
 * It then shows that message and clears isProcess once typing and all effects have finished. Next
 * either finishes typing or logs the line and restarts Process. SetEnd fades to black and calls
 * the end callback; Skip, ReplayVoice and OpenLog do nothing while the fade filter is animating.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Assets.Common.Scripts.Master.ViewModel.Story;

public class StoryProcessController : MonoBehaviour
{
	/// <summary>
	/// Compared as integers with the FadeColor and FadeType fields of each talk line, so member
	/// order must match the stored values.
	/// </summary>
	public enum FadeColor {
		Black,
		White,
		Red
	}
	
	public enum FadeType {
		None,
		In,
		Out,
		flash
	}
	
	private const string USER_NAME = "[USER]";
	private const int USER_NAME_ID = 2;
	
	public StorylineCellManager cell;
	public StoryCharacterController leftCharacter;
	public StoryCharacterController rightCharacter;
	public StoryCharacterController centerCharacter;
	public StoryBgController bg;
	public StoryItemController item;
	public FadeUISprite filter;
	public GameObject nextIcon;
	public GameObject buttons;
	public GameObject voiceButton;

	private StoryTalkMasterViewModel[] storyMasters;
	private StoryImageMasterViewModel[] storyCharacterMasters;
	private Action endAction;
	/// <summary>
	/// Index of the current line. Init sets it to -1 so that the first increment in Process gives
	/// 0.
	/// </summary>
	private int count;
	private float defaultY;
	private float messageHeight;
	/// <summary>
	/// True while Process is advancing; Next only moves to a new line once this is false.
	/// </summary>
	private bool isProcess;
	private string userName;
	/// <summary>
	/// Grows by one entry each time Next leaves a line, and is read when the backlog opens.
	/// </summary>
	private List<StoryLogPanelManagerUI.LogInfo> logs = new List<StoryLogPanelManagerUI.LogInfo>(); // {talkMaster, name}
	
	private Dictionary<string, Texture> imageCache;
	private Dictionary<int, Texture> imageBgCache;
	
	public void Init(StoryInfoMasterViewModel storyData, Action endAction) {
		storyMasters = storyData.StoryTalkMaster;
		storyCharacterMasters = storyData.StoryImageMaster;
		this.endAction = endAction;
		// Falls back to "USER" when no user data is loaded.
		this.userName = Singleton<SystemManager>.Instance.masterData.UserBase == null ? "USER" : Singleton<SystemManager>.Instance.masterData.UserBase.NickName;
		
		count = -1;
		filter.SetColor(0, 0, 0);
		
		cell.gameObject.SetActive(false);
		buttons.SetActive(true);
		
		// First() throws when the story has no talk lines; the first line's StoryId selects the
		// voice set.
		int panelId = storyData.StoryTalkMaster.First().StoryId;
		Singleton<SoundController>.Instance.Voice.SetStoryVoice(panelId);
		
		StorySceneController controller = Singleton<SceneManager>.Instance.GetSceneController<StorySceneController>();
		imageCache = controller.imageCache;
		imageBgCache = controller.imageBgCache;
			StartProcess();
	}
	
	private void StartProcess() {
		isProcess = true;
		nextIcon.SetActive(false);
		
		StartCoroutine(Process());
	}
	
	private IEnumerator Process() {
		StoryTalkMasterViewModel storyMaster;
		while (true) {
			// Lines are taken in array order. Running past the last one starts the closing fade
			// and ends the coroutine.
			count++;
			if (count >= storyMasters.Length) {
				SetEnd();
				yield break;
			}
			storyMaster = storyMasters[count];
			
			Singleton<SoundController>.Instance.Voice.StopAll();
			
			SetFade(storyMaster);
			// Scene elements change only after the fade has finished.
			while (filter.isAction) {
				yield return null;
			}
			
			// A BgmId of 0 or less keeps the music that is already playing.
			if (storyMaster.BgmId > 0) {
				Singleton<SoundController>.Instance.Music.ChangeMusic(storyMaster.BgmId, true);
			}
			bg.Set(storyMaster,imageBgCache);
			SetCharacter(leftCharacter, storyMaster.LeftImageId, storyMaster.LeftFeelingId, storyMaster.LeftEffect);
			SetCharacter(rightCharacter, storyMaster.RightImageId, storyMaster.RightFeelingId, storyMaster.RightEffect);
			SetCharacter(centerCharacter, storyMaster.CenterImageId, storyMaster.CenterFeelingId, storyMaster.CenterEffect);
				
			// Used as a conditional wait: for a Union line, item and text wait until every
			// character effect has ended. Otherwise text starts while effects are still playing.
			while (storyMaster.CharacterEffectType == (int)StoryTalkMasterViewModel.CharacterEffectDestinction.Union) {
				if (leftCharacter.isAction || rightCharacter.isAction || centerCharacter.isAction) {
					yield return null;
				} else {
					break;
				}
			}
			
			SetItem(storyMaster);
			
			// A line with text leaves the loop to be shown. A line without text hides the message
			// cell, waits for the effects, and goes straight on to the next line with no tap.
			if (!string.IsNullOrEmpty(storyMaster.Body)) {
				break;
			}
			cell.gameObject.SetActive(false);
			
			// Where all Effect is end.
			while (leftCharacter.isAction || rightCharacter.isAction || centerCharacter.isAction) {
				yield return null;
			}
		}
		
		// Changes the talk master object itself, so the backlog entry also holds the replaced
		// name.
		storyMaster.Body = storyMaster.Body.Replace(USER_NAME, userName);
		
		Singleton<SoundController>.Instance.Voice.PlayStoryVoice(storyMaster.StoryId, storyMaster.VoiceId);
		cell.gameObject.SetActive(true);
		cell.SetMessage(storyMaster, GetCharacterName(storyMaster.NameId));
		
		// Waits until the message cell reports that the line is fully shown.
		while (!cell.isEnd) {
			yield return null;
		}
		
		// Where all Effect is end.
		while (leftCharacter.isAction || rightCharacter.isAction || centerCharacter.isAction) {
			yield return null;
		}
		
		nextIcon.SetActive(true);
		isProcess = false;
	}
	
	private void SetFade(StoryTalkMasterViewModel storyMaster) {
		// FadeType None leaves the filter untouched. An unlisted color keeps the filter's previous
		// color.
		if (storyMaster.FadeType == (int)FadeType.None) {
			return;
		}
		
		if (storyMaster.FadeColor == (int)FadeColor.Black) {
			filter.SetColor(0, 0, 0);
		} else if (storyMaster.FadeColor == (int)FadeColor.White) {
			filter.SetColor(1, 1, 1);
		} else if (storyMaster.FadeColor == (int)FadeColor.Red) {
			filter.SetColor(1, 0, 0);
		}
		
		if (storyMaster.FadeType == (int)FadeType.In) {
			filter.FadeIn(storyMaster.FadeSpeed);
		} else if(storyMaster.FadeType == (int)FadeType.Out) {
			filter.FadeOut(storyMaster.FadeSpeed);
		} else if(storyMaster.FadeType == (int)FadeType.flash) {
			filter.Flash(storyMaster.FadeSpeed);
		}
	}
	
	private void SetCharacter(StoryCharacterController loader, int characterId, int feelingId, int effectId) {
		// Image id 0 hides that slot. Otherwise First() throws if the story has no image master
		// with that id.
		if (characterId == 0) {
			loader.gameObject.SetActive(false);
			return;
		}
		
		loader.gameObject.SetActive(true);
		// Uses storyMasters[count], which is the same line Process is applying.
		loader.Set(storyMasters[count],storyCharacterMasters.First(x => x.ImageId == characterId), feelingId, effectId, imageCache);
	}
	
	private void SetItem(StoryTalkMasterViewModel storyMaster) {
		if (storyMaster.ItemId == 0) {
			item.gameObject.SetActive(false);
			return;
		}
		
		item.gameObject.SetActive(true);
		item.Set(storyMaster);
	}
	
	/// <summary>
	/// Id 2 is the player, shown under the user name. An id with no image master gives a null name.
	/// </summary>
	private string GetCharacterName(int id) {
		if (id == 2) {
			return userName;
		}
		
		StoryImageMasterViewModel master = storyCharacterMasters.FirstOrDefault(x => x.ImageId == id);
		if (master == null) {
			return null;
		}
		return master.Name;
	}
	
	/// <summary>
	/// The first tap while text is typing only completes it. A later tap logs the current line and
	/// advances, but only when Process has finished.
	/// </summary>
	public void Next() {
		if (cell.isEnd == false) {
			cell.Skip();
			return;
		}
		
		
		if (isProcess == false) {
			StoryLogPanelManagerUI.LogInfo log = new StoryLogPanelManagerUI.LogInfo(){
				talkMaster = storyMasters[count],
				name = GetCharacterName(storyMasters[count].NameId)
			};
			logs.Add(log);
			StartProcess();
		}
	}
	
	public void SetEnd() {
		nextIcon.SetActive(false);
		buttons.SetActive(false);

		filter.SetColor(0, 0, 0);
		// Fades out over 2 and runs endAction once the fade has finished.
		filter.FadeOut(2, () => {
			Debug.Log("Next Scene");
			endAction();
		});
	}
	
	
	public void Skip() {
		if (filter.isAction) {
			return;
		}
		Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
		// Stops Process before ending, so it cannot move to another line during the fade.
		StopAllCoroutines();
		cell.Stop();
		SetEnd();
	}
	
	public void ReplayVoice() {
		if (filter.isAction) {
			return;
		}
		
		Singleton<SoundController>.Instance.Voice.PlayStoryVoice(storyMasters[count].StoryId, storyMasters[count].VoiceId);
	}

	public void OpenLog() {
		if (filter.isAction) {
			return;
		}
		// Expects a StoryMainPanelManager on the same GameObject and pushes the log panel with a
		// snapshot array of the logs.
		StoryMainPanelManager manager = gameObject.GetComponent<StoryMainPanelManager>();

		StoryLogPanelManagerUI backlog = manager.sceneUI.Push<StoryLogPanelManagerUI>("UI_Panel_StoryLog", order: 1);
		backlog.Init(logs.ToArray());
	}
	
}
