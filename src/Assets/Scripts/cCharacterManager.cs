/*
 * Keeps the roster of teams, tracks which one the player has equipped and which one is the current
 * enemy, and keeps both in step with the Soomla store. Store events for balance changes, equips
 * and restores feed into GetEquippedCharacter, EquipCharacter and UpdateCharacterModel, which read
 * the equipped ID back from the store and rebuild the player and obstacle models. Purchases go
 * through StartPurchaseItem with started, success and failed callbacks that share the waiting flag
 * and the last attempted ID. Start must run GetEquippedCharacter before SetupRandomEnemies,
 * because the enemy pool is built from the equipped team's avoid list.
 */
using UnityEngine;
using System;

public class cCharacterManager : MonoBehaviour
{
    #region Serialisation Classes
    /// <summary>
    /// Inspector entry for one team. m_SoomlaID is the key matched against store balances and
    /// equipped IDs throughout this class, and m_TeamsToAvoidSoomlaIDs lists IDs never drawn as
    /// this team's opponent.
    /// </summary>
    [System.Serializable]
    public class cCharacterItem
    {
        #region Public Variables
        public string m_SoomlaID;
        public GameObject m_CharacterPrefab;
        public Material m_ShirtMaterial;
        public GameObject m_HelmentPrefab;
        public float m_CharacterSelectMultiplier;
        public cTeamColours m_TeamColours;
        public cTeamColours m_GoalKeeperColours;
        public Color m_SkinColour;
        public Color m_HairColour;
        public bool m_bMascot;
        public string[] m_TeamsToAvoidSoomlaIDs;
        #endregion

        #region Hidden Variables
        /// <summary>
        /// Set to true during the store recount; nothing in this class sets it back to false.
        /// </summary>
        [HideInInspector]
        public bool m_Unlocked;
        #endregion
    }
    #endregion

    #region Public Variables
    //Controllers
    [Header("Controller")]
    public cCharacterController m_CharacterController;

    //Characters
    [Header("Characters")]
    public cCharacterItem[] m_Characters;

    /// <summary>
    /// Both start null and are filled by GetEquippedCharacter and SetupRandomEnemies in Start;
    /// UpdateCharacterModel reads both.
    /// </summary>
    [HideInInspector]
    public cCharacterItem m_EquippedCharacter;
    [HideInInspector]
    public cCharacterItem m_EnemyCharacter;

    /// <summary>
    /// A fully transparent black value marks a colour that has not been picked yet;
    /// GetEquippedCharacter replaces it with a random colour from the colours manager.
    /// </summary>
    [HideInInspector]
    public Color m_EquippedSkinColour = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    [HideInInspector]
    public Color m_EquippedHairColour = new Color(0.0f, 0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Rerolled by SetRandomKeeperSkinAndHair each time a new enemy is drawn from the bag.
    /// </summary>
    [HideInInspector]
    public Color m_GoalKeeperSkinColour = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    [HideInInspector]
    public Color m_GoalKeeperHairColour = new Color(0.0f, 0.0f, 0.0f, 0.0f);
    #endregion

    #region Private Variables
    // Current Equipped character saved off
    // Used for re-equipping after a restore
    private cCharacterItem m_EquippedCharacterBeforeRestore;

    /// <summary>
    /// Each PurchaseCharacter overload sets one of these; both purchase callbacks clear them.
    /// </summary>
    private cCharacterSelectScreen m_CharacterSelectScreen;
    private cSuggestedPurchase m_SuggestedPurchase;
    private GameObject m_CharacterMascot;
    /// <summary>
    /// Offsets relative to the character controller's parent; the run offset sits 3 units further
    /// back on z.
    /// </summary>
    private Vector3 m_DefaultCameraPosition = new Vector3(1.75f, 7.5f, 0.0f);
    private Vector3 m_DefaultCameraPositionDuringRun = new Vector3(1.75f, 7.5f, -3.0f);
    private int m_NumUnlockedCharacters;
    private string m_LastAttemptedPurchaseID = string.Empty;
    private string m_LastAwardedCharacterID = string.Empty;
    private bool m_bDifferentCharacterSelected = true;
    /// <summary>
    /// Indices into m_Characters that SetupRandomEnemies may draw the enemy from.
    /// </summary>
    private cShuffleBag<int> m_AvailableTeams = new cShuffleBag<int>();
    private bool m_WaitingForPurchaseToComplete;
    private bool m_BlockInterstitialOnClose;
    #endregion

    #region Cheats
    /// <summary>
    /// When it matches a character's ID, SetupRandomEnemies uses that character as the enemy
    /// instead of drawing from the bag.
    /// </summary>
    public string force_enemy_team_soomlaID = "";
    #endregion

    #region Set up
    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // Registers with the master manager so other managers can reach this instance.
        cMasterManager.GetInstance().m_CharacterManager = this;
    }

