/*
 * Turns store, social and gameplay happenings into named analytics events, each with alternating
 * key/value strings, and passes them to m_Interface. Awake keeps the first instance and records
 * when the session started, while later copies destroy themselves. Start subscribes to static
 * events from the store library, the Facebook and native social managers and cFatStoreManager, and
 * OnDestroy removes those subscriptions. When the kept instance is destroyed, it adds the
 * session's length to the play time saved in PlayerPrefs. Many events carry a play-time bucket
 * built from that saved total plus the current session, and public methods let gameplay code
 * report results, goal attempts and popup choices.
 */
using ElneRex;
using ElneRex.FFSocial;
using ElneRex.Store;
using Soomla.Store;
using System;
using System.Text;
using UnityEngine;

public class cAnalyticsManager : MonoBehaviour
{
    public enum eAdvertRemoval
    {
        Enable,
        Video,
        IAP
    }

    public enum eContinueRun
    {
        Watch_Video,
        Stop_Run
    }

    public enum eContinueRunLocation
    {
        Fight,
        Shot
    }

    /// <summary>
    /// Set by the first Awake. GetInstance returns null until that has run.
    /// </summary>
    private static cAnalyticsManager m_Instance = null;
    /// <summary>
    /// Every logging helper dereferences this without a null check, so it must be assigned before
    /// any subscribed event or public Log method can fire.
    /// </summary>
    public AnalyticsInterface m_Interface;
    /// <summary>
    /// Local clock time taken in Awake. GetSessionPlayTime measures the session from this value.
    /// </summary>
    private System.DateTime m_StartSessionTime;

    /// <summary>
    /// Static hooks that subclasses can extend. They start as empty delegates so they can be
    /// invoked without a null check, and they are raised only after the analytics for a purchase
    /// have been sent.
    /// </summary>
    protected static Action<PurchasableVirtualItem> OnAfterItemPurchasedEvent = delegate (PurchasableVirtualItem a) { };
    protected static Action<string, string, int> OnAfterMarketPurchaseEvent = delegate (string a, string b, int c) { };

    public static cAnalyticsManager GetInstance()
    {
        return m_Instance;
    }

