/*
 * Attaches a back-number renderer to a character at m_BackNumberMarker. The main character gets
 * its own copy of a template, made only once. Other characters borrow a renderer from the shared
 * obstacle numbers manager through ChooseRandomNumber and hand it back through GiveNumberBack.
 * ChooseRandomNumber always releases any held number before drawing, so a character holds at most
 * one pooled number at a time.
 */
using UnityEngine;

public class cCharacterNumbers : MonoBehaviour
{
	public Transform				m_BackNumberMarker;
	public GameObject				m_PlayerNumberTemplate;

	Renderer						m_PlayerBackNumberInstance;
	cObstacleNumbersManager         m_ObstacleNumberManager;

	/// <summary>
	/// A copy is made only while no number is held, so repeated calls keep the first one.
	/// bCharacterSelect is not read.
	/// </summary>
	public void SetupMainCharacter( bool bCharacterSelect = false )
	{
		if( m_PlayerBackNumberInstance == null )
		{
			GameObject	numObj = Instantiate( m_PlayerNumberTemplate ) as GameObject;

			m_PlayerBackNumberInstance = numObj.GetComponent<Renderer>();
			m_PlayerBackNumberInstance.transform.SetParent( m_BackNumberMarker );
			m_PlayerBackNumberInstance.transform.localPosition = Vector3.zero;
			m_PlayerBackNumberInstance.transform.localEulerAngles = new Vector3( 270.0f, 180.0f, 180.0f );
			m_PlayerBackNumberInstance.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		}
	}

	/// <summary>
	/// bKicker only chooses which pool the old number returns to. The new renderer always comes
	/// from GetRandomNumber, with its default colouring.
	/// </summary>
	public void ChooseRandomNumber(bool bKicker = false)
	{
		GiveNumberBack( bKicker );

        m_PlayerBackNumberInstance = GetObstacleNumbersManager().GetRandomNumber();
        m_PlayerBackNumberInstance.transform.SetParent( m_BackNumberMarker );
        m_PlayerBackNumberInstance.transform.localPosition = Vector3.zero;
        m_PlayerBackNumberInstance.transform.localEulerAngles = new Vector3( 270.0f, 180.0f, 180.0f );
        m_PlayerBackNumberInstance.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
    }

    /// <summary>
    /// Looks the manager up on first use and caches it. While the master manager still holds null,
    /// each call looks it up again.
    /// </summary>
    private cObstacleNumbersManager GetObstacleNumbersManager()
    {
        if (m_ObstacleNumberManager == null)
        {
            m_ObstacleNumberManager = cMasterManager.GetInstance().m_ObstacleNumbersManager;
        }

        return m_ObstacleNumberManager;
    }

    public void GiveNumberBack(bool bKicker = false)
	{
		if( m_PlayerBackNumberInstance )
        {
            cObstacleNumbersManager numberManager = GetObstacleNumbersManager();
            if ( numberManager )
            {
                if ( !bKicker )
                {
                    GetObstacleNumbersManager().GiveNumberBack(m_PlayerBackNumberInstance);
                }
                else
                {
                    GetObstacleNumbersManager().GiveKickerNumberBack(m_PlayerBackNumberInstance);
                }
            }

            // Cleared even when no manager was found, so the reference is dropped rather than
            // kept.
            m_PlayerBackNumberInstance = null;
        }
	}
}
