/*
 * Each time this is enabled, it hides the previous hair style and shows one picked at random from
 * m_HairStyles.
 */
using UnityEngine;

public class cRandomiseHairStyle : MonoBehaviour
{
	public GameObject[] m_HairStyles;

	GameObject m_ActiveHairStyle;

	void OnEnable()
	{
		if( m_ActiveHairStyle != null )
		{
			m_ActiveHairStyle.SetActive( false );
		}

		m_ActiveHairStyle = m_HairStyles[Random.Range( 0, m_HairStyles.Length )];
		m_ActiveHairStyle.SetActive( true );
	}
}
