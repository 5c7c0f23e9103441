using System.Collections.Generic;
using ElneRex.Store;
using UnityEngine;

namespace BlockyHockey.Host
{
    // The game world of "MainScene": managers in the order they wake, prefab templates, the rink, the goal and the player.
    static partial class MainScene
    {
        const int EndZoneLayer = 8, AttackerLayer = 9, BlockerLayer = 10, HelmetLayer = 11, HalfWayLayer = 12,
            CharacterLayer = 14, CharacterPassLayer = 15, TrophyLayer = 16, PuckLayer = 17;

        // Every clip a script plays on a hockey player (player, obstacles, defenders, brawlers, mascots, character screens).
        static readonly string[] PlayerClips =
        {
            "hockey_player_idle:2:loop", "hockey_player_run:0.8:loop", "hockey_player_enter:1", "hockey_player_shoot:0.8",
            "hockey_player_celebration_1:2.5", "hockey_player_celebration_2:2.5", "hockey_player_celebration_3:2.5",
            "hockey_player_celebration_4:2.5", "hockey_player_celebration_5:2.5", "hockey_player_celebration_6:2.5",
            "hockey_player_missed:2", "hockey_player_missed_2:2", "hockey_player_missed_3:2", "hockey_player_missed_4:2",
            "hockey_player_fall_back:1.5", "hockey_player_fall:1.5", "hockey_player_fire_boost:0.6", "hockey_player_stop:1.6",
            "hockey_player_character_select_pose:2:loop",
            "hockey_player_brawling_intro_1:1.5", "hockey_player_brawling_intro_2:1.5", "hockey_player_brawling_1:0.6:loop",
            "hockey_player_brawling_2:0.6:loop", "hockey_player_brawling_dragon_punch:1.2", "hockey_player_brawling_dragon_punch_2:1.2",
            "hockey_player_brawling_lost:1.5", "hockey_player_brawling_end_idle_1:2:loop", "hockey_player_brawling_end_idle_2:2:loop",
            "hockey_enemy_attacker_run:0.8:loop", "hockey_enemy_attacker_run_spin_left:1", "hockey_enemy_attacker_run_spin_right:1",
            "hockey_enemy_attacker_bash_left_1:1.2", "hockey_enemy_attacker_bash_left_2:1.2",
            "hockey_enemy_attacker_bash_right_1:1.2", "hockey_enemy_attacker_bash_right_2:1.2",
            "hockey_defender_idle:2:loop", "hockey_defender_strafing:1:loop", "hockey_blocker_idle:2:loop",
        };

        // Goalie clips with the keeper's body box position (x, y in keeper space; LEFT is the keeper's left, world +x).
        static readonly (string clip, float x, float y)[] GoalieClips =
        {
            ("hockey_goalie_idle:2:loop", 0f, 0.6f), ("hockey_goalie_puck_off:0.95", 0f, 0.6f),
            ("hockey_goalie_middle:1.2", 0f, 0.4f), ("hockey_goalie_save_top:1.2", 0f, 1.3f),
            ("hockey_goalie_save_top_left:1.2", 1.6f, 1.2f), ("hockey_goalie_save_bottom_left:1.2", 1.6f, 0.4f),
            ("hockey_goalie_save_top_right:1.2", -1.6f, 1.2f), ("hockey_goalie_save_bottom_right:1.2", -1.6f, 0.4f),
        };

        static readonly float[] LaneX = { -12f, -6f, 0f, 6f, 12f };   // cShootingManager's ball x per lane (code defaults)

