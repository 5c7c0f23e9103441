using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using P = cPage.ePage;
using S = cGameManager.eState;

namespace BlockyHockey.Tests
{
    // Character select, purchase offers, new character and shares, rink select, settings.
    // Characters are owned the game's free way (GiveCharacterForFree, as the Blocky Bowl and the locker do).
    public class MenuTests
    {
        // The text a button on screen (named by its eButton, soomla id or rink id) shows.
        static string Label(string button)
        {
            return Engine.FindAll<Button>(false).First(b => b.name == button).GetComponent<TextMeshProUGUI>().text;
        }

        static int Balance(GameSession game, string itemId)
        {
            return game.Master.m_StoreManager.GetItemBalance(itemId);
        }

        // Gives characters as the game does; each unlock opens the new-character page, which is left.
        static void GiveCharacters(GameSession game, params string[] ids)
        {
            foreach (string id in ids)
            {
                game.Master.m_CharacterManager.GiveCharacterForFree(id, "Blocky Bowl");
                game.Do("run 10\nclick SHARE_CHARACTER_LEAVE\nrun 10");
            }
        }

        [Fact]
        public void CharacterSelect_EquipsOwnedCharacters_RefusesAnUnpaidOne_SavesTheChoice()
        {
            using (GameSession game = new GameSession())
            {
                cCharacterManager characters = game.Master.m_CharacterManager;
                GiveCharacters(game, "character_anaheim");
                // a given character is equipped, and the enemy team is never the player's own
                Assert.Equal("character_anaheim", characters.m_EquippedCharacter.m_SoomlaID);
                Assert.NotEqual("character_anaheim", characters.m_EnemyCharacter.m_SoomlaID);

                game.Do("click CHARACTER_SELECT_ENTER\nrun 10");
                Assert.Equal(S.CHARACTER_SELECT_DISPLAY, game.State);
                Assert.Equal("Rookie - OWNED", Label("character_rookie"));
                Assert.Equal("Anaheim - EQUIPPED", Label("character_anaheim"));
                Assert.Equal("Boston - 0.99", Label("character_boston"));

                game.Do("click character_boston");
                Assert.Equal(0, Balance(game, "character_boston"));
                Assert.False(characters.IsWaitingForPurchaseToComplete());
                Assert.Equal("Boston - 0.99", Label("character_boston"));

                game.Do("click character_rookie");
                Assert.Equal("Rookie - EQUIPPED", Label("character_rookie"));
                Assert.Equal("Anaheim - OWNED", Label("character_anaheim"));
                Assert.NotEqual("character_rookie", characters.m_EnemyCharacter.m_SoomlaID);

                game.Do("click CHARACTER_SELECT_LEAVE\nrun 10");
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.False(game.PageOpen(P.CHARACTER_SELECT));
                game.Restart();
                Assert.Contains("character: character_rookie", game.Do("state"));
            }
        }

        [Fact]
        public void ResultsFailed_OffersALockedCharacter_RefusedUnpaid_RestoreFindsNothing_ShareWritesTheScore()
        {
            using (GameSession game = new GameSession())
            {
                game.SkipTutorials();
                game.StartRun();
                game.RunIntoAttackers();
                game.RunUntil(() => game.PageOpen(P.RESULTS_SCREEN_FAILED), 120, "results page");
                cResultsFailedScreen screen = Engine.FindAll<cResultsFailedScreen>()[0];
                cSuggestedPurchase offer = screen.m_SuggestedCharacterObject;
                Assert.True(offer.gameObject.activeInHierarchy);
                Assert.False(screen.m_NoAdsPopup.gameObject.activeSelf);
                cCharacterManager.cCharacterItem offered = game.Master.m_CharacterManager.m_Characters
                    .Single(c => game.Master.m_StoreManager.GetItemName(c.m_SoomlaID, false) == offer.m_ItemName.text);
                Assert.Equal(0, Balance(game, offered.m_SoomlaID));
                Assert.Equal("0.99", offer.m_ItemCost.text);

                game.Do("click BUY_SUGGESTED\nclick RESTORE_PURCHASES");
                Assert.Equal(0, Balance(game, offered.m_SoomlaID));
                Assert.True(offer.m_BuyButton.activeSelf);
                Assert.False(offer.m_OwnedButton.activeSelf);
                Assert.Equal(1, game.Master.m_CharacterManager.m_Characters.Count(c => Balance(game, c.m_SoomlaID) > 0));
                Assert.Contains("character: character_rookie", game.Do("state"));

                int score = game.PreviousStat(cSaveDataComponent_Player.eStats.PLAYER_SCORE);
                Assert.Contains("Share: I just scored " + score + " points in Blocky Hockey!", game.Do("click SHARE\nrun 2"));

                // the refused purchase left nothing waiting, so the restart is not blocked
                game.Do("click RESULTS_RESTART\nrun 30");
                Assert.False(game.PageOpen(P.RESULTS_SCREEN_FAILED));
                Assert.NotEqual(S.RESULTS_SCREEN_FAILED, game.State);
            }
        }

