/*
 * Shows one story character as a body texture with a face texture on top, and plays a short effect
 * each time a talk line is applied. Set reloads textures only when the image source or feeling
 * changes, then dims the character unless it is the speaker, then starts the effect named by the
 * line's effect id. While an effect runs, isAction stays true until an iTween completion callback
 * (OnCompleteAction or OnCompleteActionToOriginPostion) clears it, and StoryProcessController
 * polls that flag to know when to continue. Awake stores the rest position that every effect snaps
 * back to before it starts.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Assets.Common.Scripts.Master.ViewModel.Story;

public class StoryCharacterController : MonoBehaviour
{
	public enum CharacterPosition {
		center,
		right,
		left
	}
	
	/// <summary>
	/// Horizontal distance used by the four slide effects: the target x for MoveFrom in the L_In
	/// and R_In cases and the offset for MoveAdd in the L_Out and R_Out cases.
	/// </summary>
	private const float MOVE_DISTANCE = 2f;
	
	private const string IMAGE_PATH = "Story/Character/";
	/// <summary>
	/// Matched by casting the integer effect id from the talk data, so member order sets the ids:
	/// None is 0, FadeIn 1, and so on up to R_Out 9. Any id outside these takes the default branch.
	/// </summary>
	public enum CharacterEffect {
		None,
		FadeIn,
		FadeOut,
		Nod,
		Jump,
		Shake,
		L_In,
		R_In,
		L_Out,
		R_Out,
	}
	
	public UITextureSetter body;
	public UITextureSetter face;
	public CharacterPosition characterPosition = CharacterPosition.left;
	/// <summary>
	/// True from the start of an effect until its completion callback runs; the story process waits
	/// on this flag before it moves on.
	/// </summary>
	public bool isAction = false;
	
	/// <summary>
	/// Body source last applied. It starts null, so the first Set with a non-null ImageSrc always
	/// loads the body and face.
	/// </summary>
	private string lastBodySrc;
	private int lastFeelingId;
	
	/// <summary>
	/// Rest position read in Awake, before any tween has moved the object.
	/// </summary>
	Vector3 originPosition;
	
	public void Awake() {
		originPosition = transform.localPosition;
	}
	
	/// <summary>
	/// Texture keys are asset bundle names built from ImageSrc plus a suffix, so a key missing from
	/// imageCache makes the dictionary indexer throw.
	/// </summary>
	public void Set(StoryTalkMasterViewModel storyMaster, StoryImageMasterViewModel characterMaster, int feelingId, int effectId, Dictionary<string, Texture> imageCache) {
		
		// Bodyの設定
		bool isNext = false;
		// A new body image also sets isNext, which forces the face to reload even when feelingId
		// is unchanged, because face textures are named from the same ImageSrc.
		if (characterMaster.ImageSrc != lastBodySrc) {
			lastBodySrc = characterMaster.ImageSrc;
			isNext = true;
			
			// The body always uses suffix "_0"; faces use the feeling id, so feeling 3 looks up
			// ImageSrc + "_3".
			body.uiTexture.mainTexture = imageCache[AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterAdventure, characterMaster.ImageSrc + "_0")];
			body.uiTexture.MakePixelPerfect();
			
			body.transform.localPosition = new Vector3(characterMaster.OffsetX, characterMaster.OffsetY, body.transform.localPosition.z);
		}
		if (feelingId != lastFeelingId || isNext) {
			lastFeelingId = feelingId;
			
			// Feeling 0 means no face texture, so no cache lookup happens for it.
			if (feelingId == 0) {
				face.SetTexture("None");
			} else {
				face.uiTexture.mainTexture = imageCache[AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterAdventure, characterMaster.ImageSrc + "_" + feelingId)];
				face.uiTexture.MakePixelPerfect();
				
				face.transform.localPosition = new Vector3(characterMaster.FaceOffsetX, characterMaster.FaceOffsetY, face.transform.localPosition.z);
			}
		}
		
		// 色味の設定
		if (storyMaster.NameId == characterMaster.ImageId) {
			// The character is drawn at full brightness when the speaking NameId equals its
			// ImageId or when NameId is 1; any other character gets half RGB. Alpha is reset to 1
			// in every branch, before a fade effect sets it again.
			SetColor(1.0f, 1.0f, 1.0f, 1.0f);
		} else if (storyMaster.NameId == 1) {
			SetColor(1.0f, 1.0f, 1.0f, 1.0f);
		} else {
			SetColor(0.5f, 0.5f, 0.5f, 1.0f);
		}
		
		// Effect設定
		switch((CharacterEffect)effectId) {
			// Each effect first snaps to originPosition, so a tween cut short by the previous line
			// leaves no offset behind.
			case CharacterEffect.FadeIn:
				isAction = true;
				this.transform.localPosition = originPosition;
				// Fade in takes alpha from 0 to 1 over 0.5 s through ChangeAlpha.
				ChangeAlpha(0.0f, 1.0f, 0.5f);
				break;
			case CharacterEffect.FadeOut:
				isAction = true;
				this.transform.localPosition = originPosition;
				ChangeAlpha(1.0f, 0.0f, 0.5f);
				break;
			case CharacterEffect.Nod:
				isAction = true;
				this.transform.localPosition = originPosition;
				// SerialPlay runs the MoveAdd steps one after another: down 0.05, then up 0.05,
				// 0.1 s each, net zero. Only the last step's oncomplete snaps back to the origin
				// and clears isAction.
				gameObject.SerialPlay(
					new iTweenAction(iTween.MoveAdd), iTween.Hash("y",-0.05, "time", 0.1f, "easetype", iTween.EaseType.linear),
					new iTweenAction(iTween.MoveAdd), iTween.Hash("y", 0.05, "time", 0.1f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteActionToOriginPostion", "oncompletetarget",gameObject)
				);
				break;
			case CharacterEffect.Jump:
				isAction = true;
				this.transform.localPosition = originPosition;
				gameObject.SerialPlay(
					new iTweenAction(iTween.MoveAdd), iTween.Hash("y", 0.05, "time", 0.1f, "easetype", iTween.EaseType.linear),
					new iTweenAction(iTween.MoveAdd), iTween.Hash("y",-0.05, "time", 0.1f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteActionToOriginPostion", "oncompletetarget",gameObject)
				);
				break;
			case CharacterEffect.Shake:
				isAction = true;
				this.transform.localPosition = originPosition;
				// Shake moves +0.03, -0.06, +0.03 on x, net zero over 0.4 s, and then snaps back
				// to the origin.
				gameObject.SerialPlay(
					new iTweenAction(iTween.MoveAdd), iTween.Hash("x", 0.03, "time", 0.1f, "easetype", iTween.EaseType.linear),
					new iTweenAction(iTween.MoveAdd), iTween.Hash("x",-0.06, "time", 0.2f, "easetype", iTween.EaseType.linear),
					new iTweenAction(iTween.MoveAdd), iTween.Hash("x", 0.03, "time", 0.1f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteActionToOriginPostion", "oncompletetarget",gameObject)
				);
				break;
			case CharacterEffect.L_In:
				isAction = true;
				this.transform.localPosition = originPosition;
				// MoveFrom starts the character at x = -MOVE_DISTANCE and slides it back to its
				// current position over 0.5 s.
				gameObject.SerialPlay(
				 	new iTweenAction(iTween.MoveFrom), iTween.Hash("x",-MOVE_DISTANCE, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteAction", "oncompletetarget", gameObject)
				);
				break;
			case CharacterEffect.R_In:
				isAction = true;
				this.transform.localPosition = originPosition;
				gameObject.SerialPlay(
				 	new iTweenAction(iTween.MoveFrom), iTween.Hash("x", MOVE_DISTANCE, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteAction", "oncompletetarget", gameObject)
				);
				break;
			case CharacterEffect.L_Out:
				isAction = true;
				this.transform.localPosition = originPosition;
				// The slide-out leaves the character offset, because its callback only clears
				// isAction. The next Set puts it back at the origin.
				gameObject.SerialPlay(
					new iTweenAction(iTween.MoveAdd), iTween.Hash("x",-MOVE_DISTANCE, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteAction", "oncompletetarget", gameObject)
				);
				break;
			case CharacterEffect.R_Out:
				isAction = true;
				this.transform.localPosition = originPosition;
				gameObject.SerialPlay(
				 	new iTweenAction(iTween.MoveAdd), iTween.Hash("x", MOVE_DISTANCE, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteAction", "oncompletetarget", gameObject)
				);
				break;
			// None, and any unlisted id, marks no action running and only resets the position.
			default:
				isAction = false;
				this.transform.localPosition = originPosition;
				break;
		}
	}
	
	/// <summary>
	/// The start alpha is applied right away so the first frame already shows fromValue. ValueTo
	/// then sends each interpolated value to UpdateWait and calls OnCompleteAction at the end.
	/// </summary>
	private void ChangeAlpha(float fromValue, float toValue, float time) {
		SetColor(body.uiTexture.color.r, body.uiTexture.color.g, body.uiTexture.color.b, fromValue);
		
		Hashtable table = new Hashtable();
		
		table.Add("from", fromValue);
		table.Add("to", toValue);
		table.Add("time", time);
		table.Add("easetype", iTween.EaseType.linear);
		table.Add("onupdate", "UpdateWait");
		table.Add("oncomplete", "OnCompleteAction");
		table.Add("oncompletetarget",gameObject);
		
		iTween.ValueTo(gameObject, table);
	}
	
	
	/// <summary>
	/// Keeps the current RGB so a dimmed, non-speaking character stays dimmed while its alpha
	/// changes.
	/// </summary>
	public void UpdateWait(float value) {
		SetColor(body.uiTexture.color.r, body.uiTexture.color.g, body.uiTexture.color.b, value);
	}
	
	public void OnCompleteAction(){
		isAction = false;
	}
	
	/// <summary>
	/// Snapping to the origin removes any drift left by the relative MoveAdd steps before the
	/// action is marked done.
	/// </summary>
	public void OnCompleteActionToOriginPostion(){
		this.transform.localPosition = originPosition;
		this.OnCompleteAction();
	}
	
	/// <summary>
	/// Keeps the body's current alpha, for example 0 midway through a fade.
	/// </summary>
	public void SetColor(float r, float g, float b) {
		SetColor(r, g, b, body.uiTexture.color.a);
	}
	
	/// <summary>
	/// Body and face always share one color, so dimming and fading apply to both together.
	/// </summary>
	public void SetColor(float r, float g, float b, float a) {
		Color color = new Color(r, g, b, a);
		
		body.uiTexture.color = color;
		face.uiTexture.color = color;
	}
}
