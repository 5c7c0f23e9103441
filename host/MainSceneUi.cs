using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using E = cButton.eButton;
using P = cPage.ePage;

namespace BlockyHockey.Host
{
    // The MainScene's UI, in Awake order: UI camera, cUIManager, one page per cPage.ePage (buttons and page scripts in
    // their contents), the in-game HUD with the tutorials' UI, the lane highlight. Screen pixels, 640x1136.
    static partial class MainScene
    {
        // The page each cButton shows on, in layout order.
        static readonly (P page, E[] buttons)[] PageButtons =
        {
            (P.TITLE_SCREEN, new[] { E.SETTINGS_SCREEN_ENTER, E.CHARACTER_SELECT_ENTER, E.PITCH_SELECT_ENTER, E.FREE_GIFT_ENTER, E.BLOCKY_BOWL_ENTER, E.LOCKER_SCREEN_ENTER, E.FIRST_PERSON_MODE }),
            (P.RESULTS_SCREEN_SUCCESS, new[] { E.RESULTS_CONTINUE }),
            (P.RESULTS_SCREEN_FAILED, new[] { E.RESULTS_RESTART, E.SHARE, E.RESTORE_PURCHASES }),
            (P.SHOW_ADS, new[] { E.CLOSE_ADS }),
            (P.CONTINUE_SHOOTING_WITH_VIDEO, new[] { E.CONTINUE_WATCHING_VIDEO_OK, E.CONTINUE_WATCHING_VIDEO_NO }),
            (P.CONTINUE_BRAWL_WITH_VIDEO, new[] { E.CONTINUE_WATCHING_VIDEO_OK, E.CONTINUE_WATCHING_VIDEO_NO }),
            (P.FREE_GIFT_SCREEN, new[] { E.FREE_GIFT_LEAVE }),
            (P.CHARACTER_SELECT, new[] { E.CHARACTER_SELECT_LEAVE }),
            (P.SHARE_CHARACTER_UNLOCK, new[] { E.SHARE_CHARACTER_LEAVE, E.SHARE_CHARACTER_SHARE }),
            (P.ALL_CHARACTERS_UNLOCKED, new[] { E.ALL_CHARACTER_UNLOCKED_CONTINUE }),
            (P.PITCH_SELECT, new[] { E.PITCH_SELECT_LEAVE }),
            (P.LOCKER_SCREEN, new[] { E.LOCKER_SCREEN_LEAVE }),
            (P.BLOCKY_BOWL_SCREEN, new[] { E.BLOCKY_BOWL_BACK, E.BLOCKY_BOWL_NEXT, E.BLOCKY_BOWL_TUTORIAL_CONTINUE }),
            (P.SETTINGS_SCREEN, new[] { E.SETTINGS_SCREEN_LEAVE, E.TOGGLE_SOUND_AND_SFX, E.TOGGLE_REPLAY_KIT, E.QUALITY_SETTINGS_ENTER, E.CREDITS_SCREEN_ENTER,
                E.NATIVE_SERVICE_LOGIN, E.VIEW_ACHIEVEMENTS, E.SHOW_LEADERBOARDS, E.FB_LIKE_BUTTON, E.FB_INVITE }),
            (P.QUALITY_SCREEN, new[] { E.QUALITY_SETTINGS_LEAVE_NO_SAVE, E.QUALITY_SETTINGS_LEAVE }),
            (P.CREDITS_SCREEN, new[] { E.CREDITS_SCREEN_LEAVE }),
            (P.RATE_ME_SCREEN, new[] { E.RATE_ME_SCREEN_LATER, E.RATE_ME_SCREEN_OK }),
            (P.ALLOW_NOTIFICATIONS_SCREEN, new[] { E.ALLOW_NOTIFICATIONS_LATER, E.ALLOW_NOTIFICATIONS_OK }),
            (P.FF_MESSAGE_SCREEN, new[] { E.FF_MESSAGE_CLOSE, E.FF_MESSAGE_OK }),
        };

