/*
 * Controls one reusable obstacle player: an enemy attacker that runs toward negative z, or a team
 * blocker that stands still. The obstacle lives under m_Parent, which is the object that gets
 * shown, hidden and moved. Awake registers it with the obstacles manager and caches renderers,
 * animation and colours. Initialise re-arms it for reuse, and SetPaused picks its clips. Update
 * hides it once the player is more than 10 units past it, or once a fall or spin has run its time.
 * OnTriggerEnter resolves contacts by layer: a passing player spins attackers away, and colliding
 * attackers knock the faster one down. An attacker meeting a blocker falls, as does the blocker,
 * and an on-fire player bashes either type.
 */
using UnityEngine;

public class cObstacle : MonoBehaviour
{
	public enum eType
	{
		ENEMY_ATTACKER = 0,
		TEAM_BLOCKER,
		COUNT
	}

	/// <summary>
	/// These are layer indices compared against gameObject.layer in OnTriggerEnter, so they must
	/// match the project's layer setup.
	/// </summary>
	public enum eLayer
	{
		ENEMY_ATTACKER					= 9,
		TEAM_BLOCKER						= 10,
		CHARACTER						= 14,
		CHARACTER_PASS					= 15
	}

	public eType		m_Type;
	public float		m_fSpeed;

	Transform			m_PlayerCharacterTransform;
	public bool			m_bRunning;

	cObstaclesManager	m_ObstaclesManager;
	cCharacterController m_CharacterController;
	public Animation	m_Animations;
	bool				m_bSpinning;
	bool				m_bDying;
	/// <summary>
	/// m_fDyingTimer counts up in both the falling and the spinning state, and is compared against
	/// these two lengths.
	/// </summary>
	float				m_fDieLengthTime;
	float				m_fSpinningLengthTime;
	float				m_fDyingTimer;
	Renderer[]			m_Renderers;
	BoxCollider			m_Collider;

	public Transform	m_Parent;
	public cCharacterColours	m_CharacterColours;
	public cCharacterNumbers	m_CharacterNumber;
	public cIngameSound			m_Sounds;
	GameObject					m_CharacterInstance;

	/// <summary>
	/// While this is set, Update does nothing at all. OnDisable clears it, so a reactivated
	/// obstacle runs again.
	/// </summary>
	bool				m_bPaused = false;

	cFieldManager.eLane m_CurrentLane;

	float				m_RunAnimLength;
	float				m_fForwardMovementTimer;

	/// <summary>
	/// Flips between +1 and −1 every half run cycle, to alternate left and right footstep sounds.
	/// </summary>
	float				m_fRotationOffset = 1.0f;

	void Awake()
	{
		// Renderers and animation are searched under the parent, and the parent is what moves and
		// is activated or deactivated.
		m_Parent = transform.parent;

		m_ObstaclesManager = cMasterManager.GetInstance().m_ObstaclesManager;
		// Requires the master manager and its obstacles manager to exist when this Awake runs.
		m_ObstaclesManager.AddObstacle( this );

		UpdateReferences();
		m_Collider = GetComponent<BoxCollider>();

		SetTeamColours();
	}

	/// <summary>
	/// Renderers and animation are filled only when missing, so references set by SwitchMascotModel
	/// survive. Clip lengths are recomputed every time because the animation may have changed.
	/// </summary>
	public void UpdateReferences()
	{
		if( m_Renderers == null )
		{
			m_Renderers = m_Parent.GetComponentsInChildren<Renderer>();
		}

		if( m_Animations == null )
		{
			m_Animations = m_Parent.GetComponentInChildren<Animation>();
		}

		if( m_Animations )
		{
			// One second is taken off the fall length. For example, a 3-second fall clip hides the
			// obstacle after 2 seconds.
			m_fDieLengthTime = m_Animations[ "hockey_player_fall_back" ].clip.length - 1.0f;
			if( m_Type == eType.ENEMY_ATTACKER )
			{
				m_fSpinningLengthTime = m_Animations[ "hockey_enemy_attacker_run_spin_left" ].clip.length;

				m_RunAnimLength = m_Animations[ "hockey_enemy_attacker_run" ].length;
			}
		}
	}

