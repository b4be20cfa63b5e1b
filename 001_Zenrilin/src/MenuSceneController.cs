/*
 * On scene enable, runs the base enabling and then pushes and initializes the menu list panel.
 */
using UnityEngine;

public class MenuSceneController : SceneController {

    public override void EnableScene()
    {
        // メニュー一覧を開く
        base.EnableScene();
        var giftList = sceneUI.Push<MenuListPanelManager>("UI_Panel_MenuList", 1);
        giftList.Init();
    }
}
