/*
 * Default gacha screen for normal, premium and event masters. Init filters them, selects the one
 * saved in SelectGacha, hands them to GachaInfoChangeController and subscribes to its change
 * event, so the description, title bar and saved selection follow the gacha on show. A 3D
 * character world is created on enable and destroyed on disable or in End. Dialogs hide the
 * characters through Disp3DChara, and their close callbacks show them again. The one-draw and
 * ten-draw buttons go through GachaExecute, which picks a path by currency type; each path runs a
 * balance check, then a member check, then a confirmation panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using JsonFx.Json;
using static ZenrilinCode;
using Zenrilin.Core.ViewModel.Gacha;
using Zenrilin.Core.ViewModel.Master;
using Assets.Common.Scripts.Util;

public class DefaultGachaPanelManagerUI : UIPanelManager {
	
	public GachaInfoChangeController gachaController;
	[SerializeField]
	private UILabel labelMessage;
	
	public GameObject gacha_characters_world;
	
	/// <summary>
	/// Created in OnEnable, where gacha_chara is also taken from it. Disp3DChara and Init use that
	/// gacha_chara.
	/// </summary>
	private GameObject gacha_characters_world_use;
	public Transform gacha_chara_pos;
	private GachaCharaManager gacha_chara;
	
	private GachaMasterViewModel[] gachaMasters;
	
	#region MonoBehaviour
	protected override void Awake() {
		base.Awake();
	}
	
	private void OnEnable() {
		// The guard keeps a second enable from creating a second world while one exists.
		if(gacha_characters_world_use == null){
			//3Dキャラクターの表示
			gacha_characters_world_use = GameObject.Instantiate(gacha_characters_world, Vector3.zero, Quaternion.identity) as GameObject;
			gacha_chara = gacha_characters_world_use.GetComponentInChildren<GachaCharaManager>();
		}
	}
	
	private void OnDisable() {
		//3Dキャラクターの削除
		if(gacha_characters_world_use != null){
			// Clearing the reference lets the next OnEnable build a new world. gacha_chara itself
			// is not cleared.
			Destroy(gacha_characters_world_use);
			gacha_characters_world_use = null;
		}
		
	}

	#endregion

    protected override void HandleButton(UIWidgetActionButton caller) {
        switch (caller.name) {
            // A button with an empty name does nothing. Every other name goes to the base handler.
            case "":
                break;
            default:
                base.HandleButton(caller);
                break;
        }
    }

	public void Init() {
        // Keeps only the three listed gacha types, in their master-data order.
        gachaMasters = Singleton<SystemManager>.Instance.masterData.GachaMaster.Where(x=>(x.GachaType == (int)GachaType.ノーマルガチャ || x.GachaType == (int)GachaType.プレミアムガチャ || x.GachaType == (int)GachaType.イベントガチャ)).ToArray();

		// GetGachaIndex returns 0 when the saved selection is not among the filtered masters.
		int selectIndex = GetGachaIndex(Singleton<SystemManager>.Instance.SelectGacha);

        gachaController.Init(gachaMasters,selectIndex);
		
		//キャラクターを動かしたいのでGachaInfoChangeControllerに3Dキャラを渡しておく
		gachaController.gacha_chara_manager = gacha_chara;

		// The subscription uses +=, so each call to Init adds another handler.
		gachaController.onChangeInfomation += ChangeGachaAction;
		
		//マスター選択時
		SetInformationFromMaster(gachaController.GetGachaInformation().gachaMaster);
		
		//ガチャ選択時のボイス
		Singleton<SoundController>.Instance.Effect.Load(SoundConst.SoundEffectScene.System);

		// The character preload runs only if a world exists. Its callback initialises the
		// characters and then sets loading_complete_flg.
		if(gacha_characters_world_use != null){
			gacha_chara.chara_position = gacha_chara_pos.position;
			this.StartCoroutine(gacha_chara.PreLoad(() => {
				gacha_chara.Init();
				gacha_chara.loading_complete_flg = true;
			}, gachaMasters, selectIndex));
		}
	}

	public void End() {
		//3Dキャラクターの削除
		if(gacha_characters_world_use != null){
			Destroy(gacha_characters_world_use);
			gacha_characters_world_use = null;
		}
	}
	
#region 汎用処理
	
	public int GetGachaIndex(GachaMasterViewModel master) {
		int currentIndex = 0;
		for(int i = 0; i < gachaMasters.Length; i++){
			// Compares references, not GachaId, so only the exact same view-model instance
			// matches.
			if(gachaMasters[i] == master) {
				currentIndex = i;
				return currentIndex;
			}
		}
		
		return currentIndex;
	}
	
#endregion
	
	private void SetInformationFromMaster(GachaMasterViewModel gachaMaster) {
		labelMessage.text = gachaMaster.Desc;

		GlobalMenuSceneController gmCtrl = Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>();
		
		// Premium and event gacha get the rate web button. Normal and any other type pass null for
		// it.
		switch((GachaType)gachaMaster.GachaType){
		case GachaType.プレミアムガチャ:
		case GachaType.イベントガチャ:

			gmCtrl.SetTitleBar(gachaMaster.Name,
				            		   ()=>{
										GachaListPanelManagerUI panel = SceneController.sharedUI.Insert<GachaListPanelManagerUI>("UI_Panel_GachaList", 211, 1);
										panel.Init(GachaListPanelManagerUI.Type.List);
									}, 
				            		   "gacha_btn_session", 
				            		   ()=>{
												string _url = StringUtil.WithParamater("/Gacha/Rate2","gid", gachaMaster.GachaId.ToString());
												_url = StringUtil.WithParamater(_url,"sid", gachaMaster.SelectId.ToString());
												SetWebViewDialogPanel("確率表記", _url);
											}, 
											"gacha_btn_web"
					           );
			
			break;
			
		case GachaType.ノーマルガチャ:
		default :
			gmCtrl.SetTitleBar(gachaMaster.Name,
				            		   ()=>{
										GachaListPanelManagerUI panel = SceneController.sharedUI.Insert<GachaListPanelManagerUI>("UI_Panel_GachaList", 211, 1);
										panel.Init(GachaListPanelManagerUI.Type.List);
									}, 
				            		   "gacha_btn_session", 
											null, 
											null
					           );
			
			break;
			
		}
		
		// Saves the gacha on show, so the next Init opens on it again.
		Singleton<SystemManager>.Instance.SelectGacha = gachaMaster;
	}
	
	//WebViewDialogを表示させる
	private void SetWebViewDialogPanel(string titleName, string accessUrl) {
		// Hides the characters before the web view opens and shows them again through its close
		// action.
		Disp3DChara(false);
		WebViewDialogPanelManager panel = SceneController.sharedUI.Insert<WebViewDialogPanelManager>("UI_Panel_WebViewDialog", 211);
		panel.Init(titleName, accessUrl, false);
		panel.SetAction(()=>{
			Disp3DChara(true);
		});
	}

	public void ButtonGacha1() {
		Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
		GachaExecute(gachaController.GetGachaInformation().gachaMaster, 1);
	}
	
	public void ButtonGacha10() {
		Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
		GachaExecute(gachaController.GetGachaInformation().gachaMaster, 10);
	}
	
	
	public void ButtonDetail() {
		Singleton<SoundController>.Instance.Effect.Play_System(SoundConst.SoundEffectDetail_System.ButtonPush);
		
		//NativeWebview
		SetWebViewDialogPanel("詳細", StringUtil.WithParamater("/News","nid",gachaController.GetGachaInformation().gachaMaster.NewsId.ToString()));
	}

#region Execute
	
	//ガチャ実行確認
	private void GachaExecute(GachaMasterViewModel gachaMaster, int num) {
		
		// Only crystal and gacha-point currencies are handled. Other types do nothing and log
		// nothing.
		switch (gachaMaster.CurrencyType) {
		case (int)CurrencyType.虹の結晶 :
			CrystalGacha(gachaMaster, num);
			break;
		case (int)CurrencyType.ガチャポイント :
			NormalGacha(gachaMaster, num);
			break;
		}
	}

	//課金ガチャ実行確認
	private void CrystalGacha(GachaMasterViewModel gachaMaster, int num) {

		//必要な虹の結晶
		int haveCrystal = gachaMaster.Price * num;

		//自分の虹の結晶
		int crystalNum = Singleton<SystemManager>.Instance.masterData.UserBase.GetTotalCrystal();

		// The characters are hidden before either branch opens its dialog, and each dialog's
		// callbacks show them again.
		Disp3DChara(false);
		// The cost is Price times num: a price of 50 for 10 draws needs 500, so a balance of 480
		// opens the shortage dialog.
		if(crystalNum < haveCrystal)
        {
            SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 101);
			panel.Init("虹の結晶が足りません\n虹の結晶を購入しますか？",
					"購入する",
						()=> {
							panel.sceneUI.Pop(2);
							Disp3DChara(true);
							Singleton<SceneManager>.Instance.ChangeScene("ShopScene", true, true, null, null,false);
						},
					 "キャンセル",
						() =>{
							panel.sceneUI.Pop(2);
							Disp3DChara(true);
						}
					,true, null);
		}
		else
		{
			CharacterMemberCheck c = new CharacterMemberCheck();
			if(!c.Execute()) {
				// One draw is labelled "ガチャ", more draws "N連ガチャ", e.g. "10連ガチャ".
				string gachaName = num != 1 ? num + "連ガチャ" : "ガチャ";
				
				var info = gachaController.GetGachaInformation();
				
				GachaConfirmationPanelManager gcPanel = sceneUI.Insert<GachaConfirmationPanelManager>("UI_Panel_GachaConfirmation", 101);
				// The ids come from the controller's current information, while the message uses
				// the passed master. On the button path both come from GetGachaInformation.
				gcPanel.Init(string.Format("★3以上が確定!!\n[ffff00]{0}個[ffffff]の[ffff00]虹の結晶[ffffff]を使って\n{1}に挑戦しますか？", haveCrystal, gachaMaster.Name), string.Format("所持 虹の結晶：{0}個", crystalNum), gachaName, true, info.gachaMaster.GachaId, info.gachaMaster.SelectId, num, GachaIndexPanelManager.Mode.Premium, () => {
					Disp3DChara(true);
				});
			}
		}
	}
	
	//通常ガチャ実行確認
	private void NormalGacha(GachaMasterViewModel gachaMaster, int num) {
		
		//必要なGACHAポイント
		int haveNormalGachaPoint = gachaMaster.Price * num;

		//自分のガチャP
		long normalGachaPoint = Singleton<SystemManager>.Instance.masterData.UserBase.GachaPoint;

		Disp3DChara(false);
		// The long balance is compared with the int cost, so the cost is widened before the
		// comparison.
		if(normalGachaPoint < haveNormalGachaPoint) {

            SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 101);
			panel.Init("所持Pが足りません", "OK", () => {
				Disp3DChara(true);
				panel.sceneUI.Pop(2);
			}, null, null, true, null);
		} else {
			CharacterMemberCheck c = new CharacterMemberCheck();
			if(!c.Execute()) {
				string gachaName = num != 1 ? num + "連ガチャ" : "ガチャ";

				GachaConfirmationPanelManager gcPanel = sceneUI.Insert<GachaConfirmationPanelManager>("UI_Panel_GachaConfirmation", 101);
				gcPanel.Init(string.Format("[ffff00]{0}回{1}ガチャP[ffffff]で\n{2}に挑戦できます", num, haveNormalGachaPoint, gachaMaster.Name), "所持P:" + normalGachaPoint + "P", gachaName, false, gachaMaster.GachaId, gachaMaster.SelectId, num, GachaIndexPanelManager.Mode.Normal, () => {
					
					// This does the same as Disp3DChara(true), written inline.
					gacha_chara.dialog_show_status = false;
					gacha_chara.Chara3DResume();
				});
			}	
		}
	}


#endregion

    private void ChangeGachaAction(SpecialGachaInformation gachaInfo) {
        SetInformationFromMaster(gachaInfo.gachaMaster);
    }
	
	//キャラクターの表示非表示
	private void Disp3DChara(bool isDips){
		// The flag records whether a dialog is open. Resume restores the characters, and AllReset
		// clears them while a dialog is shown.
		if(isDips){
			gacha_chara.dialog_show_status = false;
			gacha_chara.Chara3DResume();
		}else{
			//ダイアログを表示するのでキャラクターは非表示
			gacha_chara.dialog_show_status = true;
			gacha_chara.Chara3DAllReset();
		}
	}
}