    private void Awake()
    {
        // A duplicate is destroyed at once. If its OnDestroy runs, the m_Instance check there
        // keeps it from saving play time a second time.
        if (m_Instance == null)
        {
            m_Instance = this;
            StartSession();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    // Use this for initialization
    private void Start()
    {
        // These handlers attach to static events, so each one must be removed in OnDestroy.
        // Otherwise the events would keep calling a destroyed object.
        cFacebookManager.OnShareStorySuccess += OnShareSuccess;
        cFacebookManager.OnFBFirstEverLoginSuccess += LogInFirstTimeFacebook;
        cNativeSocialManager.OnFirstEverAuthenticatedSuccess += LogInfirstTimeNativeService;

        StoreEvents.OnMarketPurchase += onMarketPurchase;
        StoreEvents.OnItemPurchased += onItemPurchased;
        StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
        StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
        StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;

        cFatStoreManager.OnGiveCurrencyForFree += GiveCurrencyForFree;
        cFatStoreManager.OnGiveItemForFree += GiveItemForFree;
    }

    private void OnDestroy()
    {
        cFacebookManager.OnShareStorySuccess -= OnShareSuccess;
        cFacebookManager.OnFBFirstEverLoginSuccess -= LogInFirstTimeFacebook;
        cNativeSocialManager.OnFirstEverAuthenticatedSuccess -= LogInfirstTimeNativeService;

        StoreEvents.OnMarketPurchase -= onMarketPurchase;
        StoreEvents.OnItemPurchased -= onItemPurchased;
        StoreEvents.OnMarketPurchaseStarted -= onMarketPurchaseStarted;
        StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
        StoreEvents.OnUnexpectedStoreError -= onUnexpectedStoreError;

        cFatStoreManager.OnGiveCurrencyForFree -= GiveCurrencyForFree;
        cFatStoreManager.OnGiveItemForFree -= GiveItemForFree;

        // Only the kept instance ends the session, so the session's time is added to the saved
        // total once.
        if (m_Instance == this)
        {
            EndSession();
        }
    }

    /// <summary>
    /// The item id is logged under a key that repeats the stage name. The cancelled handler below
    /// follows the same layout.
    /// </summary>
    private void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
        LogEvent("Soomla Validation", new string[] {
            "Type", "STARTED",
            "STARTED", pvi.ItemId
        });
    }

    private void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
    {
        LogEvent("Soomla Validation", new string[] {
            "Type", "CANCELLED",
            "CANCELLED", pvi.ItemId
        });
    }

    /// <summary>
    /// Handles a completed real-money purchase. It logs the validation stage, then the purchase
    /// with its category and play-time bucket, and finally raises OnAfterMarketPurchaseEvent.
    /// </summary>
    private void onMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, System.Collections.Generic.Dictionary<string, string> dict)
    {
        if (pvi == null)
        {
            return;
        }

        LogEvent("Soomla Validation", new string[] {
            "Type", "COMPLETED",
            "COMPLETED", pvi.ItemId
        });

        // Defaults used for anything that is not a currency pack. Example: a pack granting 500 of
        // currency "coin" reports currencyId "coin" and quantity 500, and it also logs a "Recieved
        // IGC - coin" event.
        string currencyId = "Other";
        string productId = pvi.ItemId;
        int currencyQuantity = 1;
        // An exact type comparison, so a subclass of VirtualCurrencyPack does not take this
        // branch.
        if (pvi.GetType() == typeof(VirtualCurrencyPack))
        {
            currencyId = (pvi as VirtualCurrencyPack).CurrencyItemId;
            currencyQuantity = (pvi as VirtualCurrencyPack).CurrencyAmount;
            ReceivedCurrency(currencyId, currencyQuantity, "In-App Purchase");
        }

        string category = "Unknown";

        // Falls back to "Unknown" when the store has no category for the item id.
        VirtualCategory relevantCategory = StoreInfo.GetCategoryForVirtualGood(pvi.ItemId);
        if (relevantCategory != null)
            category = relevantCategory.Name;

        // The quantity becomes the event's sum, and the category also serves as the key for the
        // product id.
        LogEvent("In-App Purchase", currencyQuantity,
        new string[] {
                "Type", category,
                category, productId,
                "Time", GetTimePlayedCategory()
        });

        OnAfterMarketPurchaseEvent(currencyId, productId, currencyQuantity);
    }

    private void onUnexpectedStoreError(int errorCode)
    {
        // Code 1 is logged as an allowed verification connection. Any other code is logged with
        // its number.
        if (errorCode == 1) //Connection Error
        {
            LogEvent("Soomla Validation", new string[] {
                "Type", "VERIFICATION CONNECTION",
                "VERIFICATION CONNECTION", "Allowed"
            });
        }
        else
        {
            LogEvent("Soomla Validation", new string[] {
                "Type", "VERIFICATION ERROR",
                "VERIFICATION ERROR", errorCode.ToString()
            });
        }
    }

    /// <summary>
    /// Expects soomlaID to name a purchasable item, because the lookup result is cast and
    /// dereferenced without a check.
    /// </summary>
    private void GiveItemForFree(string soomlaID, string why, bool bSilent = false)
    {
        PurchasableVirtualItem newItem = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(soomlaID);

        string productId = soomlaID;

        // An upgrade is reported under the good it upgrades, and that id is then replaced by its
        // category name if one exists. Example: an upgrade of a good in category "Hats" gives
        // productId "Hats" and itemName "Hats - " followed by the upgrade's id.
        if (newItem.GetType() == typeof(UpgradeVG))
        {
            UpgradeVG upgradeVG = newItem as UpgradeVG;
            productId = upgradeVG.GoodItemId;
        }

        VirtualCategory relevantCategory = StoreInfo.GetCategoryForVirtualGood(productId);
        if (relevantCategory != null)
            productId = relevantCategory.Name;

        string itemName = productId + " - " + soomlaID;

        // bSilent only suppresses the event. Nothing else happens in this method either way.
        if (bSilent == false)
            LogEvent("Free IG Item", new string[] { "Type", productId, productId, itemName, "Reason", why });
    }

