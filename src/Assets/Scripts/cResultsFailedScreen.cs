/*
 * When the failed-results screen is enabled, it shows either the remove-ads offer or the suggested
 * character, never both, then starts the confetti and results sting.
 */
using UnityEngine;

public class cResultsFailedScreen : MonoBehaviour
{
	public cSuggestedPurchase m_SuggestedCharacterObject;
	public cRemoveAdsPurchase m_NoAdsPopup;
	public GameObject m_Confetti;

	public int m_ShowNoAdsPurchaseFrequency = 4;

    void OnEnable()
    {

		bool isNoAdsActive = false;
		int numberOfRuns = cMasterManager.GetInstance().m_PlayerSave.GetNumberOfCompletedRuns();
		// With the default frequency of 4, the offer can appear on runs 0, 4, 8 and so on, and
		// only while the no-ads item balance is zero. A frequency of zero makes the modulo throw.
		if (numberOfRuns % m_ShowNoAdsPurchaseFrequency == 0 && m_NoAdsPopup != null && cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_NoAdsPopup.m_SoomlaItemID) == 0)
		{
			isNoAdsActive = true;
		}

		if (m_NoAdsPopup != null)
		{
			m_NoAdsPopup.gameObject.SetActive(isNoAdsActive);
		}

		if (m_SuggestedCharacterObject != null)
		{
			m_SuggestedCharacterObject.gameObject.SetActive(!isNoAdsActive);
		}

        if(m_Confetti != null)
        {
            m_Confetti.SetActive(true);
            // The sting plays only when a confetti object is assigned.
            cAudioManager.GetInstance().PlayMusic(cAudioManager.eMusic.RESULTS_STING);
        }
    }

}
