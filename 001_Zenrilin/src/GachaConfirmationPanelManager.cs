/*
 * Confirmation panel shown before a draw. Init fills the labels, picks the crystal or gacha icon,
 * and stores the draw parameters and a cancel callback. The gacha button queues the draw request
 * and a reload of user base and equip data on ServerDataController, then runs them in a coroutine.
 * When the reload succeeds, GachaExecute stores the mode in SystemManager and preloads the icon
 * and full art bundles for the drawn characters. Once they are loaded, it closes the panel and
 * opens the normal or premium animation scene.
 */
using UnityEngine;
using System.Linq;

using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.User;
using Zenrilin.Core.ViewModel.Master;

/// <summary>
/// ガチャ確認画面.
/// </summary>
public class GachaConfirmationPanelManager : UIPanelManager
{
    /// <summary>
    /// GUI用キャラクター名テキスト
    /// </summary>
    [SerializeField]
    private UILabel titleLabel;

    /// <summary>
    /// GUI用メッセージテキスト
    /// </summary>
    [SerializeField]
    private UILabel messageLabel;

    /// <summary>
    /// GUI用ガチャフラグテキスト
    /// </summary>
    [SerializeField]
    private UILabel gachaLabel;
    
    /// <summary>
    /// クリスタルアイコン.
    /// </summary>
    [SerializeField]
    private GameObject crystalSprite;

    /// <summary>
    /// ガチャアイコン.
    /// </summary>
    [SerializeField]
    private GameObject gachaSprite;

	private int gachaNum;

    /// <summary>
    /// Draw parameters saved by Init and passed unchanged to GachaConnection when the gacha button
    /// is pressed.
    /// </summary>
    private int _gachaId;
    private int _selectId;
    private int _num;
    private GachaIndexPanelManager.Mode _mode;
    private System.Action _callback;

    /// <summary>
    /// パネルの初期化.
    /// </summary>
    public void Init(string titletext, string messagetext, string buttontext, bool iscrystal, int gachaId, int selectId, int num,GachaIndexPanelManager.Mode mode, System.Action action)
    {
        // The two icons are exclusive: iscrystal true shows only the crystal, and false shows only
        // the gacha icon.
        crystalSprite.SetActive(iscrystal);
        gachaSprite.SetActive(!iscrystal);
        titleLabel.text = titletext;
        messageLabel.text = messagetext;
        gachaLabel.text = buttontext;

        _gachaId = gachaId;
        _selectId = selectId;
        _num = num;
        _mode = mode;
        _callback = action;
   
    }

    /// <summary>
    /// Buttonの処理.
    /// </summary>
    protected override void HandleButton(UIWidgetActionButton caller)
    {
        switch (caller.name)
        {
            // Button names are matched as strings, so they must equal the widget names in the
            // scene exactly.
            case "Button_Cancle":
            {
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonBack);
                this.sceneUI.Remove<GachaConfirmationPanelManager>(this.name, 2);
                // _callback runs without a null check, so Init must be given a non-null action.
                _callback();
            }
                break;

            case "Button_Gacha":
            {
                Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
                // InitConnectionList is called before any listener is queued. The draw request
                // goes in first, and its success callback does nothing because the follow-up work
                // is attached to the data reload queued after it.
                Singleton<ServerDataController>.Instance.InitConnectionList();
                Singleton<ServerDataController>.Instance.AddActionListener(new GachaConnection().GetActionListenerExecute(this._gachaId, this._selectId, this._num), () =>
                                                                {
                        // OK
                    },
                    () =>
                    {
                        Debug.LogError("Connection Error");
                    }
                    );

                // ベースデータを取得する.
                UserinfoConnection uc = new UserinfoConnection();
                var baseActionListener = uc.GetActionListenerUserBaseData();
                var userEquipActionListener = uc.GetActionListenerUserEquipCharacterData();

                // GachaExecute runs only from the success callback of this pair. On failure only
                // an error is logged and the panel stays open.
                Singleton<ServerDataController>.Instance.AddActionListeners(new ActionListener[] { baseActionListener, userEquipActionListener },
	                                                                                () =>
	                                                                                {
	                                                                                    GachaExecute();
	                                                                                },
	                                                                                () =>
	                                                                                {
	                                                                                    Debug.LogError("Connection Error");
	                                                                                }
	                                                                                );
				// Nothing is sent until ExecuteThread runs as a coroutine on this panel, so all
				// listeners must be queued before this line.
				StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
			}
			break;

		default:
			base.HandleButton(caller);
			break;
		}
	}

	/// <summary>
	/// ガチャ結果を受け取りアニメーションに送る
	/// </summary>
	private void GachaExecute()
	{
		// The mode is saved first so that the preload callback and the later result scene read the
		// same mode.
		Singleton<SystemManager>.Instance.GachaMode = this._mode;
		// Master rows for the drawn EquipIds, taken from the results stored in SystemManager. They
		// decide which icon and full art bundles are requested.
		CharacterMasterViewModel[] characterMaster = MasterDataSelecter.GetCharacterMasterDistinct(Singleton<SystemManager>.Instance.GachaResult.GachaResults.Select(x => x.EquipId).ToArray());
		
		// アセットバンドルリストのアセットバンドル名を格納
		var wantBundlenames = new System.Collections.Generic.List<string>();
		
		// キャラクターアイコン.
		wantBundlenames.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterIcon, characterMaster));
		
		// ガチャ･バトルで使うキャラクター絵.
		wantBundlenames.AddRange(AssetBundleNameSelecter.GetAssetBundleName(AssetBundleNameSelecter.AssetBundleCategory.CharacterFull, characterMaster));
		
		// アセットバンドルリストを事前ロードする
		Singleton<SystemManager>.Instance.AssetBundlePreLoad(wantBundlenames.ToArray(), () =>
		{
			// The panel is removed only after the preload finishes. Normal goes to the normal
			// animation scene, while Premium and Bonus share the premium one. Any other mode, such
			// as Tutorial, removes the panel without changing scene.
			sceneUI.Remove<GachaConfirmationPanelManager>(name, 2);
			switch (Singleton<SystemManager>.Instance.GachaMode)
			{
			case GachaIndexPanelManager.Mode.Normal:
				Singleton<SceneManager>.Instance.ChangeScene(SceneManager.SceneList.NormalGachaAnimationScene);
				break;
				
			case GachaIndexPanelManager.Mode.Premium:
			case GachaIndexPanelManager.Mode.Bonus:
				Singleton<SceneManager>.Instance.ChangeScene(SceneManager.SceneList.PremiumGachaAnimationScene);
				break;
			}
		});
	}
}
