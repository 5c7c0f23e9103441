/*
 * Plays a small set of clips through the AudioSource on the same object, following the audio
 * manager's global on/off switch. Start registers with cAudioManager and fetches the AudioSource;
 * until then m_AudioSource is null, so OnEnable, SetSoundPaused and SetSoundEnabled do nothing.
 */
using System;
using System.Runtime;
using UnityEngine.UI;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.SocialPlatforms;
using Object = UnityEngine.Object;

public class cIngameSound : MonoBehaviour {
	public enum eSound {
		FOOTSTEP_RIGHT, FOOTSTEP_LEFT,

		COUNT
	}

	private AudioSource m_AudioSource;
	private cAudioManager m_AudioManager;

	public bool m_bAutoPlay = true;

	/// <summary>
	/// Indexed by eSound, with COUNT giving the array size.
	/// </summary>
	public AudioClip[] m_AvailableSounds = new AudioClip[(int)eSound.COUNT];

	void Start () {
		m_AudioManager = cAudioManager.GetInstance();
		m_AudioManager.RegisterInGameSound(this);

		m_AudioSource = gameObject.GetComponent<AudioSource>();
	}
	
	void OnEnable() {
		if(m_AudioSource) {
			if(m_AudioManager.IsAudioEnabled()) {
				if(m_AudioSource.isPlaying == false && m_bAutoPlay) {
					m_AudioSource.Play();
				}
			} else {
				m_AudioSource.Stop();
			}
		}
	}

	public void SetSoundPaused(bool bPaused) {
		if(m_AudioSource) {
			if(bPaused) {
				m_AudioSource.Pause();
			} else {
				m_AudioSource.UnPause();
			}
		}
	}

	public void SetSoundEnabled(bool bEnabled) {
		if(m_AudioSource) {
			if(bEnabled) {
				if(m_bAutoPlay) {
					m_AudioSource.Play();
				}
			} else {
				m_AudioSource.Stop();
			}
		}
	}

	public void PlaySound(eSound sound, float fMinPitch = 0, float fMaxPitch = 0) {
		// Silent when audio is globally off or the source component is disabled.
		if(m_AudioManager.IsAudioEnabled()  && m_AudioSource.enabled == true) {
			m_AudioSource.clip = m_AvailableSounds[(int)sound];

			if(fMaxPitch > 0 ) {
				// With a range of 0 to 0.2 the pitch lands between 0.8 and 1.0; when fMaxPitch is
				// 0 the previous pitch is kept.
				m_AudioSource.pitch = 1.0f - UnityEngine.Random.Range(fMinPitch, fMaxPitch);
			}
			m_AudioSource.Play();
		}
	}
}
