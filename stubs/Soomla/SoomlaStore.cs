// Stand-in for the Soomla store plug-in (Soomla.Store): start-up and the platform billing. No real money is
// ever paid here: a market purchase is answered cancelled and gives nothing, a restore finds nothing.
// Only a test may make the next market purchase complete, by setting TestPayNextMarketPurchase.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		// Test hook only: no game, host or setting code sets it.
		public static bool TestPayNextMarketPurchase;

		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
			StoreInventory.Load();
		}

		public static void BuyMarketItem(string productId, string payload)
		{
			PurchasableVirtualItem pvi = StoreInfo.GetPurchasableItemWithProductId(productId);
			StoreEvents.OnMarketPurchaseStarted(pvi);
			if (!TestPayNextMarketPurchase)
			{
				StoreEvents.OnMarketPurchaseCancelled(pvi);
				return;
			}
			TestPayNextMarketPurchase = false;
			StoreEvents.OnMarketPurchase(pvi, payload, new Dictionary<string, string>());
			StoreInventory.GiveItem(pvi.ItemId, 1);
			StoreEvents.OnItemPurchased(pvi, payload);
		}

		public static void RestoreTransactions()
		{
			StoreEvents.OnRestoreTransactionsStarted();
			StoreEvents.OnRestoreTransactionsFinished(true);
		}

		// Soomla refreshes from the market here: the same as a restore in this stand-in.
		public static void RefreshInventory()
		{
			RestoreTransactions();
		}
	}
}
