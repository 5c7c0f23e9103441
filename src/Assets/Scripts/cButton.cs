/*
 * Maps UI button presses to game actions: each cButton instance carries one eButton value, and
 * ButtonPressed switches on it to start game states, show or hide pages, flip saved player
 * settings, or call store, ad, social and notification services through cMasterManager and other
 * singletons. Instances with m_RespondToBackButton set add themselves to the back-button manager
 * while enabled and remove themselves when disabled. A device back press then reaches
 * BackButtonPressed, which runs the same ButtonPressed path as a tap. Many leave-screen cases
 * start the next game state and then hide the page being left.
 */
using UnityEngine;

using ElneRex;
using ElneRex.UI;
using ElneRex.Assets;
using ElneRex.Objects;
using ElneRex.FFSocial;
using ElneRex.RemoteData;


/// <summary>
/// Implements IUIBackButtonListener so the back-button manager can forward a hardware back press to
/// this button as if it had been tapped.
/// </summary>
public class cButton : MonoBehaviour, IUIBackButtonListener
{
	/// <summary>
	/// The button kinds that ButtonPressed switches on; values have no explicit numbers, so they
	/// count up from zero in declaration order.
	/// </summary>
	public enum eButton
	{
		RESULTS_CONTINUE,
		RESULTS_RESTART,
		CLOSE_ADS,
		
		FIRST_PERSON_MODE,
		
		FREE_GIFT_ENTER,
		FREE_GIFT_LEAVE,
		CHARACTER_SELECT_ENTER,
		CHARACTER_SELECT_LEAVE,
		
		SETTINGS_SCREEN_ENTER,
		SETTINGS_SCREEN_LEAVE,
		TOGGLE_REPLAY_KIT,
		TOGGLE_SOUND_AND_SFX,
		
		CREDITS_SCREEN_ENTER,
		CREDITS_SCREEN_LEAVE,

		RESTORE_PURCHASES,
		NATIVE_SERVICE_LOGIN,
		
		LOCKER_SCREEN_ENTER,
		LOCKER_SCREEN_LEAVE,
		
		SHARE,
		
		SHOW_LEADERBOARDS,
		
		RATE_ME_SCREEN_OK,
		RATE_ME_SCREEN_LATER,
		
		ALLOW_NOTIFICATIONS_OK,
		ALLOW_NOTIFICATIONS_LATER,
		
		FF_MESSAGE_OK,
		FF_MESSAGE_CLOSE,
		
		FB_LIKE_BUTTON,
		
		CONTINUE_WATCHING_VIDEO_OK,
		CONTINUE_WATCHING_VIDEO_NO,
		
		SHARE_CHARACTER_SHARE,
		SHARE_CHARACTER_LEAVE,
		
		PITCH_SELECT_ENTER,
		PITCH_SELECT_LEAVE,
		
		VIEW_ACHIEVEMENTS,
		
		BLOCKY_BOWL_ENTER,
		BLOCKY_BOWL_BACK,
		BLOCKY_BOWL_NEXT,
		BLOCKY_BOWL_TUTORIAL_CONTINUE,

		ALL_CHARACTER_UNLOCKED_CONTINUE,

		QUALITY_SETTINGS_ENTER,
		QUALITY_SETTINGS_LEAVE,
		QUALITY_SETTINGS_LEAVE_NO_SAVE,

		FB_INVITE,

		/// <summary>
		/// COUNT follows the last real kind, so its integer value equals the number of kinds
		/// declared before it.
		/// </summary>
		COUNT
	}
	
	/// <summary>
	/// Chosen per instance; it alone decides which case in ButtonPressed runs.
	/// </summary>
	public eButton			m_Button;
	
	/// <summary>
	/// Read by both register and deregister, so its value when the object is enabled and when it is
	/// disabled decides whether this listener is added to and removed from the back-button manager.
	/// </summary>
	public bool				m_RespondToBackButton			= false;

	/// <summary>
	/// Cached lazily by SetInteractable; stays null until that method is first called.
	/// </summary>
	private UnityEngine.UI.Button	m_ButtonComponent				=	null;

	/// <summary>
	/// Enabling and disabling the GameObject ties back-button registration to the button's
	/// visibility, so only buttons on active pages are registered.
	/// </summary>
	private void OnEnable()
	{
		RegisterBackButton();
	}
	
	private void OnDisable()
	{						
		DeregisterBackButton();
	}
	
