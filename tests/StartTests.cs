using UnityEngine;
using Xunit;

namespace BlockyHockey.Tests
{
    // Launch, start a run, change lanes, tackled.
    public class StartTests
    {
        [Fact]
        public void Launch_ReachesTheTitlePageWithCharacterAndRinkEquipped()
        {
            using (GameSession game = new GameSession())
            {
                string state = game.Do("state");
                Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, game.State);
                Assert.True(game.PageOpen(cPage.ePage.TITLE_SCREEN));
                Assert.Contains("character: character_rookie rink: rink_ice", state);
            }
        }

        [Fact]
        public void TapInTheMiddle_StartsARunWhoseDistanceRises()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.Restart(); // the rows of a plain run, not the tutorial's
                game.Master.m_DifficultyManager.m_EasyDifficultySettings.m_NumberOfTeamDefenders = 0; // the first rows: attackers only
                game.StartRun();
                float distance = game.Distance;
                game.Do("run 5");
                Assert.True(game.Distance > distance);
                Assert.True(game.PageOpen(cPage.ePage.GAME_TEXT));
                game.Do("wait 1");
                Assert.DoesNotContain(Engine.FindAll<cObstacle>(false), o => o.m_Type == cObstacle.eType.TEAM_BLOCKER && o.m_Parent.gameObject.activeInHierarchy);
            }
        }

        [Fact]
        public void ArrowKeys_MoveTheSkaterOneLaneAtATime()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.StartRun();
                cFieldManager.eLane start = game.Player.GetTargetLane();
                float x = game.Player.transform.position.x;
                game.Do(start == cFieldManager.eLane.LEFT_EDGE ? "key right\nwait 1" : "key left\nwait 1");
                Assert.Equal(start == cFieldManager.eLane.LEFT_EDGE ? start + 1 : start - 1, game.Player.GetTargetLane());
                Assert.Equal(1.875f, Mathf.Abs(game.Player.transform.position.x - x), 2);
            }
        }

        [Fact]
        public void RunningIntoAnAttacker_EndsOnTheFailedResultsWithTheRunSaved()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.StartRun();
                game.RunIntoAttackers();
                game.RunUntil(() => game.PageOpen(cPage.ePage.RESULTS_SCREEN_FAILED), 120, "results page");
                Assert.Equal(cGameManager.eState.RESULTS_SCREEN_FAILED, game.State);
                int distance = game.PreviousStat(cSaveDataComponent_Player.eStats.PLAYER_DISTANCE);
                Assert.Equal(distance, game.SavedStat(cSaveDataComponent_Player.eStats.PLAYER_DISTANCE));
                Assert.Equal(1, game.SavedStat(cSaveDataComponent_Player.eStats.TIMES_TACKLED));
                Assert.Equal(game.PreviousStat(cSaveDataComponent_Player.eStats.PLAYER_SCORE), game.Master.m_SocialManager.GetMe().GetHighscore("Main"));

                game.Restart();
                Assert.Equal(distance, game.SavedStat(cSaveDataComponent_Player.eStats.PLAYER_DISTANCE));
                Assert.Equal(1, game.SavedStat(cSaveDataComponent_Player.eStats.TIMES_TACKLED));
            }
        }
    }
}
