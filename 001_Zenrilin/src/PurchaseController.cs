using System.Collections;
using System.Linq;
using Billing;
using UnityEngine;

/// <summary>
/// The game's purchase flow over the store's billing service. Purchase has the store charge for
/// a product; a paid purchase is then checked and delivered by the game server
/// (/shop/finishpurchase, with the purchase id from /shop/openpurchase) and only after that
/// consumed at the store. The outcome comes as one event with a message:
/// OnPlatformPurchaseFailed when the store declines, OnGameserverPurchaseCanceled when the player
/// cancels at the store, OnGameserverPurchaseFailed when the server refuses the purchase and
/// OnGameserverPurchaseSucceeded when the crystals have been delivered.
/// </summary>
public class PurchaseController
{
	public enum PurchaseMessageType
	{
		None,
		// A purchase is still on its way.
		Purchasing,
		// The store holds a paid purchase that the server has not delivered yet.
		UnconsumedPurchase,
	}

	public delegate void PurchaseEvent(string message);

	public event PurchaseEvent OnGameserverPurchaseSucceeded;
	public event PurchaseEvent OnGameserverPurchaseFailed;
	public event PurchaseEvent OnGameserverPurchaseCanceled;
	public event PurchaseEvent OnPlatformPurchaseFailed;

	/// <summary>
	/// Why the last IsPurchasable said no; None when it said yes.
	/// </summary>
	public PurchaseMessageType purchaseErrorMessageType { get; private set; }

	private readonly string[] productIdentifiers;

	private bool purchasing;

	public PurchaseController(string[] productIdentifiers)
	{
		this.productIdentifiers = productIdentifiers;
	}

	/// <summary>
	/// No new purchase may start while one is on its way or while the store holds a purchase that
	/// is not delivered yet (ResolveUnconsumedPurchase delivers it). With showMessage the reason is
	/// shown in a dialog.
	/// </summary>
	public bool IsPurchasable(bool showMessage)
	{
		purchaseErrorMessageType = PurchaseMessageType.None;
		string message = null;
		if (purchasing)
		{
			purchaseErrorMessageType = PurchaseMessageType.Purchasing;
			message = "購入処理中です\nしばらくお待ちください";
		}
		else if (BillingStore.GetUnconsumedPurchases().Length > 0)
		{
			purchaseErrorMessageType = PurchaseMessageType.UnconsumedPurchase;
			message = "未完了の購入処理があります\n完了処理を行います";
		}

		if (message != null && showMessage)
		{
			SimplePanelManager panel = SceneController.sharedUI.Insert<SimplePanelManager>("UI_Panel_Simple", 102, 1);
			panel.Init(message);
		}
		return purchaseErrorMessageType == PurchaseMessageType.None;
	}

	/// <summary>
	/// False when the product is not one of this controller's or a purchase is on its way;
	/// otherwise the purchase has started and its outcome comes as an event.
	/// </summary>
	public bool Purchase(string productId, string purchaseId)
	{
		if (purchasing || !productIdentifiers.Contains(productId))
		{
			return false;
		}
		purchasing = true;
		Singleton<SystemManager>.Instance.StartCoroutine(StorePurchase(productId, purchaseId));
		return true;
	}

	/// <summary>
	/// Has the server deliver the paid purchases that the store still holds, e.g. when the app
	/// stopped before the server had answered. Each delivered purchase is consumed, and the
	/// header then shows the new crystals.
	/// </summary>
	public void ResolveUnconsumedPurchase()
	{
		BillingPurchase[] purchases = BillingStore.GetUnconsumedPurchases();
		if (purchases.Length == 0)
		{
			return;
		}
		Singleton<ServerDataController>.Instance.InitConnectionList();
		Singleton<ServerDataController>.Instance.AddActionListeners(
			purchases.Select(purchase => FinishPurchaseListener(purchase, () => { }, message => Debug.LogError("ResolveUnconsumedPurchase: " + message))).ToArray(),
			() =>
			{
				Singleton<SceneManager>.Instance.GetSceneController<GlobalMenuSceneController>().headePanel.UpdateParameterForPurchase();
			});
		Singleton<SystemManager>.Instance.StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
	}

	/// <summary>
	/// The store answers on a later frame, after the caller has put up its loading cover.
	/// </summary>
	private IEnumerator StorePurchase(string productId, string purchaseId)
	{
		yield return null;
		BillingStore.Purchase(productId, purchaseId, OnStorePurchase);
	}

	private void OnStorePurchase(BillingPurchase purchase)
	{
		if (purchase.Paid)
		{
			Singleton<ServerDataController>.Instance.InitConnectionList();
			Singleton<ServerDataController>.Instance.AddActionListener(FinishPurchaseListener(purchase,
				() =>
				{
					purchasing = false;
					if (OnGameserverPurchaseSucceeded != null)
					{
						OnGameserverPurchaseSucceeded(purchase.ProductId);
					}
				},
				message =>
				{
					// The purchase stays unconsumed at the store, for ResolveUnconsumedPurchase.
					purchasing = false;
					if (OnGameserverPurchaseFailed != null)
					{
						OnGameserverPurchaseFailed(message);
					}
				}));
			Singleton<SystemManager>.Instance.StartCoroutine(Singleton<ServerDataController>.Instance.ExecuteThread());
			return;
		}

		purchasing = false;
		if (purchase.Canceled)
		{
			if (OnGameserverPurchaseCanceled != null)
			{
				OnGameserverPurchaseCanceled(purchase.Error);
			}
		}
		else if (OnPlatformPurchaseFailed != null)
		{
			OnPlatformPurchaseFailed(purchase.Error);
		}
	}

	/// <summary>
	/// The store's receipt is the purchase token the server checks and the key the purchase is
	/// consumed by once the server has delivered it.
	/// </summary>
	private ActionListener FinishPurchaseListener(BillingPurchase purchase, System.Action delivered, System.Action<string> refused)
	{
		return new ShopConnection().GetActionListenerFinishPurchase(
			purchase.ProductId,
			purchase.Payload,
			purchase.Signature,
			purchase.Receipt,
			purchase.Receipt,
			(consumableKey, gameserverTransaction, signature) =>
			{
				BillingStore.Consume(consumableKey);
				delivered();
			},
			(consumableKey, gameserverTransaction, signature, message) =>
			{
				refused(message);
			});
	}
}
