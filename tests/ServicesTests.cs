using System;
using System.IO;
using System.Linq;
using ElneRex.RemoteData;
using TMPro;
using UnityEngine;
using Xunit;
using P = cPage.ePage;
using S = cGameManager.eState;

namespace BlockyHockey.Tests
{
    // Rate me, notifications, the studio message, the ads break, remote tweaks, saved progress,
    // the back key, analytics, reset data.
    public class ServicesTests
    {
        // Runs into an attacker and waits for the failed results (the first run of a save scores 1, a highscore).
        static void FailARun(GameSession game)
        {
            game.StartRun();
            game.RunIntoAttackers();
            game.RunUntil(() => game.PageOpen(P.RESULTS_SCREEN_FAILED), 120, "results page");
        }

        static void Retry(GameSession game)
        {
            FailARun(game);
            game.Do("click RESULTS_RESTART\nrun 10");
        }

        static string Text(string name)
        {
            return Engine.FindAll<TextMeshProUGUI>().First(t => t.name == name).text;
        }

        static int Keys(GameSession game)
        {
            return game.Master.m_StoreManager.GetItemBalance("currency_keys");
        }

        // The rules pass again at once unless the answer was kept (a good run, the runs and sessions are there).
        static bool RateMeAskedAgainAfterAGoodRun(GameSession game)
        {
            ((cRateMeRules_BlockyFootball)game.Master.m_RateMeManager.GetRateMeRules()).SetHasPassedAdditionalConditions(true);
            return game.Master.m_RateMeManager.CanShowRateMePopup();
        }

        [Fact]
        public void RateMe_AfterFiveRunsAHighscoreInASecondSession_OkOpensTheStoreAndIsKept()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                for (int i = 0; i < 4; i++)
                {
                    game.Master.m_PlayerSave.CommitRunStatsToSaveData();
                }
                game.Restart();
                Retry(game);
                Assert.Equal(S.RATE_ME_SCREEN, game.State);
                Assert.True(game.PageOpen(P.RATE_ME_SCREEN));