        static void BuildWorld()
        {
            GameObject number = Kit.Prefab("PlayerNumber", go => Rend(go, "Number").tag = "MARKER_NUMBER");
            GameObject playerModel = Kit.Prefab("HockeyPlayer", go => Model(go, false, number));
            GameObject mascotModel = Kit.Prefab("Mascot", go => Model(go, true, number));
            GameObject helmet = Kit.Prefab("Helmet", go => Rend(go, "Helmet"));
            GameObject keeper = Kit.Prefab("Goalkeeper", Keeper);

            // Its object comes first, so it wakes before the others that register into it; its component is added after the
            // player's, so its Start (behaviours start in the order added) follows cCharacterController.Start, which readies the default model.
            GameObject characterObject = Kit.Go("CharacterManager");

            cColoursManager colours = Kit.Go("ColoursManager").AddComponent<cColoursManager>();
            for (int i = 0; i < 5; i++) colours.m_SkinColours.Add(Color.Lerp(new Color(1f, 0.86f, 0.73f), new Color(0.36f, 0.22f, 0.13f), i / 4f));
            for (int i = 0; i < 6; i++) colours.m_HairColours.Add(Colour(i, 13));

            cParticlesManager particles = Kit.Go("ParticlesManager").AddComponent<cParticlesManager>();
            particles.PFX_Confettti = Pfx(cParticle.ePFX.TOUCHDOWN_CONFETTI, false);
            particles.PFX_PlayerImpact = Pfx(cParticle.ePFX.PLAYER_IMPACT, false);
            particles.PFX_PlayerOnFireImpact = Pfx(cParticle.ePFX.PLAYER_ON_FIRE_IMPACT, true);
            particles.PFX_PlayerImpactCloud = Pfx(cParticle.ePFX.PLAYER_IMPACT_CLOUD, false);
            particles.PFX_PickupCollection = Pfx(cParticle.ePFX.PICKUP_COLLECTED, false);
            particles.PFX_PlayerOnFire = Pfx(cParticle.ePFX.PLAYER_ON_FIRE, false);

            cPitchManager pitches = Kit.Go("PitchManager").AddComponent<cPitchManager>();
            List<string> rinks = FatStore.RINKS_CATEGORY.GoodItemIds;
            pitches.m_Pitches = new cPitchManager.cPitch[rinks.Count];
            for (int i = 0; i < rinks.Count; i++)
            {
                string type = ((cPitchManager.eType)i).ToString();
                pitches.m_Pitches[i] = new cPitchManager.cPitch
                {
                    m_SoomlaID = rinks[i], m_PitchSelectPrefab = Kit.Prefab("PitchSelect_" + type, go => Rend(go, "Rink_" + type)),
                    m_PitchSelectMultiplier = 1f, m_Type = (cPitchManager.eType)i,
                    m_RunningMaterial = Mat("Rink_" + type + "_Running"), m_ShootingMaterial = Mat("Rink_" + type + "_Shooting"),
                };
            }
            pitches.m_EquippedPitch = new cPitchManager.cPitch();

            BuildDifficulty(Kit.Go("DifficultyManager").AddComponent<cDifficultyManager>());

            Transform numbers = Kit.Go("ObstacleNumbersManager").transform;
            for (int i = 0; i < 38; i++)
            {
                Rend(Kit.Go("Number_" + i, numbers), "Number").tag = i < 29 ? "Untagged" : "KICKER_NUMBER";
            }
            numbers.gameObject.AddComponent<cObstacleNumbersManager>();

            Kit.Go("TrophyManager").AddComponent<cTrophyManager>();
            Kit.Go("TutorialManager").AddComponent<cTutorialManager>();
            cFreeGiftManager gifts = Kit.Go("FreeGiftManager").AddComponent<cFreeGiftManager>();
            gifts.m_FreeGiftTimeIntervals = new int[] { 60, 300, 900, 3600, 14400 };
            gifts.m_FreeGiftItems = new cFreeGiftManager.cFreeGiftItems[]
            {
                new cFreeGiftManager.cFreeGiftItems { m_SoomlaID = "currency_keys", m_Amount = 1, m_Weighting = 5 },
                new cFreeGiftManager.cFreeGiftItems { m_SoomlaID = "currency_keys", m_Amount = 2, m_Weighting = 3 },
                new cFreeGiftManager.cFreeGiftItems { m_SoomlaID = "currency_keys", m_Amount = 3, m_Weighting = 1 },
            };
            gifts.m_ForceItemIndexOnFirstGift = 2;
            Kit.Go("InputManager").AddComponent<cInputManager>();

            BuildField();
            BuildCamera();

            cPickupsManager pickups = Kit.Go("PickupsManager").AddComponent<cPickupsManager>();
            pickups.m_PickupHelmetTemplate = Kit.Prefab("PickupHelmet", go =>
            {
                Rend(go, "Helmet");
                Box(Layer(Kit.Go("Collider", go.transform), HelmetLayer), new Vector3(0.8f, 0.8f, 0.8f), true, new Vector3(0f, 0.4f, 0f));
            });
            pickups.m_PickupKeyTemplate = Kit.Prefab("PickupKey", go =>
            {
                GameObject key = Kit.Go("Key", go.transform);
                Rend(key, "Key");
                cKeyCollider collider = go.AddComponent<cKeyCollider>();
                collider.m_PickupKey = key.transform;
                collider.m_Animation = Kit.Clips(key, true, "key_spin:1:loop");
                Box(go, new Vector3(0.4f, 0.4f, 0.4f), true);
            });
            pickups.m_PickupTrophyTemplate = Kit.Prefab("PickupTrophy", go =>
            {
                Rend(Layer(go, TrophyLayer), "Trophy");
                Box(go, new Vector3(0.8f, 1.5f, 0.8f), true, new Vector3(0f, 0.75f, 0f));
                GameObject fix = Kit.Go("PositionFix", go.transform);
                fix.AddComponent<cTrophyPositionFix>();
                Box(fix, new Vector3(0.8f, 1.5f, 3f), true, new Vector3(0f, 0.75f, 0f));
            });

            cObstaclesManager obstacles = Kit.Go("ObstaclesManager").AddComponent<cObstaclesManager>();
            obstacles.m_EnemyAttackerTemplate = Obstacle("EnemyAttacker", cObstacle.eType.ENEMY_ATTACKER, false, number);
            obstacles.m_EnemyMascotAttackerTemplate = Obstacle("EnemyMascotAttacker", cObstacle.eType.ENEMY_ATTACKER, true, number);
            obstacles.m_TeamBlockerTemplate = Obstacle("TeamBlocker", cObstacle.eType.TEAM_BLOCKER, false, number);
            obstacles.m_TeamMascotBlockerTemplate = Obstacle("TeamMascotBlocker", cObstacle.eType.TEAM_BLOCKER, true, number);
            obstacles.m_EnemyDefenderTemplate = Kit.Prefab("EnemyDefender", go =>
            {
                go.AddComponent<cDefender>().m_HockeyPlayerTemplate = playerModel;
                Box(go, new Vector3(0.8f, 2f, 0.8f), false, new Vector3(0f, 1f, 0f));
            });
            obstacles.m_KeeperTemplate = keeper;

            GameObject crowd = Kit.Go("Crowd", null, new Vector3(-20f, 0f, 15f));
            crowd.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { Mat("TeamColour1"), Mat("TeamColour2") };
            crowd.AddComponent<cCrowdTeamColour>();
            GameObject crowdDetail = Kit.Go("CrowdDetail", crowd.transform);
            crowdDetail.AddComponent<MeshRenderer>().sharedMaterial = Mat("CrowdDetail");
            cDisableOnQuality lowQuality = crowdDetail.AddComponent<cDisableOnQuality>();
            lowQuality.m_bDisableOnLow = true;
            lowQuality.m_bDisableShadowsOnLowEnd = true;

            BuildPlayer(number);
            cCharacterManager characters = characterObject.AddComponent<cCharacterManager>();
            List<string> ids = FatStore.CHARACTERS_CATEGORY.GoodItemIds;
            characters.m_Characters = new cCharacterManager.cCharacterItem[ids.Count];
            for (int i = 0; i < ids.Count; i++)
            {
                bool mascot = ids[i].Contains("mascot");
                characters.m_Characters[i] = new cCharacterManager.cCharacterItem
                {
                    m_SoomlaID = ids[i], m_CharacterPrefab = mascot ? mascotModel : playerModel, m_ShirtMaterial = Mat("Shirt_" + ids[i]),
                    m_HelmentPrefab = helmet, m_CharacterSelectMultiplier = 1f, m_TeamColours = Team(i), m_GoalKeeperColours = Team(i + 50),
                    m_SkinColour = Colour(i, 7), m_HairColour = Colour(i, 11), m_bMascot = mascot, m_TeamsToAvoidSoomlaIDs = new string[0],
                };
            }
            // Hidden but serialized: Unity gives them empty items before the manager's Start picks real ones.
            characters.m_EquippedCharacter = EmptyCharacter();
            characters.m_EnemyCharacter = EmptyCharacter();

            BuildShooting(keeper);
            BuildBrawling(keeper, playerModel);

            Kit.Go("GameManager").AddComponent<cGameManager>();
        }