        // The buttons that answer the Android back key.
        static readonly E[] BackButtons =
        {
            E.RESULTS_RESTART, E.CLOSE_ADS, E.CONTINUE_WATCHING_VIDEO_NO, E.FREE_GIFT_LEAVE, E.CHARACTER_SELECT_LEAVE, E.SHARE_CHARACTER_LEAVE,
            E.ALL_CHARACTER_UNLOCKED_CONTINUE, E.PITCH_SELECT_LEAVE, E.LOCKER_SCREEN_LEAVE, E.BLOCKY_BOWL_BACK, E.SETTINGS_SCREEN_LEAVE,
            E.QUALITY_SETTINGS_LEAVE_NO_SAVE, E.CREDITS_SCREEN_LEAVE, E.RATE_ME_SCREEN_LATER, E.ALLOW_NOTIFICATIONS_LATER, E.FF_MESSAGE_CLOSE,
        };

        // Pages over the title on which the back key closes the page rather than quitting.
        static readonly P[] Popups =
        {
            P.SETTINGS_SCREEN, P.QUALITY_SCREEN, P.CREDITS_SCREEN, P.CHARACTER_SELECT, P.PITCH_SELECT, P.FREE_GIFT_SCREEN, P.LOCKER_SCREEN,
            P.BLOCKY_BOWL_SCREEN, P.SHARE_CHARACTER_UNLOCK, P.ALL_CHARACTERS_UNLOCKED, P.RATE_ME_SCREEN, P.ALLOW_NOTIFICATIONS_SCREEN,
            P.FF_MESSAGE_SCREEN, P.SHOW_ADS, P.RESULTS_SCREEN_FAILED,
        };

        static readonly string[] GameTextMessages =
        {
            "RunMessage", "TackledMessage", "GoalMessage", "MissedMessage", "MissedMessage_NoTap", "FightMessage", "WonMessage", "LostMessage",
            "BrawlingPow", "BrawlingSlap", "BrawlingBosh",
        };

        static readonly Vector2 ButtonSize = new Vector2(190f, 80f);
        static readonly Color Grey = new Color(0.3f, 0.3f, 0.3f, 1f);

        static void BuildUi()
        {
            GameObject cameraObject = Kit.Go("UICamera");
            Camera uiCamera = cameraObject.AddComponent<Camera>();
            uiCamera.orthographic = true;
            cameraObject.AddComponent<cScreenShotHelper>();
            Kit.Go("UIManager").AddComponent<cUIManager>().m_UICamera = uiCamera;

            Transform canvas = Kit.Go("Canvas").transform;
            Dictionary<P, Transform> pages = new Dictionary<P, Transform>();
            foreach (P page in Enum.GetValues(typeof(P)))
            {
                pages[page] = Page(page, canvas);
            }

            List<RectTransform> titleRects = new List<RectTransform>();
            Dictionary<E, GameObject> buttons = new Dictionary<E, GameObject>();
            foreach ((P page, E[] list) in PageButtons)
            {
                for (int i = 0; i < list.Length; i++)
                {
                    Button button = GameButton(list[i], pages[page], Slot(i));
                    buttons[list[i]] = button.gameObject;
                    if (page == P.TITLE_SCREEN)
                    {
                        titleRects.Add((RectTransform)button.transform);
                    }
                }
            }

            // Title: tap the middle to play (not on a button, nor while a popup over the title is open), back key quits.
            GameObject title = pages[P.TITLE_SCREEN].gameObject;
            foreach (P popup in new[] { P.SETTINGS_SCREEN, P.QUALITY_SCREEN, P.CREDITS_SCREEN })
            {
                titleRects.Add((RectTransform)pages[popup]);
            }
            title.AddComponent<cTapToPlay>().m_ButtonRect = titleRects.ToArray();
            title.AddComponent<cBackButtonTitlePage>().m_CheckForActivePagesBeforeQuitting = Popups;
            title.AddComponent<cBlockyBowlButton>().m_BlockyBowlButton = buttons[E.BLOCKY_BOWL_ENTER];
            Label("Distance", pages[P.TITLE_SCREEN], "").gameObject.AddComponent<cTextUpdater>().m_TextType = cTextUpdater.eText.TITLE_SCREEN_DISTANCE;

            // In-run text: level number.
            Image level = Img("Level", pages[P.GAME_TEXT], new Vector2(320f, 1000f), new Vector2(200f, 60f));
            cInGameLevelTextHelper levelText = level.gameObject.AddComponent<cInGameLevelTextHelper>();
            levelText.m_LevelNumberObject = level.rectTransform;
            levelText.m_LevelImage = Img("LevelImage", level.transform, new Vector2(280f, 1000f), new Vector2(60f, 60f));
            levelText.m_Text = Label("LevelNumber", level.transform, "");

            BuildSwipeTutorial(pages[P.TUTORIAL_MOVE]);
            pages[P.RESULTS_SCREEN_SUCCESS].gameObject.AddComponent<cTapToContinue>();
            BuildResultsFailed(pages[P.RESULTS_SCREEN_FAILED]);
            RemoveAdsButton(pages[P.SHOW_ADS], Slot(1));

            cCharacterUnlockedScreen unlocked = pages[P.SHARE_CHARACTER_UNLOCK].gameObject.AddComponent<cCharacterUnlockedScreen>();
            unlocked.m_TeamName = Label("TeamName", pages[P.SHARE_CHARACTER_UNLOCK], "");
            unlocked.m_CharacterPrefabContainer = Kit.Go("CharacterContainer", pages[P.SHARE_CHARACTER_UNLOCK], Vector3.zero).transform;

            BuildCharacterSelect(pages[P.CHARACTER_SELECT]);
            BuildPitchSelect(pages[P.PITCH_SELECT]);
            BuildBlockyBowl(pages[P.BLOCKY_BOWL_SCREEN]);
            BuildSettings(pages[P.SETTINGS_SCREEN], buttons);

            cFFMessageScreen message = pages[P.FF_MESSAGE_SCREEN].gameObject.AddComponent<cFFMessageScreen>();
            message.m_Title = Label("MessageTitle", pages[P.FF_MESSAGE_SCREEN], "");
            message.m_Description = Label("MessageText", pages[P.FF_MESSAGE_SCREEN], "");

            cQualityScreen quality = pages[P.QUALITY_SCREEN].gameObject.AddComponent<cQualityScreen>();
            quality.m_QualityText = Label("QualityText", pages[P.QUALITY_SCREEN], "");
            foreach (cMasterManager.eQualityCategory category in Enum.GetValues(typeof(cMasterManager.eQualityCategory)))
            {
                Kit.UiButton("QUALITY_" + category, pages[P.QUALITY_SCREEN], Slot(3 + (int)category), ButtonSize).onClick.AddListener(() => quality.QualityPressed((int)category));
            }

            BuildLaneHighlight(BuildInGameUi(canvas));
        }

