using System.IO;
using System.Linq;
using Steamworks;
using A_Core;
using A_Game;
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // Jobs 3, 12, 13, 14: new game, continue, the dev zone and the cards' worlds, the game session,
    // the pause menu, save and load.
    public class SessionTests : EngineTest
    {
        static void StartProgram()
        {
            GameScenes.Start();
            EngineLoop.Run(30);
        }

        // Closes the program and starts it again on the same data folder.
        void Restart()
        {
            EngineLoop.Reset();
            Application.SetDataFolder(DataFolder);
            StartProgram();
        }

        string SaveFile(string name) => Path.Combine(DataFolder, "Saves", "SaveData" + name);

        [Fact]
        public void ContinueAfterSaveRestoresTheDayAndHour()
        {
            var game = NewGame();
            SleepTillTheNextDay();
            Assert.Equal(2, game.Day);
            Do("key Escape", "call A_Core_Options.BTN_Save");
            float hour = game.TOD_SKY.Cycle.Hour;
            Assert.Equal(0, EngineLoop.ExceptionCount);

            Restart();
            Assert.True(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            Do("call A_Core_MainMenu.BTN_ContinueBtnClick");
            game = WaitReady();
            Assert.Equal(2, game.Day);
            Assert.InRange(game.TOD_SKY.Cycle.Hour, hour, hour + 0.2f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void PauseMenuSaveShowsMarkAndBackToMenuKeepsTheGame()
        {
            var game = NewGame();
            var options = Find<A_Core_Options>();
            File.Delete(SaveFile("_game"));
            Do("key Escape", "call A_Core_Options.BTN_Save");
            Assert.True(options.SAVED_VARS.Saving);
            Assert.True(File.Exists(SaveFile("_game")));
            RunSeconds(2.5f);
            Assert.False(options.SAVED_VARS.Saving);

            Do("look Workbench", "key Escape", "call A_Core_Options.BTN_BackToMainMenuBtnClick");
            Vector3 spot = game.GAME_CORE.PLAYER.transform.position;
            RunSeconds(5);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.True(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            Do("call A_Core_MainMenu.BTN_ContinueBtnClick");
            Assert.Equal(spot, WaitReady().GAME_CORE.PLAYER.transform.position);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void PauseMenuPausesOpensSettingsResumesAndExitSaves()
        {
            NewGame();
            var options = Find<A_Core_Options>();
            Do("key Escape");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(options.PAUSE_CONTAINER.activeSelf);
            Do("set UI_PAUSE_MUTE true");                          // the pause menu's mute is the settings' one
            Assert.True(options.UI_GENERAL_MUTE.isOn);
            Do("call A_Core_Options.BTN_OpenSettings", "frames 1");
            Assert.True(options.SETTINGS_CONTAINER.activeSelf);
            Do("call A_Core_Options.BTN_Back", "frames 30");      // from the settings back to the pause menu
            Assert.True(options.PAUSE_CONTAINER.activeSelf);
            Assert.False(options.SETTINGS_CONTAINER.activeSelf);
            Do("call A_Core_Options.BTN_Resume");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(options.PAUSE_CONTAINER.activeSelf);
            File.Delete(SaveFile("_game"));
            Do("frames 40", "key Escape", "call A_Core_Options.BTN_Exit");
            Assert.True(EngineLoop.QuitRequested);
            Assert.True(File.Exists(SaveFile("_game")));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // A new game over a save asks first; no (Cancel) keeps the save, yes starts on day one.
        [Fact]
        public void NewGameOverASaveAsksNoKeepsTheSaveAndYesStartsAgain()
        {
            StartProgram();
            Assert.False(Find<A_Core_MainMenu>().AnySaveExist_GO.activeSelf);
            Do("call A_Core_MainMenu.BTN_MainBtnClick");
            WaitReady();                                            // no save yet: no question
            SleepTillTheNextDay();                                  // the new day autosaves
            Restart();
            byte[] save = File.ReadAllBytes(SaveFile("_game"));
            Do("call A_Core_MainMenu.BTN_MainBtnClick");
            Assert.Contains("All your past progress in the main game will be lost.", Show("AnySaveExist_GO"));
            Do("button Cancel", "frames 1");
            Assert.Equal("AnySaveExist_GO (hidden)\n", Show("AnySaveExist_GO").Replace("\r", ""));
            Assert.Equal(save, File.ReadAllBytes(SaveFile("_game")));
            Assert.True(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);

            Do("frames 30", "call A_Core_MainMenu.BTN_MainBtnClick", "call A_Core_MainMenu.RealyStartNewGame");
            Assert.Equal(1, WaitReady().Day);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The dev zone (scene 3), reached by the menu's hidden button, runs on the main save and
        // leaves its world and place as they were; without a main save, the one it writes continues in the
        // first world.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DevZoneLeavesTheMainSaveAlone(bool mainSave)
        {
            if (mainSave) NewGame(); else StartProgram();
            if (mainSave) Do("key Escape", "call A_Core_Options.BTN_BackToMainMenuBtnClick", "frames 300");
            Find<A_Core_MainMenu>().BTN_DevZoneBtnClick();
            WaitReady();
            Assert.Equal(GameScenes.DevZoneScene, SceneManager.GetActiveScene().buildIndex);
            Do("look Workbench", "key Escape", "call A_Core_Options.BTN_BackToMainMenuBtnClick", "frames 300", "call A_Core_MainMenu.BTN_ContinueBtnClick");
            var game = WaitReady();
            Assert.Equal(GameScenes.WorldScene, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(mainSave ? new Vector3(0f, 50f, 0f) : Vector3.zero, game.GAME_CORE.PLAYER.transform.position);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The dev zone's damage tool kills the player, who revives on the dev zone world's start.
        [Fact]
        public void DevZoneDeathRevivesOnItsWorldsStart()
        {
            StartProgram();
            Find<A_Core_MainMenu>().BTN_DevZoneBtnClick();
            A_GameCore core = WaitReady().GAME_CORE;
            Do("look Workbench", "set DevDamage A_Dev_UFPS_dmg.Attack true", "frames 300");
            Assert.True(core.PlayerStats._die);
            SteamUserStats.GetAchievement("ACHI_FIRST_DIE", out bool achieved);
            Assert.True(achieved);
            RunSeconds(3.5f);
            Assert.Equal(new Vector3(0f, 50f, 0f), core.PLAYER.transform.position);
        }

        // Jobs 2, 3 and 14: each card's world starts at its helipad (the creative ones with 24 backpack
        // slots), saves to the card's own file and continues from it after a restart.
        [Theory]
        [InlineData("BTN_CreativeModeSelect", 4, "_gameCreativeMode00", 24)]
        [InlineData("BTN_ScenarioSelect", 7, "_gameScenario00", 0)]
        public void CardNewGameIsReadyAndItsContinueRestoresItAfterARestart(string section, int card, string file, int slots)
        {
            NewGame();
            Do("key Escape", "call A_Core_Options.BTN_Save");
            byte[] main = File.ReadAllBytes(SaveFile("_game"));
            Restart();
            Do("call A_Core_MainMenu." + section, "frames 1", "call Scenario" + card + " A_Core_ScenarioPanel.BTN_ScenarioNewGame");
            var game = WaitReady();
            Assert.True(game.GAME_CORE.GameREADY);
            Assert.Equal(card, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(new Vector3(0f, 50f, 20f), game.GAME_CORE.PLAYER.transform.position);
            if (slots > 0) Assert.Equal(slots, game.GAME_CORE.UI.PlayerBackpack._curAvailableSlots);
            Do("look Workbench", "key Escape", "call A_Core_Options.BTN_BackToMainMenuBtnClick");
            Vector3 spot = game.GAME_CORE.PLAYER.transform.position;
            Do("frames 300");
            Assert.True(File.Exists(SaveFile(file)));
            Assert.Equal(main, File.ReadAllBytes(SaveFile("_game")));

            Restart();
            Do("call A_Core_MainMenu." + section, "frames 1");
            Assert.True(Object.FindObjectsOfType<A_Core_ScenarioPanel>().First(p => p.ScenarioID == card).UI_BTN_Continue.gameObject.activeSelf);
            Do("call Scenario" + card + " A_Core_ScenarioPanel.BTN_ScenarioContinue");
            game = WaitReady();
            Assert.Equal(card, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(spot, game.GAME_CORE.PLAYER.transform.position);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The scenario's death is the game over; its screen's button goes back to the menu, and the
        // scenario's save is gone.
        [Fact]
        public void ScenarioDeathIsTheGameOverWhoseButtonGoesBackToTheMenuWithoutTheSave()
        {
            StartProgram();
            Do("call A_Core_MainMenu.BTN_ScenarioSelect", "frames 30", "button Action");   // the section's own new game
            A_GameCore core = WaitReady().GAME_CORE;
            Assert.Equal("GameOver (hidden)", Show("GameOver").Trim());
            Do("key Escape", "call A_Core_Options.BTN_Save", "frames 60", "enter SpawnZone");
            Assert.True(File.Exists(SaveFile("_gameScenario00")));
            RunSeconds(1);
            Do("look Animal(Clone)");
            for (int i = 0; i < 300 && !core.PlayerStats._die; i++) RunSeconds(0.5f);
            RunSeconds(3.5f);
            Assert.True(core.UI.GameOver.activeSelf);
            Do("call A_Core_GameUI.BTN_GameOverBackToMainMenuBtnClick");
            Assert.False(File.Exists(SaveFile("_gameScenario00")));
            RunSeconds(5);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void NewDayCountsTheDayRaisesStatDayAndAutosaves()
        {
            var game = NewGame();
            File.Delete(SaveFile("_game"));
            SleepTillTheNextDay();
            Assert.Equal(2, game.Day);
            Assert.Equal(1, game.DaySurvive);
            Assert.True(File.Exists(SaveFile("_game")));
            Assert.Equal(1, game.STEAM.CreateOrGetAchiStat(SteamState.STAT_DAY)._value);
            Assert.EndsWith("2", game.CORE_UI.NewDayCome_DayText.text);
            Assert.True(game.CORE_UI.NewDayCome_Audio.isPlaying);
            Assert.Equal(0, EngineLoop.ExceptionCount);
            Restart();   // the core file keeps the stats
            Assert.Contains(Find<A_Core_SavedVars>().SAVE_ACHI_STATS, a => a._achi == SteamState.STAT_DAY && a._value == 1);
        }

        // A save that the menu wrote before the world saved it (the game closed while loading) is wiped.
        [Fact]
        public void SaveWithoutGameDataIsWiped()
        {
            StartProgram();
            Do("call A_Core_MainMenu.BTN_MainBtnClick", "frames 5");   // closed while loading: no game data yet
            Assert.True(File.Exists(SaveFile("_game")));
            Restart();
            Assert.False(File.Exists(SaveFile("_game")));
            Assert.False(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);
        }

        // Hide UI, set in the menu's settings, hides the HUD from the world's start; its key shows it.
        [Fact]
        public void HideUISettingHidesTheHudFromTheWorldsStartAndItsKeyShowsIt()
        {
            StartProgram();
            Do("frames 330", "call A_Core_MainMenu.BTN_OptionsBtnClick", "call A_Core_Options.BTN_NextSettings", "set UI_HIDE_UI true",
                "call A_Core_Options.BTN_Back", "frames 36", "call A_Core_MainMenu.BTN_MainBtnClick");
            WaitReady();
            Assert.Equal("HUD (hidden)", Show("HUD").Trim());
            Do("key F10", "frames 1");
            Assert.Contains("PLAYER_LV", Show("HUD"));
        }

        // The clock shows the hour rounded up, in the 24-hour format or, chosen in the pause menu's
        // settings, the 12-hour one, afternoon and morning.
        [Fact]
        public void ClockShowsHourInTheChosenFormat()
        {
            var game = NewGame();
            Assert.Contains("HourText \"13:00\"", Show("A_Core_GameUI"));
            Do("key Escape", "call A_Core_Options.BTN_OpenSettings", "call A_Core_Options.BTN_NextSettings", "set UI_HOURS_FORMAT 1",
                "set UI_LANGUAGE " + (int)A_Core_LNG.KO, "call A_Core_Options.BTN_Back", "frames 30", "call A_Core_Options.BTN_Resume", "frames 40");
            Assert.Contains("HourText \"1:00 <size=9>PM.</size>\"", Show("A_Core_GameUI"));
            SleepEightHours();
            Assert.Contains("HourText \"9:00 <size=9>PM.</size>\"", Show("A_Core_GameUI"));
            SleepEightHours();
            Assert.Contains("HourText \"5:00 <size=9>AM.</size>\"", Show("A_Core_GameUI"));
            // In Korean the day's number comes first, on the clock and on the new day's banner.
            SleepTillTheNextDay();
            Assert.StartsWith("2 ", game.CORE_UI.DayText.text);
            Assert.Equal(game.CORE_UI.DayText.text, game.CORE_UI.NewDayCome_DayText.text);
        }
    }
}
