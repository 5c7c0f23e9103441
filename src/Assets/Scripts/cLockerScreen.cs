using UnityEngine;
using UnityEngine.UI;

// The LOCKER_SCREEN page. Each key opens one door (the store item door_open_01). Behind one door is the kit of a team the
// player has not unlocked, behind the others the kit of a second team: finding the first wins that team. The game ends
// when it is found or no key is left; after m_nNumberOfLockerLossesToCheat lost games in a row the first door opened wins.
public class cLockerScreen : MonoBehaviour
{
    public Button[] m_Doors;
    public cLockerItemColours[] m_Items;

    cCharacterManager.cCharacterItem m_Prize;
    cCharacterManager.cCharacterItem m_SecondTeam;
    int m_PrizeDoor;
    int m_OpeningDoor;
    bool m_bCheat;

    void OnEnable()
    {
        cMasterManager master = cMasterManager.GetInstance();
        m_Prize = master.m_CharacterManager.GetRandomLockedCharacter();
        if (m_Prize != null)
        {
            m_SecondTeam = master.m_CharacterManager.GetSecondTeamForLocker(m_Prize);
        }
        m_PrizeDoor = Random.Range(0, m_Doors.Length);

        int gamesSinceWin = master.m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN, cSaveDataComponent_Player.eStatType.SAVE_STAT)
            + master.m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN, cSaveDataComponent_Player.eStatType.RUN_STAT);
        m_bCheat = gamesSinceWin >= master.m_TweakablesManager.m_nNumberOfLockerLossesToCheat;

        for (int i = 0; i < m_Doors.Length; i++)
        {
            m_Items[i].gameObject.SetActive(false);
        }
        SetClosedDoorsInteractable(m_Prize != null);

        cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.LOCKER_CLOSING);
    }

    // A door's button
    public void DoorPressed(int door)
    {
        m_OpeningDoor = door;
        cMasterManager.GetInstance().m_StoreManager.StartPurchaseItem("door_open_01", false, DoorPurchaseStarted, DoorPurchaseSuccess, DoorPurchaseFailed);
    }

    // The title page's LOCKER_SCREEN_ENTER button
    public void EnterLocker()
    {
        if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance("currency_keys") >= 3)
        {
            cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.LOCKER_SCREEN_DISPLAY_TITLE_SCREEN);
            cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.TITLE_SCREEN);
        }
    }

    void DoorPurchaseStarted()
    {
        SetClosedDoorsInteractable(false);
    }

    void DoorPurchaseFailed()
    {
        SetClosedDoorsInteractable(true);
    }

    void DoorPurchaseSuccess()
    {
        cMasterManager master = cMasterManager.GetInstance();
        if (m_bCheat)
        {
            m_PrizeDoor = m_OpeningDoor;
            m_bCheat = false;
        }

        bool bWon = m_OpeningDoor == m_PrizeDoor;
        m_Items[m_OpeningDoor].gameObject.SetActive(true);
        m_Items[m_OpeningDoor].UpdateColours(bWon ? m_Prize.m_TeamColours : m_SecondTeam.m_TeamColours);

        if (bWon)
        {
            master.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.LOCKER_GAMES_PLAYED, 1);
            master.m_PlayerSave.SetRunStat(cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN, 0, true);
            master.m_CharacterManager.GiveCharacterForFree(m_Prize.m_SoomlaID, "Won in Locker");
        }
        else if (master.m_StoreManager.GetItemBalance("currency_keys") == 0)
        {
            master.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.LOCKER_GAMES_PLAYED, 1);
            master.m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN, 1);
        }
        else
        {
            SetClosedDoorsInteractable(true);
        }
    }

    void SetClosedDoorsInteractable(bool bInteractable)
    {
        for (int i = 0; i < m_Doors.Length; i++)
        {
            m_Doors[i].interactable = bInteractable && !m_Items[i].gameObject.activeSelf;
        }
    }
}
