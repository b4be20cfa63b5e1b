/*
 * Entry panel of the gacha screen that, on Init, opens the panel matching the selected gacha's
 * type. Normal, premium and event gachas get the default gacha panel at once. Panel gachas first
 * fetch their sheet from the server and then push the bonus gacha and bonus sheet panels, and
 * other types open nothing. The text constants are format strings and panel names shared with
 * other gacha panels.
 */
using UnityEngine;
using System.Linq;
using Zenrilin.Core.ViewModel.Master;
using Zenrilin.Core.ViewModel.Api;
using PathologicalGames;
using GachaType = ZenrilinCode.GachaType;

public class GachaIndexPanelManager : UIPanelManager
{
	public enum Mode
	{
		Non,
		Normal,
		Premium,
		Event,
		EventPremium,
		// チュートリアル
		Tutorial,
		Bonus,
	}
    #region テキストデータ
    public const string TextWordProbabilityNotation = "確率表記";
    /// <summary>
    /// Placeholders: {0} draw count, {1} point cost, {2} the gacha being drawn.
    /// </summary>
    public const string TextGacha_NomalGacha = "[ffff00]{0}回{1}ガチャP[ffffff]で\n{2}に挑戦できます";
    public const string TextGacha_CharacterUpperLimit = "キャラの所持数が上限に達しています\n\n「ショップ」でキャラ枠を拡張するか\n「パーティ」でキャラの強化やお別れを\n行って下さい";
    public const string TextGacha_NotPoint = "所持Pが足りません";
    public const string TextGacha_Point = "所持P:{0}P";
    public const string TextGacha_CharacterLimitOver = "[ffff00]{0}体[ffb478]オーバーしています";
    public const string TextGacha_Goto_Party = "パーティへ";
    public const string TextGacha_Goto_Shop = "ショップへ";
    public const string TextGacha_ExecuteCheck = "★3以上が確定!!\n[ffff00]{0}個[ffffff]の[ffff00]虹の結晶[ffffff]を使って\n{1}に挑戦しますか？";
    public const string TextGacha_BuyCheck = "虹の結晶が足りません\n虹の結晶を購入しますか？";
    public const string TextGahca_PaymentNum = "所持 虹の結晶：{0}個";
    public const string UI_Panel_GachaConfirmation = "UI_Panel_GachaConfirmation";
    public const string UI_Panel_Simple = "UI_Panel_Simple";
    public const string RATE_URL_PATH = "/Gacha/Rate2";
    public const string DETAIL_URL_PATH = "/News";
    #endregion

    /// <summary>
    /// Left empty so the base panel's Awake does not run for this panel.
    /// </summary>
    protected override void Awake()
    {
        // 呼ばない
    }

    //////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Handle the text button
    /// </summary>
    /// <param name="caller"></param>
    protected override void HandleButton (UIWidgetActionButton caller)
    {
        // Every button falls through to the base handling.
        switch (caller.name) {
        default:
				base.HandleButton (caller);
				break;
		}
	}

	public void Init()
	{
		// With no gacha chosen yet, the first master entry is selected; First throws if the master
		// list is empty.
		if( Singleton<SystemManager>.Instance.SelectGacha == null )
			Singleton<SystemManager>.Instance.SelectGacha = Singleton<SystemManager>.Instance.masterData.GachaMaster.First();
		
		switch( (GachaType)Singleton<SystemManager>.Instance.SelectGacha.GachaType ) {
			case GachaType.ノーマルガチャ:
			case GachaType.プレミアムガチャ:
			case GachaType.イベントガチャ:
			{
				DefaultGachaPanelManagerUI _gachaPanel = sceneUI.Push<DefaultGachaPanelManagerUI>(
																"UI_Panel_DefaultGacha",
																MoveType.Left	);
				_gachaPanel.Init();
			}
				break;
			case GachaType.パネルガチャ:
			{
				// Clears queued connections so only the sheet request runs in the ExecuteThread
				// started below.
				Singleton<ServerDataController>.Instance.InitConnectionList();
				var _gachaConnetion = new GachaConnection();
				Singleton<ServerDataController>.Instance.AddActionListener(
					_gachaConnetion.GetActionGetGachaSheet(
						Singleton<SystemManager>.Instance.SelectGacha.GachaId,
						Singleton<SystemManager>.Instance.SelectGacha.SelectId
					),
					() =>
					{
			            // Runs once the sheet request succeeds; the bonus panel starts at index 0
			            // and the sheet panel is pushed on top of it.
			            var _gachaPanel = sceneUI.Push<BonusGachaPanelManagerUI>(
			            													"UI_Panel_BonusGacha",
			            													MoveType.Left	);
						_gachaPanel.Init( Singleton<SystemManager>.Instance.SelectGacha, 0 );
						var _sheetPanel = sceneUI.Push<BonusSheetPanelManagerUI>(
																				"UI_Panel_BonusSheet",
																				MoveType.Left	);
						_sheetPanel.Init( Singleton<SystemManager>.Instance.SelectGacha );
					},
					()=>
					{
						// On failure only an error is logged and no panel is opened.
						Debug.LogError("Connection Error");
					});

				StartCoroutine ( Singleton<ServerDataController>.Instance.ExecuteThread () );
			}
				break;
		}
	}
}
