// Stand-in for the Soomla store plug-in (Soomla.Store): start-up and the platform billing. No real money is
// ever paid here: a market purchase is answered cancelled and gives nothing, a restore finds nothing.

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets storeAssets)
		{
			StoreInfo.SetStoreAssets(storeAssets);
			StoreInventory.Load();
		}

		public static void BuyMarketItem(string productId, string payload)
		{
			PurchasableVirtualItem pvi = StoreInfo.GetPurchasableItemWithProductId(productId);
			StoreEvents.OnMarketPurchaseStarted(pvi);
			StoreEvents.OnMarketPurchaseCancelled(pvi);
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
