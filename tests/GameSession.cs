using System;
using System.IO;
using System.Linq;
using BlockyHockey.Host;
using ElneRex.RemoteData;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlockyHockey.Tests
{
    // The game started as the README says (host Game.Boot), driven by the host's typed commands; the log is captured.
    public sealed class GameSession : IDisposable
    {
        public readonly string Data;
        readonly StringWriter m_Log = new StringWriter();
        readonly TextWriter m_Out = Console.Out;
        int m_LogMark;

        public GameSession(int seed = 1)
        {
            Data = Path.Combine(Path.GetTempPath(), "blocky-test-" + Guid.NewGuid().ToString("N"));
            Console.SetOut(m_Log);
            Game.Boot(Data, seed);
            Do("run 60");
        }

        public cMasterManager Master { get { return cMasterManager.GetInstance(); } }
        public cGameManager.eState State { get { return Master.m_GameManager.m_State; } }
        public cCharacterController Player { get { return Master.m_CharacterManager.m_CharacterController; } }
        public string Log { get { return m_Log.ToString(); } }

        // Runs the commands (one a line) and returns what was printed meanwhile.
        public string Do(string commands)
        {
            foreach (string line in commands.Split('\n'))
            {
                Commands.Execute(line);
            }
            string all = m_Log.ToString();
            string printed = all.Substring(m_LogMark);
            m_LogMark = all.Length;
            return printed;
        }

        public bool PageOpen(cPage.ePage page)
        {
            return Master.m_UIMAnager.IsPageActive(page);
        }

        public int RunStat(cSaveDataComponent_Player.eStats stat)
        {
            return Master.m_PlayerSave.GetStatAsInt(stat, cSaveDataComponent_Player.eStatType.RUN_STAT);
        }

        // The run's distance in yards, as the game keeps it.
        public float Distance
        {
            get { return Master.m_PlayerSave.GetStatAsFloat(cSaveDataComponent_Player.eStats.PLAYER_DISTANCE, cSaveDataComponent_Player.eStatType.RUN_STAT); }
        }

        // What the results pages show: the run just ended (its stats were committed to the save).
        public int PreviousStat(cSaveDataComponent_Player.eStats stat)
        {
            return Master.m_PlayerSave.GetStatAsInt(stat, cSaveDataComponent_Player.eStatType.PREVIOUS_RUN_STAT);
        }

        public int SavedStat(cSaveDataComponent_Player.eStats stat)
        {
            return Master.m_PlayerSave.GetStatAsInt(stat, cSaveDataComponent_Player.eStatType.SAVE_STAT);
        }

        // Runs frames until the condition holds; fails the test after the limit.
        public void RunUntil(Func<bool> condition, int maxFrames = 1800, string what = "condition")
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                Engine.Step();
            }
            Assert.True(condition(), what + " not reached; log tail:\n" + string.Join("\n", Log.Split('\n').TakeLast(30)));
        }

        // Marks the tutorials done through the game's own save, so a run is a plain run.
        public void SkipTutorials()
        {
            for (int i = 0; i <= (int)cTutorialManager.eTutorialIndex.LOCKERS; i++)
            {
                Master.m_PlayerSave.GetSaveData().SetHasCompletedTutorial(i, true);
            }
            Master.m_InputManager.SetTutorialActive(false);
            Player.SetTutorialActive(false);
        }

        // Keys from the settings page's debug button (cGiveKeys, one a press).
        public void GiveKeys(int keys)
        {
            Do("click SETTINGS_SCREEN_ENTER\nrun 10");
            for (int i = 0; i < keys; i++) Do("click GIVE_KEYS");
            Do("click SETTINGS_SCREEN_LEAVE\nrun 10");
        }

        // Taps the middle of the title screen and waits until the skater runs.
        public void StartRun()
        {
            Do("tap 320 568");
            RunUntil(() => State == cGameManager.eState.RUNNING && Player.GetState() == cCharacterController.eState.RUNNING, 600, "running");
        }

        // The lane (0 to 4) at a world x.
        public static int LaneOf(float x)
        {
            return (int)Math.Round((x + 3.75f) / 1.875f);
        }

        // Steers with the arrow keys into the lane of the nearest attacker ahead until the run ends.
        public void RunIntoAttackers()
        {
            RunUntil(() =>
            {
                float z = Player.transform.position.z;
                cObstacle target = Engine.FindAll<cObstacle>(false)
                    .Where(o => o.m_Type == cObstacle.eType.ENEMY_ATTACKER && o.transform.position.z > z)
                    .OrderBy(o => o.transform.position.z).FirstOrDefault();
                if (target != null)
                {
                    int lane = LaneOf(target.transform.position.x);
                    int mine = (int)Player.GetTargetLane();
                    Do(lane > mine ? "key right" : lane < mine ? "key left" : "run 1");
                }
                else
                {
                    Do("run 1");
                }
                return State != cGameManager.eState.RUNNING;
            }, 3000, "end of the run");
        }

        // Quits as the player would and starts the game again on the same save folder.
        public void Restart(int seed = 2)
        {
            Game.Quit();
            Game.Boot(Data, seed);
            Do("run 60");
        }

        public void Dispose()
        {
            Game.Quit();
            Console.SetOut(m_Out);
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }
    }

    // BLOCKY_REMOTE_DATA names a fresh folder holding the given data sets (name, XML, ...) while the game boots.
    public sealed class RemoteData : IDisposable
    {
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "blocky-remote-" + Guid.NewGuid().ToString("N"));

        public RemoteData(params string[] nameAndXml)
        {
            Directory.CreateDirectory(m_Folder);
            for (int i = 0; i < nameAndXml.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(m_Folder, nameAndXml[i] + ".xml"), nameAndXml[i + 1]);
            }
            Environment.SetEnvironmentVariable(cRemoteDataManager.m_FolderSetting, m_Folder);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(cRemoteDataManager.m_FolderSetting, null);
            Directory.Delete(m_Folder, true);
        }
    }
}
