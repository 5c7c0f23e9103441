/*
 * Spawns a small dust cloud 0.2 units along +x from this hand.
 */
using UnityEngine;

public class cRightHand : MonoBehaviour
{
	public void CreateDust()
	{
		cMasterManager.GetInstance().m_ParticlesManager.SetActive( cParticle.ePFX.PLAYER_IMPACT_CLOUD_SMALL, true, transform.position + new Vector3( 0.2f, 0.0f, 0.0f ), null );
	}
}
