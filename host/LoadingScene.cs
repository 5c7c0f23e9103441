using ElneRex;
using ElneRex.RemoteData;
using ElneRex.SaveData;
using ElneRex.Store;
using ElneRex.UI;
using UnityEngine;

namespace BlockyHockey.Host
{
    // The "LoadingScene": the managers that live for the whole run (DontDestroyOnLoad), in the order they load,
    // then cLoadingScreen, which loads MainScene.
    static class LoadingScene
    {
        public static void Build()
        {
            Kit.Go("MasterManager").AddComponent<cMasterManager>();

            GameObject save = Kit.Go("SaveData");
            save.AddComponent<cSaveDataComponent_Player>();
            save.AddComponent<cSaveDataComponent_Achievements>();

            Kit.Go("StoreManager").AddComponent<cFatStoreManager>();
            Kit.Go("RemoteDataManager").AddComponent<cRemoteDataManager>();
            // the inspector values the code leaves without a default
            cTweakablesManager tweakables = Kit.Go("TweakablesManager").AddComponent<cTweakablesManager>();
            tweakables.m_fChargeLoss = 1f;
            Kit.Go("BackButtonManager").AddComponent<cUIBackButtonManager>();

            cAudioManager audio = Kit.Go("AudioManager").AddComponent<cAudioManager>();
            for (int i = 0; i < (int)cAudioManager.eSound.COUNT; i++)
            {
                audio.m_Sounds[i] = Kit.Sound(((cAudioManager.eSound)i).ToString(), 1f);
            }
            audio.m_Music[(int)cAudioManager.eMusic.MAIN_MUSIC] = Kit.Sound("MAIN_MUSIC", 120f);
            audio.m_Music[(int)cAudioManager.eMusic.RESULTS_STING] = Kit.Sound("RESULTS_STING", 3f);
            audio.m_Ambients[(int)cAudioManager.eAmbient.CROWD_IDLE_LOOP] = Kit.Sound("CROWD_IDLE_LOOP", 10f);

            GameObject rateMe = Kit.Go("RateMeManager");
            rateMe.AddComponent<cRateMeManager>();
            rateMe.AddComponent<cRateMeRules_BlockyFootball>();

            GameObject notifications = Kit.Go("NotificationManager");
            notifications.AddComponent<cUserNotificationManager>();
            notifications.AddComponent<cLocalNotificationRules_BF>().m_GiftsBetweenRequests = new int[] { 2, 5, 10 };

            Kit.Go("SocialPlayerManager").AddComponent<cSocialPlayerManager>();

            GameObject analytics = Kit.Go("AnalyticsManager");
            analytics.AddComponent<cDontDestroyOnLoad>();
            analytics.AddComponent<cAnalyticsManager>().m_Interface = analytics.AddComponent<AnalyticsInterface>();

            Kit.Go("LoadingScreen").AddComponent<cLoadingScreen>();
        }
    }
}
