using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Sounds, music (with a queue) and ambience, each through its own AudioSource on this GameObject.
// The global switch is the player's save flag PLAYER_HAS_DISBLED_MUSIC (written by cButton, shown by cSoundEnabledText).
public class cAudioManager : MonoBehaviour
{
	public enum eSound
	{
		BUTTON_PRESS = 0,
		CATCH,
		FLYING_BALL,
		HIT_PUCK,
		FOOTSTEP_LEFT,
		FOOTSTEP_RIGHT,
		CHANGE_LANE,
		PLAYER_SKID,
		PLAYER_COLLISION,
		PLAYER_COLLISION_VOICE,
		AI_COLLISION,
		PICKUP,
		KEYS_TICK_UP,
		ON_FIRE_ON,
		ON_FIRE_OFF,
		FLAME_LOOP,
		FLAME_CHARGE_LOOP,
		HIT_GOALPOSTS,
		REFEREE_WHISTLE,
		CROWD_CHEER,
		CROWD_GROAN,
		CELEBRATORY_STING,
		LOCKER_CLOSING,
		BRAWLING_HIT,
		BRAWLING_KNOCKOUT_1,
		BRAWLING_KNOCKOUT_2,

		COUNT
	}

	public enum eMusic
	{
		MAIN_MUSIC = 0,
		RESULTS_STING,

		COUNT
	}

	public enum eAmbient
	{
		CROWD_IDLE_LOOP = 0,

		COUNT
	}

	[Tooltip("One clip per eSound, in the enum's order")]
	public AudioClip[] m_Sounds = new AudioClip[(int)eSound.COUNT];
	[Tooltip("One clip per eMusic, in the enum's order")]
	public AudioClip[] m_Music = new AudioClip[(int)eMusic.COUNT];
	[Tooltip("One clip per eAmbient, in the enum's order")]
	public AudioClip[] m_Ambients = new AudioClip[(int)eAmbient.COUNT];

	private static cAudioManager m_sInstance = null;

	private AudioSource[] m_SoundSources;
	private AudioSource m_MusicSource;
	private AudioSource m_AmbientSource;

	// COUNT stands for none.
	private eMusic m_CurrentMusic = eMusic.COUNT;
	private eMusic m_QueuedMusic = eMusic.COUNT;
	private eAmbient m_CurrentAmbient = eAmbient.COUNT;

	private float m_MusicFadeTime = 0f;
	private float m_MusicFadeTimer = 0f;

	private List<cIngameSound> m_InGameSounds = new List<cIngameSound>();

	void Awake()
	{
		m_sInstance = this;
		DontDestroyOnLoad( gameObject );

		m_SoundSources = new AudioSource[(int)eSound.COUNT];
		for( int i = 0; i < m_SoundSources.Length; i++ )
		{
			m_SoundSources[i] = gameObject.AddComponent<AudioSource>();
			m_SoundSources[i].loop = ( i == (int)eSound.FLAME_LOOP || i == (int)eSound.FLAME_CHARGE_LOOP );
		}

		m_MusicSource = gameObject.AddComponent<AudioSource>();
		m_AmbientSource = gameObject.AddComponent<AudioSource>();
		m_AmbientSource.loop = true;
	}

	public static cAudioManager GetInstance()
	{
		return m_sInstance;
	}

	void Update()
	{
		if( m_MusicFadeTime > 0f )
		{
			m_MusicFadeTimer += Time.deltaTime;
			if( m_MusicFadeTimer >= m_MusicFadeTime )
			{
				m_MusicFadeTime = 0f;
				m_MusicSource.Stop();
				m_MusicSource.volume = 1f;
			}
			else
			{
				m_MusicSource.volume = 1f - m_MusicFadeTimer / m_MusicFadeTime;
			}
		}
		else if( m_QueuedMusic != eMusic.COUNT && m_MusicSource.isPlaying == false )
		{
			eMusic next = m_QueuedMusic;
			m_QueuedMusic = eMusic.COUNT;
			PlayMusic( next );
		}
	}

	// Music, sounds and ambience share the one switch the settings page toggles.
	public bool IsAudioEnabled()
	{
		cSaveDataComponent_Player playerSave = cSaveDataComponent_Player.GetInstance();
		return playerSave == null || playerSave.GetSaveData().GetPlayerSetting( cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC ) == false;
	}