        // A page: root (active) with cPage and its Animator; contents (inactive), a full-screen panel.
        static Transform Page(P page, Transform canvas)
        {
            GameObject root = Kit.Go(page.ToString(), canvas);
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.AddState("Off", 0f, null, new cPageStaticOff());
            controller.AddState("TransitionIn", 0.2f, "On");
            controller.AddState("On", 0f, null, page == P.END_RUN_TRANSITION
                ? new StateMachineBehaviour[] { new cPageStaticOn(), new cTransitionScreenSwitchGameState() }
                : new StateMachineBehaviour[] { new cPageStaticOn() });
            controller.AddState("TransitionOut", 0.2f, "Off");
            if (page == P.GAME_TEXT)
            {
                foreach (string message in GameTextMessages)
                {
                    controller.AddState(message, 1f, "On");
                }
            }
            root.AddComponent<Animator>().runtimeAnimatorController = controller;

            cPage cpage = root.AddComponent<cPage>();
            cpage.m_Page = page;
            cpage.m_Contents = Img(page + "_CONTENTS", root.transform, new Vector2(320f, 568f), new Vector2(640f, 1136f), false).gameObject;
            return cpage.m_Contents.transform;
        }

        // Button slots: three columns from the top, clear of the middle of the screen.
        static Vector2 Slot(int i)
        {
            return new Vector2(110f + (i % 3) * 210f, 1000f - (i / 3) * 100f);
        }

        static Button GameButton(E id, Transform parent, Vector2 at)
        {
            cButton cbutton = Kit.UiButton(id.ToString(), parent, at, ButtonSize).gameObject.AddComponent<cButton>();
            cbutton.m_Button = id;
            cbutton.m_RespondToBackButton = Array.IndexOf(BackButtons, id) >= 0;
            Button button = cbutton.GetComponent<Button>();
            button.onClick.AddListener(cbutton.ButtonPressed);
            return button;
        }

        static Image Img(string name, Transform parent, Vector2 at, Vector2 size, bool active = true)
        {
            Image image = Kit.Go(name, parent, active).AddComponent<Image>();
            image.rectTransform.position = new Vector3(at.x, at.y, 0f);
            image.rectTransform.sizeDelta = size;
            return image;
        }