        static void BuildDifficulty(cDifficultyManager difficulty)
        {
            difficulty.m_EasyBrawlingDifficulty = new cBrawlDifficulty { m_AwayFighterAmount = 0.1f, m_HomeFighterAmount = 2.5f, numberOfRuns = 1 };
            difficulty.m_MediumBrawlingDifficulty = new cBrawlDifficulty { m_AwayFighterAmount = 0.15f, m_HomeFighterAmount = 2.5f, numberOfRuns = 3 };
            difficulty.m_HardBrawlingDifficulty = new cBrawlDifficulty { m_AwayFighterAmount = 0.2f, m_HomeFighterAmount = 3f, numberOfRuns = 5 };
            difficulty.m_LowDifficulty = Shooting(1, new int[] { 4, 3, 0, 0 }, 0.7f, 0.5f, 1.5f);
            difficulty.m_MediumDifficulty = Shooting(3, new int[] { 2, 4, 5, 2 }, 0.6f, 0.7f, 2.2f);
            difficulty.m_TopDifficulty = Shooting(5, new int[] { 1, 2, 6, 5 }, 0.4f, 0.8f, 2.5f);
            difficulty.m_EasyDifficultySettings = new cDifficulty { m_ObstaclesPerRow = 1f, m_NumberOfEnemyAttackers = 3, m_NumberOfTeamDefenders = 1 };
            difficulty.m_NormalDifficultySettings = new cDifficulty { m_ObstaclesPerRow = 1.25f, m_NumberOfEnemyAttackers = 3, m_NumberOfTeamDefenders = 1 };
            difficulty.m_HardDifficultySettings = new cDifficulty { m_ObstaclesPerRow = 1.5f, m_NumberOfEnemyAttackers = 2, m_NumberOfTeamDefenders = 1 };
            difficulty.m_ChallengingDifficultySettings = new cDifficulty { m_ObstaclesPerRow = 2f, m_NumberOfEnemyAttackers = 2, m_NumberOfTeamDefenders = 1 };

            // Run settings per difficulty level (m_Difficulty10..110, one entry per 10 yards): harder further on and at higher levels.
            for (int level = 1; level <= 11; level++)
            {
                cDifficultyManager.eDifficulty[] steps = new cDifficultyManager.eDifficulty[level];
                for (int i = 0; i < level; i++) steps[i] = (cDifficultyManager.eDifficulty)Mathf.Min(3, (level - 1 + i) / 3);
                typeof(cDifficultyManager).GetField("m_Difficulty" + level * 10).SetValue(difficulty, steps);
            }

            // Shot set-ups: one per lane and difficulty; defenders stand beside the straight line from the puck to the goal.
            for (int lane = 0; lane < LaneX.Length; lane++)
            {
                float side = lane < 2 ? 1f : -1f;
                for (int d = 0; d < 4; d++)
                {
                    cShotSetup setup = new cShotSetup { m_Difficulty = (cDifficultyManager.eDifficulty)d, m_GoalkeeperPosition = new Vector3(0f, 0f, 28f), m_Lane = (cFieldManager.eLane)lane };
                    setup.m_Defender.Add(Defender(LaneX[lane] * 0.55f + side * 2.5f, 19f, d >= 1));
                    if (d >= 2) setup.m_Defender.Add(Defender(LaneX[lane] * 0.35f - side * 2.6f, 23f, d == 3));
                    difficulty.m_DefenderSets.Add(setup);
                }
            }
        }

