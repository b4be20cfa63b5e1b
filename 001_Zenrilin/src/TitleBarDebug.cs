/*
 * Test harness that initialises a UI manager in Start, then pushes the title bar panel once on the
 * first Update.
 */
using UnityEngine;

public class TitleBarDebug : MonoBehaviour
{
    public UIManager sceneUI;
    bool initFlag;

    void Start()
    {
        sceneUI.Init( "TitleBarDebug", 1 );
    }

    // Update is called once per frame
    void Update()
    {
        if( !initFlag ){
            initFlag = true;
            var titleBar = sceneUI.Push<TitleBarPanelManager>( "UI_Panel_TitleBar", 1 );
        }
     }
}