        static TextMeshProUGUI Label(string name, Transform parent, string text, bool active = true)
        {
            TextMeshProUGUI label = Kit.Go(name, parent, active).AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        static ParticleSystem Pfx(string name, Transform parent, bool active = true)
        {
            return Kit.Go(name, parent, active).AddComponent<ParticleSystem>();
        }

        static AnimationCurve FingerAlpha()
        {
            return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.2f, 1f), new Keyframe(0.8f, 1f), new Keyframe(1f, 0f));
        }

        static void BuildSwipeTutorial(Transform contents)
        {
            cSwipeTutorialController swipe = contents.gameObject.AddComponent<cSwipeTutorialController>();
            swipe.m_ArrowLeft = Img("ArrowLeft", contents, new Vector2(120f, 400f), new Vector2(120f, 120f));
            swipe.m_ArrowRight = Img("ArrowRight", contents, new Vector2(520f, 400f), new Vector2(120f, 120f));
            swipe.m_FingerImage = Img("Finger", contents, new Vector2(320f, 300f), new Vector2(100f, 100f));
            swipe.m_FingerAnimation = Kit.Clips(swipe.m_FingerImage.gameObject, false, "Tutorial_Swipe_Right:1:loop", "Tutorial_Swipe_Left:1:loop");
            swipe.m_FingerAlphaCurve = FingerAlpha();
        }

        static void BuildResultsFailed(Transform contents)
        {
            cResultsFailedScreen screen = contents.gameObject.AddComponent<cResultsFailedScreen>();
            screen.m_ShowNoAdsPurchaseFrequency = 4;
            screen.m_Confetti = Pfx("Confetti", contents, false).gameObject;

            cSuggestedPurchase suggested = Img("SuggestedPurchase", contents, new Vector2(320f, 450f), new Vector2(400f, 400f)).gameObject.AddComponent<cSuggestedPurchase>();
            Transform panel = suggested.transform;
            suggested.m_CharacterPrefabContainer = Kit.Go("CharacterContainer", panel, new Vector3(0f, 50f, 0f)).transform;
            suggested.m_ItemName = Label("ItemName", panel, "");
            suggested.m_ItemCost = Label("ItemCost", panel, "");
            Button buy = Kit.UiButton("BUY_SUGGESTED", panel, new Vector2(320f, 320f), ButtonSize);
            buy.onClick.AddListener(suggested.PurchaseItem);
            suggested.m_BuyButton = buy.gameObject;
            suggested.m_OwnedButton = Img("SUGGESTED_OWNED", panel, new Vector2(320f, 320f), ButtonSize, false).gameObject;
            screen.m_SuggestedCharacterObject = suggested;

            screen.m_NoAdsPopup = RemoveAdsButton(contents, new Vector2(320f, 450f));
        }

        static cRemoveAdsPurchase RemoveAdsButton(Transform parent, Vector2 at)
        {
            Button button = Kit.UiButton("BUY_NO_ADS", parent, at, ButtonSize);
            cRemoveAdsPurchase purchase = button.gameObject.AddComponent<cRemoveAdsPurchase>();
            purchase.m_SoomlaItemID = "remove_adverts_01";
            button.onClick.AddListener(purchase.PurchaseItem);
            return purchase;
        }

        static T Last<T>()
        {
            List<T> all = Engine.FindAll<T>();
            return all.Count > 0 ? all[all.Count - 1] : default(T);
        }

        // One label and one button (named by its soomla id) per character.
        static void BuildCharacterSelect(Transform contents)
        {
            cCharacterSelectScreen screen = contents.gameObject.AddComponent<cCharacterSelectScreen>();
            cCharacterManager characters = Last<cCharacterManager>();
            int count = characters != null && characters.m_Characters != null ? characters.m_Characters.Length : 0;
            screen.m_Elements = new TextMeshProUGUI[count];
            for (int i = 0; i < count; i++)
            {
                string id = characters.m_Characters[i].m_SoomlaID;
                Button button = Kit.UiButton(id, contents, new Vector2(64f + (i % 5) * 128f, 880f - (i / 5) * 50f), new Vector2(120f, 44f));
                button.onClick.AddListener(() => screen.CharacterPressed(id));
                screen.m_Elements[i] = button.gameObject.AddComponent<TextMeshProUGUI>();
            }
        }