        [Fact]
        public void ResultsFailed_EveryFourthRunOffersNoAdvertsInstead_RefusedUnpaid()
        {
            using (GameSession game = new GameSession())
            {
                cResultsFailedScreen screen = Engine.FindAll<cResultsFailedScreen>()[0];
                for (int run = 1; run <= 4; run++)
                {
                    game.Master.m_GameManager.StartState(S.RESULTS_SCREEN_FAILED);
                    game.Do("run 10");
                    Assert.Equal(run, game.Master.m_PlayerSave.GetNumberOfCompletedRuns());
                    Assert.Equal(run == 4, screen.m_NoAdsPopup.gameObject.activeInHierarchy);
                    Assert.Equal(run != 4, screen.m_SuggestedCharacterObject.gameObject.activeInHierarchy);
                    if (run < 4)
                    {
                        game.Do("click RESULTS_RESTART\nrun 30");
                    }
                }

                screen.m_NoAdsPopup.GetComponent<Button>().onClick.Invoke();
                game.Do("run 1");
                Assert.Equal(0, Balance(game, "remove_adverts_01"));
                Assert.True(screen.m_NoAdsPopup.gameObject.activeInHierarchy);
                Assert.False(game.Master.m_CharacterManager.IsWaitingForPurchaseToComplete());
            }
        }

        [Fact]
        public void NewCharacter_PageShowsIt_ShareWritesItsText_LeaveReturnsToTheTitle()
        {
            using (GameSession game = new GameSession())
            {
                game.Master.m_CharacterManager.GiveCharacterForFree("character_boston", "Blocky Bowl");
                game.Do("run 10");
                Assert.True(game.PageOpen(P.SHARE_CHARACTER_UNLOCK));
                cCharacterUnlockedScreen page = Engine.FindAll<cCharacterUnlockedScreen>()[0];
                Assert.Equal("Boston", page.m_TeamName.text);
                Assert.Equal(1, page.m_CharacterPrefabContainer.childCount);

                Assert.Contains("Share: I just unlocked Boston in Blocky Hockey!", game.Do("click SHARE_CHARACTER_SHARE\nrun 2"));
                game.Do("click SHARE_CHARACTER_LEAVE\nrun 10");
                Assert.False(game.PageOpen(P.SHARE_CHARACTER_UNLOCK));
                Assert.True(game.PageOpen(P.TITLE_SCREEN));
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.Contains("character: character_boston", game.Do("state"));
            }
        }

        [Fact]
        public void RinkSelect_RinksUnlockByCharactersOwned_EquipChangesTheFieldAndIsSaved()
        {
            using (GameSession game = new GameSession())
            {
                cPitchManager pitches = game.Master.m_PitchManager;
                cPitchLocker_Page page = Engine.FindAll<cPitchLocker_Page>()[0];
                game.Do("click PITCH_SELECT_ENTER\nrun 10");
                Assert.Equal(S.PITCH_SELECT_DISPLAY, game.State);
                Assert.Equal("1/5", page.m_UnlockedText.text);
                Assert.Equal("Ice - EQUIPPED", Label("rink_ice"));
                Assert.Equal("Wood - LOCKED", Label("rink_wood"));
                game.Do("click rink_wood\nclick PITCH_SELECT_LEAVE\nrun 10");
                Assert.Equal("rink_ice", pitches.m_EquippedPitch.m_SoomlaID);

                // Wood needs 5 characters, Grass 10
                GiveCharacters(game, "character_anaheim", "character_arizona", "character_boston", "character_buffalo");
                game.Do("click PITCH_SELECT_ENTER\nrun 10");
                Assert.Equal("2/5", page.m_UnlockedText.text);
                Assert.Equal("Wood - NEW", Label("rink_wood"));
                Assert.Equal("Grass - LOCKED", Label("rink_grass"));
                game.Do("click rink_wood");
                Assert.Equal("Wood - EQUIPPED", Label("rink_wood"));
                Assert.Equal("Ice", Label("rink_ice"));
                game.Do("click PITCH_SELECT_LEAVE\nrun 10");
                Assert.Equal(S.TITLE_SCREEN_MENU, game.State);
                Assert.Same(pitches.m_Pitches[1].m_RunningMaterial, game.Master.m_FieldManager.m_PitchCentre.GetComponent<Renderer>().sharedMaterial);

                game.Restart();
                Assert.Contains("rink: rink_wood", game.Do("state"));
                game.Do("click PITCH_SELECT_ENTER\nrun 10");
                Assert.Equal("Wood - EQUIPPED", Label("rink_wood"));
            }
        }