    /// <summary>
    /// Shared by real-money currency packs and free grants. The amount is sent as the event's sum,
    /// and the reason is sent as "Type".
    /// </summary>
    private void ReceivedCurrency(string currencyId, int amount, string why)
    {
        string currencyName = "Recieved IGC - " + currencyId;

        LogEvent(currencyName, amount,
            new string[] {
                "Type", why,
            });
    }

    private void GiveCurrencyForFree(string currencyId, int amount, string why)
    {
        string currencyName = "Free IGC - " + currencyId;

        LogEvent(currencyName, amount,
            new string[] {
                "Type", why,
            });

        // A free grant therefore produces two events with the same amount and reason: one "Free
        // IGC" and one "Recieved IGC".
        ReceivedCurrency(currencyId, amount, why);
    }

    /// <summary>
    /// Only purchases paid with another virtual item are handled here, while real-money purchases
    /// go through onMarketPurchase.
    /// </summary>
    private void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {
        if (pvi.PurchaseType is PurchaseWithVirtualItem)
        {
            string productId = pvi.ItemId;

            if (pvi is UpgradeVG)
            {
                UpgradeVG upgradeVG = pvi as UpgradeVG;
                productId = upgradeVG.GoodItemId;
            }

            VirtualCategory relevantCategory = StoreInfo.GetCategoryForVirtualGood(productId);
            if (relevantCategory != null)
                productId = relevantCategory.Name;

            // The price and the item it is paid in. Example: a good costing 200 "coin" logs
            // "Virtual Purchase - coin" with sum 200, then "Spent IGC - coin" with 200 and the
            // category or product id as its reason.
            int amount = (pvi.PurchaseType as PurchaseWithVirtualItem).Amount;

            string currencyId = (pvi.PurchaseType as PurchaseWithVirtualItem).TargetItemId;

            string currencyName = "Virtual Purchase - " + currencyId;

            LogEvent(currencyName, amount,
                new string[] {
                    "Type", productId,
                    productId, pvi.ItemId,
                    "Time", GetTimePlayedCategory()
                });

            LogSpentMoneyEvent(currencyId, amount, productId);
            OnAfterItemPurchasedEvent(pvi);
        }
    }

    private void LogInFirstTimeFacebook()
    {
        OnLogInSocialFirstTime("Facebook");
    }

    private void LogInfirstTimeNativeService()
    {
        // The service name is taken from the native social agent when the first-ever
        // authentication event fires.
        OnLogInSocialFirstTime(cNativeSocial.Agent.SocialName);
    }

    private void OnLogInSocialFirstTime(string socialName)
    {
        LogEvent("Social",
            new string[]{"Type", socialName,
            "Time", GetTimePlayedCategory() });
    }

    void OnShareSuccess()
    {
        LogEvent("Social",
            new string[]{"Facebook Interaction", "Share",
            "Time", GetTimePlayedCategory() });
    }

