using System;
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store;

namespace ElneRex.Store
{
	/// <summary>
	/// The game's store, over Soomla with the catalogue in FatStore. Lives in LoadingScene and is kept across scenes.
	/// </summary>
	public class cFatStoreManager : MonoBehaviour
	{
		public static event Action<string, string, bool> OnGiveItemForFree = delegate { };
		public static event Action<string, int, string> OnGiveCurrencyForFree = delegate { };

		static cFatStoreManager m_Instance;

		string m_PurchaseItemID;
		bool m_bEquipOnSuccess;
		Action m_OnPurchaseSuccess;
		Action m_OnPurchaseFailed;

		public static cFatStoreManager GetInstance()
		{
			return m_Instance;
		}

		void Awake()
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);

			SoomlaStore.Initialize(new FatStore());
			StoreEvents.OnItemPurchased += onItemPurchased;
			StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
			StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
		}

		void OnDestroy()
		{
			StoreEvents.OnItemPurchased -= onItemPurchased;
			StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
			StoreEvents.OnUnexpectedStoreError -= onUnexpectedStoreError;
			m_Instance = null;
		}

		public int GetItemBalance(string itemId)
		{
			return StoreInventory.GetItemBalance(itemId);
		}

		// bSilent: not reported to analytics (the currency event is not raised, the item event carries the flag)
		public void GiveItemForFree(string itemId, int amount, string why, bool bSilent = false)
		{
			StoreInventory.GiveItem(itemId, amount);
			if (StoreInfo.GetItemByItemId(itemId) is VirtualCurrency)
			{
				if (!bSilent)
				{
					OnGiveCurrencyForFree(itemId, amount, why);
				}
			}
			else
			{
				OnGiveItemForFree(itemId, why, bSilent);
			}
		}

		// bEquip: equip the good afterwards (owned before or just given)
		public void GiveItemForFreeIfNotOwned(string itemId, string why, bool bSilent = false, bool bEquip = false)
		{
			if (GetItemBalance(itemId) <= 0)
			{
				GiveItemForFree(itemId, 1, why, bSilent);
			}
			if (bEquip)
			{
				EquipItem(itemId, false);
			}
		}

		// bGiveIfNotOwned: give the good for free first when the player has none (else Soomla refuses to equip it)
		public void EquipItem(string itemId, bool bGiveIfNotOwned)
		{
			if (bGiveIfNotOwned)
			{
				GiveItemForFreeIfNotOwned(itemId, "Equipped", true);
			}
			StoreInventory.EquipVirtualGood(itemId);
		}

		// The id of the equipped good of the category; NotEnoughGoodsException when none is equipped.
		public string GetEquippedItem(string categoryName)
		{
			foreach (VirtualCategory category in StoreInfo.Categories)
			{
				if (string.Compare(category.Name, categoryName, true) != 0)
				{
					continue;
				}
				foreach (string itemId in category.GoodItemIds)
				{
					if (StoreInventory.IsVirtualGoodEquipped(itemId))
					{
						return itemId;
					}
				}
			}
			throw new NotEnoughGoodsException(categoryName);
		}

		// bEquipOnSuccess: equip the good once bought (when it can be equipped).
		// onSuccess/onFailed are called once the store answers; an item priced in money goes to the platform billing.
		public void StartPurchaseItem(string itemId, bool bEquipOnSuccess, Action onStarted, Action onSuccess, Action onFailed)
		{
			m_PurchaseItemID = itemId;
			m_bEquipOnSuccess = bEquipOnSuccess;
			m_OnPurchaseSuccess = onSuccess;
			m_OnPurchaseFailed = onFailed;
			onStarted();
			try
			{
				StoreInventory.BuyItem(itemId, string.Empty);
			}
			catch (InsufficientFundsException e)
			{
				Debug.LogWarning(e.Message);
				EndPurchase(false);
			}
		}

		void onItemPurchased(PurchasableVirtualItem pvi, string payload)
		{
			if (pvi.ItemId != m_PurchaseItemID)
			{
				return;
			}
			if (m_bEquipOnSuccess && pvi is EquippableVG)
			{
				EquipItem(pvi.ItemId, false);
			}
			EndPurchase(true);
		}

		void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
		{
			if (pvi.ItemId == m_PurchaseItemID)
			{
				EndPurchase(false);
			}
		}

		void onUnexpectedStoreError(int errorCode)
		{
			if (m_PurchaseItemID != null)
			{
				EndPurchase(false);
			}
		}

		void EndPurchase(bool bSuccess)
		{
			Action callback = bSuccess ? m_OnPurchaseSuccess : m_OnPurchaseFailed;
			m_PurchaseItemID = null;
			m_OnPurchaseSuccess = null;
			m_OnPurchaseFailed = null;
			if (callback != null)
			{
				callback();
			}
		}

		// bWithHashTag: the catalogue name as it is ("#Anaheim", for share texts); false drops the '#'
		public string GetItemName(string itemId, bool bWithHashTag)
		{
			string name = StoreInfo.GetItemByItemId(itemId).Name;
			return bWithHashTag ? name : name.TrimStart('#');
		}

		// The price to show: the amount of currency, or for money the fallback (no market price list without billing)
		public string GetItemCost(string itemId, string fallback)
		{
			PurchaseWithVirtualItem price = ((PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId)).PurchaseType as PurchaseWithVirtualItem;
			return price != null ? price.Amount.ToString() : fallback;
		}

		public double GetItemCostAsDouble(string itemId)
		{
			PurchaseType purchaseType = ((PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId)).PurchaseType;
			PurchaseWithVirtualItem price = purchaseType as PurchaseWithVirtualItem;
			return price != null ? price.Amount : ((PurchaseWithMarket)purchaseType).MarketItem.Price;
		}

		public void RestorePurchases()
		{
			SoomlaStore.RestoreTransactions();
		}

		// Back to the fresh state: every balance zero (which unequips too), written to the store's file.
		public void ResetStoreState()
		{
			List<VirtualItem> items = new List<VirtualItem>(StoreInfo.Currencies);
			items.AddRange(StoreInfo.Goods);
			foreach (VirtualItem item in items)
			{
				int balance = GetItemBalance(item.ItemId);
				if (balance > 0)
				{
					StoreInventory.TakeItem(item.ItemId, balance);
				}
			}
		}
	}
}
