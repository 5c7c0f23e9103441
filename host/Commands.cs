using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BlockyHockey.Host
{
    // The typed commands, one a line; what they print goes to standard output with the game's own log lines.
    public static class Commands
    {
        public const string Help =
            "commands: run N (frames) | wait S (seconds) | key left|right|up|down|space|escape | tap X Y | swipe X1 Y1 X2 Y2 |\n" +
            "          click NAME (a button on screen) | buttons | state | look | pause | resume | quit";

        // Runs one command line; false when the game has ended (quit typed or Application.Quit).
        public static bool Execute(string line)
        {
            string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#"))
            {
                return true;
            }
            switch (w[0].ToLowerInvariant())
            {
                case "run": Engine.Run(w.Length > 1 ? int.Parse(w[1]) : 1); break;
                case "wait": Engine.Run((int)Math.Ceiling(Number(w[1]) / Game.FrameTime)); break;
                case "key": Key(w[1]); break;
                case "tap": Tap(new Vector2(Number(w[1]), Number(w[2]))); break;
                case "swipe": Swipe(new Vector2(Number(w[1]), Number(w[2])), new Vector2(Number(w[3]), Number(w[4]))); break;
                case "click": Click(w[1]); break;
                case "buttons": Console.WriteLine("buttons: " + string.Join(" ", OnScreenButtons().Select(b => b.name))); break;
                case "state": Console.WriteLine(State()); break;
                case "look": Look(); break;
                case "pause": Engine.SetApplicationPaused(true); break;
                case "resume": Engine.SetApplicationPaused(false); break;
                case "quit": return false;
                default: Console.WriteLine(Help); break;
            }
            return !Engine.QuitRequested;
        }

        static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        static void Key(string name)
        {
            KeyCode key;
            switch (name.ToLowerInvariant())
            {
                case "left": key = KeyCode.LeftArrow; break;
                case "right": key = KeyCode.RightArrow; break;
                case "up": key = KeyCode.UpArrow; break;
                case "down": key = KeyCode.DownArrow; break;
                default: key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true); break;
            }
            Engine.PressKey(key);
            Engine.Step();
            Engine.ReleaseKey(key);
            Engine.Step();
        }

        static void Tap(Vector2 at)
        {
            Engine.MouseDown(at);
            Engine.Step();
            Engine.MouseUp(at);
            Engine.Step();
        }

        static void Swipe(Vector2 from, Vector2 to)
        {
            Engine.MouseDown(from);
            Engine.Step();
            Engine.MouseMove(new Vector2((from.x + to.x) * 0.5f, (from.y + to.y) * 0.5f));
            Engine.Step();
            Engine.MouseUp(to);
            Engine.Step();
        }

        static List<Button> OnScreenButtons()
        {
            return Engine.FindAll<Button>(false).Where(b => b.isActiveAndEnabled && b.interactable).ToList();
        }

        // As the button's onClick would, then one frame.
        static void Click(string name)
        {
            Button button = OnScreenButtons().FirstOrDefault(b => b.name == name);
            if (button == null)
            {
                Console.WriteLine("click: no button " + name + " on screen");
                return;
            }
            button.onClick.Invoke();
            Engine.Step();
        }

        // What the screen shows, as a renderer sees it: texts, what lies ahead in a run, the shot, the camera.
        static void Look()
        {
            Console.WriteLine("texts: " + string.Join(" | ", Engine.FindAll<TMP_Text>(false)
                .Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)).Select(t => t.name + ": " + t.text.Replace("\n", " "))));
            cMasterManager master = cMasterManager.GetInstance();
            if (master == null || master.m_GameManager == null)
            {
                return;
            }
            Transform skater = master.m_CharacterManager.m_CharacterController.transform;
            float laneWidth = master.m_CharacterManager.m_CharacterController.m_fDistanceBetweenLanes;
            Func<Vector3, string> lane = p => ((cFieldManager.eLane)Mathf.Clamp((int)Math.Round(p.x / laneWidth) + 2, 0, 4)).ToString();
            IEnumerable<Transform> pickups = master.m_PickupsManager.transform.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy);
            Func<Component, string> at = c => string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.0}, {2:0.0}, {3:0.0})", Name(c), c.transform.position.x, c.transform.position.y, c.transform.position.z);
            if (master.m_GameManager.m_State == cGameManager.eState.RUNNING)
            {
                GameObject lit = master.m_LaneHighlightManager.m_HighlightObject;
                IEnumerable<Transform> things = Engine.FindAll<cObstacle>(false).Select(o => o.transform).Concat(pickups);
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "ahead: lit lane {0}, charge {1:0.00}; ", lit.activeInHierarchy ? lane(lit.transform.position) : "none",
                    master.m_LaneHighlightManager.m_fChargeBar.fillAmount) + string.Join(", ", things
                    .Select(t => new { t, d = t.position.z - skater.position.z }).Where(x => x.d > -1f && x.d < 40f).OrderBy(x => x.d)
                    .Select(x => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.0} m", Name(x.t), lane(x.t.position), x.d))));
            }
            cShootingArrow arrow = master.m_ShootingManager.m_ShootingArrow;
            if (master.m_GameManager.m_State == cGameManager.eState.SHOOTING && arrow != null)
            {
                Func<Vector3, double> bearing = v => Math.Atan2(v.x - arrow.m_StartPoint.position.x, v.z - arrow.m_StartPoint.position.z) * 180 / Math.PI;
                Transform key = pickups.FirstOrDefault(t => t.name.StartsWith("PickupKey"));
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "shot: {0}{1} angle {2:0.0}, power {3:0.00}; ", at(arrow), arrow.gameObject.activeInHierarchy ? "" : " (hidden)",
                    bearing(arrow.m_EndPoint.position), arrow.m_ArrowRenderer.sharedMaterial.GetFloat("_Gradient")) + string.Join("; ",
                    Engine.FindAll<cGoalkeeper>(false).Select(at).Concat(Engine.FindAll<cDefender>(false).Select(at))) + (key != null ? "; " + at(key) + string.Format(CultureInfo.InvariantCulture,
                    " at angle {0:0.0}", bearing(key.position)) : ""));
            }
            Camera camera = Camera.main;
            if (camera != null)
            {
                Vector3 p = camera.transform.position - skater.position;
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera: ({0:0.00}, {1:0.00}, {2:0.00}) from the skater, {3}", p.x, p.y, p.z, camera.orthographic ? "orthographic" : "perspective"));
            }
        }

        static string Name(Component c)
        {
            Transform t = c.transform;
            while (t.parent != null && !t.name.EndsWith("(Clone)")) t = t.parent;
            return (t.name.EndsWith("(Clone)") ? t : c.transform).name.Replace("(Clone)", "");
        }

        public static string State()
        {
            cMasterManager master = cMasterManager.GetInstance();
            if (master == null || master.m_GameManager == null)
            {
                return "state: LOADING";
            }
            cSaveDataComponent_Player save = master.m_PlayerSave;
            string pages = string.Join(",", Engine.FindAll<cPage>().Where(p => p.IsPageActive()).Select(p => p.m_Page.ToString()));
            cCharacterController player = master.m_CharacterManager.m_CharacterController;
            return string.Format(CultureInfo.InvariantCulture,
                "state: {0} pages: {1} player: {2} lane: {3} x: {4:0.00} score: {5} distance: {6} keys: {7} character: {8} rink: {9}",
                master.m_GameManager.m_State, pages.Length > 0 ? pages : "-", player.GetState(), player.GetTargetLane(), player.transform.position.x,
                save.GetStatAsInt(cSaveDataComponent_Player.eStats.PLAYER_SCORE, cSaveDataComponent_Player.eStatType.RUN_STAT),
                save.GetStatAsInt(cSaveDataComponent_Player.eStats.PLAYER_DISTANCE, cSaveDataComponent_Player.eStatType.RUN_STAT),
                master.m_StoreManager.GetItemBalance("currency_keys"),
                master.m_CharacterManager.m_EquippedCharacter != null ? master.m_CharacterManager.m_EquippedCharacter.m_SoomlaID : "-",
                master.m_PitchManager.m_EquippedPitch != null ? master.m_PitchManager.m_EquippedPitch.m_SoomlaID : "-");
        }
    }
}
