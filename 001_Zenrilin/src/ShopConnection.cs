/*
 * Builds ActionListener objects for shop endpoints: healing stamina, raising character and friend
 * limits, checking a purchasable amount, opening a purchase and finishing a purchase. Each public
 * method packs its arguments into a parameter dictionary and pairs the endpoint path with a
 * success and a failure callback, then returns the listener to the caller. The check and
 * open-purchase handlers deserialize the JSON into ContentResponse<T> and overwrite a field on
 * SystemManager's masterData. The finish-purchase listener instead reports back through delegates
 * the caller supplies, passing along the consumable key, transaction and signature.
 */
using System.Collections.Generic;
using Assets.Common.Scripts.Util;
using UnityEngine;
using System;
using Zenrilin.Core.ViewModel.Fusion;
using Zenrilin.Core.ViewModel.Shop;

/// <summary>
/// コネクション情報
/// </summary>
public class ShopConnection : DefaultConnection
{
    //マスタデータ取得者
    public ShopConnection()
    {
    }

    /// <summary>
    /// スタミナ回復取得所
    /// </summary>
    public ActionListener GetActionListenerHealStamina(int type)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        // The caller's type is sent unchanged; no range check happens here.
        param["UseType"] = type;

        ActionListener tempListener = new ActionListener("/shop/healstamina", param, SucessHealStamina, FailedHealStamina);


        return tempListener;
    }

    /// <summary>
    /// 成功
    /// </summary>
    private void SucessHealStamina(string connectionId, string result)
    {

    }

    /// <summary>
    /// 失敗
    /// </summary>
    private void FailedHealStamina(string connectionId, string result)
    {
        UnityEngine.Debug.Log("result " + result);
    }

    /// <summary>
    /// キャラ所持上限増加
    /// </summary>
    public ActionListener GetActionListenerAddCharacterNum()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        ActionListener tempListener = new ActionListener("/shop/addcharacternum", param, SucessAddCharacterNum, FailedAddCharacterNum);
        return tempListener;
    }

    /// <summary>
    /// 成功
    /// </summary>
    private void SucessAddCharacterNum(string connectionId, string result)
    {

    }

    /// <summary>
    /// 失敗
    /// </summary>
    private void FailedAddCharacterNum(string connectionId, string result)
    {
        UnityEngine.Debug.Log("result " + result);
    }

    /// <summary>
    /// フレンド所持上限増加
    /// </summary>
    public ActionListener GetActionListenerAddFriendNum()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        ActionListener tempListener = new ActionListener("/shop/addfriendnum", param, SucessAddFriendNum, FailedAddFriendNum);
        return tempListener;
    }

    /// <summary>
    /// 成功
    /// </summary>
    private void SucessAddFriendNum(string connectionId, string result)
    {

    }

    /// <summary>
    /// 失敗
    /// </summary>
    private void FailedAddFriendNum(string connectionId, string result)
    {
        UnityEngine.Debug.Log("result " + result);
    }

	/// <summary>
    /// 限定数量チェック
    /// </summary>
	public ActionListener GetActionListenerIsLimitAmount(int ageGrade, string item_id)
    {
		Dictionary<string, object> param = new Dictionary<string, object>();

        // Keys are spelled per endpoint (ItemId here, item_id for openpurchase), so renaming a key
        // changes the request that is sent.
        param["AgeGrade"] = ageGrade;
        param["ItemId"] = item_id;

        // Failure goes to the inherited FailedData handler rather than a local one.
        ActionListener tempListener = new ActionListener("/shop/IsChargeable", param, SucessIsLimitAmount, FailedData);
        return tempListener;
    }

	/// <summary>
	/// 成功
	/// </summary>
	private void SucessIsLimitAmount(string connectionId, string result)
    {
		ContentResponse<ShopResultViewModel> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<ShopResultViewModel>>(result);
		// Each check overwrites masterData.ShopResultMaster, so readers only ever see the most
		// recent result.
		Singleton<SystemManager>.Instance.masterData.ShopResultMaster = resultResponse.AppData;
    }   

	/// <summary>
	/// 購入開始
	/// </summary>
    public ActionListener GetActionListenerOpenPurchase(string itemId)
    {
		Dictionary<string, object> param = new Dictionary<string, object>();

		param["item_id"] = itemId;

		ActionListener tempListener = new ActionListener("/shop/openpurchase", param, SucessOpenPurchase, FailedData);
        return tempListener;
    }

	/// <summary>
	/// 成功
	/// </summary>
	private void SucessOpenPurchase(string connectionId, string result)
    {
		ContentResponse<OpenPurchaseViewModel> resultResponse = JsonUtil.DeserializeJsonData<ContentResponse<OpenPurchaseViewModel>>(result);
		// masterData.OpenPurchase is replaced on every successful open, dropping any earlier
		// value.
		Singleton<SystemManager>.Instance.masterData.OpenPurchase = resultResponse.AppData;
    }   

	/// <summary>
	/// 購入確定チェック
	/// </summary>
	public ActionListener GetActionListenerFinishPurchase(string purchasedProductId, string gameserverPurchaseTransaction, string platformTransactionSignature,string androidPurchaseToken, string p31ConsumableKey, Action<string, string, string> successAction, Action<string, string, string, string> failedAction)
	{
		// androidPurchaseToken is sent as receipt and the product id as item_id. p31ConsumableKey
		// is never sent; it only flows back through the two callbacks.
		var param = new Dictionary<string, object>
		{
			{"purchase_id", gameserverPurchaseTransaction},
			{"signature", platformTransactionSignature},
			{"receipt", androidPurchaseToken},
			{"item_id", purchasedProductId}
		};

		// The success lambda runs its tracking block first, so successAction is reached only after
		// that block completes.
		var tempListener = new ActionListener("/shop/finishpurchase", param, (string connectionId, string result) => {

			// デバッグ用ログ.
			Debug.Log("StartGameserverPurchaseVerify succeeded, resultData:" + result);
			// サーバーの購入後処理が成功ーー.
			// ここからは、アプリ内で完結する処理なので失敗しえない.

            if (CrystalType.CrystalIndex != -1)
            {
                // The -1 check skips both tracking parameters and the PurchaseCristalMaster
                // lookup. Otherwise CrystalIndex picks the entry whose Price is reported with the
                // sku.
                FoxPlugin.addParameter("_sku", purchasedProductId);
                FoxPlugin.addParameter("_price", Singleton<SystemManager>.Instance.masterData.PurchaseCristalMaster[CrystalType.CrystalIndex].Price.ToString());
                FoxPlugin.sendLtv(4757);
            }

            // 処理が完了したことをP31地震に知らせる.
			successAction(p31ConsumableKey, gameserverPurchaseTransaction, platformTransactionSignature);
		},
		(string connectionId, string result) => {
			// サーバーの購入後処理が何かに失敗ーー.
			Debug.Log("StartGameserverPurchaseVerify failed, result:" + result);
			
			// 少なくとも消耗判定がおかしいので、正しい消耗判定を添えて呼出元へ連絡.
			Debug.Log("gameserverへのアイテム配布チェック処理失敗、最高のエラーハンドリングにしような");

			// Concatenating the bool false yields the text False, so the message always reports
			// the consumable flag as False.
			var alertMessage = "I love you, isConsumableOrNot:"  + false;

			// 失敗を呼出元へ投げる.
			failedAction(p31ConsumableKey, gameserverPurchaseTransaction, platformTransactionSignature, alertMessage);
		}, false);
		return tempListener;
	}
}