        // One label and one button (named by its soomla id) per rink.
        static void BuildPitchSelect(Transform contents)
        {
            cPitchLocker_Page screen = contents.gameObject.AddComponent<cPitchLocker_Page>();
            screen.m_UnlockedText = Label("UnlockedText", contents, "");
            cPitchManager pitches = Last<cPitchManager>();
            int count = pitches != null && pitches.m_Pitches != null ? pitches.m_Pitches.Length : 0;
            screen.m_Elements = new TextMeshProUGUI[count];
            for (int i = 0; i < count; i++)
            {
                string id = pitches.m_Pitches[i].m_SoomlaID;
                Button button = Kit.UiButton(id, contents, new Vector2(320f, 850f - i * 100f), new Vector2(400f, 80f));
                button.onClick.AddListener(() => screen.PitchPressed(id));
                screen.m_Elements[i] = button.gameObject.AddComponent<TextMeshProUGUI>();
            }
        }

        // Three days of three trophies, and the cup.
        static void BuildBlockyBowl(Transform contents)
        {
            cBlockyBowlDay day = null;
            for (int d = 0; d < 3; d++)
            {
                day = Kit.Go("Day" + (d + 1), contents).AddComponent<cBlockyBowlDay>();
                day.m_Day = (cBlockyBowlDay.eDay)d;
                day.m_LockedTrophyColor = Grey;
                day.m_Trophy = new Image[3];
                for (int t = 0; t < 3; t++)
                {
                    day.m_Trophy[t] = Img("Trophy" + (t + 1), day.transform, new Vector2(160f + t * 160f, 800f - d * 150f), new Vector2(100f, 100f));
                }
            }

            GameObject cup = Kit.Go("Cup", contents, new Vector3(0f, -300f, 0f));
            MeshRenderer renderer = cup.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = new Material(new Shader()) { name = "Trophy" };
            Kit.Clips(cup, false, "BlockyBowl_Cup:1:loop");
            cBlockyBowlTrophy trophy = cup.AddComponent<cBlockyBowlTrophy>();
            trophy.m_Day3 = day;
            trophy.m_TrophyRenderer = renderer;
            trophy.m_LockedTrophyColour = Grey;
            trophy.m_UnlockedTrophyColour = new Color(1f, 0.84f, 0f, 1f);
            trophy.m_PFXConfetti = Pfx("Confetti", cup.transform).gameObject;
            trophy.m_PFXSparkles = Pfx("Sparkles", cup.transform).gameObject;
        }

        // Settings: the labels of the two toggles follow them; the debug buttons.
        static void BuildSettings(Transform contents, Dictionary<E, GameObject> buttons)
        {
            GameObject sound = buttons[E.TOGGLE_SOUND_AND_SFX];
            cSoundEnabledText soundText = sound.AddComponent<cSoundEnabledText>();
            soundText.m_ButtonText = sound.AddComponent<TextMeshProUGUI>();
            sound.GetComponent<Button>().onClick.AddListener(soundText.UpdateButtonText);

            GameObject replayKit = buttons[E.TOGGLE_REPLAY_KIT];
            cReplayKitEnabledText replayKitText = replayKit.AddComponent<cReplayKitEnabledText>();
            replayKitText.m_ButtonText = replayKit.AddComponent<TextMeshProUGUI>();
            replayKit.GetComponent<Button>().onClick.AddListener(replayKitText.UpdateButtonText);

            Button giveKeys = Kit.UiButton("GIVE_KEYS", contents, Slot(10), ButtonSize);
            giveKeys.onClick.AddListener(giveKeys.gameObject.AddComponent<cGiveKeys>().GiveKey);
            Button resetData = Kit.UiButton("RESET_DATA", contents, Slot(11), ButtonSize);
            resetData.onClick.AddListener(resetData.gameObject.AddComponent<cResetData>().ResetData);
        }