	/// <summary>
	/// Does nothing when the button does not respond to back presses or when the master manager has
	/// no back-button manager yet.
	/// </summary>
	public void	RegisterBackButton()
	{
		if (m_RespondToBackButton == true && cMasterManager.GetInstance().m_BackButtonManager != null)
		{
			cMasterManager.GetInstance().m_BackButtonManager.RegisterBackButton( this );
		}
	}
	
	/// <summary>
	/// Mirrors RegisterBackButton with the same guard, so a listener registered on enable is
	/// removed on disable.
	/// </summary>
	public void DeregisterBackButton()
	{
		if (m_RespondToBackButton == true && cMasterManager.GetInstance().m_BackButtonManager != null)
		{
			cMasterManager.GetInstance().m_BackButtonManager.DeRegisterBackButton( this );
		}
	}
	
	/// <summary>
	/// Returns true only when the press was handled here: the button opts in and its own GameObject
	/// is active. A false return lets the back-button manager treat the press as unhandled.
	/// </summary>
	public bool BackButtonPressed()
	{
		if (m_RespondToBackButton == true && gameObject.activeSelf == true)
		{
			ButtonPressed();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Looks up the Button component on first use and reuses it afterwards; the same GameObject
	/// must carry a UnityEngine.UI.Button.
	/// </summary>
	public void SetInteractable(bool bInteractable)
	{
		if (m_ButtonComponent == null)
		{
			m_ButtonComponent = GetComponent<UnityEngine.UI.Button>();
		}
		m_ButtonComponent.interactable = bInteractable;
	}
	
	/// <summary>
	/// The click sound and input reset run before the switch, so they happen even for cases that
	/// return early or do nothing.
	/// </summary>
	public void ButtonPressed()
	{
		cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.BUTTON_PRESS, null, true);
		cMasterManager.GetInstance().m_InputManager.ResetInput();

		switch (m_Button)
		{
		case eButton.RESULTS_CONTINUE:
		{
			break;
		}
		// Returns before any stat or ad counter changes while a character purchase is pending, so
		// a restart cannot interrupt it.
		case eButton.RESULTS_RESTART:
		{
			if(cMasterManager.GetInstance().m_CharacterManager.IsWaitingForPurchaseToComplete())
			{
				return;
			}

			// One retry is counted and the StageComplete interstitial counter is reset before the
			// next state is picked.
			cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.RETRIES, 1);
			AdFrameworkInterface.GetInstance().ResetInterstitialShownCounter("StageComplete", true);

			// Goes to the trophy collect screen if a trophy was picked up this run, or if all
			// trophies are held and the saved daily play trophies day is not 3. Otherwise the
			// rate-me screen is shown when allowed, and the ad state is started when it is not.
			if (cMasterManager.GetInstance().m_TrophyManager.WasTrophyCollectedDuringRun() || 
			    (cMasterManager.GetInstance().m_TrophyManager.HasCollectedAllTrophies() && 
			 			cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetDailyPlayTrophiesDay() != 3) )
			{
				cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.BLOCKY_BOWL_TROPHY_SCREEN_COLLECT);
			}
			else
			{
				if(cMasterManager.GetInstance().m_RateMeManager.CanShowRateMePopup() == true)
				{
					cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RATE_ME_SCREEN);
				}
				else
				{
					cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.SHOWING_ADS);
				}
			}

