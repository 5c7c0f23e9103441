/*
 * Positions and animates the goalie. SetIdle places it relative to the field's goal zone,
 * re-centres its model, plays the idle clip and recolours it. PlayKickAnimation starts the
 * puck-off clip. The colours use the goalkeeper team colours, with skin and hair stored on the
 * character manager.
 */
using UnityEngine;

public class cRunGoalie : MonoBehaviour
{
	private Animation m_Animation;
	private cCharacterColours m_CharacterColours;

	void Awake()
	{
		m_Animation = GetComponentInChildren<Animation>();
		m_CharacterColours = GetComponentInChildren<cCharacterColours>();
	}

	public void SetIdle( Vector3 position )
	{
		m_Animation.transform.localPosition = new Vector3( 0,0,0 );
		m_Animation.transform.localEulerAngles = new Vector3( 0,0,0 );
		m_Animation.Play( "hockey_goalie_idle" );
		// Adds the goal zone's local position to the given offset and assigns the sum as a world
		// position.
		transform.position = cMasterManager.GetInstance().m_FieldManager.m_PitchGoalZone.localPosition + position;
		UpdateColours();
	}

	public void PlayKickAnimation()
	{
		m_Animation.Play( "hockey_goalie_puck_off" );
	}

	public float GetKickAnimationLength()
	{
		// Returns a fixed 0.95 seconds rather than reading the clip's length.
		return 0.95f;
	}

	public void UpdateColours()
	{
		cColoursManager		haloColours = cMasterManager.GetInstance().m_ColoursManager;
		
		cTeamColours		teamColours = haloColours.GetGoalkeeperColours();
		
		cCharacterManager	charMgr = cMasterManager.GetInstance().m_CharacterManager;
		
		m_CharacterColours.UpdateColours( null, teamColours, charMgr.m_GoalKeeperSkinColour, charMgr.m_GoalKeeperHairColour );
	}
}