        // The HUD (running, shooting, brawling), the brawling bars and the tutorials' UI: active at load, they register in Awake.
        static Image BuildInGameUi(Transform canvas)
        {
            GameObject hud = Kit.Go("InGameUI", canvas);
            cInGameUIManager manager = hud.AddComponent<cInGameUIManager>();

            manager.m_RunningUI = Kit.Go("RunningUI", hud.transform);
            Image chargeBar = Img("ChargeBar", manager.m_RunningUI.transform, new Vector2(320f, 1090f), new Vector2(400f, 30f));
            chargeBar.fillAmount = 0f;

            manager.m_ShootingUI = Kit.Go("ShootingUI", hud.transform);
            Img("Keys", manager.m_ShootingUI.transform, new Vector2(560f, 1090f), new Vector2(120f, 40f));
            manager.m_PlayerKitUI = Img("PlayerKit", hud.transform, new Vector2(80f, 1090f), new Vector2(80f, 40f)).gameObject;

            manager.m_BrawlingUI = Kit.Go("BrawlingUI", hud.transform);
            Image home = Img("HomeBar", manager.m_BrawlingUI.transform, new Vector2(170f, 1090f), new Vector2(300f, 30f));
            Image away = Img("AwayBar", manager.m_BrawlingUI.transform, new Vector2(470f, 1090f), new Vector2(300f, 30f));
            ParticleSystem combat = Pfx("CombatBarPFX", home.transform);
            foreach (cBrawlingManager brawling in Engine.FindAll<cBrawlingManager>())
            {
                brawling.m_HomeBar = home;
                brawling.m_AwayBar = away;
                brawling.m_CombatBarPFX = combat;
            }
            GameObject brawlingTutorial = Kit.Go("BrawlingTutorial", hud.transform);
            brawlingTutorial.AddComponent<cBrawlingTutorialController>().m_BrawlingTutorialUI = Label("TapFast", brawlingTutorial.transform, "Tap fast!", false).gameObject;

            cOnFireTutorialController onFire = Kit.Go("OnFireTutorial", hud.transform).AddComponent<cOnFireTutorialController>();
            Transform onFireContents = Kit.Go("OnFireTutorialContents", onFire.transform, false).transform;
            onFire.m_Contents = onFireContents.gameObject;
            onFire.m_Background = Img("Background", onFireContents, new Vector2(320f, 568f), new Vector2(640f, 1136f)).gameObject;
            onFire.m_OnfireBarTutorial = Img("OnFireBarTutorial", onFireContents, new Vector2(320f, 1040f), new Vector2(420f, 60f)).gameObject;
            onFire.m_FingerImage = Img("Finger", onFireContents, new Vector2(320f, 300f), new Vector2(100f, 100f));
            onFire.m_FingerAnimation = Kit.Clips(onFire.m_FingerImage.gameObject, true, "Tutorial_Swipe_Left:1:loop");
            onFire.m_FingerAlphaCurve = FingerAlpha();
            onFire.m_SwipeText = Label("SwipeText", onFireContents, "Swipe left into the lit lane");
            onFire.m_FillTheBarText = Label("FillTheBarText", onFireContents, "Stay in the lane to fill the bar");
            onFire.m_SmashDefendersText = Label("SmashDefendersText", onFireContents, "On fire! Smash the defenders");
            return chargeBar;
        }

        // The highlighted lane rides with the runner (the player's parent); the charge bar is the running HUD's.
        static void BuildLaneHighlight(Image chargeBar)
        {
            cCharacterController player = Last<cCharacterController>();
            Transform runner = player != null ? player.transform.parent : null;

            GameObject highlight = Kit.Go("LaneHighlight", runner, new Vector3(0f, 0.01f, -10f));
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.AddState("LaneOff");
            controller.AddState("LaneOn");
            Kit.Go("LaneHighlightAnimation", highlight.transform).AddComponent<Animator>().runtimeAnimatorController = controller;

            cLaneHighlightManager lanes = Kit.Go("LaneHighlightManager").AddComponent<cLaneHighlightManager>();
            lanes.m_HighlightObject = highlight;
            lanes.m_ActiveLanePFX = Pfx("ActiveLanePFX", highlight.transform);
            lanes.m_PlayerChargePFX = Pfx("PlayerChargePFX", runner);
            lanes.m_fChargeBar = chargeBar;
            lanes.m_fChargeBarGlow = Img("ChargeBarGlow", chargeBar.transform, new Vector2(320f, 1090f), new Vector2(420f, 40f));
            lanes.m_fChargeBarGlow.color = new Color(1f, 0.5f, 0f, 0f);
            lanes.m_ChargeBarDrainPFX = Pfx("ChargeBarDrainPFX", chargeBar.transform);
            lanes.m_ChargeBarGainPFX = Pfx("ChargeBarGainPFX", chargeBar.transform);
            lanes.m_ChargeBarBackgroundPFX = Pfx("ChargeBarBackgroundPFX", chargeBar.transform);
        }
    }
}
