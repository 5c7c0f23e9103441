// Stand-in for the Soomla store plug-in (Soomla.Store): how an item is paid for.
namespace Soomla.Store
{
	public abstract class PurchaseType
	{
	}

	// Paid with real money through the platform's billing (never paid in this stand-in, see SoomlaStore).
	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;

		public PurchaseWithMarket(MarketItem marketItem)
		{
			MarketItem = marketItem;
		}

		public PurchaseWithMarket(string productId, double price) : this(new MarketItem(productId, price))
		{
		}
	}

	// Paid with an amount of another item (a currency).
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}

	public class MarketItem
	{
		public string ProductId;
		public double Price;

		public MarketItem(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}
}
