using UnityEngine;
using TMPro;

public class cPitchLocker_Page : MonoBehaviour
{
    public enum ePitchStatus
    {
        LOCKED = 0,
        UNLOCKED_NOT_SEEN,
        UNLOCKED_AND_SEEN
    };

    // One label per rink, in the order of cPitchManager.m_Pitches
    public TextMeshProUGUI[] m_Elements;
    public TextMeshProUGUI m_UnlockedText;

    void OnEnable()
    {
        cMasterManager.GetInstance().m_PitchManager.EnteredPitchScreen();
        Refresh();
    }

    void Refresh()
    {
        cPitchManager pitchManager = cMasterManager.GetInstance().m_PitchManager;
        cSaveDataComponent_Player.cSaveDataPlayer saveData = cMasterManager.GetInstance().m_PlayerSave.GetSaveData();

        // also unlocks the rinks earned by the number of characters owned
        m_UnlockedText.text = pitchManager.GetNumUnlockedPitches() + "/" + pitchManager.m_Pitches.Length;

        for (int i = 0; i < pitchManager.m_Pitches.Length; i++)
        {
            cPitchManager.cPitch pitch = pitchManager.m_Pitches[i];
            ePitchStatus status = ePitchStatus.LOCKED;
            if (pitch.m_Unlocked)
            {
                status = saveData.HasPitchBeenUnlockedAndNotSeen(i) ? ePitchStatus.UNLOCKED_NOT_SEEN : ePitchStatus.UNLOCKED_AND_SEEN;
            }

            string text = cMasterManager.GetInstance().m_StoreManager.GetItemName(pitch.m_SoomlaID, false);
            if (pitch == pitchManager.m_EquippedPitch)
            {
                text += " - EQUIPPED";
            }
            else if (status == ePitchStatus.UNLOCKED_NOT_SEEN)
            {
                text += " - NEW";
            }
            else if (status == ePitchStatus.LOCKED)
            {
                text += " - LOCKED";
            }
            m_Elements[i].text = text;

            if (status == ePitchStatus.UNLOCKED_NOT_SEEN)
            {
                saveData.SetPitchUnlockedAndSeen(i);
            }
        }
    }

    // Called by each rink's button with its soomla id: equips it if unlocked
    public void PitchPressed(string soomlaID)
    {
        cMasterManager.GetInstance().m_PitchManager.EquipPitch(soomlaID);
        Refresh();
    }
}