        static cDifficultyManager.cShootingDifficulty Shooting(int runs, int[] chances, float area, float leftRight, float power)
        {
            return new cDifficultyManager.cShootingDifficulty
            {
                numberOfRuns = runs, m_Difficulty = chances,
                m_Arrow = new cArrowSetup { m_SuccesArea = area, m_LeftRightSpeed = leftRight, m_PowerSpeed = power },
            };
        }

        static cDefenderSetup Defender(float x, float z, bool moving)
        {
            return new cDefenderSetup
            {
                m_MoveType = moving ? cDefender.eMoveType.MOVE : cDefender.eMoveType.STATIC, m_fMovementRange = 1f,
                m_DefenderPosition = new Vector3(x, 0f, z), m_fMovementSpeed = 0.5f,
            };
        }

        // The rink: three blocks leapfrogging ahead of the runner, the centre circle, and the goal zone with the
        // half-way marker (camera lets go) and the end zone (touchdown) that cFieldManager places at the run's distance.
        static void BuildField()
        {
            GameObject field = Kit.Go("FieldManager");
            cFieldManager manager = field.AddComponent<cFieldManager>();
            manager.m_PitchCentre = Rend(Kit.Go("PitchCentre", field.transform), "Rink").transform;
            manager.m_PitchBlocks = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                manager.m_PitchBlocks[i] = Rend(Kit.Go("PitchBlock" + i, field.transform, new Vector3(0f, 0f, 15f * i)), "Rink").transform;
            }
            GameObject goalZone = Kit.Go("GoalZone", field.transform, new Vector3(0f, 0f, -50f));
            Rend(goalZone, "Rink");
            Box(Layer(Kit.Go("HalfWay", goalZone.transform), HalfWayLayer), new Vector3(12f, 2f, 1f), true, new Vector3(0f, 1f, -5f));
            Box(Layer(Kit.Go("EndZone", goalZone.transform), EndZoneLayer), new Vector3(12f, 2f, 1f), true, new Vector3(0f, 1f, 1f));
            manager.m_PitchGoalZone = goalZone.transform;
            manager.m_ObjectsToChangePitchOn = new GameObject[] { manager.m_PitchCentre.gameObject, goalZone, manager.m_PitchBlocks[0].gameObject, manager.m_PitchBlocks[1].gameObject, manager.m_PitchBlocks[2].gameObject };
            manager.m_LightForRunning = Kit.Go("RunningLight", field.transform).AddComponent<Light>();
        }

