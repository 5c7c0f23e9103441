using UnityEngine;

namespace ElneRex.Store
{
	/// <summary>
	/// Base of a purchase button: buys m_SoomlaItemID through cFatStoreManager and reports back through the After_* calls.
	/// </summary>
	public class cStoreItemIAP : MonoBehaviour
	{
		public string m_SoomlaItemID;

		public virtual void PurchaseItem()
		{
			cFatStoreManager.GetInstance().StartPurchaseItem(m_SoomlaItemID, false, After_PurchaseStarted, After_PurchaseSuccess, After_PurchaseFailed);
		}

		protected virtual void After_PurchaseStarted()
		{
		}

		protected virtual void After_PurchaseSuccess()
		{
		}

		protected virtual void After_PurchaseFailed()
		{
		}
	}
}
