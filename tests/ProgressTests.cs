using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using ElneRex.RemoteData;
using Xunit;
using P = cPage.ePage;
using S = cGameManager.eState;
using T = cTutorialManager.eTutorialIndex;

namespace BlockyHockey.Tests
{
    // Tutorials, trophies and the Blocky Bowl, the free gift, the locker.
    public class ProgressTests
    {
        static bool Done(GameSession game, T tutorial)
        {
            return game.Master.m_PlayerSave.GetSaveData().GetHasCompletedTutorial((int)tutorial);
        }

        // The game started with a tweakables data set of the test's own (BLOCKY_REMOTE_DATA is read at every start).
        static void WithTweakables(string values, Action<GameSession> test)
        {
            using (new RemoteData("tweakables", "<tweakables>" + values + "</tweakables>"))
            using (GameSession game = new GameSession())
            {
                game.Do("run 2");
                test(game);
            }
        }

        static void PassInitialDelay()
        {
            PlayerPrefs.SetString("FirstBootTime", DateTime.Now.AddHours(-49).ToString());
        }

        // Skates into the lane of a placed trophy, clear of the obstacles ahead, until it is collected or the run ends;
        // true when a trophy was placed.
        static bool CollectTrophy(GameSession game, GameObject trophy)
        {
            bool placed = false;
            game.RunUntil(() =>
            {
                placed |= trophy.activeSelf;
                float z = game.Player.transform.position.z;
                float[] clear = { 99f, 99f, 99f, 99f, 99f };
                foreach (cObstacle o in Engine.FindAll<cObstacle>(false))
                {
                    float dz = o.transform.position.z - z;
                    int l = GameSession.LaneOf(o.transform.position.x);
                    if (o.GetComponent<BoxCollider>().enabled && dz > -1f && l >= 0 && l < 5) clear[l] = Math.Min(clear[l], dz);
                }
                int mine = (int)game.Player.GetTargetLane();
                int want = trophy.activeSelf ? GameSession.LaneOf(trophy.transform.position.x) : mine;
                if (trophy.activeSelf && trophy.transform.position.z - z < clear[want]) clear[want] = 99f;
                int step = clear[mine] < 9f ? (mine == 0 ? 1 : mine == 4 ? -1 : clear[mine - 1] > clear[mine + 1] ? -1 : 1) : Math.Sign(want - mine);
                if (step != 0 && clear[mine + step] < 5f) step = 0;
                game.Do(step > 0 ? "key right" : step < 0 ? "key left" : "run 1");
                return game.State != S.RUNNING || game.Master.m_TrophyManager.WasTrophyCollectedDuringRun();
            }, 3000, "trophy or end of run");
            return placed;
        }

        // Back to the title (past the Blocky Bowl's daily popup, shown on the first visit of a day).
        static void ToTitle(GameSession game, string command)
        {
            game.Do(command);
            game.RunUntil(() =>
            {
                game.Do(game.State == S.BLOCKY_BOWL_TROPHY_DAILY_POPUP ? "click BLOCKY_BOWL_TUTORIAL_CONTINUE" : "run 1");
                return game.State == S.TITLE_SCREEN_MENU && !game.Master.m_UIMAnager.IsTransitioning();
            }, 300, "title");
        }

        // Plays on until a run fails: into the attackers, shots as they come, no continue, no locker.
        static void PlayUntilFailed(GameSession game)
        {
            game.RunUntil(() =>
            {
                if (game.State == S.RUNNING) game.RunIntoAttackers();
                else if (game.State == S.SHOOTING || game.State == S.RESULTS_SCREEN_SUCCESS) game.Do("tap 320 568\nwait 1");
                else game.Do("click CONTINUE_WATCHING_VIDEO_NO\nclick LOCKER_SCREEN_LEAVE\nwait 1");
                return game.PageOpen(P.RESULTS_SCREEN_FAILED);
            }, 200, "failed run");
        }

