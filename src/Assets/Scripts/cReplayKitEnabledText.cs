/*
 * Shows On, Off or N/A on the screen-recording settings button. It refreshes on enable, and
 * UpdateButtonText can be called again after the setting changes.
 */
using UnityEngine;
using I2.Loc;
using TMPro;

public class cReplayKitEnabledText : MonoBehaviour
{

	public TextMeshProUGUI m_ButtonText;

    void OnEnable()
    {
        UpdateButtonText();
    }

    public void UpdateButtonText()
    {
        if (m_ButtonText != null)
        {
            // Availability is checked first, so the saved setting is ignored on devices without
            // ReplayKit.
            if (ElneRex.FatApp.GetInstance().IsReplayKitAvailable() == false)
            {
                m_ButtonText.text = ScriptLocalization.In_Game_UI.NA;
            }
            else
            {
                if (cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT))
                {
                    m_ButtonText.text = ScriptLocalization.In_Game_UI.On;
                }
                else
                {
                    m_ButtonText.text = ScriptLocalization.In_Game_UI.Off;
                }
            }
        }
    }
}
