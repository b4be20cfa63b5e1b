// Stand-in for the platform billing service (the store's in-app purchase API): every purchase is declined, unpaid, unless a test has set TestPaid.
using System;
using System.Collections.Generic;

namespace Billing
{
	/// <summary>
	/// The store's answer to one purchase. A paid purchase stays unconsumed, and the store keeps
	/// it, until the game has delivered it and calls Consume.
	/// </summary>
	public class BillingPurchase
	{
		public string ProductId;
		// What the game handed to Purchase with the product (its own purchase id).
		public string Payload;
		public bool Paid;
		public bool Canceled;
		public string Receipt;
		public string Signature;
		public string Error;
	}

	public static class BillingStore
	{
		/// <summary>
		/// Only a test's own code sets this. While it is false, every purchase is declined.
		/// </summary>
		public static bool TestPaid;

		static readonly List<BillingPurchase> unconsumed = new List<BillingPurchase>();

		/// <summary>
		/// Asks the store to charge for productId and reports the answer through onResult.
		/// </summary>
		public static void Purchase(string productId, string payload, Action<BillingPurchase> onResult)
		{
			BillingPurchase purchase = new BillingPurchase();
			purchase.ProductId = productId;
			purchase.Payload = payload;
			if (TestPaid)
			{
				purchase.Paid = true;
				purchase.Receipt = Guid.NewGuid().ToString("N");
				// No key signs anything here.
				purchase.Signature = string.Empty;
				unconsumed.Add(purchase);
			}
			else
			{
				purchase.Error = "unpaid: the purchase was declined";
			}
			onResult(purchase);
		}

		/// <summary>
		/// Paid purchases the game has not consumed yet.
		/// </summary>
		public static BillingPurchase[] GetUnconsumedPurchases()
		{
			return unconsumed.ToArray();
		}

		public static void Consume(string receipt)
		{
			unconsumed.RemoveAll(x => x.Receipt == receipt);
		}
	}
}