        // The camera rig (cCameraManager, its pan clips) with the main camera and its shake below it, placed where the game
        // attaches it (cCharacterManager's default camera position, the overhead angle): cCameraShake keeps its Awake position.
        static void BuildCamera()
        {
            GameObject rig = Kit.Go("CameraRig", null, new Vector3(1.75f, 7.5f, 0f));
            rig.transform.localEulerAngles = new Vector3(40f, 345f, 0f);
            cCameraManager manager = rig.AddComponent<cCameraManager>();
            manager.m_Animations = Kit.Clips(rig, false, "Celebration_Camera_Pan:3", "missed_Camera_Pan:3", "Brawl_Intro:2");
            manager.m_CameraPositionWhenBrawling = new Vector3(0f, 3f, -7f);
            manager.m_CameraRotationWhenBrawling = new Vector3(15f, 0f, 0f);
            GameObject camera = Kit.Go("MainCamera", rig.transform);
            camera.tag = "MainCamera";
            manager.m_Camera = camera.AddComponent<Camera>();
            camera.AddComponent<cCameraShake>();
        }

        // The skater: m_Parent (moves up the rink) > the controller > child 0 the model, the trigger colliders; the puck beside.
        static void BuildPlayer(GameObject number)
        {
            GameObject root = Kit.Go("PlayerRoot");
            GameObject player = Kit.Go("Player", root.transform);
            cCharacterController controller = player.AddComponent<cCharacterController>();
            controller.m_LaneChangeCurve = Kit.Rise();
            Model(Kit.Go("Model", player.transform), false, number);

            GameObject main = Layer(Kit.Go("MainCollider", player.transform), CharacterLayer);
            Box(main, new Vector3(0.6f, 2f, 0.6f), true, new Vector3(0f, 1f, 0f));
            Body(main, true, 1f);
            main.AddComponent<cCharacterMainCollider>();
            Box(Layer(Kit.Go("PassCollider", player.transform), CharacterPassLayer), new Vector3(1.2f, 2f, 0.6f), true, new Vector3(0f, 1f, 0f));

            GameObject puck = Layer(Kit.Go("Puck", root.transform), PuckLayer);
            puck.tag = "BALL";
            Rend(puck, "Puck");
            Body(puck, true, 3.5f);
            Box(puck, new Vector3(0.3f, 0.3f, 0.3f), false);
            SphereCollider sphere = puck.AddComponent<SphereCollider>();
            sphere.radius = 0.15f;
            sphere.enabled = false;
            Kit.Go("Trail", puck.transform).AddComponent<TrailRenderer>();
            controller.m_Ball = puck;
        }

