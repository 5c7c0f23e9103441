/*
 * Plays the sound at the given index in m_SFXList through the audio manager; indices outside the
 * list are ignored.
 */
using UnityEngine;

public class cTriggerSFX : MonoBehaviour {

    public cAudioManager.eSound[] m_SFXList;

    public void TriggerSoundFX (int index)
    {
        if (index >= 0 && index < m_SFXList.Length)
        {
            cAudioManager.GetInstance().TryPlaySound(m_SFXList[index], null, true);
        }
        
    }
}
