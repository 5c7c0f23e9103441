// Stand-in for the Soomla store plug-in (Soomla.Store): the player's balances and equipped goods, kept in a
// file under Application.persistentDataPath (loaded by SoomlaStore.Initialize, written on each change;
// kept in memory only while that path is empty, as the engine stand-in's PlayerPrefs).
using System;
using System.Collections.Generic;
using System.IO;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		static Dictionary<string, int> s_Balances = new Dictionary<string, int>();
		static HashSet<string> s_Equipped = new HashSet<string>();

		static string FilePath
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, "soomla_inventory.txt"); }
		}

		// file lines: "itemId balance", with " equipped" after an equipped good
		public static void Load()
		{
			s_Balances.Clear();
			s_Equipped.Clear();
			if (UnityEngine.Application.persistentDataPath == "" || !File.Exists(FilePath))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split(' ');
				s_Balances[parts[0]] = int.Parse(parts[1]);
				if (parts.Length > 2)
				{
					s_Equipped.Add(parts[0]);
				}
			}
		}

		static void Save()
		{
			if (UnityEngine.Application.persistentDataPath == "")
			{
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> balance in s_Balances)
			{
				if (balance.Value > 0)
				{
					lines.Add(balance.Key + " " + balance.Value + (s_Equipped.Contains(balance.Key) ? " equipped" : ""));
				}
			}
			Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetItemBalance(string itemId)
		{
			StoreInfo.GetItemByItemId(itemId);
			int balance;
			s_Balances.TryGetValue(itemId, out balance);
			return balance;
		}

		public static void GiveItem(string itemId, int amount)
		{
			ChangeBalance(itemId, amount);
		}

		public static void TakeItem(string itemId, int amount)
		{
			ChangeBalance(itemId, -amount);
		}

		static void ChangeBalance(string itemId, int amount)
		{
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			int balance = Math.Max(0, GetItemBalance(itemId) + amount);
			if (item is LifetimeVG)
			{
				balance = Math.Min(balance, 1);
			}
			s_Balances[itemId] = balance;
			if (balance == 0)
			{
				s_Equipped.Remove(itemId);
			}
			Save();
			if (item is VirtualGood)
			{
				StoreEvents.OnGoodBalanceChanged((VirtualGood)item, balance, amount);
			}
		}

		// Pays with the item's PurchaseType: a market item goes to the billing (SoomlaStore.BuyMarketItem);
		// a virtual-item price is taken from the target item's balance (InsufficientFundsException when short).
		public static void BuyItem(string itemId, string payload)
		{
			PurchasableVirtualItem pvi = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
			PurchaseWithMarket market = pvi.PurchaseType as PurchaseWithMarket;
			if (market != null)
			{
				SoomlaStore.BuyMarketItem(market.MarketItem.ProductId, payload);
				return;
			}
			PurchaseWithVirtualItem price = (PurchaseWithVirtualItem)pvi.PurchaseType;
			if (GetItemBalance(price.TargetItemId) < price.Amount)
			{
				throw new InsufficientFundsException(price.TargetItemId);
			}
			TakeItem(price.TargetItemId, price.Amount);
			GiveItem(itemId, 1);
			StoreEvents.OnItemPurchased(pvi, payload);
		}

		// CATEGORY model: the other goods of the category are unequipped.
		public static void EquipVirtualGood(string goodItemId)
		{
			EquippableVG evg = (EquippableVG)StoreInfo.GetItemByItemId(goodItemId);
			if (GetItemBalance(goodItemId) <= 0)
			{
				throw new NotEnoughGoodsException(goodItemId);
			}
			VirtualCategory category = StoreInfo.GetCategoryForVirtualGood(goodItemId);
			if (category != null)
			{
				s_Equipped.ExceptWith(category.GoodItemIds);
			}
			s_Equipped.Add(goodItemId);
			Save();
			StoreEvents.OnGoodEquipped(evg);
		}

		public static bool IsVirtualGoodEquipped(string goodItemId)
		{
			StoreInfo.GetItemByItemId(goodItemId);
			return s_Equipped.Contains(goodItemId);
		}
	}
}