    void Start()
    {
        // Set up event handlers
        Soomla.Store.StoreEvents.OnRestoreTransactionsStarted += onRestoreStarted;
        Soomla.Store.StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactions;
        Soomla.Store.StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        Soomla.Store.StoreEvents.OnGoodEquipped += onGoodEquipped;

        // Must come before SetupRandomEnemies, which reads m_EquippedCharacter's ID and avoid
        // list.
        GetEquippedCharacter();
        // Passing false keeps an existing pool; on first run the bag is empty, so it is filled
        // anyway.
        SetupRandomEnemies(false);
    }

    void OnDestroy()
    {
        // Clear event handlers
        Soomla.Store.StoreEvents.OnRestoreTransactionsStarted -= onRestoreStarted;
        // The store events are static, so handlers left attached would keep pointing at this
        // destroyed component.
        Soomla.Store.StoreEvents.OnRestoreTransactionsFinished -= onRestoreTransactions;
        Soomla.Store.StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
        Soomla.Store.StoreEvents.OnGoodEquipped -= onGoodEquipped;
    }
    #endregion
    #region Event Handlers
    /// <summary>
    /// For a good in the Characters category (compared case-insensitively), recounts unlocks,
    /// equips that good, rebuilds the models and then lets the pitch manager check its own unlocks.
    /// </summary>
    void onGoodBalanceChanged(Soomla.Store.VirtualGood vg, int balance, int amountAdded)
    {
        if (vg == null)
        {
            return;
        }

        // Just care about balance changes for ADDING characters
        if (balance <= 0)
        {
            return;
        }


        // Goods without a category are ignored.
        Soomla.Store.VirtualCategory Category = Soomla.Store.StoreInfo.GetCategoryForVirtualGood(vg.ItemId);

        if (Category == null)
        {
            return;
        }

        if (string.Compare(Category.Name, "Characters", true) == 0)
        {
            RecalculateNumUnlockedCharacters();

            // EquipCharacter also rerolls the enemy, so the new team gets an opponent chosen under
            // its own avoid rules.
            EquipCharacter(vg.ItemId);
            UpdateCharacterModel();

            if (cMasterManager.GetInstance().m_PitchManager != null)
            {
                cMasterManager.GetInstance().m_PitchManager.CheckForUnlocks();
            }
        }
    }

    /// <summary>
    /// Runs after any store equip, including the one EquipCharacter triggers; for a Characters good
    /// it re-reads the equipped ID and rebuilds the models.
    /// </summary>
    void onGoodEquipped(Soomla.Store.EquippableVG evg)
    {
        if (evg == null)
        {
            return;
        }

        Soomla.Store.VirtualCategory Category = Soomla.Store.StoreInfo.GetCategoryForVirtualGood(evg.ItemId);

        if (Category == null)
        {
            return;
        }

        if (string.Compare(Category.Name, "Characters", true) == 0)
        {
            GetEquippedCharacter();
            m_bDifferentCharacterSelected = true;
            UpdateCharacterModel();
        }
    }

    /// <summary>
    /// Snapshots the equipped team before a restore replays purchases, falling back to the first
    /// roster entry if none is set yet.
    /// </summary>
    void onRestoreStarted()
    {
        m_EquippedCharacterBeforeRestore = m_EquippedCharacter;

        if (m_EquippedCharacterBeforeRestore == null)
        {
            m_EquippedCharacterBeforeRestore = m_Characters[0];
        }
    }