    /// <summary>
    /// Picks the first boundary that is strictly greater than the total play time in seconds, so
    /// each bucket includes its lower bound. Example: 100 s stops at 120 (index 3), giving "1-2
    /// mins", while exactly 120 s stops at 180, giving "2-3 mins". If no boundary is greater, i
    /// ends at 23 and the result is "3+ days".
    /// </summary>
    public string GetTimePlayedCategory()
    {
        long totalPlayTime = GetTotalPlayTime();
        // There must be exactly one more name than there are boundaries, so that the index after
        // the loop can always be used.
        long[] bucketBreakDowns = { 15, 30, 60, 120, 180, 240, 300, 600, 900, 1200, 1800, 2700, 3600, 7200, 14400, 21600, 28800, 36000, 54000, 72000, 86400, 172800, 259200 };
        string[] bucketNames = { "< 15 seconds", "15-30 seconds", "30-60 seconds", "1-2 mins", "2-3 mins", "3-4 mins", "4-5 mins", "5-10 mins", "10-15 mins", "15-20 mins", "20-30 mins", "30-45 mins", "45-60 mins", "1-2 hours", "2-4 hours", "4-6 hours", "6-8 hours", "8-10 hours", "10-15 hours", "15-20 hours", "20-24 hours", "1-2 days", "2-3 days", "3+ days" };

        int i = 0;
        for (; i < bucketBreakDowns.Length; i++)
            if (totalPlayTime < bucketBreakDowns[i])
                break;

        return bucketNames[i];
    }

    void StartSession()
    {
        m_StartSessionTime = System.DateTime.Now;
    }

    private void EndSession()
    {
        IncreasePlayTime();
    }

    /// <summary>
    /// Returns length of time the player has played this session
    /// </summary>
    public long GetSessionPlayTime()
    {
        // Whole seconds since Awake, with the fraction cut off.
        return (long)((System.DateTime.Now - m_StartSessionTime).TotalSeconds);
    }

    /// <summary>
    /// This is called at the end of the session to save the new full play-time.
    /// </summary>
    private void IncreasePlayTime()
    {
        // Stores the saved total plus this session. The start time is not reset, so this must run
        // only once per session or the session would be counted twice.
        BackupLong("PLAY_TIME", GetTotalPlayTime());
    }

    /// <summary>
    /// Gets total play time (including this session)
    /// </summary>
    private long GetTotalPlayTime()
    {
        // The saved value is read from PlayerPrefs on every call, so each bucket lookup includes
        // the live session.
        long previous = RestoreLong("PLAY_TIME", 0);
        return previous + GetSessionPlayTime();
    }

    private void BackupLong(string key, long value)
    {
        // Stored as a string because PlayerPrefs has no setter for 64-bit integers.
        PlayerPrefs.SetString(key, value.ToString());
    }

    private long RestoreLong(string key, long defaultValue)
    {
        long val = defaultValue;

        // A missing key returns the default as text, which parses back to itself. Text that cannot
        // be parsed also gives the default.
        string valueString = PlayerPrefs.GetString(key, defaultValue.ToString());

        if (!long.TryParse(valueString, out val))
        {
            return defaultValue;
        }

        return val;
    }

    #region Public Events

    /// <summary>
    /// Events without a sum go to the interface's general LogEvent.
    /// </summary>
    private void LogEvent(string eventName, params string[] args)
    {
        m_Interface.LogEvent(eventName, args);
    }

    /// <summary>
    /// Events with a sum go to Flurry without it, and to Countly with a count of 1 and the given
    /// sum.
    /// </summary>
    private void LogEvent(string eventName, double sum, params string[] args)
    {
        m_Interface.LogEventFlurry(eventName, args);
        m_Interface.LogEventCountly(eventName, 1, sum, args);
    }

    private void LogSpentMoneyEvent(string currencyName, int amount, string reason)
    {
        string currencyStr = "Spent IGC - " + currencyName;

        LogEvent(currencyStr, amount,
            new string[] {
                "Type", reason,
            });
    }

    private void LogEventBegin(string eventName, params string[] args)
    {
        m_Interface.LogEventBegin(eventName, args);
    }

    private void LogEventEnd(string eventName, params string[] args)
    {
        m_Interface.LogEventEnd(eventName, args);
    }