        // The shot: the puck at z 10 in the lane, the goal mouth 10 wide and 3.5 high on the line z 30, the target
        // behind the line, the net behind it, crowd boards outside the posts and behind, a floor that stops a weak shot short.
        static void BuildShooting(GameObject keeper)
        {
            cShootingManager manager = Kit.Go("ShootingManager").AddComponent<cShootingManager>();
            GameObject contents = Kit.Go("ShootingContents");
            manager.m_ShootingContents = contents;
            manager.m_KeeperTemplate = keeper;
            for (int lane = 0; lane < LaneX.Length; lane++)
            {
                float yaw = (float)System.Math.Atan2(-LaneX[lane], 20f) * Mathf.Rad2Deg;
                manager.m_ArrowRotationShooting[lane] = new Vector3(0f, yaw, 0f);
                manager.m_PlayerRotationShooting[lane] = new Vector3(0f, yaw, 0f);
            }
            manager.m_ShootingGrass = Floor("ShootingGrass", contents.transform);

            Transform goal = Kit.Go("Goal", contents.transform, new Vector3(0f, 0f, 30f)).transform;
            Post("PostLeft", goal, new Vector3(-5.15f, 1.75f, 0f), new Vector3(0.3f, 3.5f, 0.3f));
            Post("PostRight", goal, new Vector3(5.15f, 1.75f, 0f), new Vector3(0.3f, 3.5f, 0.3f));
            Post("Crossbar", goal, new Vector3(0f, 3.65f, 0f), new Vector3(10.6f, 0.3f, 0.3f));
            GameObject target = Layer(Kit.Go("Target", goal, new Vector3(0f, 1.75f, 0.95f)), PuckLayer);
            Box(target, new Vector3(10f, 3.5f, 1.5f), true);
            target.AddComponent<cTargetTrigger>();
            Box(Rend(Kit.Go("Net", goal, new Vector3(0f, 2f, 2.5f)), "Net").gameObject, new Vector3(11f, 4f, 0.5f), false);
            for (int side = -1; side <= 1; side += 2)
            {
                GameObject behind = Kit.Go("CrowdBoardsBehind", contents.transform, new Vector3(side * 13f, 3f, 31.5f));
                Box(behind, new Vector3(15f, 6f, 3f), true);
                behind.AddComponent<cCrowdCollider>();
                GameObject beside = Kit.Go("CrowdBoardsSide", contents.transform, new Vector3(side * 17f, 3f, 15f));
                Box(beside, new Vector3(1f, 6f, 40f), true);
                beside.AddComponent<cCrowdCollider>();
            }
            Box(Kit.Go("BackBoards", contents.transform, new Vector3(0f, 4f, 34.5f)), new Vector3(50f, 8f, 1f), false);
            BoxCollider goalLine = Box(Kit.Go("GoalLine", contents.transform, new Vector3(0f, 0f, 30f)), new Vector3(100f, 20f, 0.1f), true);

            GameObject arrowObject = Kit.Go("ShootingArrow", contents.transform);
            cShootingArrow arrow = arrowObject.AddComponent<cShootingArrow>();
            arrow.m_ArrowRenderer = Rend(Kit.Go("ArrowMesh", arrowObject.transform, new Vector3(0f, 0.05f, 2f)), "ShootingArrow");
            arrow.m_StartPoint = Kit.Go("Start", arrowObject.transform).transform;
            arrow.m_EndPoint = Kit.Go("End", arrowObject.transform, new Vector3(0f, 0f, 1f)).transform;
            arrow.m_GoalLineCollider = goalLine;
        }