	void Start()
	{
		m_CharacterController = cMasterManager.GetInstance().m_CharacterManager.m_CharacterController;
		// The controller's parent is what the distance check uses as the player's position.
		m_PlayerCharacterTransform = m_CharacterController.transform.parent;
		
		if( m_Animations != null )
		{
			// Zeroes the animated model's local offset and rotation, so it sits exactly on its
			// parent.
			m_Animations.transform.localPosition = new Vector3(0,0,0);
			m_Animations.transform.localEulerAngles = new Vector3(0,0,0);
		}
	}

	void Update()
	{
		if( m_bPaused )
		{
			return;
		}

		// When the fall timer passes its length, the collider is re-enabled for the next use, and
		// the obstacle is paused and its parent deactivated.
		if( m_bDying )
		{
			m_fDyingTimer += Time.deltaTime;
			if( m_fDyingTimer > m_fDieLengthTime )
			{
				m_Collider.enabled = true;
				m_bDying = false;
				SetPaused( true );
				m_Parent.gameObject.SetActive( false );
			}
		}
		else if( m_bSpinning )
		{
			// The spin uses the same timer and retirement steps, measured against the spin clip's
			// length.
			m_fDyingTimer += Time.deltaTime;
			if( m_fDyingTimer > m_fSpinningLengthTime )
			{
				m_Collider.enabled = true;
				m_bDying = false;
				SetPaused( true );
				m_Parent.gameObject.SetActive( false );
			}
		}
		else{
	 		switch( m_Type )
			{
				case eType.ENEMY_ATTACKER:

					// Retirement is skipped while approaching the end zone, so obstacles behind
					// the player stay active there.
					if( !m_CharacterController.m_bAprroachingEndZone )
					{
						// Example: with the player at z 50 and this obstacle's parent at z 39, the
						// gap is 11, which exceeds 10, so the obstacle is paused and hidden.
						if( m_PlayerCharacterTransform.position.z - m_Parent.position.z > 10.0f )
						{
							SetPaused( true );
							m_Parent.gameObject.SetActive( false );
						}
					}

					ProcessAttackerMovement();

					break;

				case eType.TEAM_BLOCKER:
					if( !m_CharacterController.m_bAprroachingEndZone )
					{
						if( m_PlayerCharacterTransform.position.z - m_Parent.position.z > 10.0f )
						{
							SetPaused( true );
							m_Parent.gameObject.SetActive( false );
						}
					}
					break;
			}
		}
	}

	/// <summary>
	/// Re-arms a reused obstacle. It clears the fall and spin flags, shows every renderer,
	/// re-centres the model, re-enables the collider and draws a fresh back number.
	/// </summary>
	public void Initialise()
	{
		m_bSpinning = false;
		m_bDying = false;
		UpdateReferences();
		for (int i = 0; i < m_Renderers.Length; ++i)
		{
			m_Renderers[i].enabled = true;
		}

		m_Animations.transform.localEulerAngles = new Vector3(0,0,0);
		m_Animations.transform.localPosition = new Vector3(0,0,0);

		m_Collider.enabled = true;
        

        if( m_CharacterNumber )
        {
            m_CharacterNumber.ChooseRandomNumber( m_Type == eType.ENEMY_ATTACKER );
        }
	}

	void OnDisable()
	{
		// Returns the borrowed back number to the ordinary pool whenever this is deactivated. It
		// also clears the pause so the next activation runs.
		if( m_CharacterNumber )
        {
            m_CharacterNumber.GiveNumberBack();    
        }
		
		m_bPaused = false;
	}

	void ProcessAttackerMovement()
	{
		float		deltatime = Time.deltaTime;

		// The timer advances at the run clip's playback speed, so footsteps stay in step when
		// SetPaused speeds the clip up for fast attackers.
		m_fForwardMovementTimer += deltatime * m_Animations[ "hockey_enemy_attacker_run" ].speed;
		// Example: with a 1-second run clip the threshold is 0.5 s, so a footstep plays every half
		// cycle, alternating sides.
		if(	m_Animations.IsPlaying( "hockey_enemy_attacker_run" ) &&
			m_fForwardMovementTimer > m_RunAnimLength / 2.0f )
		{
			m_fForwardMovementTimer -= m_RunAnimLength / 2.0f;
			m_fRotationOffset = m_fRotationOffset > 0.0f ? -1.0f : 1.0f;
			// Sound is skipped while paused or hidden, but the timer and the side still advance.
			if( !m_bPaused && m_Parent.gameObject.activeSelf )
			{
				if( m_fRotationOffset < 0.0f )
				{
					m_Sounds.PlaySound( cIngameSound.eSound.FOOTSTEP_LEFT, 0.1f, 0.4f );
				}
				else
				{
					m_Sounds.PlaySound( cIngameSound.eSound.FOOTSTEP_RIGHT, 0.1f, 0.4f );
				}
			}
		}

		// Moves the parent toward negative z at m_fSpeed units per second, keeps x, and pins y to
		// zero.
		m_Parent.position = new Vector3( m_Parent.position.x, 0.0f, m_Parent.position.z - m_fSpeed * deltatime );
	}

