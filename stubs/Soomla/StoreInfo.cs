// Stand-in for the Soomla store plug-in (Soomla.Store): the catalogue, read from the game's IStoreAssets.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreInfo
	{
		public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
		public static List<VirtualGood> Goods = new List<VirtualGood>();
		public static List<VirtualCategory> Categories = new List<VirtualCategory>();
		static Dictionary<string, VirtualItem> s_Items = new Dictionary<string, VirtualItem>();

		public static void SetStoreAssets(IStoreAssets storeAssets)
		{
			Currencies = new List<VirtualCurrency>(storeAssets.GetCurrencies());
			Goods = new List<VirtualGood>(storeAssets.GetGoods());
			Categories = new List<VirtualCategory>(storeAssets.GetCategories());
			s_Items.Clear();
			foreach (VirtualItem item in Currencies)
			{
				s_Items[item.ItemId] = item;
			}
			foreach (VirtualItem item in Goods)
			{
				s_Items[item.ItemId] = item;
			}
		}

		public static VirtualItem GetItemByItemId(string itemId)
		{
			VirtualItem item;
			if (itemId == null || !s_Items.TryGetValue(itemId, out item))
			{
				throw new VirtualItemNotFoundException(itemId);
			}
			return item;
		}

		public static PurchasableVirtualItem GetPurchasableItemWithProductId(string productId)
		{
			foreach (VirtualItem item in s_Items.Values)
			{
				PurchasableVirtualItem pvi = item as PurchasableVirtualItem;
				if (pvi != null && pvi.PurchaseType is PurchaseWithMarket && ((PurchaseWithMarket)pvi.PurchaseType).MarketItem.ProductId == productId)
				{
					return pvi;
				}
			}
			throw new VirtualItemNotFoundException(productId);
		}

		// null when the good is in no category
		public static VirtualCategory GetCategoryForVirtualGood(string goodItemId)
		{
			foreach (VirtualCategory category in Categories)
			{
				if (category.GoodItemIds.Contains(goodItemId))
				{
					return category;
				}
			}
			return null;
		}
	}
}
