/*
 * Shows a stamina level by setting "_Level" on this renderer's own material instance. The level is
 * clamped to 0–1 and starts full.
 */
using UnityEngine;

public class cStaminaBar : MonoBehaviour
{
	[HideInInspector]
	Material	m_Material;

	void Awake()
	{
		m_Material = GetComponent<Renderer>().material;

		m_Material.SetFloat( "_Level", 1.0f );
	}

	public void UpdateBar( float percentage )
	{
		percentage = Mathf.Clamp( percentage, 0.0f, 1.0f );
		m_Material.SetFloat( "_Level", percentage );
	}

	public void SetEnabled( bool bEnabled )
	{
		transform.parent.gameObject.SetActive( bEnabled );
	}
}