	/// <summary>
	/// An attacker always blends into its run clip, at a speed scaled from its own speed. When
	/// bPaused is true, an idle clip is then played on top of that blend. m_bPaused is stored last.
	/// </summary>
	public void SetPaused( bool bPaused )
	{
		if( m_Animations != null )
		{
			m_Animations.transform.localPosition = new Vector3(0,0,0);
			m_Animations.transform.localEulerAngles = new Vector3(0,0,0);
		}

		if( m_Type == eType.ENEMY_ATTACKER )
		{
			if( m_Animations )
			{
				m_Animations.Blend( "hockey_defender_idle", 0.0f, 0.3f );
				m_Animations.Blend( "hockey_enemy_attacker_run", 1.0f, 0.3f );
				float	sF = 0.6f;
				// Example: m_fSpeed 6 with a manager minimum of 4 gives 0.6 × 1.5, a playback
				// speed of 0.9. An attacker at the minimum speed plays at 0.6.
				sF *= ( m_fSpeed / m_ObstaclesManager.m_fEnemyAttackerMinSpeed );
				m_Animations[ "hockey_enemy_attacker_run" ].speed = sF;
			}
		}
		else if( m_Type == eType.TEAM_BLOCKER )
		{
			if( !bPaused )
			{
				// A blocker plays its idle clip whether it is being paused or unpaused.
				m_Animations.Play( "hockey_blocker_idle" );
				m_Animations[ "hockey_blocker_idle" ].speed = 1.0f;
			}
		}

		if( bPaused )
		{
			if( m_Animations )
			{
				if( m_Type == eType.TEAM_BLOCKER )
				{
					m_Animations.Play( "hockey_blocker_idle" );
					m_Animations[ "hockey_blocker_idle" ].speed = 1.0f;
				}
				else
				{
					m_Animations.Play( "hockey_defender_idle" );
					m_Animations[ "hockey_defender_idle" ].speed = 1.0f;
				}
			}
		}
		
		m_bPaused = bPaused;
	}

