/*
 * Debug harness that inserts a simple panel at depth 211 and draws two IMGUI buttons, one showing
 * a one-button message and one a two-button confirm with a note.
 */
using UnityEngine;

public class PopUpDebug : MonoBehaviour
{
	private SimplePanelManager panel;

	public void EventStart()
	{
		this.panel = Singleton<DebugScene>.Instance.sceneUI.Insert<SimplePanelManager>("UI_Panel_Simple", 211, SceneController.PanelType.Upper1);
	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect(0f, 0f, 100f, 100f), "Window1"))
		{
			this.panel.Init("通信に失敗しました");
		}
		if (GUI.Button(new Rect(100f, 0f, 100f, 100f), "Window1"))
		{
			this.panel.Init("ギフトリストに届いている\nギフトメッセージを一括で削除しますか？", "消除する", delegate
			{
			}, "キャンセル", delegate
			{
			}, true, "未読のギフトメッセージは削除されません");
		}
	}
}
