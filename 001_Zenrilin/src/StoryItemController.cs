/*
 * Shows the item image for a talk line, with a scale-up pop from 0.1 to 1 over 0.5 s; a repeated
 * ItemId, or an ItemId of 0 or less, changes nothing.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Master;
using Assets.Common.Scripts.Master.ViewModel.Story;


public class StoryItemController : MonoBehaviour
{
	private const string IMAGE_PATH = "Story/Item/";
	public UITextureSetter item;
	
	private int lastItem = 0;
	
	public void Set(StoryTalkMasterViewModel storyMaster) {
		
		// Same item as the last line: the image and the pop animation are left as they are.
		if (storyMaster.ItemId == lastItem) {
			return;
		}
		lastItem = storyMaster.ItemId;
		
		if (storyMaster.ItemId > 0) {
			item.SetTexture(IMAGE_PATH + storyMaster.ItemId);
			transform.localScale = new Vector3(0.1f, 0.1f);
			
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f));
		}
	}
}
