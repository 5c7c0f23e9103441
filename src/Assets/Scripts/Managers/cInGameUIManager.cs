using UnityEngine;

public class cInGameUIManager : MonoBehaviour
{
    public GameObject m_RunningUI;      // running HUD with the fire bar
    public GameObject m_ShootingUI;     // shooting HUD with the keys
    public GameObject m_BrawlingUI;     // brawling HUD
    public GameObject m_PlayerKitUI;    // hidden by cShootingManager while shooting

    void Awake()
    {
        if (cMasterManager.GetInstance() == null)
        {
            return;
        }

        cMasterManager.GetInstance().m_InGameUIManager = this;
    }

    void Start()
    {
        if (cMasterManager.GetInstance() == null)
        {
            return;
        }

        cShootingManager shootingManager = cMasterManager.GetInstance().m_ShootingManager;
        shootingManager.RegisterKeyUIObject(m_ShootingUI);
        shootingManager.RegisterFireUIObject(m_RunningUI);
        shootingManager.RegisterBrawlingUIObject(m_BrawlingUI);
        shootingManager.RegisterInGameUIPlayerKit(m_PlayerKitUI);

        // The game starts on the title screen with the running HUD, whichever Start ran first
        EnableRunning();
    }

    public void EnableRunning()
    {
        SetUI(true, false, false);
    }

    public void EnableShooting()
    {
        SetUI(false, true, false);
    }

    public void EnableBrawling()
    {
        SetUI(false, false, true);
    }

    void SetUI(bool bRunning, bool bShooting, bool bBrawling)
    {
        m_RunningUI.SetActive(bRunning);
        m_ShootingUI.SetActive(bShooting);
        m_BrawlingUI.SetActive(bBrawling);
    }
}