	private static AudioClip GetClip( AudioClip[] clips, int index )
	{
		return ( clips != null && index < clips.Length ) ? clips[index] : null;
	}

	// delay: seconds before it starts; bAllowOverlap: play over the same sound if it is still playing, else restart it.
	public void TryPlaySound( eSound sound, float? delay = null, bool bAllowOverlap = false )
	{
		if( delay.HasValue && delay.Value > 0f )
		{
			StartCoroutine( PlaySoundAfter( sound, delay.Value, bAllowOverlap ) );
			return;
		}

		AudioClip clip = GetClip( m_Sounds, (int)sound );
		if( IsAudioEnabled() == false || clip == null )
			return;

		AudioSource source = m_SoundSources[(int)sound];
		if( bAllowOverlap )
		{
			source.PlayOneShot( clip );
		}
		else
		{
			source.clip = clip;
			source.Play();
		}
	}

	private IEnumerator PlaySoundAfter( eSound sound, float delay, bool bAllowOverlap )
	{
		yield return new WaitForSeconds( delay );
		TryPlaySound( sound, null, bAllowOverlap );
	}

	public void StopSound( eSound sound )
	{
		m_SoundSources[(int)sound].Stop();
	}

	public bool IsSoundPlaying( eSound sound )
	{
		return m_SoundSources[(int)sound].isPlaying;
	}

	public void PlayMusic( eMusic music )
	{
		m_CurrentMusic = music;
		m_MusicFadeTime = 0f;
		m_MusicSource.volume = 1f;
		m_MusicSource.clip = GetClip( m_Music, (int)music );
		m_MusicSource.loop = ( music == eMusic.MAIN_MUSIC );

		if( IsAudioEnabled() && m_MusicSource.clip != null )
			m_MusicSource.Play();
		else
			m_MusicSource.Stop();
	}

	// Plays once the current music has ended.
	public void QueueMusic( eMusic music )
	{
		m_QueuedMusic = music;
	}

	public void StopMusic( bool bFadeOut, float fadeTime, bool bClearQueue )
	{
		m_CurrentMusic = eMusic.COUNT;
		if( bClearQueue )
			m_QueuedMusic = eMusic.COUNT;

		if( bFadeOut && fadeTime > 0f && m_MusicSource.isPlaying )
		{
			m_MusicFadeTime = fadeTime;
			m_MusicFadeTimer = 0f;
		}
		else
		{
			m_MusicFadeTime = 0f;
			m_MusicSource.Stop();
			m_MusicSource.volume = 1f;
		}
	}

	public void ChangeAmbient( eAmbient ambient )
	{
		m_CurrentAmbient = ambient;
		m_AmbientSource.clip = GetClip( m_Ambients, (int)ambient );

		if( IsAudioEnabled() && m_AmbientSource.clip != null )
			m_AmbientSource.Play();
		else
			m_AmbientSource.Stop();
	}

	public void StopAmbient()
	{
		m_CurrentAmbient = eAmbient.COUNT;
		m_AmbientSource.Stop();
	}

	// Called after the switch has been saved; bEnabled is its new state.
	public void ToggleMusicGlobal( bool bEnabled )
	{
		if( bEnabled == false )
		{
			m_MusicFadeTime = 0f;
			m_MusicSource.Stop();
			m_MusicSource.volume = 1f;
		}
		else if( m_CurrentMusic != eMusic.COUNT )
		{
			PlayMusic( m_CurrentMusic );
		}
	}

	public void ToggleSoundsGlobal( bool bEnabled )
	{
		if( bEnabled == false )
		{
			for( int i = 0; i < m_SoundSources.Length; i++ )
				m_SoundSources[i].Stop();
			m_AmbientSource.Stop();
		}
		else if( m_CurrentAmbient != eAmbient.COUNT )
		{
			ChangeAmbient( m_CurrentAmbient );
		}

		m_InGameSounds.RemoveAll( sound => sound == null );
		for( int i = 0; i < m_InGameSounds.Count; i++ )
			m_InGameSounds[i].SetSoundEnabled( bEnabled );
	}

	public void RegisterInGameSound( cIngameSound sound )
	{
		m_InGameSounds.Add( sound );
	}
}