    private void LogEventFlurry(string eventName, params string[] args)
    {
        m_Interface.LogEventFlurry(eventName, args);
    }

    private void LogEventFlurryBegin(string eventName, params string[] args)
    {
        m_Interface.LogEventFlurryBegin(eventName, args);
    }

    private void LogEventFlurryEnd(string eventName, params string[] args)
    {
        m_Interface.LogEventFlurryEnd(eventName, args);
    }

    private void LogEventCountly(string eventName, int count, double sum, params string[] args)
    {
        m_Interface.LogEventCountly(eventName, count, sum, args);
    }

    #endregion

    #region Gameplay Events

    public void LogResultsScreen()
    {
        cMasterManager masterManager = cMasterManager.GetInstance();

        int difficulty = masterManager.m_DifficultyManager.GetDifficulty();
        // The distance is shown in tens of yards, rounded down. Example: 57 yards gives 5.
        int distanceYards = Mathf.FloorToInt(masterManager.m_CharacterManager.m_CharacterController.GetCurrentDistanceInYards() / 10f);
        int videoUsed = masterManager.m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.VIDEO_CONTINUE, cSaveDataComponent_Player.eStatType.RUN_STAT);
        int keysCollected = masterManager.m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.KEYS_COLLECTED, cSaveDataComponent_Player.eStatType.RUN_STAT);
        int score = masterManager.m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.PLAYER_SCORE, cSaveDataComponent_Player.eStatType.RUN_STAT);

        int brawlsEntered = masterManager.m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.BRAWLS_ENTERED, cSaveDataComponent_Player.eStatType.RUN_STAT);
        int brawlsWon = masterManager.m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.BRAWLS_WON, cSaveDataComponent_Player.eStatType.RUN_STAT);

        string characterID = masterManager.m_CharacterManager.m_EquippedCharacter.m_SoomlaID;

        string scoreRange = GetScoreRange(score);

        int onFire = masterManager.m_PlayerSave.GetStatAsInt(cSaveDataComponent_Player.eStats.SET_ON_FIRE, cSaveDataComponent_Player.eStatType.RUN_STAT);

        // Builds a label such as "R03 - S05", meaning difficulty 3 with the run ended 50-59 yards
        // in, or "R12 - SHOOTING" / "R12 - FIGHTING" if that mode was active.
        StringBuilder builder = new StringBuilder();
        builder.Append("R");

        // Pads to two digits so labels sort in order. Values of 100 or more get three digits.
        if (difficulty < 10)
            builder.Append("0");

        builder.Append(difficulty.ToString());
        builder.Append(" - ");

        // Shooting is checked first, so it wins if both managers are active.
        if (cMasterManager.GetInstance().m_ShootingManager.isActiveAndEnabled)
        {
            builder.Append("SHOOTING");
        }
        else if (cMasterManager.GetInstance().m_BrawlingManager.isActiveAndEnabled)
        {
            builder.Append("FIGHTING");
        }
        else
        {
            builder.Append("S");

            if (distanceYards < 10)
                builder.Append("0");
            builder.Append(distanceYards);
        }

        // The keys collected during the run also serve as the event's sum.
        LogEvent("Results", keysCollected,
            new string[] {
                "Difficulty", builder.ToString(),
                "Video", videoUsed.ToString(),
                "Fights", brawlsEntered.ToString(),
                "Fights won", brawlsWon.ToString(),
                "Keys", keysCollected.ToString(),
                "Score", scoreRange,
                "Character", characterID,
                "OnFire", onFire.ToString(),
            });
    }

    public void LogGoalAttempt(bool success, bool keyCollected, cDifficultyManager.eDifficulty difficulty)
    {
        string successString = success ? "Pass" : "Fail";
        string keyString = keyCollected ? "Key Earned" : "Key Missed";

        // The sum is 1 when a key was earned, otherwise 0. The pairs give difficulty as the value
        // for both the pass/fail key and the key-earned key.
        LogEvent("Attempt - Goal", keyCollected ? 1 : 0,
            new string[]{
                successString,
                difficulty.ToString(),
                keyString,
                difficulty.ToString()
            });
    }

    /// <summary>
    /// Example: choice Video logs "Choice" → "Video" and "Video - Time" → the play-time bucket.
    /// </summary>
    public void LogAdvertRemovalScreen(eAdvertRemoval choice)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(choice.ToString());
        sb.Append(" - Time");

        LogEvent("Ads Popup",
            new string[]
            {
                "Choice",choice.ToString(),
                sb.ToString(),GetTimePlayedCategory()
            });
    }


    public void LogContinueRunScreen(eContinueRun choice, eContinueRunLocation location)
    {
        int difficulty = cMasterManager.GetInstance().m_DifficultyManager.GetDifficulty();

        StringBuilder diffSB = new StringBuilder();
        diffSB.Append("R");

        if (difficulty < 10)
            diffSB.Append("0");

        diffSB.Append(difficulty.ToString());


        StringBuilder sb = new StringBuilder();
        sb.Append(choice.ToString());
        sb.Append(" - Time");

        StringBuilder choiceLocationSB = new StringBuilder();

        choiceLocationSB.Append("Choice - ");
        choiceLocationSB.Append(location);

        // Example: Watch_Video at Fight logs "Choice - Fight" → "Watch_Video" and "Watch_Video -
        // Time" → the play-time bucket.
        LogEvent("Continue Run",
            new string[]
            {
                choiceLocationSB.ToString(),choice.ToString(),
                sb.ToString(),GetTimePlayedCategory()
            });
    }

    public void LogVideoUnavailable(string location)
    {
        LogEvent("Video Unavailable",
            new string[]{
                "Location",location
            });
    }

    #endregion

    #region Util

    /// <summary>
    /// Each range includes its upper bound, and the bands are 10 wide up to 100, 25 wide up to 300
    /// and 50 wide up to 750. Example: 126 gives "126-150", 751 gives "750+", and any score of 10
    /// or less, negative ones included, gives "0-10".
    /// </summary>
    private string GetScoreRange(int score)
    {
        if (score <= 10)
        {
            return "0-10";
        }
        else if (score <= 20)
        {
            return "11-20";
        }
        else if (score <= 30)
        {
            return "21-30";
        }
        else if (score <= 40)
        {
            return "31-40";
        }
        else if (score <= 50)
        {
            return "41-50";
        }
        else if (score <= 60)
        {
            return "51-60";
        }
        else if (score <= 70)
        {
            return "61-70";
        }
        else if (score <= 80)
        {
            return "71-80";
        }
        else if (score <= 90)
        {
            return "81-90";
        }
        else if (score <= 100)
        {
            return "91-100";
        }

        else if (score <= 125)
        {
            return "101-125";
        }
        else if (score <= 150)
        {
            return "126-150";
        }
        else if (score <= 175)
        {
            return "151-175";
        }
        else if (score <= 200)
        {
            return "176-200";
        }

        else if (score <= 225)
        {
            return "201-225";
        }
        else if (score <= 250)
        {
            return "226-250";
        }
        else if (score <= 275)
        {
            return "251-275";
        }
        else if (score <= 300)
        {
            return "276-300";
        }
        else if (score <= 350)
        {
            return "301-350";
        }
        else if (score <= 400)
        {
            return "351-400";
        }
        else if (score <= 450)
        {
            return "401-450";
        }
        else if (score <= 500)
        {
            return "451-500";
        }
        else if (score <= 550)
        {
            return "501-550";
        }
        else if (score <= 600)
        {
            return "551-600";
        }
        else if (score <= 650)
        {
            return "601-650";
        }
        else if (score <= 700)
        {
            return "651-700";
        }
        else if (score <= 750)
        {
            return "701-750";
        }

        return "750+";
    }

    #endregion
}
