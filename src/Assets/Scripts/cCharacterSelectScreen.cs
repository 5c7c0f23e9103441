using UnityEngine;
using TMPro;

public class cCharacterSelectScreen : MonoBehaviour
{
    // One label per character, in the order of cCharacterManager.m_Characters
    public TextMeshProUGUI[] m_Elements;

    void OnEnable()
    {
        cMasterManager.GetInstance().m_CharacterManager.EnterCharacterScreen();
        RefreshAll();
    }

    void OnDisable()
    {
        cMasterManager.GetInstance().m_CharacterManager.ShowInterstitalOnExitCharacterSelectScreen();
    }

    void RefreshAll()
    {
        cCharacterManager.cCharacterItem[] characters = cMasterManager.GetInstance().m_CharacterManager.m_Characters;
        for (int i = 0; i < characters.Length; i++)
        {
            RefreshElement(characters[i].m_SoomlaID, cMasterManager.GetInstance().m_StoreManager.GetItemBalance(characters[i].m_SoomlaID) > 0);
        }
    }

    public void RefreshElement(string soomlaID, bool isOwned)
    {
        cCharacterManager characterManager = cMasterManager.GetInstance().m_CharacterManager;
        for (int i = 0; i < characterManager.m_Characters.Length; i++)
        {
            if (characterManager.m_Characters[i].m_SoomlaID != soomlaID)
            {
                continue;
            }

            string text = cMasterManager.GetInstance().m_StoreManager.GetItemName(soomlaID, false);
            if (characterManager.m_EquippedCharacter.m_SoomlaID == soomlaID)
            {
                text += " - EQUIPPED";
            }
            else if (isOwned)
            {
                text += " - OWNED";
            }
            else
            {
                text += " - " + cMasterManager.GetInstance().m_StoreManager.GetItemCost(soomlaID, "0.99");
            }
            m_Elements[i].text = text;
            return;
        }
    }

    // Called by each character's button with its soomla id: equips an owned character, buys a locked one
    public void CharacterPressed(string soomlaID)
    {
        cCharacterManager characterManager = cMasterManager.GetInstance().m_CharacterManager;
        if (characterManager.EquipCharacter(soomlaID))
        {
            characterManager.UpdateCharacterModel();
            RefreshAll();
        }
        else
        {
            characterManager.PurchaseCharacter(soomlaID, this);
        }
    }
}