        [Fact]
        public void Tutorials_EachShownOnItsFirstTime_SavedAndNotShownAfterARestart()
        {
            using (GameSession game = new GameSession())
            {
                // First run: the move tutorial asks for a swipe right (a swipe left is ignored), then left.
                game.Do("tap 320 568");
                game.RunUntil(() => game.PageOpen(P.TUTORIAL_MOVE) && game.Player.GetState() == cCharacterController.eState.TUTORIAL_MOVE, 600, "move tutorial");
                game.Do("wait 0.5\nkey left");
                Assert.Equal(cFieldManager.eLane.MIDDLE, game.Player.GetTargetLane());
                game.Do("key right");
                Assert.Equal(cFieldManager.eLane.RIGHT, game.Player.GetTargetLane());
                game.RunUntil(() => game.PageOpen(P.TUTORIAL_MOVE) && game.Player.GetState() == cCharacterController.eState.TUTORIAL_MOVE, 600, "second move prompt");
                game.Do("wait 0.5\nkey left");
                Assert.True(Done(game, T.RUNNING));

                // Its shot: a page for the direction, then one for the power.
                game.RunUntil(() => game.PageOpen(P.TUTORIAL_SHOOTING_DIRECTION), 900, "direction page");
                game.Do("wait 0.5\ntap 320 568");
                game.RunUntil(() => game.PageOpen(P.TUTORIAL_SHOOTING_POWER), 300, "power page");
                game.Do("wait 0.5\ntap 320 568");
                Assert.True(Done(game, T.SHOOTING));
                game.RunUntil(() => game.State == S.RESULTS_SCREEN_SUCCESS, 600, "goal");

                // Next run: the on-fire tutorial (swipe into the lit lane, tap, charge, tap), then the brawl with its tutorial text.
                cOnFireTutorialController onFire = game.Master.m_OnFireTutorialController;
                cTutorialManager tutorials = game.Master.m_TutorialManager;
                game.Do("tap 320 568");
                game.RunUntil(() => onFire.m_Contents.activeSelf && game.Player.GetState() == cCharacterController.eState.TUTORIAL_MOVE, 900, "on-fire tutorial");
                game.Do("key left");
                game.RunUntil(() => tutorials.GetOnFireTutorialState() == cTutorialManager.eOnFireTutorialState.TAP_SAW_POWERBAR, 300, "power bar");
                game.Do("tap 320 568");
                game.RunUntil(() => tutorials.GetOnFireTutorialState() == cTutorialManager.eOnFireTutorialState.TAP_BEGIN_SMASHING, 600, "on fire");
                game.Do("tap 320 568");
                Assert.True(Done(game, T.ONFIRE));
                Assert.False(onFire.m_SmashDefendersText.gameObject.activeInHierarchy);
                GameObject tapFast = game.Master.m_BrawlingTutorialController.m_BrawlingTutorialUI;
                game.RunUntil(() => tapFast.activeSelf, 900, "brawling tutorial");
                game.RunUntil(() =>
                {
                    game.Do("tap 320 568");
                    return Done(game, T.FIGHTING) || game.State != S.BRAWLING;
                }, 300, "brawl won");
                Assert.True(Done(game, T.FIGHTING));
                Assert.False(tapFast.activeSelf);

                // Once done, none of them shows again, also after a restart.
                game.Restart();
                game.StartRun();
                onFire = game.Master.m_OnFireTutorialController;
                bool shown = false;
                game.RunUntil(() =>
                {
                    shown |= game.Player.GetState() == cCharacterController.eState.TUTORIAL_MOVE || onFire.m_Contents.activeSelf || game.PageOpen(P.TUTORIAL_MOVE);
                    return game.State != S.RUNNING;
                }, 1800, "end of the run");
                Assert.False(shown);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        [Fact]
        public void Trophy_PlacedAfterTheInitialDelay_CollectedSavedAndShownInTheBlockyBowl()
        {
            WithTweakables("<firstTrophyDistanceMin>6</firstTrophyDistanceMin><firstTrophyDistanceMax>6</firstTrophyDistanceMax>" +
                "<minDistanceToNextTrophyWhenMissed>6</minDistanceToNextTrophyWhenMissed><maxDistanceToNextTrophyWhenMissed>6</maxDistanceToNextTrophyWhenMissed>", game =>
            {
                game.SkipTutorials();
                GameObject trophy = Engine.FindAll<cTrophyPositionFix>()[0].transform.parent.gameObject;
                GameObject bowlButton = Engine.FindAll<cBlockyBowlButton>()[0].m_BlockyBowlButton;
                Assert.False(bowlButton.activeSelf);

                // Before the 48 hours: no trophy in a run.
                game.StartRun();
                Assert.False(CollectTrophy(game, trophy));
                Assert.True(game.Distance > 1f);
                PlayUntilFailed(game);
                ToTitle(game, "click RESULTS_RESTART");

                // After them: the trophy is placed (again after a miss), collected, saved for day 1 and shown in the Blocky Bowl.
                PassInitialDelay();
                for (int run = 0; run < 5 && !game.Master.m_TrophyManager.WasTrophyCollectedDuringRun(); run++)
                {
                    if (run > 0) ToTitle(game, "click RESULTS_RESTART");
                    game.StartRun();
                    Assert.True(CollectTrophy(game, trophy));
                    PlayUntilFailed(game);
                }
                Assert.Equal(1, game.Master.m_PlayerSave.GetSaveData().GetTrophies(0));
                game.Do("click RESULTS_RESTART\nrun 10");
                Assert.Equal(S.BLOCKY_BOWL_TROPHY_SCREEN_COLLECT, game.State);
                Assert.True(game.PageOpen(P.BLOCKY_BOWL_SCREEN));
                cBlockyBowlDay day1 = Engine.FindAll<cBlockyBowlDay>()[0];
                Assert.NotEqual(Color.white, day1.m_Trophy[0].color);
                game.Do("wait 2");
                Assert.Equal(Color.white, day1.m_Trophy[0].color);
                Assert.Equal(day1.m_LockedTrophyColor, day1.m_Trophy[1].color);
                ToTitle(game, "click BLOCKY_BOWL_BACK");
                Assert.True(bowlButton.activeInHierarchy);

                game.Restart();
                Assert.Equal(1, game.Master.m_PlayerSave.GetSaveData().GetTrophies(0));
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.DoesNotContain("Exception", game.Log);
            });
        }

        [Fact]
        public void BlockyBowl_NextDayOnlyAfterAFullDay_AndTheFullBowlGivesACharacterNotOwned()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                PassInitialDelay();
                cSaveDataComponent_Player.cSaveDataPlayer save = game.Master.m_PlayerSave.GetSaveData();
                string yesterday = DateTime.Now.AddDays(-1).ToString();

                // The day after three trophies the next day begins; the day after fewer, day 1 again with none.
                save.SetTrophies(0, 3);
                PlayerPrefs.SetString("DailyPlayTrophies", yesterday);
                game.Do("pause\nresume");
                Assert.Equal(1, save.GetDailyPlayTrophiesDay());
                save.SetTrophies(1, 2);
                PlayerPrefs.SetString("DailyPlayTrophies", yesterday);
                game.Do("pause\nresume");
                Assert.Equal(0, save.GetDailyPlayTrophiesDay());
                Assert.Equal(0, save.GetTrophies(0));

                // Three full days: after the daily popup the bowl page comes up, and its next button gives a team not owned.
                save.SetDailyPlayTrophiesDay(2);
                for (int day = 0; day < 3; day++) save.SetTrophies(day, 3);
                game.Restart();
                Assert.Equal(S.BLOCKY_BOWL_TROPHY_DAILY_POPUP, game.State);
                game.Do("click BLOCKY_BOWL_TUTORIAL_CONTINUE\nrun 10");
                Assert.Equal(S.BLOCKY_BOWL_TROPHY_SCREEN_COLLECT, game.State);
                cCharacterManager characters = game.Master.m_CharacterManager;
                int owned = characters.GetNumUnlockedCharacters();
                game.Do("click BLOCKY_BOWL_NEXT\nrun 10");
                Assert.True(game.PageOpen(P.SHARE_CHARACTER_UNLOCK));
                Assert.Equal(owned + 1, characters.GetNumUnlockedCharacters());
                Assert.Equal(1, game.Master.m_StoreManager.GetItemBalance(characters.GetLastAwardedCharacter().m_SoomlaID));
                Assert.Equal(3, game.Master.m_PlayerSave.GetSaveData().GetDailyPlayTrophiesDay());

                // With every team owned: the all-unlocked page instead.
                foreach (cCharacterManager.cCharacterItem item in characters.m_Characters)
                {
                    game.Master.m_StoreManager.GiveItemForFreeIfNotOwned(item.m_SoomlaID, "test", true);
                }
                save = game.Master.m_PlayerSave.GetSaveData();
                save.SetDailyPlayTrophiesDay(2);
                for (int day = 0; day < 3; day++) save.SetTrophies(day, 3);
                game.Do("click SHARE_CHARACTER_LEAVE\nrun 10\nclick BLOCKY_BOWL_NEXT\nrun 10");
                Assert.True(game.PageOpen(P.ALL_CHARACTERS_UNLOCKED));
            }
        }

