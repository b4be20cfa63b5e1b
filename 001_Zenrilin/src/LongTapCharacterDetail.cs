/*
 * Opens the character detail panel when an icon is long-pressed, and brings this panel back when
 * the detail closes. Awake finds the owning panel and makes sure this object has a long-press
 * recognizer and a screen raycaster with a camera. OnLongPress then reads the CharacterIconTap on
 * the collider that was hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class LongTapCharacterDetail : ExtendedMonoBehaviour
{
    private UIPanelManager parentPanel;
    public List<EventDelegate> onEvent = new List<EventDelegate>();

    protected virtual void Awake()
    {
        this.parentPanel = this.GetComponent<UIPanelManager>() ?? this.GetComponentInParent<UIPanelManager>();
        if (this.parentPanel == null)
        {
            Debug.LogError("LongTapCharacterDetail ParentPanel Not Found.");
        }

        // Reuses gesture components that already exist; a raycaster is handed to the recognizer
        // only when it had to be added here.
        var recognizer = this.gameObject.GetComponent<LongPressRecognizer>();
        if (recognizer == null)
        {
            recognizer = this.gameObject.AddComponent<LongPressRecognizer>();
        }
        var raycaster = this.gameObject.GetComponent<ScreenRaycaster>();
        if (raycaster == null)
        {

            raycaster = this.gameObject.AddComponent<ScreenRaycaster>();
            recognizer.Raycaster = raycaster;
        }

        // Falls back to the object named UI_Camera when no camera is set.
        if (raycaster.Cameras == null || raycaster.Cameras.Length <= 0)
        {
			var cameraUI = GameObject.Find("UI_Camera");
			var camera = cameraUI.GetComponent<Camera>();
			Debug.Log("camera = " + camera);
            raycaster.Cameras = new Camera[1];
            raycaster.Cameras[0] = camera;
        }
    }

    private void OnLongPress(LongPressGesture gesture)
    {
        Debug.Log("OnLongPress");
        if (gesture.Hit.collider != null)
        {
			var icon = gesture.Hit.collider.GetComponent<CharacterIconTap>();
            // Acts only when the hit icon reports pressed, so a long press on other colliders does
            // nothing.
            if (icon != null && icon.pressed == true)
            {
                //同じシーンに重ねてキャラ詳細情報UI_Infoを出す（ボタンを押されたとき、いままで表示していた画面を元に戻す）
                this.parentPanel.sceneUI.Pop(2);
				var info = SceneController.sharedUI.Insert<CharacterDetailInfoSceneManager>("UI_Panel_CharacterDetailInfo", 99);
				info.Init(icon.equipChara, () =>
				{
					//新しい画面で、キャラ詳細の→ボタンが押された場合、下からキャラ一覧画面を表示して、長押しされるまえの画面に戻る
					var panel = this.parentPanel.sceneUI.Push(this.parentPanel.name);
					//次の情報画面を表示するときに、前の画面で持っていた情報を削除　CharacterListの場合、遷移先でPopを行うためここの処理は必要ない
					EventDelegate.Execute(this.onEvent);
				}, true);
            }
        }
    }

}