	void OnTriggerEnter(Collider other)
	{
		// Once falling or spinning, an obstacle ignores further triggers and cannot be knocked
		// down twice.
		if( m_bDying || m_bSpinning )
		{
			return;
		}

		int collisionLayer1 = other.gameObject.layer;
		int collisionLayer2 = this.gameObject.layer;

		// When the player passes an attacker, it spins off in the player's sideways direction.
		// With no sideways direction nothing changes and the attacker stays live.
		if( collisionLayer1 == (int)eLayer.CHARACTER_PASS )
		{
			if( m_Type == eType.ENEMY_ATTACKER )
			{
				cCharacterController.eDirection direction = m_CharacterController.GetMovementDirection();
				if( direction == cCharacterController.eDirection.LEFT )
				{
					m_Animations.Play( "hockey_enemy_attacker_run_spin_left" );
				}
				else if( direction == cCharacterController.eDirection.RIGHT )
				{
					m_Animations.Play( "hockey_enemy_attacker_run_spin_right" );
				}
				else
				{
					return;
				}

				// Disabling the collider and zeroing the timer lets Update hide the attacker once
				// the spin clip's length has elapsed.
				m_Collider.enabled = false;
				m_bSpinning = true;
				m_fDyingTimer = 0.0f;
			}
		}
		else if( collisionLayer2 == (int)eLayer.ENEMY_ATTACKER && collisionLayer1 == collisionLayer2 )
		{
			// Both attackers receive this trigger, but only the slower one acts: it adds twice the
			// speed gap to itself and knocks the faster one down. Example: speeds 4 and 5 turn the
			// 4 into 6 and fell the 5. Equal speeds change nothing.
			float		initSpeed = m_fSpeed;
			cObstacle	otherOb = other.GetComponent<cObstacle>();
			float		otherObSpeed = otherOb.m_fSpeed;
			if( initSpeed < otherObSpeed )
			{
				m_fSpeed += (otherObSpeed - initSpeed) * 2.0f;
				otherOb.m_Collider.enabled = false;
				otherOb.m_Animations.Play( "hockey_player_fall_back" );
				otherOb.m_bDying = true;
				otherOb.m_fDyingTimer = 0.0f;

				// The helmet appears at the slower attacker's position.
				cMasterManager.GetInstance().m_PickupsManager.SpawnHelmet( this.transform.position );

				cAudioManager.GetInstance().TryPlaySound( cAudioManager.eSound.AI_COLLISION, null, true );
				cMasterManager.GetInstance().m_ParticlesManager.SetActive( cParticle.ePFX.PLAYER_IMPACT, true, m_Parent.position, null );
			}
		}
		else if( ( collisionLayer2 == (int)eLayer.ENEMY_ATTACKER && collisionLayer1 == (int)eLayer.TEAM_BLOCKER ) ||
				 ( collisionLayer2 == (int)eLayer.TEAM_BLOCKER && collisionLayer1 == (int)eLayer.ENEMY_ATTACKER ))
		{
			// Each side falls in its own trigger. Only the attacker's side spawns the helmet,
			// sound and impact effect.
			m_Collider.enabled = false;
			m_bDying = true;
			m_Animations.Play( "hockey_player_fall_back" );
			m_fDyingTimer = 0.0f;

			if( collisionLayer2 == (int)eLayer.ENEMY_ATTACKER )
			{
				cMasterManager.GetInstance().m_PickupsManager.SpawnHelmet( this.transform.position );
				cAudioManager.GetInstance().TryPlaySound( cAudioManager.eSound.AI_COLLISION, null, true );
				cMasterManager.GetInstance().m_ParticlesManager.SetActive( cParticle.ePFX.PLAYER_IMPACT, true, m_Parent.position, null );
			}

		}
		else if( ( collisionLayer2 == (int)eLayer.ENEMY_ATTACKER && collisionLayer1 == (int)eLayer.CHARACTER ) &&
				   m_CharacterController.IsOnfire() )
		{
			// The bash side comes from the lane stored by SetLane. Left lanes use left bashes and
			// right lanes use right bashes. The middle lane picks either side with even odds, and
			// variant 1 or 2 is chosen at random.
			m_Collider.enabled = false;
			m_bDying = true;

			if( m_CurrentLane == cFieldManager.eLane.LEFT_EDGE ||
			    m_CurrentLane == cFieldManager.eLane.LEFT )
			{
				if( UnityEngine.Random.value > 0.5f )
				{
					m_Animations.Play( "hockey_enemy_attacker_bash_left_2" );
				}
				else
				{
					m_Animations.Play( "hockey_enemy_attacker_bash_left_1" );
				}
			}
			else if( m_CurrentLane == cFieldManager.eLane.MIDDLE )
			{
				if( UnityEngine.Random.value > 0.5f )
				{		
					if( UnityEngine.Random.value > 0.5f )
					{
						m_Animations.Play( "hockey_enemy_attacker_bash_left_2" );
					}
					else
					{
						m_Animations.Play( "hockey_enemy_attacker_bash_left_1" );
					}
				}
				else
				{
					if( UnityEngine.Random.value > 0.5f )
					{
						m_Animations.Play( "hockey_enemy_attacker_bash_right_2" );
					}
					else
					{
						m_Animations.Play( "hockey_enemy_attacker_bash_right_1" );
					}
				}
			}
			else if( m_CurrentLane == cFieldManager.eLane.RIGHT ||
					 m_CurrentLane == cFieldManager.eLane.RIGHT_EDGE )
			{
				if( UnityEngine.Random.value > 0.5f )
				{
					m_Animations.Play( "hockey_enemy_attacker_bash_right_2" );
				}
				else
				{
					m_Animations.Play( "hockey_enemy_attacker_bash_right_1" );
				}
			}

			// Retirement is still timed by m_fDieLengthTime, which comes from the fall-back clip
			// rather than the bash clip.
			m_fDyingTimer = 0.0f;


			cAudioManager.GetInstance().TryPlaySound( cAudioManager.eSound.AI_COLLISION, null, true );
			cMasterManager.GetInstance().m_ParticlesManager.SetActive( cParticle.ePFX.PLAYER_IMPACT, true, m_Parent.position, null );
			cMasterManager.GetInstance().m_ParticlesManager.SetActive( cParticle.ePFX.PLAYER_ON_FIRE_IMPACT, true, m_Parent.position, null );
		}
		else if( ( collisionLayer2 == (int)eLayer.TEAM_BLOCKER && collisionLayer1 == (int)eLayer.CHARACTER ) &&
				   m_CharacterController.IsOnfire() )
		{
			// A blocker bashed by an on-fire player plays a plain fall, timed by the same
			// fall-back length.
			m_Collider.enabled = false;
			m_bDying = true;
			m_Animations.Play( "hockey_player_fall" );
			m_fDyingTimer = 0.0f;
			cAudioManager.GetInstance().TryPlaySound( cAudioManager.eSound.AI_COLLISION, null, true );
			cMasterManager.GetInstance().m_ParticlesManager.SetActive( cParticle.ePFX.PLAYER_IMPACT, true, m_Parent.position, null );
			cMasterManager.GetInstance().m_ParticlesManager.SetActive( cParticle.ePFX.PLAYER_ON_FIRE_IMPACT, true, m_Parent.position, null );
		}
	}

