using UnityEngine;
using TMPro;

// The quality page: its LOW / MEDIUM / HIGH buttons set the quality through cMasterManager (kept in the player's save
// and read again at start, e.g. by cDisableOnQuality); the label shows the current category.
public class cQualityScreen : MonoBehaviour
{
	public TextMeshProUGUI m_QualityText;

	void OnEnable()
	{
		UpdateQualityText();
	}

	public void QualityPressed( int category )
	{
		cMasterManager masterManager = cMasterManager.GetInstance();

		// same platform (iOS or Android levels), chosen category
		int firstLevelOfPlatform = (int)masterManager.GetCurrentQualityLevel() / 3 * 3;
		masterManager.SetQualityLevel( (cMasterManager.eQuality)( firstLevelOfPlatform + category ) );

		UpdateQualityText();
	}

	void UpdateQualityText()
	{
		m_QualityText.text = cMasterManager.GetInstance().GetQualityCategory().ToString();
	}
}