        [Fact]
        public void Settings_SoundAndQualityAreSavedAndShown_ReplayKitNotAvailable_PagesAndServicesAnswer()
        {
            using (GameSession game = new GameSession())
            {
                cAudioManager audio = cAudioManager.GetInstance();
                game.Do("click SETTINGS_SCREEN_ENTER\nrun 10");
                Assert.True(game.PageOpen(P.SETTINGS_SCREEN));
                Assert.Equal("On", Label("TOGGLE_SOUND_AND_SFX"));
                Assert.Equal("N/A", Label("TOGGLE_REPLAY_KIT"));

                game.Do("click TOGGLE_SOUND_AND_SFX\nclick TOGGLE_REPLAY_KIT");
                Assert.Equal("Off", Label("TOGGLE_SOUND_AND_SFX"));
                Assert.False(audio.IsAudioEnabled());
                Assert.DoesNotContain(audio.GetComponents<AudioSource>(), a => a.isPlaying);
                Assert.Equal("N/A", Label("TOGGLE_REPLAY_KIT"));
                Assert.False(game.Master.m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT));

                game.Do("click QUALITY_SETTINGS_ENTER\nrun 10\nclick QUALITY_LOW");
                Assert.True(game.PageOpen(P.QUALITY_SCREEN));
                Assert.Equal("LOW", Engine.FindAll<TextMeshProUGUI>(false).First(t => t.name == "QualityText").text);
                game.Restart();
                Assert.Equal(cMasterManager.eQualityCategory.LOW, game.Master.GetQualityCategory());
                Assert.DoesNotContain(Engine.FindAll<cDisableOnQuality>(), d => d.gameObject.activeSelf);
                game.Do("click SETTINGS_SCREEN_ENTER\nrun 10\nclick CREDITS_SCREEN_ENTER\nrun 10");
                Assert.True(game.PageOpen(P.CREDITS_SCREEN));
                game.Do("click CREDITS_SCREEN_LEAVE\nrun 10");
                Assert.False(game.PageOpen(P.CREDITS_SCREEN));

                string answers = game.Do("click NATIVE_SERVICE_LOGIN\nclick VIEW_ACHIEVEMENTS\nclick SHOW_LEADERBOARDS\nclick FB_LIKE_BUTTON\nclick FB_INVITE");
                Assert.Equal(2, answers.Split('\n').Count(l => l.Contains("authentication failed")));
                Assert.Contains("not signed in", answers);
                Assert.Contains("OpenURL: https://www.facebook.com/", answers);
                Assert.DoesNotContain("no button", answers);
                game.Do("click SETTINGS_SCREEN_LEAVE\nrun 10");
                Assert.False(game.PageOpen(P.SETTINGS_SCREEN));

                game.Restart();
                Assert.True(game.Master.m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_LIKED_FB_PAGE));
                Assert.DoesNotContain(cAudioManager.GetInstance().GetComponents<AudioSource>(), a => a.isPlaying);
                game.Do("click SETTINGS_SCREEN_ENTER\nrun 10\nclick TOGGLE_SOUND_AND_SFX\nrun 2");
                Assert.Equal("On", Label("TOGGLE_SOUND_AND_SFX"));
                Assert.Contains(cAudioManager.GetInstance().GetComponents<AudioSource>(), a => a.isPlaying);
            }
        }
    }
}
