/*
 * Debug entry that sets up the global menu header without a footer, pushes the character detail
 * panel and opens it for the first equipped character, logging when the user goes back.
 */
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.User;
using UnityEngine;

public class CharacterDetailInfoSceneDebug : MonoBehaviour
{
	public void EventStart()
	{
		GlobalMenuSceneController sceneController = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		sceneController.SetHeader();
		sceneController.SetFooter(false);
		CharacterDetailInfoSceneManager characterDetailInfoSceneManager = Singleton<DebugScene>.Instance.sceneUI.Push<CharacterDetailInfoSceneManager>("UI_Panel_CharacterDetailInfo", SceneController.PanelType.Upper1);
		// Index 0 needs at least one equipped character in master data; passing false for
		// isLongPress lets the lock buttons appear.
		characterDetailInfoSceneManager.Init(Singleton<SystemManager>.Instance.masterData.UserEquipCharacter[0], delegate
		{
			UnityEngine.Debug.Log("CharacterDetailInfoSceneDebug End");
		}, false);
	}
}
