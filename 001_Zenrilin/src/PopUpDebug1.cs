/*
 * Debug driver that initialises the scene UI in Start and, on the first Update, inserts the
 * web-view dialog pointed at "/News"; isInit keeps this to one insertion.
 */
using UnityEngine;
using Assets.Common.Scripts.Util;
using Zenrilin.Core.ViewModel.User;

public class PopUpDebug1 : MonoBehaviour
{
    const string INFO_PATH = "/News";
    public UIManager sceneUI;
    public bool isInit;

    void Start()
    {
        isInit = false;
        sceneUI.Init("PopUpDebug", 1);
    }

    void Update()
    {
        if (isInit == false)
        {
            var panel = sceneUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", 211, 1);
            panel.Init("Tester",INFO_PATH);
            isInit = true;
        }
    }
}
