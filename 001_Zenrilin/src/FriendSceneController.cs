/*
 * When the friend scene is enabled, it queues a friend badge info request; on success it pushes
 * and initializes the friend index panel, and on failure it only logs.
 */
using UnityEngine;
using System.Diagnostics;

public class FriendSceneController : SceneController {

	public override void EnableScene() {
		base.EnableScene();
		
		//フレンドUI表示
		Singleton<ServerDataController>.Instance.InitConnectionList();
		Singleton<ServerDataController>.Instance.AddActionListener(
			new FriendConnection().GetActionListenerGetFriendBadgeInfo(),
			() => 
		    {
				FriendIndexPanelManager _friend = sceneUI.Push<FriendIndexPanelManager>( "UI_Panel_FriendIndex",1);
				_friend.Init();
			},
			() => 
		    {
			    // Qualified because System.Diagnostics also defines Debug.
			    UnityEngine.Debug.Log( "FriendSceneController Error" );
			});
		StartCoroutine( Singleton<ServerDataController>.Instance.ExecuteThread( 0.0f ) );
	}

}