			// The failed results page is hidden after the new state has been started, whichever
			// branch ran.
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.RESULTS_SCREEN_FAILED);
			cMasterManager.GetInstance().m_CharacterManager.SetupRandomEnemies(false);
			break;
		}
		case eButton.CLOSE_ADS:
		{
			// Only the else branch acts: while the ad framework reports itself active, this button
			// does nothing.
			if (AdFrameworkInterface.GetInstance().IsActive())
			{

			}
			else
			{
				// Logs the removal screen, records the close time and re-enables the game manager
				// component before the next step reads its state.
				cMasterManager.GetInstance().m_AnalyticsManager.LogAdvertRemovalScreen(cAnalyticsManager.eAdvertRemoval.Enable);
				cMasterManager.GetInstance().m_GameManager.SetAdsPageClosedTime();
				cMasterManager.GetInstance().m_GameManager.enabled					=	true;

				// In the mid-game ad state an interstitial is requested and play continues. From
				// any other state the game goes back to the title screen. The ad page is hidden in
				// both cases.
				if (cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.SHOWING_ADS_MID_GAME)
				{
					AdFrameworkManager.GetInstance().ShowInterstitial("StageComplete");

					cMasterManager.GetInstance().m_GameManager.ContinueGameAfterAdsPopupMidGame();
					cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHOW_ADS);
				}
				else
				{
					cMasterManager.GetInstance().m_GameManager.GoToTitleScreenAfterAdvert();
					cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHOW_ADS);
				}
			}
			
			break;
		}	
		case eButton.FIRST_PERSON_MODE:
		{
			cMasterManager.GetInstance().m_CameraManager.ToggleFirstPersonMode();			
			break;
		}	

		case eButton.FREE_GIFT_ENTER:
		{
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.FREE_GIFT_DISPLAY);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.TITLE_SCREEN);
			break;
		}
		case eButton.FREE_GIFT_LEAVE:
		{
			// Example: a currency_keys balance of 3 or more opens the locker from the title
			// screen, and the free gift page is not hidden here. A balance of 2 returns to the
			// title menu and hides the free gift page.
			if(cMasterManager.GetInstance().m_StoreManager.GetItemBalance("currency_keys") >= 3)
			{
				cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.LOCKER_SCREEN_DISPLAY_TITLE_SCREEN);
			}
			else
			{
				cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
				cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.FREE_GIFT_SCREEN);
			}
			break;
		}
		case eButton.CHARACTER_SELECT_ENTER:
		{
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.CHARACTER_SELECT_DISPLAY);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.TITLE_SCREEN);
			break;
		}
		case eButton.CHARACTER_SELECT_LEAVE:
		{
			// Same purchase guard as the restart case. Leaving is blocked, and the character model
			// is not refreshed, until the purchase completes.
			if(cMasterManager.GetInstance().m_CharacterManager.IsWaitingForPurchaseToComplete())
			{
				return;
			}
			
			cMasterManager.GetInstance().m_CharacterManager.UpdateCharacterModel(false);
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CHARACTER_SELECT);
			break;
		}
		case eButton.PITCH_SELECT_ENTER:
		{
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.PITCH_SELECT_DISPLAY);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.TITLE_SCREEN);
			break;
		}
		case eButton.PITCH_SELECT_LEAVE:
		{
			// Refreshes the pitch model before returning to the title menu, so the title scene
			// shows the pitch that was last selected.
			cMasterManager.GetInstance().m_PitchManager.UpdatePitchModel();
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.PITCH_SELECT);
			break;
		}	
		// Settings, quality and credits screens are only shown or hidden as pages; no game state
		// changes.
		case eButton.SETTINGS_SCREEN_ENTER:
		{
			cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.SETTINGS_SCREEN);
			break;
		}
		case eButton.SETTINGS_SCREEN_LEAVE:
		{
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SETTINGS_SCREEN);
			break;
		}	
		case eButton.QUALITY_SETTINGS_ENTER:
		{
			cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.QUALITY_SCREEN);
			break;
		}
		case eButton.QUALITY_SETTINGS_LEAVE:
		{
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.QUALITY_SCREEN);
			break;
		}	
		case eButton.QUALITY_SETTINGS_LEAVE_NO_SAVE:
		{
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.QUALITY_SCREEN);
			break;
		}	
		case eButton.TOGGLE_REPLAY_KIT:
		{
			// Acts only where ReplayKit is available. The setting is read, recording is stopped if
			// it is currently on and recording, and then the stored flag is inverted.
			if(FatApp.GetInstance().IsReplayKitAvailable() == true)
			{
				bool	bEnabled	=	cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT);

				//Stop recording if player is disabling replaykit anyway
				if(bEnabled == true && FatApp.GetInstance().IsReplayKitRecording() == true)
				{
					FatApp.GetInstance().ReplayKitStopRecording();
				}

				cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT, (bEnabled == true ? false : true));
			}
			break;
		}	
		case eButton.TOGGLE_SOUND_AND_SFX:
		{
			// The flag records that music is disabled. It is inverted in the save, and the value
			// read before the flip is passed to both global toggles. Example: a flag of true
			// becomes false, and true is passed to ToggleMusicGlobal and ToggleSoundsGlobal.
			bool	bState	=	cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC);
			cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC, (bState == true ? false : true));
			
			cAudioManager.GetInstance().ToggleMusicGlobal(bState);
			cAudioManager.GetInstance().ToggleSoundsGlobal(bState);
			break;
		}	
		case eButton.CREDITS_SCREEN_ENTER:
		{
			cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.CREDITS_SCREEN);
			break;
		}
		case eButton.CREDITS_SCREEN_LEAVE:
		{
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CREDITS_SCREEN);
			break;
		}	
		case eButton.RESTORE_PURCHASES:
		{
			cMasterManager.GetInstance().m_StoreManager.RestorePurchases();
			break;
		}	
		case eButton.NATIVE_SERVICE_LOGIN:
		{
			//If running on Android
			if(Application.platform == RuntimePlatform.Android)
			{
				if(cNativeSocial.Agent.IsLoggedIn() == true)
				{
					cNativeSocial.Agent.DoLogOutButtonAction();
				}
				else
				{
					cNativeSocial.Agent.DoLogInButtonAction();
				}
			}
			else	//Otherwise always default to GameCenter
			{
				if((cNativeSocial.Agent.IsLoggedIn() == false) && (cNativeSocial.Agent.IsBusy() == false))
				{
					cGameCenterManager.GetInstance().Authenticate();
				}
				else if(cNativeSocial.Agent.IsLoggedIn() == true)
				{
					cNativeSocial.Agent.ShowAchievements();
				}
			}
			break;
		}	
		case eButton.VIEW_ACHIEVEMENTS:
		{
			//If running on Android
			if(Application.platform == RuntimePlatform.Android)
			{
				if(cNativeSocial.Agent.IsLoggedIn() == true)
				{
					cNativeSocial.Agent.ShowAchievements();
				}
				else
				{
					cNativeSocial.Agent.DoLogInButtonAction();
				}
			}
			else	//Otherwise always default to GameCenter
			{
				if((cNativeSocial.Agent.IsLoggedIn() == false) && (cNativeSocial.Agent.IsBusy() == false))
				{
					cGameCenterManager.GetInstance().Authenticate();
				}
				else if(cNativeSocial.Agent.IsLoggedIn() == true)
				{
					cNativeSocial.Agent.ShowAchievements();
				}
			}
			break;
		}	
		case eButton.LOCKER_SCREEN_ENTER:
		{
			break;
		}	
		case eButton.LOCKER_SCREEN_LEAVE:
		{
			// The current state decides where leaving returns to: mid-game locker goes to the
			// success results screen, and anything else goes to the title menu.
			if(cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.LOCKER_SCREEN_DISPLAY_MID_GAME)
			{
				cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RESULTS_SCREEN_SUCCESS);
			}
			else
			{
				cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			}
			
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.LOCKER_SCREEN);
			break;
		}
		case eButton.SHARE:
		{
			// Passes its own button kind to the UI camera's screenshot helper, which receives
			// SHARE here and SHARE_CHARACTER_SHARE below.
			cMasterManager.GetInstance().m_UIMAnager.m_UICamera.GetComponent<cScreenShotHelper>().TakeScreenshot(cButton.eButton.SHARE);
			break;
		}	
		case eButton.SHOW_LEADERBOARDS:
		{
			cNativeSocial.Agent.ShowLeaderboard("Main");
			break;
		}
		case eButton.ALLOW_NOTIFICATIONS_OK:
		{
			// Allow and later both report the player's answer first, then go to the title menu and
			// hide the notification prompt.
			cMasterManager.GetInstance().m_NotificationManager.PlayerResponse_AllowNotifications();

			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN);
			break;
		}
		case eButton.ALLOW_NOTIFICATIONS_LATER:
		{			
			cMasterManager.GetInstance().m_NotificationManager.PlayerResponse_DenyNotifications();

			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN);
			break;
		}	
		case eButton.RATE_ME_SCREEN_OK:
		{		
			// Both rate-me answers mark the prompt as shown last round before reporting the
			// answer, and both continue to the ad state.
			cMasterManager.GetInstance().m_GameManager.SetHasShownRateMeLastRound(true);
			cMasterManager.GetInstance().m_RateMeManager.PlayerResponse_DoRateMe();
			
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.SHOWING_ADS);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.RATE_ME_SCREEN);
			break;
		}
		case eButton.RATE_ME_SCREEN_LATER:
		{		
			cMasterManager.GetInstance().m_GameManager.SetHasShownRateMeLastRound(true);
			cMasterManager.GetInstance().m_RateMeManager.PlayerResponse_DontRateMe();

			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.SHOWING_ADS);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.RATE_ME_SCREEN);
			break;
		}		
		case eButton.FF_MESSAGE_CLOSE:
		{
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.FF_MESSAGE_SCREEN);
			break;
		}
		case eButton.FF_MESSAGE_OK:
		{
			string	szMessageTitle, szMessageDesc, szMessageURL;
			// Only the URL out value is used; an empty or null URL skips opening and still goes
			// back to the title menu.
			cRemoteDataManager.GetInstance().GetFFMessageContents(out szMessageTitle, out szMessageDesc, out szMessageURL);
			if(string.IsNullOrEmpty(szMessageURL) == false)
			{
				Application.OpenURL(szMessageURL);
			}
			
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.FF_MESSAGE_SCREEN);
			break;
		}
		case eButton.FB_LIKE_BUTTON:
		{
			//Mark player setting so we can avoid showing the facebook like interface
			cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_LIKED_FB_PAGE, true);

			Application.OpenURL("https://www.facebook.com/examplestudio");
			break;
		}

		case eButton.CONTINUE_WATCHING_VIDEO_OK:
		{
			break;
		}
		case eButton.CONTINUE_WATCHING_VIDEO_NO:
		{
			// Defaults to Fight and switches to Shot only in the continue-shooting video state, so
			// analytics record which continue screen was declined.
			cAnalyticsManager.eContinueRunLocation	eLocation	=	cAnalyticsManager.eContinueRunLocation.Fight;
			if(cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.CONTINUE_SHOOTING_BY_WATCHING_VIDEO_SCREEN)
			{
				eLocation	=	cAnalyticsManager.eContinueRunLocation.Shot;
			}

			cMasterManager.GetInstance().m_AnalyticsManager.LogContinueRunScreen(cAnalyticsManager.eContinueRun.Stop_Run, eLocation);

			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RESULTS_SCREEN_FAILED);
			// Both continue-with-video pages are hidden because either one may be the page this
			// button sits on.
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CONTINUE_BRAWL_WITH_VIDEO);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CONTINUE_SHOOTING_WITH_VIDEO);
			break;
		}
		case eButton.SHARE_CHARACTER_SHARE:
		{
			cMasterManager.GetInstance().m_UIMAnager.m_UICamera.GetComponent<cScreenShotHelper>().TakeScreenshot(cButton.eButton.SHARE_CHARACTER_SHARE);
			break;
		}
		case eButton.SHARE_CHARACTER_LEAVE:
		{
			bool	bEnableCharacterSelectAndLocker	=	false;

			// The current state is read before StartState is called. Mid-game locker goes to
			// success results and closes character select and locker. Failed results keeps its
			// state and hides only the share page. Any other state goes to the title menu and
			// closes both.
			cMasterManager.GetInstance().m_CharacterManager.UpdateCharacterModel(false);
			if(cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.LOCKER_SCREEN_DISPLAY_MID_GAME)
			{
				cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RESULTS_SCREEN_SUCCESS);
				bEnableCharacterSelectAndLocker	=	true;
			}
			else if(cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.RESULTS_SCREEN_FAILED)
			{
				bEnableCharacterSelectAndLocker	=	false;
			}
			else
			{
				cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
				bEnableCharacterSelectAndLocker	=	true;
			}
			
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHARE_CHARACTER_UNLOCK);

			if(bEnableCharacterSelectAndLocker == true)
			{
				cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CHARACTER_SELECT);
				cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.LOCKER_SCREEN);
			}

			break;
		}

		case eButton.BLOCKY_BOWL_ENTER:
		{
			// Starting this state is enough on entry; no page is hidden here.
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.BLOCKY_BOWL_TROPHY_SCREEN_BACK);
			break;
		}
		case eButton.BLOCKY_BOWL_BACK:
		{
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.BLOCKY_BOWL_SCREEN);
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			break;
		}
		case eButton.BLOCKY_BOWL_NEXT:
		{
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.BLOCKY_BOWL_SCREEN);
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.BLOCKY_BOWL_GIVE_FREE_CHARACTER);
			break;
		}
		case eButton.BLOCKY_BOWL_TUTORIAL_CONTINUE:
		{
			// Stores 1 under BlockyBowlDailyPopup in PlayerPrefs before the page closes.
			PlayerPrefs.SetInt("BlockyBowlDailyPopup", 1);
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.BLOCKY_BOWL_SCREEN);
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			break;
		}
		case eButton.ALL_CHARACTER_UNLOCKED_CONTINUE:
		{
			cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.ALL_CHARACTERS_UNLOCKED);
			cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
			break;
		}
		case eButton.FB_INVITE:
		{
			// The invite opens only when the Facebook manager allows it without a login; otherwise
			// the press does nothing beyond the shared sound and input reset.
			if(cFacebookManager.GetInstance().CanInviteFriendsWithoutBeingLoggedIn() == true)
			{
				cFacebookManager.GetInstance().InviteFriendsViaFBNativeInterface();
			}
			break;
		}
		}
	}
}