                Assert.Contains("OpenURL: market://details?id=com.examplestudio.blockyhockey", game.Do("click RATE_ME_SCREEN_OK\nrun 10"));
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.False(game.PageOpen(P.RATE_ME_SCREEN));
                game.Restart();
                Assert.False(RateMeAskedAgainAfterAGoodRun(game));
            }
        }

        [Fact]
        public void RateMe_WaitsForASecondSessionAndAGoodRun_LaterWaitsADay()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                for (int i = 0; i < 4; i++)
                {
                    game.Master.m_PlayerSave.CommitRunStatsToSaveData();
                }
                Retry(game);
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State); // a highscore, five runs, but the first session

                game.Restart();
                Assert.False(game.Master.m_RateMeManager.CanShowRateMePopup()); // no good run in this session yet

                ((cRateMeRules_BlockyFootball)game.Master.m_RateMeManager.GetRateMeRules()).SetHasPassedAdditionalConditions(true);
                Retry(game);
                Assert.True(game.PageOpen(P.RATE_ME_SCREEN));
                Assert.DoesNotContain("OpenURL", game.Do("click RATE_ME_SCREEN_LATER\nrun 10"));
                Assert.False(game.PageOpen(P.RATE_ME_SCREEN));
                game.Restart();
                Assert.False(RateMeAskedAgainAfterAGoodRun(game));
            }
        }

        [Fact]
        public void AllowNotifications_AskedAfterTwoFreeGifts_OkKeptAndUsedWhenTheGamePauses()
        {
            using (GameSession game = new GameSession())
            {
                Assert.DoesNotContain("Notification scheduled", game.Do("pause\nresume")); // not allowed yet
                for (int gift = 1; gift <= 2; gift++)
                {
                    game.Do("wait 61\nclick FREE_GIFT_ENTER\nrun 10\nclick FREE_GIFT_LEAVE\nrun 10\nclick LOCKER_SCREEN_LEAVE\nrun 10");
                    Assert.Equal(gift == 2, game.PageOpen(P.ALLOW_NOTIFICATIONS_SCREEN));
                }
                Assert.Equal(S.ALLOW_NOTIFICATIONS_SCREEN, game.State);

                game.Do("click ALLOW_NOTIFICATIONS_OK\nrun 10");
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.False(game.PageOpen(P.ALLOW_NOTIFICATIONS_SCREEN));
                game.Restart();
                Assert.Contains("Notification scheduled in", game.Do("pause\nresume"));
            }
        }

        [Fact]
        public void AllowNotifications_LaterSchedulesNothing_AskedAgainAfterFiveMoreGifts()
        {
            using (new RemoteData("tweakables", "<tweakables><freeGiftInterval_0>0</freeGiftInterval_0><freeGiftInterval_1>0</freeGiftInterval_1>" +
                "<freeGiftInterval_2>0</freeGiftInterval_2><freeGiftInterval_3>0</freeGiftInterval_3><freeGiftInterval_4>0</freeGiftInterval_4></tweakables>"))
            using (GameSession game = new GameSession())
            {
                game.Do("pause\nresume");
                for (int gift = 1; gift <= 7; gift++)
                {
                    game.Do("click FREE_GIFT_ENTER\nrun 10\nclick FREE_GIFT_LEAVE\nrun 10\nclick LOCKER_SCREEN_LEAVE\nrun 10");
                    Assert.Equal(gift == 2 || gift == 7, game.PageOpen(P.ALLOW_NOTIFICATIONS_SCREEN));
                    if (gift == 2)
                    {
                        game.Do("click ALLOW_NOTIFICATIONS_LATER\nrun 10");
                        Assert.DoesNotContain("Notification scheduled", game.Do("pause\nresume"));
                    }
                }
            }
        }

        const string Message = "<ffmessage><id>news-1</id><title>New rinks</title><desc>Two new rinks this week.</desc><url>https://example.com/news</url></ffmessage>";

        [Fact]
        public void StudioMessage_ShownOnTheTitle_OkOpensItsUrl_ShownOnce()
        {
            using (new RemoteData("ffmessage", Message))
            using (GameSession game = new GameSession())
            {
                Assert.Equal(S.FFMESSAGE_SCREEN, game.State);
                Assert.True(game.PageOpen(P.FF_MESSAGE_SCREEN));
                Assert.Equal("New rinks", Text("MessageTitle"));
                Assert.Equal("Two new rinks this week.", Text("MessageText"));

                Assert.Contains("OpenURL: https://example.com/news", game.Do("click FF_MESSAGE_OK\nrun 10"));
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.False(game.PageOpen(P.FF_MESSAGE_SCREEN));
                game.Restart();
                Assert.False(game.PageOpen(P.FF_MESSAGE_SCREEN));
            }
        }

        [Fact]
        public void StudioMessage_WithoutUrl_OkOpensNothing_CloseCloses_ANewIdIsShownAgain()
        {
            using (new RemoteData("ffmessage", "<ffmessage><title>Hello</title><desc>No link</desc></ffmessage>"))
            using (GameSession game = new GameSession())
            {
                Assert.True(game.PageOpen(P.FF_MESSAGE_SCREEN));
                Assert.DoesNotContain("OpenURL", game.Do("click FF_MESSAGE_OK\nrun 10"));
                Assert.False(game.PageOpen(P.FF_MESSAGE_SCREEN));

                File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable(cRemoteDataManager.m_FolderSetting), "ffmessage.xml"), Message);
                game.Restart();
                Assert.True(game.PageOpen(P.FF_MESSAGE_SCREEN));
                Assert.DoesNotContain("OpenURL", game.Do("click FF_MESSAGE_CLOSE\nrun 10"));
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.False(game.PageOpen(P.FF_MESSAGE_SCREEN));
            }
        }

        [Fact]
        public void AdsBreak_FromTheFourthRetry_ClosedPopupThenTitle_NotShownAgainWithinTheTweakedTime()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                for (int i = 0; i < 3; i++)
                {
                    Retry(game);
                    Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                }
                Retry(game);
                Assert.Equal(S.SHOWING_ADS, game.State);
                Assert.True(game.PageOpen(P.SHOW_ADS));

                string log = game.Do("click CLOSE_ADS\nrun 10");
                Assert.Contains("Analytics: Ads Popup Choice=Enable", log);
                Assert.Contains("Ads: no interstitial for Retry", log);
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.False(game.PageOpen(P.SHOW_ADS));

                FailARun(game);
                log = game.Do("click RESULTS_RESTART\nrun 10");
                Assert.False(game.PageOpen(P.SHOW_ADS)); // disableAdsPopupTime: 300 s between popups
                Assert.Contains("Ads: no interstitial for Retry", log);
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
            }
        }

        [Fact]
        public void RemoteTweaks_ReachTheFreeGiftTheDifficultyAndTheNextRun_AWordKeepsTheShippedValue()
        {
            using (new RemoteData("tweakables", "<tweakables><characterSpeed>20</characterSpeed><laneChangeSpeed>fast</laneChangeSpeed>" +
                "<ShootingEasySuccessArea>0.5</ShootingEasySuccessArea><freeGiftInterval_0>0</freeGiftInterval_0>" +
                "<minDistanceToNextTrophyWhenMissed>60</minDistanceToNextTrophyWhenMissed><maxDistanceToNextTrophyWhenMissed>60</maxDistanceToNextTrophyWhenMissed></tweakables>"))
            using (GameSession game = new GameSession())
            {
                game.Do("pause\nresume\nclick FREE_GIFT_ENTER\nrun 10"); // the gift timer is read again on resume
                Assert.Equal(3, Keys(game));

                float power, leftRight, chance;
                game.Master.m_DifficultyManager.GetArrowSettings(out power, out leftRight, out chance);
                Assert.Equal(0.5f, chance);
                game.Master.m_TrophyManager.SetTrophyMissed(); // as a trophy left behind does
                Assert.Equal(60, game.Master.m_TrophyManager.GetNextTrophyDistance());

                game.Do("click FREE_GIFT_LEAVE\nrun 10\nclick LOCKER_SCREEN_LEAVE\nrun 10");
                game.SkipTutorials();
                game.StartRun();
                float distance = game.Distance;
                game.Do("run 6");
                Assert.InRange(game.Distance - distance, 0.8f, 1f); // 20 m/s: twice the shipped speed (0.44 yards in 6 frames)
                Assert.Equal(6f, game.Master.m_TweakablesManager.m_fCharacterLaneChangeSpeed);
            }
        }

        // Progress of every kind: the sound setting, the tutorials, keys, a character equipped, a run with a trophy.
        static void MakeProgress(GameSession game)
        {
            game.SkipTutorials();
            game.Do("click SETTINGS_SCREEN_ENTER\nrun 10\nclick TOGGLE_SOUND_AND_SFX\nclick GIVE_KEYS\nclick GIVE_KEYS\nclick SETTINGS_SCREEN_LEAVE\nrun 10");
            game.Master.m_CharacterManager.GiveCharacterForFree("character_boston", "test");
            game.Do("click SHARE_CHARACTER_LEAVE\nrun 10\nclick CHARACTER_SELECT_ENTER\nrun 10\nclick character_boston\nrun 2\nclick CHARACTER_SELECT_LEAVE\nrun 10");
            game.StartRun();
            game.Master.m_PickupsManager.TrophyCollected(); // as the trophy pickup's trigger does
            game.RunIntoAttackers();
            game.RunUntil(() => game.PageOpen(P.RESULTS_SCREEN_FAILED), 120, "results page");
            game.Do("click RESULTS_RESTART\nrun 10\nclick BLOCKY_BOWL_BACK\nrun 10");
        }

        static string Progress(GameSession game)
        {
            cSaveDataComponent_Player.cSaveDataPlayer save = game.Master.m_PlayerSave.GetSaveData();
            return string.Join(" ", game.SavedStat(cSaveDataComponent_Player.eStats.TIMES_TACKLED), save.GetNumberOfCompletedRuns(),
                game.Master.m_SocialManager.GetMe().GetHighscore("Main"), save.GetTrophies(0),
                save.GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC),
                save.GetHasCompletedTutorial((int)cTutorialManager.eTutorialIndex.RUNNING), Keys(game),
                game.Master.m_StoreManager.GetItemBalance("character_boston"), game.Master.m_CharacterManager.m_EquippedCharacter.m_SoomlaID);
        }

        [Fact]
        public void SavedProgress_SurvivesARestart()
        {
            using (GameSession game = new GameSession())
            {
                MakeProgress(game);
                Assert.Equal("1 1 1 1 True True 2 1 character_boston", Progress(game));
                game.Restart();
                Assert.Equal("1 1 1 1 True True 2 1 character_boston", Progress(game));
            }
        }

        [Fact]
        public void ResetData_DeletesTheProgress_ARestartIsAFreshStart()
        {
            using (GameSession game = new GameSession())
            {
                MakeProgress(game);
                game.Do("click SETTINGS_SCREEN_ENTER\nrun 10\nclick RESET_DATA\nrun 10");
                Assert.False(File.Exists(Path.Combine(game.Data, "cSaveDataComponent_Player.json")));
                game.Restart();
                Assert.Equal("0 0 0 0 False False 0 0 character_rookie", Progress(game));
                Assert.Equal(1, game.Master.m_StoreManager.GetItemBalance("character_rookie"));
            }
        }

        [Fact]
        public void BackKey_ClosesAPageOrRetries_IgnoredInARun_QuitsOnTheBareTitle()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.Do("click SETTINGS_SCREEN_ENTER\nrun 10\nkey escape\nrun 10");
                Assert.False(game.PageOpen(P.SETTINGS_SCREEN));
                Assert.False(Engine.QuitRequested);

                game.StartRun();
                game.Do("key escape\nrun 5");
                Assert.Equal(S.RUNNING, game.State);
                game.RunIntoAttackers();
                game.RunUntil(() => game.PageOpen(P.RESULTS_SCREEN_FAILED), 120, "results page");
                game.Do("key escape\nrun 10");
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.Equal(1, game.RunStat(cSaveDataComponent_Player.eStats.RETRIES));
                Assert.False(Engine.QuitRequested);

                game.Do("key escape");
                Assert.True(Engine.QuitRequested);
            }
        }

        [Fact]
        public void Analytics_GiftUnpaidPurchaseMissedShotAndRun_EachALogLine()
        {
            using (GameSession game = new GameSession())
            {
                string log = game.Do("wait 61\nclick FREE_GIFT_ENTER\nrun 10");
                Assert.Contains("Analytics: Free IGC - currency_keys count=1 sum=3 Type=Free Gift Reward", log);
                log = game.Do("click FREE_GIFT_LEAVE\nrun 10\nclick LOCKER_SCREEN_LEAVE\nrun 10\nclick CHARACTER_SELECT_ENTER\nrun 10\nclick character_boston\nrun 10");
                Assert.Contains("Analytics: Soomla Validation Type=STARTED STARTED=character_boston", log);
                Assert.Contains("Analytics: Soomla Validation Type=CANCELLED CANCELLED=character_boston", log);

                // A run to the goal (the tweakables' debug switch lets the skater through), then a shot with no power.
                game.Do("click CHARACTER_SELECT_LEAVE\nrun 10");
                game.SkipTutorials();
                game.Master.m_TweakablesManager.m_bDisablePlayerCollision = true;
                game.Player.UpdateTweakables();
                game.StartRun();
                game.RunUntil(() => game.State == S.SHOOTING, 1200, "shooting");
                log = game.Do("wait 1\ntap 320 568\nrun 1\ntap 320 568\nwait 8");
                Assert.Contains("Analytics: Attempt - Goal Fail=", log);
                Assert.True(game.PageOpen(P.CONTINUE_SHOOTING_WITH_VIDEO));
                log = game.Do("click CONTINUE_WATCHING_VIDEO_NO\nrun 10");
                Assert.Contains("Analytics: Continue Run Choice - Shot=Stop_Run", log);
                Assert.Contains("Analytics: Results Difficulty=R01 - ", log);
                Assert.Contains("Character=character_rookie", log);
            }
        }
    }
}
