/*
 * Drives a defender that either stands still or strafes side to side. Awake builds a hockey-player
 * model from a template under this object and then makes the object inactive. SetupDefender reads
 * a cDefenderSetup and shows either a mascot model or the coloured hockey model, depending on the
 * enemy character. It then places the defender and starts an idle or strafing clip. Update swings
 * a MOVE defender sinusoidally around its start position. A ball hit freezes the defender and
 * plays one catch sound per setup.
 */
using UnityEngine;

public class cDefender : MonoBehaviour
{
	public enum eMoveType
	{
		STATIC = 0,
		MOVE
	}

	public GameObject		m_HockeyPlayerTemplate;

	/// <summary>
	/// m_fRange is the peak sideways offset in local units. m_fTimer is the phase of one strafe
	/// cycle, and m_fSpeed is the number of cycles per second.
	/// </summary>
	eMoveType				m_Type;
	float					m_fRange;
	float					m_fTimer;
	float					m_fSpeed = 1.0f;
	Vector3					m_InitialPosition = new Vector3(0, 0, 0);

	Animation				m_Animation;
	cCharacterColours		m_CharacterColours;
	GameObject				m_CharacterInstance;
	GameObject				m_HockeyPlayerInstance;
	bool					m_bMascot = false;
	bool					bPlayedHitByBallSound = false;

	void Awake()
	{
		if( m_HockeyPlayerInstance != null )
		{
			Destroy( m_HockeyPlayerInstance );
			m_HockeyPlayerInstance = null;
		}

		m_HockeyPlayerInstance = Instantiate( m_HockeyPlayerTemplate );
		m_HockeyPlayerInstance.transform.parent = transform;
		m_HockeyPlayerInstance.transform.localEulerAngles = new Vector3( -90.0f, 180.0f, 0.0f );
		m_HockeyPlayerInstance.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		m_HockeyPlayerInstance.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

		m_Animation = GetComponentInChildren<Animation>();
		m_CharacterColours = GetComponentInChildren<cCharacterColours>();

		// The object starts inactive, and SetupDefender does not reactivate it.
		gameObject.SetActive( false );

		if( cMasterManager.GetInstance() == null )
		{
			return;
		}
	}

	public void SetupDefender( cDefenderSetup data )
	{
		// The current enemy character's mascot flag decides which model this defender shows.
		cCharacterManager.cCharacterItem	enemyCharacter = cMasterManager.GetInstance().m_CharacterManager.m_EnemyCharacter;
        
        m_bMascot = enemyCharacter.m_bMascot;
        
        if( m_bMascot )
        {
            SwitchMascotModel( enemyCharacter.m_CharacterPrefab );
            // Hides the object carrying cCharacterColours, so only the mascot model is visible.
            m_CharacterColours.gameObject.SetActive( false );
        }
        else
        {
	        if( m_CharacterInstance != null )
	        {
	            m_CharacterInstance.gameObject.SetActive( false );
	        }
	        m_CharacterColours.gameObject.SetActive( true );
	        // A mascot setup replaces m_Animation with the mascot's, so it is pointed back at the
	        // hockey model here.
	        m_Animation = m_HockeyPlayerInstance.GetComponentInChildren<Animation>();
	    }

		// Resetting the phase makes every setup start exactly at the initial position.
		m_fTimer = 0.0f;
		m_Type = data.m_MoveType;
		m_fSpeed = data.m_fMovementSpeed;
		m_fRange = data.m_fMovementRange;
		m_InitialPosition = data.m_DefenderPosition;
		
		// m_InitialPosition equals this local position, and Update offsets from it along local x
		// only.
		transform.localPosition = data.m_DefenderPosition;
		transform.localEulerAngles = data.m_Rotation;

		if( m_Type == eMoveType.MOVE )
			m_Animation.Play( "hockey_defender_strafing" );
		else
			m_Animation.Play( "hockey_defender_idle" );

		if( !m_bMascot )
		{
			cColoursManager		haloColours = cMasterManager.GetInstance().m_ColoursManager;
			m_CharacterColours.UpdateColours(   cMasterManager.GetInstance().m_CharacterManager.m_EnemyCharacter.m_ShirtMaterial,
												haloColours.GetEnemyTeamColour(),
												haloColours.GetRandomSkinColour(),
												haloColours.GetRandomHairColour() );
		}

		// Re-arms the catch sound for this new setup.
		bPlayedHitByBallSound = false;
	}

	void Update()
	{
		if( m_Type == eMoveType.MOVE )
		{
			m_fTimer += Time.deltaTime * m_fSpeed;
			// Subtracting keeps the leftover time instead of discarding it, so the motion
			// continues smoothly across the wrap.
			if( m_fTimer > 1.0f )
				m_fTimer -= 1.0f;

			// Example: with m_fRange 2 and m_fSpeed 0.5, after 0.5 s the timer is 0.25, and
			// sin(π/2) is 1, so the defender sits 2 units along +x. At 0.75 it sits 2 units along
			// −x. One full cycle takes 1/m_fSpeed seconds.
			transform.localPosition = m_InitialPosition + new Vector3(Mathf.Sin(2 * Mathf.PI * m_fTimer) * m_fRange, 0.0f, 0.0f);
		}
	}

    public void SwitchMascotModel( GameObject mascot )
    {
        // The new model is created before the old one is destroyed, so m_CharacterInstance ends up
        // pointing at the current mascot.
        GameObject  instance = Instantiate( mascot ) as GameObject;
        instance.transform.SetParent( transform );
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
        instance.transform.localEulerAngles = new Vector3( -90.0f, 180.0f, 0.0f );

        if( m_CharacterInstance != null )
        {
            Destroy( m_CharacterInstance );
            m_CharacterInstance = null;
        }
        m_CharacterInstance = instance;
        m_Animation = instance.GetComponentInChildren<Animation>();

        m_CharacterInstance.gameObject.SetActive( true );
	}

	void OnCollisionEnter(Collision collision)
	{
		if( collision.gameObject.CompareTag( "BALL" ) )
		{
			// Switching to STATIC stops the strafing in Update, leaving the defender where the
			// ball hit it until the next SetupDefender.
			m_Type = eMoveType.STATIC;

			if( !bPlayedHitByBallSound )
			{
				bPlayedHitByBallSound = true;
				cAudioManager.GetInstance().TryPlaySound( cAudioManager.eSound.CATCH, null, true );
			}
		}
	}
}
