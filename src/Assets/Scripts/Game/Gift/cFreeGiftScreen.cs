using UnityEngine;
using TMPro;

// The FREE_GIFT_SCREEN page: opened with the gift ready, it awards the gift and shows it; otherwise it shows the time left.
public class cFreeGiftScreen : MonoBehaviour
{
    public TextMeshProUGUI m_GiftText;

    void OnEnable()
    {
        cFreeGiftManager freeGiftManager = cMasterManager.GetInstance().m_FreeGiftManager;
        if (freeGiftManager.IsFreeGiftReady())
        {
            string soomlaID;
            int amount;
            freeGiftManager.GetAndAwardFreeGift(out soomlaID, out amount, true);
            m_GiftText.text = amount + " x " + cMasterManager.GetInstance().m_StoreManager.GetItemName(soomlaID, false);
        }
        else
        {
            int seconds = freeGiftManager.GetTimeTillNextFreeGift(false);
            m_GiftText.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
        }
    }
}
