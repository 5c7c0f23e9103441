// Stand-in for the Soomla store plug-in (Soomla.Store): the store's exceptions.
using System;

namespace Soomla.Store
{
	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException(string itemId) : base("Virtual item not found: " + itemId)
		{
		}
	}

	public class NotEnoughGoodsException : Exception
	{
		public NotEnoughGoodsException(string itemId) : base("Not enough goods: " + itemId)
		{
		}
	}

	public class InsufficientFundsException : Exception
	{
		public InsufficientFundsException(string itemId) : base("Insufficient funds: " + itemId)
		{
		}
	}
}
