// Stand-in for the in-app billing wrapper: unpaid, so the product list can't be fetched and purchases and restores fail; only a test's own TestStore call changes that.
using System;
using System.Collections.Generic;

namespace IAP
{
	public enum PurchaseResult { Succeeded, Failed, Cancelled }

	public class Product
	{
		public string id;
		public string formattedPrice;
	}

	public static class Store
	{
		internal static List<Product> products;
		internal static PurchaseResult purchaseResult = PurchaseResult.Failed;
		internal static string[] restored;

		// The callback gets (fetched, the products among productIds).
		public static void RequestProducts(string[] productIds, Action<bool, List<Product>> onComplete)
		{
			Later.Run(() =>
			{
				if (products == null)
					onComplete(false, new List<Product>());
				else
					onComplete(true, products.FindAll(p => Array.IndexOf(productIds, p.id) >= 0));
			});
		}

		public static void Purchase(string productId, Action<PurchaseResult> onComplete)
		{
			Later.Run(() => onComplete(purchaseResult));
		}

		// The callback gets (restored, the ids of the products restored).
		public static void Restore(Action<bool, string[]> onComplete)
		{
			Later.Run(() => onComplete(restored != null, restored ?? new string[0]));
		}
	}

	// For tests only: no start, setting or game code calls these.
	public static class TestStore
	{
		// null: the product list can't be fetched.
		public static void SetProducts(params Product[] products)
		{
			Store.products = products == null ? null : new List<Product>(products);
		}

		public static void SetPurchaseResult(PurchaseResult result)
		{
			Store.purchaseResult = result;
		}

		// null: a restore fails.
		public static void SetRestored(params string[] productIds)
		{
			Store.restored = productIds;
		}
	}
}
