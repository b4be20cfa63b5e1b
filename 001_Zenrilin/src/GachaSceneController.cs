/*
 * Scene controller for the gacha top scene. EnableScene shows the header, hides the footer, opens
 * the gacha index panel and starts the gacha music, voice and sound effects; End shuts down the
 * default gacha panel if one is open.
 */
using UnityEngine;
using Zenrilin.Core.ViewModel.Api;
/// <summary>
/// ガチャのトップシーンQueで最初に作られるシーン
/// </summary>
public class GachaSceneController : SceneController
{
    public override void EnableScene()
    {
        base.EnableScene();

        // ヘッダ表示
        var _sceneMenu = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
        _sceneMenu.SetHeader();
        // フッタ非表示
        _sceneMenu.SetFooter(false);

        // Init follows the push; it picks the gacha and opens the panel for its type.
        var _gachaPanel = this.sceneUI.Push<GachaIndexPanelManager>("UI_Panel_GachaIndex",
                                                                    MoveType.Left	);
		_gachaPanel.Init ();
		
        // BGM
		Singleton<SoundController>.Instance.Music.ChangeMusic(SoundConst.SceneMusic.Gacha, true, 0.5f, 0, 0);
        // ボイス
        Singleton<SoundController>.Instance.Voice.SetSceneVoice(SoundConst.SceneVoice.Gacha, true);
		// シーンSE
		Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.Gacha);
		Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.System);
    }

    public void End()
    {
        // End acts only when the default gacha panel is found.
        var _panel = sceneUI.Find<DefaultGachaPanelManagerUI>("UI_Panel_DefaultGacha");
        if( _panel != null ) {
            _panel.End();
        }
    }

}