        [Fact]
        public void FreeGift_AwardedWhenReady_TimerRestarted_LeavesToTheLockerWithThreeKeys()
        {
            using (GameSession game = new GameSession())
            {
                cFreeGiftManager gifts = game.Master.m_FreeGiftManager;
                TMPro.TextMeshProUGUI text = Engine.FindAll<cFreeGiftScreen>()[0].m_GiftText;

                // Too early: the page shows the time left and gives nothing.
                game.Do("click FREE_GIFT_ENTER\nrun 10");
                Assert.True(game.PageOpen(P.FREE_GIFT_SCREEN));
                Assert.Matches("^[01]:[0-5][0-9]$", text.text);
                Assert.Equal(0, game.Master.m_StoreManager.GetItemBalance("currency_keys"));
                game.Do("click FREE_GIFT_LEAVE\nrun 10");
                Assert.True(game.PageOpen(P.TITLE_SCREEN));

                // Ready after the first interval: the first gift (forced: 3 keys) is given, the timer starts again.
                game.RunUntil(gifts.IsFreeGiftReady, 1900, "gift ready");
                game.Do("click FREE_GIFT_ENTER\nrun 10");
                Assert.Equal(3, game.Master.m_StoreManager.GetItemBalance("currency_keys"));
                Assert.Equal("3 x Keys", text.text);
                Assert.False(gifts.IsFreeGiftReady());
                Assert.True(gifts.GetTimeTillNextFreeGift(false) > 0);
                game.Do("click FREE_GIFT_LEAVE\nrun 10");
                Assert.Equal(S.LOCKER_SCREEN_DISPLAY_TITLE_SCREEN, game.State);
                Assert.True(game.PageOpen(P.LOCKER_SCREEN));
                Assert.False(game.PageOpen(P.FREE_GIFT_SCREEN));

                // Going to the background schedules the free-gift notifications, once the player allowed them.
                Assert.DoesNotContain("Notification scheduled", game.Do("pause\nresume"));
                game.Master.m_NotificationManager.PlayerResponse_AllowNotifications();
                Assert.Equal(2, Regex.Matches(game.Do("pause\nresume"), @"Notification scheduled in \d+ s: Free Gift - \w").Count);
                Assert.DoesNotContain("Exception", game.Log);
            }
        }

