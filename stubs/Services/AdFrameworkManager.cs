// Stand-in for the studio's ad framework (interstitial adverts): there is no ad network here, so no advert is ever shown.
using UnityEngine;

public class AdFrameworkManager
{
	private static AdFrameworkManager m_Instance = new AdFrameworkManager();

	private bool m_bPaymentMade = false;

	public static AdFrameworkManager GetInstance()
	{
		return m_Instance;
	}

	public void ShowInterstitial( string placement )
	{
		Debug.Log( "Ads: no interstitial for " + placement + ( m_bPaymentMade ? " (adverts removed)" : " (no ad network)" ) );
	}

	// True while an advert covers the game.
	public bool IsActive()
	{
		return false;
	}

	// The player paid to remove adverts.
	public void SetPaymentMade()
	{
		m_bPaymentMade = true;
	}
}