    /// <summary>
    /// On success, recounts unlocks and re-equips the snapshot unless the game is running or on the
    /// title or locker screens. The snapshot is cleared after any successful restore, even when
    /// re-equipping was skipped; a failed restore leaves it in place.
    /// </summary>
    void onRestoreTransactions(bool success)
    {
        if (success)
        {
            RecalculateNumUnlockedCharacters();

            // Re-equip the character the player had before they pressed the restore menu button
            if (m_EquippedCharacterBeforeRestore != null)
            {
                cGameManager.eState state = cMasterManager.GetInstance().m_GameManager.m_State;

                if (state != cGameManager.eState.RUNNING &&
                    state != cGameManager.eState.TITLE_SCREEN_GAME_START &&
                    state != cGameManager.eState.LOCKER_SCREEN_DISPLAY_MID_GAME &&
                    state != cGameManager.eState.LOCKER_SCREEN_DISPLAY_TITLE_SCREEN)
                {
                    EquipCharacter(m_EquippedCharacterBeforeRestore.m_SoomlaID);
                    UpdateCharacterModel();
                }

                // Reset
                m_EquippedCharacterBeforeRestore = null;
            }
        }
    }
    #endregion
    #region Character Functions
    // Get & set m_WaitingForPurchaseToComplete
    public bool IsWaitingForPurchaseToComplete()
    {
        return m_WaitingForPurchaseToComplete;
    }

    public void SetIsWaitingForPurchaseToComplete(bool state)
    {
        m_WaitingForPurchaseToComplete = state;
    }

    /// <summary>
    /// Counts lazily: a zero count triggers a full recount, so with nothing owned the store is
    /// queried on every call.
    /// </summary>
    public int GetNumUnlockedCharacters()
    {
        if (m_NumUnlockedCharacters == 0)
        {
            RecalculateNumUnlockedCharacters();
        }
        return m_NumUnlockedCharacters;
    }

    /// <summary>
    /// Should be called when a new character is bought/awarded
    /// </summary>
    public void RecalculateNumUnlockedCharacters()
    {
        // Recounts from scratch: each character with a positive store balance is marked unlocked
        // and counted.
        m_NumUnlockedCharacters = 0;

        int NumCharacters = m_Characters.Length;

        ElneRex.Store.cFatStoreManager StoreManager = cMasterManager.GetInstance().m_StoreManager;

        for (int i = 0; i < NumCharacters; ++i)
        {
            if (StoreManager.GetItemBalance(m_Characters[i].m_SoomlaID) > 0)
            {
                m_Characters[i].m_Unlocked = true;
                ++m_NumUnlockedCharacters;
            }
        }

        // Achievements are re-evaluated on every recount.
        ProcessCharacterUnlockAchievements();
    }