	/// <summary>
	/// Attackers take the enemy team colour and the enemy shirt, while blockers take the equipped
	/// character's. Skin and hair are drawn at random on each call. Without a cCharacterColours
	/// reference nothing changes.
	/// </summary>
	public void SetTeamColours()
	{
		if(m_CharacterColours == null)
		{
			return;
		}

		cColoursManager		haloColours = cMasterManager.GetInstance().m_ColoursManager;
		cTeamColours		teamColours = null;
		Material			shirtMaterial = null;
		if( m_Type == eType.ENEMY_ATTACKER )
		{
			teamColours = haloColours.GetEnemyTeamColour();
			shirtMaterial = cMasterManager.GetInstance().m_CharacterManager.m_EnemyCharacter.m_ShirtMaterial;
		}
		else if( m_Type == eType.TEAM_BLOCKER )
		{
			teamColours = cMasterManager.GetInstance().m_CharacterManager.m_EquippedCharacter.m_TeamColours;
			shirtMaterial = cMasterManager.GetInstance().m_CharacterManager.m_EquippedCharacter.m_ShirtMaterial;
		}

		Color		skinColour = haloColours.GetRandomSkinColour();
		Color		hairColour = haloColours.GetRandomHairColour();

		m_CharacterColours.UpdateColours( shirtMaterial, teamColours, skinColour, hairColour );
	}

    /// <summary>
    /// Replaces the model under the parent with a mascot instance. The instance faces 180° for
    /// attackers and 0° for blockers, and renderers, animation and back number are pointed at it.
    /// </summary>
    public void SwitchMascotModel(GameObject mascot)
    {
        GameObject  instance = Instantiate( mascot ) as GameObject;
        instance.transform.SetParent( m_Parent );
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localEulerAngles = new Vector3( -90.0f, m_Type == eType.ENEMY_ATTACKER ? 180 : 0 , 0.0f );

        m_Parent.gameObject.SetActive( true );

        if( m_CharacterInstance != null )
        {
            Destroy( m_CharacterInstance );
            m_CharacterInstance = null;
        }
        m_CharacterInstance = instance;
        m_Renderers = instance.GetComponentsInChildren<Renderer>();
        m_Animations = instance.GetComponentInChildren<Animation>();
        m_CharacterNumber = instance.GetComponentInChildren<cCharacterNumbers>();
        if( m_CharacterNumber )
        {
            m_CharacterNumber.ChooseRandomNumber( m_Type == eType.ENEMY_ATTACKER );
        }

        UpdateReferences();

        // Leaves the obstacle hidden. If this component was enabled, OnDisable then returns the
        // number just drawn and clears m_bPaused, so the next line applies the unpaused clips.
        m_Parent.gameObject.SetActive( false );

        SetPaused( m_bPaused );
    }

	/// <summary>
	/// Stores the lane that an on-fire bash reads to choose its animation side.
	/// </summary>
	public void SetLane( cFieldManager.eLane lane )
	{
		m_CurrentLane = lane;
	}
}
