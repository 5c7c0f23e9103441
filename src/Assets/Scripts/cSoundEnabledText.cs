/*
 * Labels the music toggle button. The saved flag records that music is disabled, so true shows Off
 * and false shows On. The label refreshes whenever the button is enabled.
 */
using UnityEngine;
using I2.Loc;
using TMPro;

public class cSoundEnabledText : MonoBehaviour {

	public TextMeshProUGUI m_ButtonText;

	void OnEnable()
	{
		UpdateButtonText();
	}

	public void UpdateButtonText()
	{
        if (m_ButtonText != null)
        {
            if (cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC))
            {
                m_ButtonText.text = ScriptLocalization.In_Game_UI.Off;
            }
            else
            {
                m_ButtonText.text = ScriptLocalization.In_Game_UI.On;
            }
        }
	}
}
