/*
 * Debug entry point that queues a fusion request and the user data requests, then enables the
 * animation result scene once they succeed.
 */
using UnityEngine;

using Zenrilin.Core.Logic;
using Zenrilin.Core.ViewModel.Fusion;

public class AnimationResultSceneDebug : MonoBehaviour
{
	public SceneController sceneController;

	public void EventStart()
	{
		// Fixed arguments for the debug fusion request.
		long[] list = { 1 };
		// Resets the connection list before new requests are queued.
		Singleton<ServerDataController>.Instance.InitConnectionList();
		Singleton<ServerDataController>.Instance.AddActionListener(new FusionConnection().GetActionListenerFusion(1, list));

		UserinfoConnection connection = new UserinfoConnection();
		ActionListener userBase = connection.GetActionListenerUserBaseData();
		ActionListener userChara = connection.GetActionListenerUserEquipCharacterData();
		ActionListener userParty = connection.GetActionListenerUserPartyData();
		ActionListener userPartyMember = connection.GetActionListenerUserPartyMemberData();
		// The four user data requests share one success callback, which enables the scene, and one
		// error callback, which only logs.
		Singleton<ServerDataController>.Instance.AddActionListeners(new[]{userBase, userChara, userParty, userPartyMember},
		                               () => {
			sceneController.EnableScene();
		},
		                               () => {
			Debug.LogError("AnimationResultSceneDebug Error");
		});

		// The queued requests run as a coroutine on this component.
		StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}
}
