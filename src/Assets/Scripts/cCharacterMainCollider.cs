/*
 * Forwards every trigger that enters this object's collider to the player's character controller,
 * which is fetched once in Start.
 */
using UnityEngine;

public class cCharacterMainCollider : MonoBehaviour
{
	cCharacterController	m_CharacterController;

	void Start()
	{
		m_CharacterController = cMasterManager.GetInstance().m_CharacterManager.m_CharacterController;
	}

	void OnTriggerEnter( Collider other )
	{
		m_CharacterController.CollisionTriggered( other );
	}
}