        static void BuildBrawling(GameObject keeper, GameObject playerModel)
        {
            cBrawlingManager manager = Kit.Go("BrawlingManager").AddComponent<cBrawlingManager>();
            GameObject contents = Kit.Go("BrawlingContents");
            manager.m_Contents = contents;
            manager.m_ShootingGrass = Floor("BrawlingGrass", contents.transform);
            manager.m_KeeperTemplate = keeper;
            manager.m_BrawlerTemplate = Kit.Prefab("Brawler", go => go.AddComponent<cBrawler>().m_HockeyPlayerTemplate = playerModel);
            manager.m_KeyObjectTemplate = Kit.Prefab("BrawlKey", go =>
            {
                GameObject key = Kit.Go("Key", go.transform);
                Rend(key, "Key");
                Body(key, false, 1f);
                Box(key, new Vector3(0.3f, 0.3f, 0.3f), false);
            });
            manager.m_HomeColour = new Color(0.1f, 0.4f, 1f);
            manager.m_AwayColour = new Color(1f, 0.2f, 0.1f);
            manager.m_ThirdColour = Color.white;
        }

        // A hockey player's model: colours on its root, the Animation and renderers on "Rig" below it (scripts set the
        // rig's parent, the model, upright); a mascot has no hair styles and no shirt number.
        static void Model(GameObject model, bool mascot, GameObject number)
        {
            model.AddComponent<cCharacterColours>();
            GameObject rig = Kit.Go("Rig", model.transform);
            Kit.Clips(rig, false, PlayerClips);
            Rend(rig, mascot ? "Mascot" : "Body");
            Rend(Kit.Go("Shirt", rig.transform), "Shirt").tag = "CHARACTER_SWAP_MATERIAL";
            Kit.Go("BallMarker", rig.transform, new Vector3(0.36f, -0.6f, 0.05f)).tag = "MARKER_BALL";
            Kit.Go("RightHand", rig.transform, new Vector3(0.4f, 0f, 1.2f)).AddComponent<cRightHand>();
            Kit.Go("LeftHand", rig.transform, new Vector3(-0.4f, 0f, 1.2f)).AddComponent<cLeftHand>();
            if (mascot)
            {
                return;
            }
            cRandomiseHairStyle hair = model.AddComponent<cRandomiseHairStyle>();
            hair.m_HairStyles = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                hair.m_HairStyles[i] = Rend(Kit.Go("Hair" + i, rig.transform, false), "Hair").gameObject;
            }
            cCharacterNumbers numbers = model.AddComponent<cCharacterNumbers>();
            numbers.m_BackNumberMarker = Kit.Go("BackNumber", rig.transform, new Vector3(0f, 0.2f, 1.3f)).transform;
            numbers.m_PlayerNumberTemplate = number;
        }

        // The goalie: the body box on the rig moves with the save clips, so a dive can block the puck.
        static void Keeper(GameObject keeper)
        {
            GameObject model = Kit.Go("Model", keeper.transform);
            model.AddComponent<cCharacterColours>();
            GameObject rig = Kit.Go("Rig", model.transform);
            Rend(rig, "Goalkeeper");
            Box(rig, new Vector3(0.9f, 1.2f, 0.5f), false, new Vector3(0f, 0.6f, 0f));
            Animation anim = Kit.Clips(rig, false, System.Array.ConvertAll(GoalieClips, g => g.clip));
            foreach (var g in GoalieClips)
            {
                AnimationClip clip = anim.GetClip(g.clip.Split(':')[0]);
                clip.SetCurve("", typeof(BoxCollider), "center.x", AnimationCurve.Linear(0f, 0f, 0.25f, g.x));
                clip.SetCurve("", typeof(BoxCollider), "center.y", AnimationCurve.Linear(0f, 0.6f, 0.25f, g.y));
            }
        }

        // A pooled obstacle: root with cPooledObject, child "Obstacle" (cObstacle, trigger box, kinematic body, footsteps), child "Model".
        static GameObject Obstacle(string name, cObstacle.eType type, bool mascot, GameObject number)
        {
            return Kit.Prefab(name, root =>
            {
                GameObject body = Layer(Kit.Go("Obstacle", root.transform), type == cObstacle.eType.ENEMY_ATTACKER ? AttackerLayer : BlockerLayer);
                Box(body, new Vector3(0.8f, 2f, 0.8f), true, new Vector3(0f, 1f, 0f));
                Body(body, true, 1f);
                body.AddComponent<AudioSource>();
                cIngameSound sounds = body.AddComponent<cIngameSound>();
                sounds.m_bAutoPlay = false;
                sounds.m_AvailableSounds = new AudioClip[] { Kit.Sound("FOOTSTEP_RIGHT", 0.2f), Kit.Sound("FOOTSTEP_LEFT", 0.2f) };
                cObstacle obstacle = body.AddComponent<cObstacle>();
                obstacle.m_Type = type;
                obstacle.m_Sounds = sounds;
                root.AddComponent<cPooledObject>().m_Obstacle = obstacle;

                GameObject model = Kit.Go("Model", root.transform);
                model.transform.localEulerAngles = new Vector3(-90f, type == cObstacle.eType.ENEMY_ATTACKER ? 180f : 0f, 0f);
                Model(model, mascot, number);
                obstacle.m_CharacterColours = model.GetComponent<cCharacterColours>();
                obstacle.m_CharacterNumber = model.GetComponent<cCharacterNumbers>();
            });
        }

        static GameObject Floor(string name, Transform parent)
        {
            GameObject floor = Kit.Go(name, parent, new Vector3(0f, 0f, 15f));
            Rend(floor, name);
            Box(floor, new Vector3(60f, 1f, 70f), false, new Vector3(0f, -0.5f, 0f));
            return floor;
        }

        static void Post(string name, Transform goal, Vector3 position, Vector3 size)
        {
            GameObject post = Kit.Go(name, goal, position);
            Rend(post, "GoalPost");
            Box(post, size, false);
            post.AddComponent<cGoalPosts>();
        }

        static cParticle Pfx(cParticle.ePFX type, bool disableAfterPlay)
        {
            cParticle particle = null;
            Kit.Prefab("PFX_" + type, go =>
            {
                go.AddComponent<ParticleSystem>();
                particle = go.AddComponent<cParticle>();
                particle.m_Type = type;
                particle.m_bDisableAfterPlay = disableAfterPlay;
            });
            return particle;
        }

        static cCharacterManager.cCharacterItem EmptyCharacter()
        {
            return new cCharacterManager.cCharacterItem { m_SoomlaID = "", m_TeamColours = new cTeamColours(), m_GoalKeeperColours = new cTeamColours(), m_TeamsToAvoidSoomlaIDs = new string[0] };
        }

        static cTeamColours Team(int i)
        {
            return new cTeamColours { Helmet = Colour(i, 1), JerseyMain = Colour(i, 2), JerseyAlt = Colour(i, 3), Shorts = Colour(i, 4) };
        }

        // A plain deterministic placeholder colour (opaque) for index i and a salt.
        static Color Colour(int i, int salt)
        {
            return new Color((i * 37 + salt * 71) % 101 / 100f, (i * 53 + salt * 29) % 101 / 100f, (i * 19 + salt * 43) % 101 / 100f, 1f);
        }

        static Material Mat(string name)
        {
            return new Material((Shader)null) { name = name };
        }

        static Renderer Rend(GameObject go, string material)
        {
            MeshRenderer renderer = go.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = Mat(material);
            return renderer;
        }

        static GameObject Layer(GameObject go, int layer)
        {
            go.layer = layer;
            return go;
        }

        static BoxCollider Box(GameObject go, Vector3 size, bool trigger, Vector3 center = default(Vector3))
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
            box.center = center;
            return box;
        }

        static Rigidbody Body(GameObject go, bool kinematic, float mass)
        {
            Rigidbody body = go.AddComponent<Rigidbody>();
            body.isKinematic = kinematic;
            body.useGravity = !kinematic;
            body.mass = mass;
            return body;
        }
    }
}