    /// <summary>
    /// Should be called when a new character is bought/awarded
    /// </summary>
    void IncreaseNumUnlockedCharacters(string SoomlaID)
    {
        // Zeroing the count makes the check below take the full recount from store balances.
        m_NumUnlockedCharacters = 0;

        if (m_NumUnlockedCharacters == 0)
        {
            RecalculateNumUnlockedCharacters();
        }
        else
        {
            int NumCharacters = m_Characters.Length;
            for (int i = 0; i < NumCharacters; ++i)
            {
                if (string.Compare(SoomlaID, m_Characters[i].m_SoomlaID) == 0)
                {
                    m_Characters[i].m_Unlocked = true;
                    break;
                }
            }
            ++m_NumUnlockedCharacters;
        }

        // Every award, bought or given free, shows the share page and closes character select.
        cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.SHARE_CHARACTER_UNLOCK);
        cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CHARACTER_SELECT);

        ProcessCharacterUnlockAchievements();
    }

    /// <summary>
    /// Marks each threshold reached (10, 25, 50) as complete; for example 30 unlocks completes the
    /// 10 and 25 achievements. Submission happens only when at least one SetAchievementProgress
    /// call returned true.
    /// </summary>
    void ProcessCharacterUnlockAchievements()
    {
        bool AchievementProgress = false;
        if (m_NumUnlockedCharacters >= 50)
        {
            AchievementProgress |= cMasterManager.GetInstance().m_Achievements.SetAchievementProgress(ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_50_CHARACTERS, 1.0f, false);
        }
        if (m_NumUnlockedCharacters >= 25)
        {
            AchievementProgress |= cMasterManager.GetInstance().m_Achievements.SetAchievementProgress(ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_25_CHARACTERS, 1.0f, false);
        }
        if (m_NumUnlockedCharacters >= 10)
        {
            AchievementProgress |= cMasterManager.GetInstance().m_Achievements.SetAchievementProgress(ElneRex.SaveData.cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_10_CHARACTERS, 1.0f, false);
        }

        if (AchievementProgress)
        {
            cMasterManager.GetInstance().m_Achievements.SubmitAchievements();
        }
    }

    ///
    /// Updates the character kit and colours on a new character unlock
    ///
    public void GetEquippedCharacter()
    {
        // Fills any colour still at the transparent-black marker; keeper hair and skin are rolled
        // together when the keeper hair colour is unset.
        if (cMasterManager.GetInstance().m_ColoursManager != null)
        {
            if (m_EquippedHairColour == new Color(0.0f, 0.0f, 0.0f, 0.0f))
            {
                m_EquippedHairColour = cMasterManager.GetInstance().m_ColoursManager.GetRandomHairColour();
            }
            if (m_EquippedSkinColour == new Color(0.0f, 0.0f, 0.0f, 0.0f))
            {
                m_EquippedSkinColour = cMasterManager.GetInstance().m_ColoursManager.GetRandomSkinColour();
            }

            if (m_GoalKeeperHairColour == new Color(0.0f, 0.0f, 0.0f, 0.0f))
            {
                SetRandomKeeperSkinAndHair();
            }
        }

        // Defaults to the first roster entry, which stays equipped if the store's ID is empty or
        // matches no entry.
        m_EquippedCharacter = m_Characters[0];
        string szCurrentCharacterSoomlaID = string.Empty;

        try
        {
            szCurrentCharacterSoomlaID = cMasterManager.GetInstance().m_StoreManager.GetEquippedItem("Characters");
        }
        catch (Soomla.Store.NotEnoughGoodsException)
        {
            // With no character owned the store throws; the first entry is granted free and used
            // as the equipped ID.
            cMasterManager.GetInstance().m_StoreManager.GiveItemForFreeIfNotOwned(m_EquippedCharacter.m_SoomlaID, "Initial Character", true, true);

            // We can't equip the class before doing this so return default
            szCurrentCharacterSoomlaID = m_EquippedCharacter.m_SoomlaID;
        }

        

        // An empty equipped ID also grants the first entry and keeps it as the equipped team.
        if (szCurrentCharacterSoomlaID.Length == 0)
        {
            cMasterManager.GetInstance().m_StoreManager.GiveItemForFreeIfNotOwned(m_EquippedCharacter.m_SoomlaID, "Initial Character", true, true);
            return;
        }

        int NumCharacters = m_Characters.Length;
        for (int i = 0; i < NumCharacters; ++i)
        {
            // Ordinal, case-sensitive match on the store ID.
            if (string.Compare(szCurrentCharacterSoomlaID, m_Characters[i].m_SoomlaID) == 0)
            {
                m_EquippedCharacter = m_Characters[i];
                break;
            }
        }
    }

    /// <summary>
    /// when a character is needing equipped, call it.
    /// </summary>
    public bool EquipCharacter(string SoomlaID)
    {
        // Returns false without changing any state when the player owns none of this good.
        if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance(SoomlaID) == 0)
        {
            return false;
        }

        // Captured before EquipItem so a real change of team can be detected afterwards.
        cCharacterItem prevCharacter = m_EquippedCharacter;

        // When a character is equipped, this will trigger "onGoodEquipped" so colours get changed appropriately
        cMasterManager.GetInstance().m_StoreManager.EquipItem(SoomlaID, false);

        GetEquippedCharacter();
        // Only a real change rerolls the player's skin and hair; re-equipping the same team keeps
        // its colours. The enemy is rerolled either way.
        if (prevCharacter.m_SoomlaID != m_EquippedCharacter.m_SoomlaID)
        {
            m_bDifferentCharacterSelected = true;
            m_EquippedSkinColour = cMasterManager.GetInstance().m_ColoursManager.GetRandomSkinColour();
            m_EquippedHairColour = cMasterManager.GetInstance().m_ColoursManager.GetRandomHairColour();
        }
        SetupRandomEnemies(true);

        return true;
    }

    /// <summary>
    /// Gets a random character
    /// </summary>
    public cCharacterItem GetRandomCharacter()
    {
        int NumCharacters = m_Characters.Length;
        // The integer Range excludes its upper bound, so the index is 1 to Length - 1 and the
        // first entry is never returned.
        int RandomValue = UnityEngine.Random.Range(1, NumCharacters);
        return m_Characters[RandomValue];
    }

    /// <summary>
    /// Collects every unowned index, including the first entry, and draws one; returns null when
    /// all are owned.
    /// </summary>
    public cCharacterItem GetRandomLockedCharacterForBlockyBowl()
    {
        int NumCharacters = m_Characters.Length;



        ElneRex.Store.cFatStoreManager StoreManager = cMasterManager.GetInstance().m_StoreManager;
        cShuffleBag<int> RandomTeams = new cShuffleBag<int>();
        for (int i = 0; i < NumCharacters; i++)
        {
            if (StoreManager.GetItemBalance(m_Characters[i].m_SoomlaID) == 0)
            {
                RandomTeams.Add(i);
            }
        }

        cCharacterItem TeamItem = null;
        if (RandomTeams.GetNumberOfElements() > 0)
        {
            TeamItem = m_Characters[RandomTeams.GetNext()];
        }

        return TeamItem;
    }

    /// <summary>
    /// Gets a random character that the player has not unlocked
    /// </summary>
    public cCharacterItem GetRandomLockedCharacter()
    {
        // Five random probes over indices 1 to Length - 1, then a wrap-around scan from a random
        // start covering every entry including index 0. Example: Length 10 and start 4 scan 4..9,
        // then 0..3. Returns null only when every character is owned.
        int NumCharacters = m_Characters.Length;


        //Try to get a random locked character with 5 random guesses
        for (int i = 0; i < 5; ++i)
        {
            int RandomValue = UnityEngine.Random.Range(1, NumCharacters);
            if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_Characters[RandomValue].m_SoomlaID) == 0)
            {
                return m_Characters[RandomValue];
            }
        }

        //If 5 random guesses didnt work then iterate through the list
        int RandomStart = UnityEngine.Random.Range(1, NumCharacters);

        //From the random start go through the list
        for (int i = RandomStart; i < NumCharacters; ++i)
        {
            if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_Characters[i].m_SoomlaID) == 0)
            {
                return m_Characters[i];
            }
        }

        //if not found, go through the first half of the list
        for (int i = 0; i < RandomStart; ++i)
        {
            if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_Characters[i].m_SoomlaID) == 0)
            {
                return m_Characters[i];
            }
        }

        //player has all characters unlocked.
        return null;
    }

    #endregion

    #region Gameplay

    /// <summary>
    /// Forwards to m_CharacterController, which must be assigned in the inspector.
    /// </summary>
    public void StartRun()
    {
        m_CharacterController.StartRunning();
    }

    public void StartPreRun()
    {
        m_CharacterController.StartPreRun();
    }

    public void PreparePreRun()
    {
        m_CharacterController.PreparePreRun();
    }
    #endregion

    #region Camera
    /// <summary>
    /// Parents the camera to the character controller's parent so it follows the character, at the
    /// default offset or the run offset when bRun is true. Detaching moves it to the scene root at
    /// its last position. Does nothing without a camera manager.
    /// </summary>
    public void AttachCamera(bool bAttached, bool bRun = false)
    {
        if (cMasterManager.GetInstance().m_CameraManager == null)
        {
            return;
        }

        GameObject CameraOBJ = cMasterManager.GetInstance().m_CameraManager.gameObject;

        if (CameraOBJ == null)
        {
            return;
        }

        if (bAttached == true)
        {
            CameraOBJ.transform.SetParent(m_CharacterController.transform.parent);
            if (bRun == false)
            {
                CameraOBJ.transform.localPosition = m_DefaultCameraPosition;
            }
            else
            {
                CameraOBJ.transform.localPosition = m_DefaultCameraPositionDuringRun;
            }
        }
        else
        {
            CameraOBJ.transform.SetParent(null);
        }
    }
    #endregion

    #region Character Purchase
    /// <summary>
    /// Does nothing if already owned; otherwise grants one, records it as the last award and runs
    /// the unlock bookkeeping, which also shows the share page.
    /// </summary>
    public void GiveCharacterForFree(string SoomlaID, string why)
    {
        if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance(SoomlaID) > 0)
        {
            return;
        }

        cMasterManager.GetInstance().m_StoreManager.GiveItemForFree(SoomlaID, 1, why, false);
        m_LastAwardedCharacterID = SoomlaID;
        IncreaseNumUnlockedCharacters(SoomlaID);
    }

    /// <summary>
    /// Refuses while another purchase is pending or if the good is already owned. The screen is
    /// kept so PurchaseSuccess can refresh it.
    /// </summary>
    public void PurchaseCharacter(string SoomlaID, cCharacterSelectScreen characterScreen)
    {
        if (m_WaitingForPurchaseToComplete)
        {
            // We're currently attempting a purchase, we can't try to do another one
            return;
        }


        if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance(SoomlaID) > 0)
        {
            return;
        }

        m_CharacterSelectScreen = characterScreen;
        m_LastAttemptedPurchaseID = SoomlaID;
        // PurchaseStarted sets the waiting flag; PurchaseSuccess and PurchaseFailed clear it.
        cMasterManager.GetInstance().m_StoreManager.StartPurchaseItem(
            SoomlaID, true, PurchaseStarted, PurchaseSuccess, PurchaseFailed);
    }

    /// <summary>
    /// Same guards as the other overload, but keeps a suggested-purchase panel to refresh on
    /// success instead of the character select screen.
    /// </summary>
    public void PurchaseCharacter(string SoomlaID, cSuggestedPurchase suggestedPurchase)
    {
        if (m_WaitingForPurchaseToComplete)
        {
            // We're currently attempting a purchase, we can't try to do another one
            return;
        }

        if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance(SoomlaID) > 0)
        {
            return;
        }

        m_SuggestedPurchase = suggestedPurchase;
        m_LastAttemptedPurchaseID = SoomlaID;
        cMasterManager.GetInstance().m_StoreManager.StartPurchaseItem(
            SoomlaID, true, PurchaseStarted, PurchaseSuccess, PurchaseFailed);
    }

    /// <summary>
    /// Looks up the last bought or freely given character by ID; null if none is recorded or the ID
    /// is not in the roster.
    /// </summary>
    public cCharacterItem GetLastAwardedCharacter()
    {
        if (string.IsNullOrEmpty(m_LastAwardedCharacterID))
        {
            return null;
        }

        int NumCharacters = m_Characters.Length;

        for (int i = 0; i < NumCharacters; ++i)
        {
            if (string.Compare(m_Characters[i].m_SoomlaID, m_LastAwardedCharacterID) == 0)
            {
                return m_Characters[i];
            }
        }

        return null;
    }
    void PurchaseStarted()
    {
        m_WaitingForPurchaseToComplete = true;
    }

    /// <summary>
    /// Clears all pending purchase state so a new purchase can start.
    /// </summary>
    void PurchaseFailed()
    {
        m_WaitingForPurchaseToComplete = false;
        m_LastAttemptedPurchaseID = string.Empty;
        m_SuggestedPurchase = null;
        m_CharacterSelectScreen = null;
    }

    /// <summary>
    /// The awarded ID is copied before the attempted ID is cleared, and
    /// IncreaseNumUnlockedCharacters runs last with it. The character screen is refreshed in
    /// preference to the suggestion panel, and only while its object is active.
    /// </summary>
    void PurchaseSuccess()
    {
        m_WaitingForPurchaseToComplete = false;
        m_LastAwardedCharacterID = m_LastAttemptedPurchaseID;

        if (m_CharacterSelectScreen != null)
        {
            if (m_CharacterSelectScreen.gameObject.activeSelf == true)
            {
                m_CharacterSelectScreen.RefreshElement(m_LastAttemptedPurchaseID, true);
            }
        }
        else if (m_SuggestedPurchase != null)
        {
            if (m_SuggestedPurchase.gameObject.activeSelf == true)
            {
                m_SuggestedPurchase.RefreshDisplay(true);
            }
        }

        if (cMasterManager.GetInstance().m_UIMAnager != null)
        {
            if (cMasterManager.GetInstance().m_UIMAnager.IsPageActive(cPage.ePage.CHARACTER_SELECT) == true)
            {
                // Buying from character select suppresses the next exit interstitial;
                // ShowInterstitalOnExitCharacterSelectScreen consumes this flag once.
                m_BlockInterstitialOnClose = true;
            }
        }

        m_LastAttemptedPurchaseID = string.Empty;
        m_SuggestedPurchase = null;
        m_CharacterSelectScreen = null;

        IncreaseNumUnlockedCharacters(m_LastAwardedCharacterID);
    }
    #endregion

    
    #region Model
    // Controls the model, as well as whether the character is mascot or not
    public void UpdateCharacterModel(bool force = false)
    {
        // Re-reads the equipped team from the store first, so the model follows the store's
        // equipped item.
        GetEquippedCharacter();


        // The previous mascot is unparented and destroyed before a new one is made, so at most one
        // instance exists.
        if (m_CharacterMascot)
        {
            m_CharacterMascot.transform.SetParent(null);
            Destroy(m_CharacterMascot);
            m_CharacterMascot = null;
        }

        if (m_CharacterController != null)
        {
            // A mascot team gets its own prefab instance as the character model; passing null to
            // ChangeCharacter is the non-mascot path.
            if (m_EquippedCharacter.m_bMascot)
            {
                GameObject mascot = Instantiate(m_EquippedCharacter.m_CharacterPrefab);
                m_CharacterController.ChangeCharacter(mascot);
                m_CharacterMascot = mascot;
            }
            else
            {
                m_CharacterController.ChangeCharacter(null);
            }
        }

        if (cMasterManager.GetInstance().m_ObstaclesManager != null)
        {
            // Tell the obstacles manager we are using a mascot as our team
            cMasterManager.GetInstance().m_ObstaclesManager.UsingMascotsAsTeam(m_EquippedCharacter.m_bMascot, m_EquippedCharacter.m_CharacterPrefab);
            // Needs m_EnemyCharacter set; SetupRandomEnemies assigns it before calling this.
            cMasterManager.GetInstance().m_ObstaclesManager.UsingMascotsAsEnemyTeam(m_EnemyCharacter.m_bMascot, m_EnemyCharacter.m_CharacterPrefab);
        }

        m_bDifferentCharacterSelected = false;
    }
    #endregion

    #region Character selection/screen

    /// <summary>
    /// Resets per-visit state each time the character screen opens.
    /// </summary>
    public void EnterCharacterScreen()
    {
        m_BlockInterstitialOnClose = false;
        m_bDifferentCharacterSelected = false;
    }

    public void ShowInterstitalOnExitCharacterSelectScreen()
    {
        // Skips the interstitial once when a purchase happened during this visit, clearing the
        // block flag.
        if (m_BlockInterstitialOnClose == true)
        {
            m_BlockInterstitialOnClose = false;
            return;
        }

        AdFrameworkManager.GetInstance().ShowInterstitial("CharSelect");
    }

    /// <summary>
    /// Draws a random opponent for the locker screen, excluding currentTeam and its avoid list;
    /// unlike SetupRandomEnemies, mascots are allowed.
    /// </summary>
    public cCharacterItem GetSecondTeamForLocker(cCharacterItem currentTeam)
    {

        cShuffleBag<int> RandomTeams = new cShuffleBag<int>();
        // Pick a team for the second team that they isnt the first team...
        for (int i = 0; i < m_Characters.Length; i++)
        {
            bool bAvoidMatchingSoomlaID = false;

            for (int j = 0; j < currentTeam.m_TeamsToAvoidSoomlaIDs.Length; j++)
            {
                if(m_Characters[i].m_SoomlaID == currentTeam.m_TeamsToAvoidSoomlaIDs[j])
                {
                    bAvoidMatchingSoomlaID = true;
                }
            }

            if(m_Characters[i].m_SoomlaID == currentTeam.m_SoomlaID)
            {
                bAvoidMatchingSoomlaID = true;
            }

            if(!bAvoidMatchingSoomlaID)
            {
                RandomTeams.Add(i);
            }
        }

        return m_Characters[RandomTeams.GetNext()];
    }
    #endregion

    // Team AI
    public void SetupRandomEnemies(bool changedCharacter)
    {
        // The pool is rebuilt only when the equipped team changed or the bag reports no elements;
        // otherwise the enemy comes from the existing bag.
        if (changedCharacter || m_AvailableTeams.GetNumberOfElements() <= 0)
        {
            m_AvailableTeams.Clear();

            for (int i = 0; i < m_Characters.Length; i++)
            {
                bool bAvoidMatchingSoomlaID = false;

                for (int j = 0; j < m_EquippedCharacter.m_TeamsToAvoidSoomlaIDs.Length; j++)
                {
                    if (m_Characters[i].m_SoomlaID == m_EquippedCharacter.m_TeamsToAvoidSoomlaIDs[j])
                    {
                        bAvoidMatchingSoomlaID = true;
                    }
                }

                if (m_Characters[i].m_SoomlaID == m_EquippedCharacter.m_SoomlaID)
                {
                    bAvoidMatchingSoomlaID = true;
                }

                // Mascot teams are left out while m_bNoEnemyMascots is true, its default.
                if (m_Characters[i].m_bMascot && m_bNoEnemyMascots)
                {
                    bAvoidMatchingSoomlaID = true;
                }
                
                if (!bAvoidMatchingSoomlaID)
                {
                    m_AvailableTeams.Add(i);
                }
            }
        }

        // A forced match returns early, so the keeper colours are not rerolled in that case.
        if(force_enemy_team_soomlaID!=null)
        {
            for (int i = 0; i < m_Characters.Length; i++)
            {
                if (m_Characters[i].m_SoomlaID == force_enemy_team_soomlaID)
                {
                    m_EnemyCharacter = m_Characters[i];
                    UpdateCharacterModel(true);
                    return;
                }
            }
        }

        // A normal draw also rerolls the goalkeeper colours before the models are rebuilt.
        m_EnemyCharacter = m_Characters[m_AvailableTeams.GetNext()];
        SetRandomKeeperSkinAndHair();
        UpdateCharacterModel(true);
    }
    // No Enemy mascots
    public bool m_bNoEnemyMascots = true;

    /// <summary>
    /// When a colours manager exists, an obstacles manager with a keeper is also needed, because
    /// the keeper is refreshed right after its colours change.
    /// </summary>
    public void SetRandomKeeperSkinAndHair()
    {
        if (cMasterManager.GetInstance().m_ColoursManager != null)
        {
            m_GoalKeeperHairColour = cMasterManager.GetInstance().m_ColoursManager.GetRandomHairColour();
            m_GoalKeeperSkinColour = cMasterManager.GetInstance().m_ColoursManager.GetRandomSkinColour();

            cMasterManager.GetInstance().m_ObstaclesManager.GetKeeper().UpdateColours();
        }
    }
}
