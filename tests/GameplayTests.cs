using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Stat = cSaveDataComponent_Player.eStats;
using State = cGameManager.eState;

namespace BlockyHockey.Tests
{
    // Helmets, the goal end, shooting, on fire, brawls, the next run, a retry.
    public class GameplayTests
    {
        [Fact]
        public void KnockedDownAttackers_DropHelmets_WhichScoreAPointEach()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.StartRun();
                float score = 0f, jump = 0f;
                // Runs, each ended by a goal, until a helmet is picked up; out of the lit lane, so that no run ends on fire.
                for (int run = 1; game.RunStat(Stat.HELMETS_COLLECTED) == 0 && run <= 4; run++)
                {
                    Skate(game, () =>
                    {
                        if (game.RunStat(Stat.HELMETS_COLLECTED) > 0 && jump == 0f)
                        {
                            jump = game.Master.m_PlayerSave.GetStatAsFloat(Stat.PLAYER_SCORE, cSaveDataComponent_Player.eStatType.RUN_STAT) - score;
                        }
                        score = game.Master.m_PlayerSave.GetStatAsFloat(Stat.PLAYER_SCORE, cSaveDataComponent_Player.eStatType.RUN_STAT);
                        float z = game.Player.transform.position.z;
                        Transform helmet = Engine.FindAll<cPickupsManager>()[0].GetComponentsInChildren<Transform>()
                            .Where(t => t.name.StartsWith("PickupHelmet") && t.position.z > z).OrderBy(t => t.position.z).FirstOrDefault();
                        int mine = (int)game.Player.GetTargetLane();
                        return helmet != null ? GameSession.LaneOf(helmet.position.x) : mine != LitLane(game) ? mine : mine > 0 ? mine - 1 : 1;
                    });
                    Shoot(game, 0.5f);
                    game.RunUntil(() => game.State == State.RESULTS_SCREEN_SUCCESS, 300, "goal");
                    game.Do("run 10\ntap 320 568");
                    game.RunUntil(() => game.State == State.RUNNING, 300, "next run");
                }
                Assert.True(game.RunStat(Stat.HELMETS_COLLECTED) > 0);
                Assert.InRange(jump, 1f, 1.2f);
            }
        }

        [Fact]
        public void RunningTheDistance_TouchesDown_AndTheTransitionPageStartsTheShot()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.StartRun();
                Skate(game);
                Assert.Equal(cCharacterController.eState.TOUCHDOWN, game.Player.GetState());
                cFieldManager.eLane lane = game.Player.GetTargetLane();
                game.Do("key left\nkey right");
                Assert.Equal(lane, game.Player.GetTargetLane());
                game.RunUntil(() => game.PageOpen(cPage.ePage.END_RUN_TRANSITION), 90, "transition page");
                game.RunUntil(() => game.State == State.SHOOTING, 30, "shooting");
                game.Do("run 10");
                Assert.False(game.PageOpen(cPage.ePage.END_RUN_TRANSITION));
                Assert.True(game.Master.m_ShootingManager.m_ShootingArrow.gameObject.activeInHierarchy);
                Assert.Equal(10, game.RunStat(Stat.PLAYER_DISTANCE));
            }
        }

        [Fact]
        public void ShotAtTheKey_PastTheSetUpsDefendersAndKeeper_ScoresAndCollectsTheKey()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.StartRun();
                Skate(game);
                game.RunUntil(() => game.State == State.SHOOTING, 90, "shooting");
                cShotSetup setup = game.Master.m_DifficultyManager.GetDefendersSet();
                Assert.Equal(game.Player.GetLaneForShooting(), setup.m_Lane);
                Assert.Equal(setup.m_GoalkeeperPosition, game.Master.m_ShootingManager.m_Goalkeeper.transform.localPosition);
                Assert.Equal(setup.m_Defender.Count, Engine.FindAll<cDefender>(false).Count);
                Assert.All(Engine.FindAll<cDefender>(false), d => Assert.Contains(setup.m_Defender, s => s.m_DefenderPosition.z == d.transform.localPosition.z
                    && Math.Abs(s.m_DefenderPosition.x - d.transform.localPosition.x) <= s.m_fMovementRange + 0.01f));
                int score = game.RunStat(Stat.PLAYER_SCORE);
                cKeyCollider keyCollider = Engine.FindAll<cKeyCollider>()[0];
                Vector3 key = keyCollider.transform.position;
                float smallest = 1f; // the key grows, shrinks and flies to the corner; its scale stays positive
                Shoot(game, KeyPower(game, key), key);
                game.RunUntil(() => { smallest = Math.Min(smallest, keyCollider.m_PickupKey.localScale.x); return game.State != State.SHOOTING; }, 300, "result");
                Assert.True(smallest > 0f);
                Assert.Equal(State.RESULTS_SCREEN_SUCCESS, game.State);
                Assert.Equal(1, game.RunStat(Stat.GOALS));
                Assert.Equal(score + 7, game.RunStat(Stat.PLAYER_SCORE));
                Assert.Equal(1, game.Master.m_StoreManager.GetItemBalance("currency_keys"));
                Assert.Equal(1, game.RunStat(Stat.KEYS_COLLECTED));
            }
        }

        [Fact]
        public void Goalkeeper_SavesHardAndWeakShotsOnTheirSide_AndOtherwiseDivesHighOrLowAtRandom()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                cGoalkeeper keeper = game.Master.m_ShootingManager.m_Goalkeeper;
                Animation clips = keeper.GetComponentInChildren<Animation>();
                Func<float, float, string> dive = (x, power) =>
                {
                    keeper.SetShotPosition(new Vector3(x, 0f, 30f));
                    keeper.SetShotPower(power);
                    keeper.JumpToDive();
                    return new[] { "middle", "save_top", "save_top_left", "save_bottom_left", "save_top_right", "save_bottom_right" }
                        .First(c => clips.IsPlaying("hockey_goalie_" + c));
                };
                Assert.Equal("save_top_left", dive(2f, 0.9f));
                Assert.Equal("save_bottom_right", dive(-2f, 0.1f));
                Assert.Equal("save_top", dive(0f, 0.8f));
                Assert.Equal(new[] { "middle", "save_top" }, Enumerable.Range(0, 16).Select(i => dive(4f, 0.5f)).Distinct().OrderBy(c => c));
                Assert.Equal(new[] { "save_bottom_right", "save_top_right" }, Enumerable.Range(0, 16).Select(i => dive(2f, 0.5f)).Distinct().OrderBy(c => c));
            }
        }

        // On fire within a first-level run: the charge gain is raised as the remote tweak "LangeChargeGain" would raise it
        // (cTweakablesManager, then the lane manager's UpdateTweakables), so one second in the lit lane fills the bar; then
        // the skater goes for the attackers.
        static int SkateOnFire(GameSession game)
        {
            game.Master.m_TweakablesManager.m_fChargeGain = 100f;
            game.Master.m_LaneHighlightManager.UpdateTweakables();
            game.StartRun();
            var smashed = new System.Collections.Generic.HashSet<cObstacle>();
            Skate(game, () =>
            {
                float z = game.Player.transform.position.z;
                var attackers = Engine.FindAll<cObstacle>().Where(o => o.m_Type == cObstacle.eType.ENEMY_ATTACKER).ToList();
                smashed.UnionWith(attackers.Where(o => o.m_Animations.isPlaying && new[] { "left_1", "left_2", "right_1", "right_2" }.Any(c => o.m_Animations.IsPlaying("hockey_enemy_attacker_bash_" + c))));
                cObstacle next = attackers.Where(o => o.GetComponent<BoxCollider>().enabled && o.transform.position.z > z).OrderBy(o => o.transform.position.z).FirstOrDefault();
                return game.Player.IsOnfire() ? (next != null ? GameSession.LaneOf(next.transform.position.x) : (int)game.Player.GetTargetLane()) : LitLane(game);
            });
            return smashed.Count;
        }

        [Fact]
        public void SkatingInTheLitLane_SetsTheSkaterOnFire_HeSmashesAttackers_AndTheRunEndsInABrawl()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.GiveKeys(4);
                int smashed = SkateOnFire(game);
                Assert.Equal(cCharacterController.eState.TOUCHDOWN, game.Player.GetState());
                Assert.True(game.Player.IsOnfire());
                Assert.Equal(1, game.RunStat(Stat.SET_ON_FIRE));
                Assert.True(smashed > 0);
                game.RunUntil(() => game.State == State.BRAWLING, 90, "brawl");
                Assert.False(game.Player.IsOnfire());
                Assert.True(game.Master.m_BrawlingManager.enabled);
                Assert.Equal(1, game.RunStat(Stat.BRAWLS_ENTERED));
                game.RunUntil(() => { game.Do("tap 320 568"); return game.State != State.BRAWLING; }, 600, "brawl won");
                Assert.Equal(4, game.Master.m_StoreManager.GetItemBalance("currency_keys"));
            }
        }

        [Fact]
        public void FastTapsWinTheBrawl_ThreeKeysAndPoints_AndTheNextTapOpensTheLocker()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                SkateOnFire(game);
                game.RunUntil(() => game.State == State.BRAWLING, 90, "brawl");
                int score = game.RunStat(Stat.PLAYER_SCORE);
                game.RunUntil(() => { game.Do("tap 320 568"); return game.RunStat(Stat.BRAWLS_WON) > 0; }, 300, "brawl won");
                game.RunUntil(() => game.State != State.BRAWLING, 300, "brawl result");
                Assert.Equal(State.RESULTS_SCREEN_SUCCESS, game.State);
                Assert.Equal(1, game.RunStat(Stat.BRAWLS_WON));
                Assert.Equal(score + 7, game.RunStat(Stat.PLAYER_SCORE));
                Assert.Equal(3, game.Master.m_StoreManager.GetItemBalance("currency_keys"));
                Assert.Equal(3, game.RunStat(Stat.KEYS_COLLECTED));
                game.Do("run 10\ntap 320 568\nrun 10");
                Assert.Equal(State.LOCKER_SCREEN_DISPLAY_MID_GAME, game.State);
                Assert.True(game.PageOpen(cPage.ePage.LOCKER_SCREEN));
                Assert.False(game.PageOpen(cPage.ePage.RESULTS_SCREEN_SUCCESS));
            }
        }

        [Fact]
        public void WithoutTapsTheBrawlIsLost_ToTheBrawlContinuePage_WhoseNoEndsTheRun()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                SkateOnFire(game);
                game.RunUntil(() => game.State == State.BRAWLING, 90, "brawl");
                game.Do("key left");
                game.RunUntil(() => game.State != State.BRAWLING, 600, "brawl result");
                Assert.Equal(State.CONTINUE_BRAWL_BY_WATCHING_VIDEO_SCREEN, game.State);
                game.Do("run 10");
                Assert.True(game.PageOpen(cPage.ePage.CONTINUE_BRAWL_WITH_VIDEO));
                Assert.Equal(0, game.RunStat(Stat.BRAWLS_WON));
                Assert.Equal(0, game.Master.m_StoreManager.GetItemBalance("currency_keys"));
                Assert.Contains("Continue Run Choice - Fight=Stop_Run", game.Do("click CONTINUE_WATCHING_VIDEO_NO\nrun 10"));
                Assert.Equal(State.RESULTS_SCREEN_FAILED, game.State);
                Assert.False(game.PageOpen(cPage.ePage.CONTINUE_BRAWL_WITH_VIDEO));
            }
        }

        [Fact]
        public void TapOnTheSuccessPage_StartsTheNextRun_OneLevelUpAndTwiceAsLong()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.StartRun();
                Skate(game);
                Shoot(game, 0.5f);
                game.RunUntil(() => game.State == State.RESULTS_SCREEN_SUCCESS, 300, "goal");
                Assert.Equal(2, game.Master.m_DifficultyManager.GetDifficulty());
                game.Do("run 10\nkey left\nrun 10");
                Assert.Equal(State.RESULTS_SCREEN_SUCCESS, game.State);
                game.Do("tap 320 568");
                Assert.False(game.PageOpen(cPage.ePage.RESULTS_SCREEN_SUCCESS));
                game.RunUntil(() => game.Player.GetState() == cCharacterController.eState.RUNNING, 300, "next run");
                Assert.True(game.RunStat(Stat.PLAYER_SCORE) >= 17);
                Skate(game);
                Assert.Equal(cCharacterController.eState.TOUCHDOWN, game.Player.GetState());
                Assert.Equal(10 + 20, game.RunStat(Stat.PLAYER_DISTANCE));
            }
        }

        [Fact]
        public void SavedShot_NoOnTheContinuePage_FailedResults_RestartGoesToTheTitle_AndTheRetryIsCounted()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.StartRun();
                Skate(game);
                game.RunUntil(() => game.State == State.SHOOTING, 90, "shooting");
                Shoot(game, 0.9f, game.Master.m_ShootingManager.m_Goalkeeper.transform.position);
                game.RunUntil(() => game.State != State.SHOOTING, 300, "result");
                Assert.Equal(State.CONTINUE_SHOOTING_BY_WATCHING_VIDEO_SCREEN, game.State);
                Assert.Equal(0, game.RunStat(Stat.GOALS));
                game.Do("click CONTINUE_WATCHING_VIDEO_OK\nrun 10");
                Assert.True(game.PageOpen(cPage.ePage.CONTINUE_SHOOTING_WITH_VIDEO));
                Assert.Contains("Continue Run Choice - Shot=Stop_Run", game.Do("click CONTINUE_WATCHING_VIDEO_NO\nrun 10"));
                Assert.Equal(State.RESULTS_SCREEN_FAILED, game.State);
                Assert.Equal(10, game.SavedStat(Stat.PLAYER_DISTANCE));
                game.Do("click RESULTS_RESTART\nrun 10");
                Assert.Equal(State.TITLE_SCREEN_MENU, game.State);
                Assert.True(game.PageOpen(cPage.ePage.TITLE_SCREEN));
                Assert.Equal(1, game.RunStat(Stat.RETRIES));
                game.StartRun();
                game.RunIntoAttackers();
                game.RunUntil(() => game.State == State.RESULTS_SCREEN_FAILED, 60, "second failure");
                Assert.Equal(1, game.SavedStat(Stat.RETRIES));
            }
        }

        // Skates the run with the arrow keys until it ends, as a player watching the rink would: each frame it looks 2 s ahead
        // (a lane change leaves its lane in 3 frames and is in the next one from the 3rd), keeps clear of live obstacles
        // (unless on fire) for as long as it can, and heads for the wanted lane when that is as safe.
        static void Skate(GameSession game, Func<int> wanted = null)
        {
            const int H = 60, Change = 6;
            game.RunUntil(() =>
            {
                cTweakablesManager tweaks = game.Master.m_TweakablesManager;
                float speed = tweaks.m_fCharacterSpeed + (game.Master.m_DifficultyManager.GetDifficulty() - 1) * tweaks.m_fIncreaseSpeedBy;
                bool[,] clear = new bool[H + Change + 1, 5];
                for (int f = 0; f <= H + Change; f++)
                {
                    for (int l = 0; l < 5; l++) clear[f, l] = true;
                }
                foreach (cObstacle ob in Engine.FindAll<cObstacle>(false))
                {
                    if (!ob.m_Parent.gameObject.activeInHierarchy || !ob.GetComponent<BoxCollider>().enabled || game.Player.IsOnfire()) continue;
                    float gap = ob.transform.position.z - game.Player.transform.position.z;
                    float closing = speed + (ob.m_Type == cObstacle.eType.ENEMY_ATTACKER ? ob.m_fSpeed : 0f);
                    for (int f = 0; f <= H + Change; f++)
                    {
                        clear[f, GameSession.LaneOf(ob.transform.position.x)] &= Math.Abs(gap - closing * f * Time.deltaTime) > 0.8f;
                    }
                }
                Func<int, int, int, bool> span = (f, l, n) => Enumerable.Range(f, n).All(i => clear[Math.Min(i, H + Change), l]);
                // last[f, l]: the furthest frame the skater lives to from lane l at frame f, changing lanes as needed.
                int[,] last = new int[H + Change + 1, 5];
                for (int f = H + Change; f >= 0; f--)
                {
                    for (int l = 0; l < 5; l++)
                    {
                        last[f, l] = f >= H ? H : !clear[f, l] ? f : last[f + 1, l];
                        for (int d = -1; d <= 1 && f < H && clear[f, l]; d += 2)
                        {
                            if (l + d >= 0 && l + d < 5 && span(f, l, 3) && span(f + 2, l + d, 4))
                            {
                                last[f, l] = Math.Max(last[f, l], last[f + Change, l + d]);
                            }
                        }
                    }
                }
                int mine = (int)game.Player.GetTargetLane(), step = 0;
                int want = Math.Sign((wanted != null ? wanted() : mine) - mine);
                Func<int, int> live = d => d == 0 ? last[1, mine] : mine + d >= 0 && mine + d < 5 && span(0, mine, 3) && span(2, mine + d, 4) ? last[Change, mine + d] : 0;
                if (game.Player.GetMovementDirection() == cCharacterController.eDirection.NONE)
                {
                    int best = Math.Max(live(0), Math.Max(live(-1), live(1)));
                    step = want != 0 && live(want) == best ? want : live(0) == best ? 0 : live(-1) == best ? -1 : 1;
                }
                game.Do(step < 0 ? "key left" : step > 0 ? "key right" : "");
                return game.Player.GetState() != cCharacterController.eState.RUNNING && game.Player.GetState() != cCharacterController.eState.START_RUN;
            }, 6000, "end of the run");
        }

        // Aims (a tap when the swinging arrow points from the puck at the goal's middle, or at `towards`) and shoots (a tap
        // when the power bar, filling at the arrow's power speed from cDifficultyManager, reaches `power`).
        static void Shoot(GameSession game, float power, Vector3? towards = null)
        {
            game.RunUntil(() => game.State == State.SHOOTING, 300, "shooting");
            Transform arrow = game.Master.m_ShootingManager.m_ShootingArrow.transform;
            Vector3 ball = game.Player.m_Ball.transform.position, target = towards ?? new Vector3(0f, 0f, 30f);
            float aim = (float)(Math.Atan2(target.x - ball.x, target.z - ball.z) * 180 / Math.PI);
            game.RunUntil(() => Math.Abs(((arrow.localEulerAngles.y - aim) % 360 + 540) % 360 - 180) < 1.4f, 300, "aim");
            float speed, swing, chance;
            game.Master.m_DifficultyManager.GetArrowSettings(out speed, out swing, out chance);
            game.Do("tap 320 568\nrun " + (Math.Round(power / (speed * Time.deltaTime)) - 2) + "\ntap 320 568");
        }

        // The power that lifts the puck to the key's height on its way there (impulse 200 x power forward, 30 x power up, mass 3.5).
        static float KeyPower(GameSession game, Vector3 key)
        {
            Vector3 ball = game.Player.m_Ball.transform.position;
            float d = (float)Math.Sqrt((key.x - ball.x) * (key.x - ball.x) + (key.z - ball.z) * (key.z - ball.z));
            return Mathf.Clamp(0.0175f * d * (float)Math.Sqrt(4.905f / (ball.y + 0.15f * d - key.y)), 0.3f, 0.72f);
        }

        // The lit lane, as the skater sees it.
        static int LitLane(GameSession game)
        {
            cLaneHighlightManager lanes = game.Master.m_LaneHighlightManager;
            return lanes.IsLaneActive() ? GameSession.LaneOf(lanes.m_HighlightObject.transform.localPosition.x) : (int)game.Player.GetTargetLane();
        }
    }
}

