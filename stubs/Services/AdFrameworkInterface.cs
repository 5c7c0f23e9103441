// Stand-in for the studio's ad framework (its interstitial counters): no advert is ever shown, so nothing blocks or is skipped.
public class AdFrameworkInterface
{
	private static AdFrameworkInterface m_Instance = new AdFrameworkInterface();

	public static AdFrameworkInterface GetInstance()
	{
		return m_Instance;
	}

	// True while an advert covers the game.
	public bool IsActive()
	{
		return false;
	}

	// Seconds until the next interstitial may be shown.
	public int GetInterstitialBlockTime()
	{
		return 0;
	}

	public int GetInterstitialSkipCount( string placement )
	{
		return 0;
	}

	public void ResetInterstitialShownCounter( string placement, bool bResetSkipCount )
	{
	}
}