        static int Stat(GameSession game, cSaveDataComponent_Player.eStats stat)
        {
            return game.SavedStat(stat) + game.RunStat(stat);
        }

        [Fact]
        public void Locker_ThreeKeysOpenIt_EachDoorTakesAKey_TheFirstTeamFoundIsWon()
        {
            WithTweakables("<NumberOfLockerLossesToCheat>0</NumberOfLockerLossesToCheat>", game =>
            {
                cCharacterManager characters = game.Master.m_CharacterManager;
                int owned = characters.GetNumUnlockedCharacters();

                // Fewer than three keys: the locker stays shut.
                game.GiveKeys(2);
                game.Do("click LOCKER_SCREEN_ENTER\nrun 10");
                Assert.False(game.PageOpen(P.LOCKER_SCREEN));
                game.GiveKeys(1);
                game.Do("click LOCKER_SCREEN_ENTER\nrun 10");
                Assert.Equal(S.LOCKER_SCREEN_DISPLAY_TITLE_SCREEN, game.State);
                Assert.Contains("DOOR_9", game.Do("buttons"));

                // No loss needed before the cheat here: the first door opened holds the team to win.
                game.Do("click DOOR_5");
                Assert.Equal(2, game.Master.m_StoreManager.GetItemBalance("currency_keys"));
                Assert.Equal(owned + 1, characters.GetNumUnlockedCharacters());
                Assert.True(game.PageOpen(P.SHARE_CHARACTER_UNLOCK));
                Assert.Equal(1, Stat(game, cSaveDataComponent_Player.eStats.LOCKER_GAMES_PLAYED));
                Assert.Equal(0, Stat(game, cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN));
                Assert.True(Engine.FindAll<cLockerScreen>()[0].m_Items[4].gameObject.activeSelf);
                Assert.DoesNotContain("DOOR_", game.Do("buttons"));

                game.Do("click SHARE_CHARACTER_LEAVE\nrun 10");
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.False(game.PageOpen(P.LOCKER_SCREEN));
                Assert.DoesNotContain("Exception", game.Log);
            });
        }

        [Fact]
        public void Locker_AGameEndsWhenTheKeysRunOut_LossesCount_AfterFiveTheFirstDoorWins()
        {
            using (GameSession game = new GameSession(2))
            {
                cCharacterManager characters = game.Master.m_CharacterManager;
                int owned = characters.GetNumUnlockedCharacters();
                game.GiveKeys(3);
                game.Do("click LOCKER_SCREEN_ENTER\nrun 10\nclick DOOR_1\nclick DOOR_2\nclick DOOR_3");
                // (the prize door is drawn from the engine's seeded random numbers: with seed 2 these three miss it)
                Assert.Equal(owned, characters.GetNumUnlockedCharacters());
                Assert.Equal(0, game.Master.m_StoreManager.GetItemBalance("currency_keys"));
                Assert.Equal(1, Stat(game, cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN));
                Assert.Equal(1, Stat(game, cSaveDataComponent_Player.eStats.LOCKER_GAMES_PLAYED));
                game.Do("click LOCKER_SCREEN_LEAVE\nrun 10");

                // Five lost games in a row: the next one is won with its first door.
                game.Master.m_PlayerSave.SetRunStat(cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN, 5);
                owned = characters.GetNumUnlockedCharacters();
                game.GiveKeys(3);
                game.Do("click LOCKER_SCREEN_ENTER\nrun 10\nclick DOOR_9");
                Assert.Equal(owned + 1, characters.GetNumUnlockedCharacters());
                Assert.Equal(0, Stat(game, cSaveDataComponent_Player.eStats.LOCKER_GAMES_SINCE_WIN));
            }
        }
    }
}
