/*
 * Enables the shop scene: it pushes and initialises the index panel, sets the shop title bar, and
 * switches music and voice to the shop set.
 */
using UnityEngine;

public class ShopSceneController : SceneController
{
    public override void EnableScene ()
	{
		base.EnableScene ();
		    	
		ShopIndexPanelManager panelManager = sceneUI.Push<ShopIndexPanelManager>("UI_Panel_ShopIndex", 1);
        panelManager.Init();
        GlobalMenuSceneController globalMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        // Init already set this title through SetGlobalMenu; it is set again after the push.
        globalMenu.SetTitleBar("ショップ", null, null, null);

        Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.Shop);
        Singleton<SoundController>.Instance.Voice.SetSceneVoice(SoundConst.SceneVoice.Shop);
    }

}
