/*
 * Builds an opponent figure under this object. On wake it creates the hockey player template as a
 * child, caches the Animation and cCharacterColours found below it, and hides itself. SetupBrawler
 * reads the enemy character from the master manager: a mascot gets a fresh model from
 * SwitchMascotModel and the coloured player is hidden, otherwise any mascot is hidden and the
 * player is recoloured. SpawnDust forwards to the cLeftHand that SetupBrawler finds.
 */
using System;
using System.Runtime;
using UnityEngine.UI;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.SocialPlatforms;
using System.Linq;
using Object = UnityEngine.Object;

public class cBrawler : MonoBehaviour {
	public GameObject m_HockeyPlayerTemplate;

	[HideInInspector]
	public Animation m_Animation;

	private cCharacterColours m_CharacterColours;
	private GameObject m_CharacterInstance;
	private GameObject m_HockeyPlayerInstance;
	public cLeftHand m_Dust;

	private bool m_bMascot = false;

	void Awake () {

		if( m_HockeyPlayerInstance != null ) {
			Destroy(m_HockeyPlayerInstance);
			m_HockeyPlayerInstance = null;
		}
		// instantiate the character
		m_HockeyPlayerInstance = Instantiate(m_HockeyPlayerTemplate);
		m_HockeyPlayerInstance.transform.parent = transform;

		// The same -90 degree X rotation is given to mascot models in SwitchMascotModel, so both
		// kinds of model face the same way.
		m_HockeyPlayerInstance.transform.localEulerAngles = new Vector3(-90.0f, 0.0f, 0.0f);
		m_HockeyPlayerInstance.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_HockeyPlayerInstance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		m_Animation = GetComponentInChildren<Animation>();
		m_CharacterColours = GetComponentInChildren<cCharacterColours>();

		// SetupBrawler does not reactivate this object, so whoever shows it must do so.
		gameObject.SetActive(false);

		if(cMasterManager.GetInstance() == null ) {
			return;		// happens because the game loads the start game from where ever so the master manager is not built
		}


	}

	public void SetupBrawler(Vector3 position, Vector3 rotation) {

		cCharacterManager.cCharacterItem enemyCharacter = cMasterManager.GetInstance().m_CharacterManager.m_EnemyCharacter;

		m_bMascot = enemyCharacter.m_bMascot;

		if(m_bMascot) {
			SwitchMascotModel(enemyCharacter.m_CharacterPrefab);
			m_CharacterColours.gameObject.SetActive(false);
		} else {
			// The previous mascot is only hidden here; SwitchMascotModel destroys it the next time
			// a mascot is needed.
			if(m_CharacterInstance != null ) {
				m_CharacterInstance.gameObject.SetActive(false);
			}

			m_CharacterColours.gameObject.SetActive(true);
			// Fetched again because m_Animation may still point at a mascot.
			// GetComponentInChildren skips inactive objects by default, so the now-hidden mascot
			// is passed over.
			m_Animation = GetComponentInChildren<Animation>();
		}

		transform.localPosition = position;	
		transform.localEulerAngles = rotation;

		if(m_bMascot == false) {
			cColoursManager coloursManager = cMasterManager.GetInstance().m_ColoursManager;
			m_CharacterColours.UpdateColours(cMasterManager.GetInstance().m_CharacterManager.m_EnemyCharacter.m_ShirtMaterial,
				coloursManager.GetEnemyTeamColour(), coloursManager.GetRandomSkinColour(), coloursManager.GetRandomHairColour());
		}

		// Looked up after the active model is chosen, so it comes from whichever model is active.
		m_Dust = GetComponentInChildren<cLeftHand>();
	}

	void Update () {

	}

	public void SwitchMascotModel(GameObject mascot) {

		// The new mascot is created before the old one is destroyed, so at most one mascot
		// instance is kept.
		GameObject instancedMascot = Instantiate(mascot);

		instancedMascot.transform.SetParent(transform);
		instancedMascot.transform.localPosition = default(Vector3);
		instancedMascot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		instancedMascot.transform.localEulerAngles = new Vector3(-90.0f, 0.0f, 0.0f);
	

		if( m_CharacterInstance != null ) {
			Destroy(m_CharacterInstance);
			m_CharacterInstance = null;
		}

		m_CharacterInstance = instancedMascot;
		m_Animation = instancedMascot.GetComponentInChildren<Animation>();

		m_CharacterInstance.gameObject.SetActive(true);
	}

	public void SpawnDust() {
		if(m_Dust != null ) {
			m_Dust.CreateDust();
		}
	}
}
