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

        static A_Core_GameBaseLogic WaitReady()
        {
            for (int i = 0; i < 3000 && (Find<A_Core_GameBaseLogic>() == null || !Find<A_Core_GameBaseLogic>().READY); i++) EngineLoop.Step();
            // the game's final start, then the player's, each waits a few seconds
            for (int i = 0; i < 3000 && !Find<A_Core_GameBaseLogic>().GAME_CORE.GameREADY; i++) EngineLoop.Step();
            EngineLoop.Step();
            return Find<A_Core_GameBaseLogic>();
        }

        // Closes the program and starts it again on the same data folder.
        void Restart()
        {
            EngineLoop.Reset();
            Application.SetDataFolder(DataFolder);
            StartProgram();
        }

        string SaveFile(string name) => Path.Combine(DataFolder, "Saves", "SaveData" + name);

        static A_Core_GameBaseLogic NewGameReady()
        {
            StartProgram();
            Do("call A_Core_MainMenu.BTN_MainBtnClick");
            return WaitReady();
        }

        // A night passes: the sky's hour runs past the night into the morning.
        static void NightPasses(A_Core_GameBaseLogic game, float morning = 8f)
        {
            game.TOD_SKY.Cycle.Hour = 23f; EngineLoop.Step();
            game.TOD_SKY.Cycle.Hour = morning; EngineLoop.Step();
        }

        [Fact]
        public void ContinueAfterSaveRestoresCreditsQuestAndDay()
        {
            var game = NewGameReady();
            Do("call A_PlayerStats.UpdateCredits 750");
            game.GAME_CORE.QUESTS.ACTIVE_QUESTS.Find(q => q.Q_ID == 1).Q_DATA[0].Q_HAVE_units = 2;
            NightPasses(game);
            Assert.Equal(2, game.Day);
            Do("call A_Core_Options.BTN_Save");
            Assert.Equal(0, EngineLoop.ExceptionCount);

            Restart();
            Assert.True(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            Do("call A_Core_MainMenu.BTN_ContinueBtnClick");
            game = WaitReady();
            Assert.Equal(2, game.Day);
            Assert.Equal(750, game.GAME_CORE.PlayerStats.GetCredits());
            Assert.Equal(2, game.GAME_CORE.QUESTS.ACTIVE_QUESTS.Find(q => q.Q_ID == 1).Q_DATA[0].Q_HAVE_units);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void PauseMenuSaveShowsMarkAndBackToMenuKeepsTheGame()
        {
            NewGameReady();
            var options = Find<A_Core_Options>();
            File.Delete(SaveFile("_game"));
            Do("call A_Core_Options.ShowPauseCall", "call A_Core_Options.BTN_Save");
            Assert.True(options.SAVED_VARS.Saving);
            Assert.True(File.Exists(SaveFile("_game")));
            RunSeconds(2.5f);
            Assert.False(options.SAVED_VARS.Saving);

            Do("call A_PlayerStats.UpdateCredits 40", "call A_Core_Options.BTN_BackToMainMenuBtnClick");
            RunSeconds(5);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.True(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            Assert.Equal(40, Find<A_Core_SavedVars>().SAVE_PlayerCoins);
            Do("call A_Core_MainMenu.BTN_ContinueBtnClick");
            Assert.Equal(40, WaitReady().GAME_CORE.PlayerStats.GetCredits());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void PauseMenuPausesOpensSettingsResumesAndExitSaves()
        {
            NewGameReady();
            var options = Find<A_Core_Options>();
            Do("call A_Core_Options.ShowPauseCall");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(options.PAUSE_CONTAINER.activeSelf);
            Do("call A_Core_Options.BTN_OpenSettings", "frames 1");
            Assert.True(options.SETTINGS_CONTAINER.activeSelf);
            Do("call A_Core_Options.BTN_Resume", "frames 30");   // from the settings back to the pause menu
            Assert.True(options.PAUSE_CONTAINER.activeSelf);
            Assert.False(options.SETTINGS_CONTAINER.activeSelf);
            Do("call A_Core_Options.BTN_Resume");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(options.PAUSE_CONTAINER.activeSelf);
            File.Delete(SaveFile("_game"));
            Do("call A_Core_Options.BTN_Exit");
            Assert.True(EngineLoop.QuitRequested);
            Assert.True(File.Exists(SaveFile("_game")));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void SleepShortensTheDayAndWakingRestoresIt()
        {
            var core = NewGameReady().GAME_CORE;
            Assert.Equal(core.GAME_SETUP.Weather_NormalDayLenght, core.GetTimeDuration());
            core.PlayerStats.CallSleep(null);
            Assert.Equal(core.GAME_SETUP.Weather_SleepDayLenght, core.GetTimeDuration());
            Do("call A_PlayerStats.WakeUp");
            Assert.Equal(core.GAME_SETUP.Weather_NormalDayLenght, core.GetTimeDuration());
        }

        [Fact]
        public void GameOverBackToMenuDeletesTheSave()
        {
            NewGameReady();
            Assert.True(File.Exists(SaveFile("_game")));
            Do("call A_Core_Options.BTN_GameOverBackToMainMenuBtnClick");
            Assert.False(File.Exists(SaveFile("_game")));
            RunSeconds(5);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.False(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // Job 3: a new game over a save asks first; no (Cancel) keeps the save, yes starts on day one.
        [Fact]
        public void NewGameOverASaveAsksNoKeepsTheSaveAndYesStartsAgain()
        {
            StartProgram();
            Assert.False(Find<A_Core_MainMenu>().AnySaveExist_GO.activeSelf);
            Do("call A_Core_MainMenu.BTN_MainBtnClick");
            var game = WaitReady();                                 // no save yet: no question
            Do("call A_PlayerStats.UpdateCredits 300");
            NightPasses(game);                                      // the new day autosaves
            Restart();
            byte[] save = File.ReadAllBytes(SaveFile("_game"));
            Do("call A_Core_MainMenu.BTN_MainBtnClick");
            Assert.Contains("All your past progress in the main game will be lost.", Show("AnySaveExist_GO"));
            Do("button Cancel", "frames 1");
            Assert.Equal("AnySaveExist_GO (hidden)\n", Show("AnySaveExist_GO").Replace("\r", ""));
            Assert.Equal(save, File.ReadAllBytes(SaveFile("_game")));
            Assert.True(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);

            Do("frames 30", "call A_Core_MainMenu.BTN_MainBtnClick", "call A_Core_MainMenu.RealyStartNewGame");
            game = WaitReady();
            Assert.Equal(1, game.Day);
            Assert.Equal(0, game.GAME_CORE.PlayerStats.GetCredits());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // Job 3: the dev zone (scene 3) runs on the main save and leaves its world and place as they were;
        // without a main save, the one it writes continues in the first world.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DevZoneLeavesTheMainSaveAlone(bool mainSave)
        {
            if (mainSave) NewGameReady(); else StartProgram();
            if (mainSave) Do("call A_Core_Options.BTN_BackToMainMenuBtnClick", "frames 300");
            Do("call A_Core_MainMenu.BTN_DevZoneBtnClick");
            var zone = WaitReady();
            Assert.Equal(GameScenes.DevZoneScene, SceneManager.GetActiveScene().buildIndex);
            zone.GAME_CORE.PLAYER.transform.position = new Vector3(123f, 50f, 456f);   // the player walks off
            Do("call A_Core_Options.BTN_BackToMainMenuBtnClick", "frames 300", "call A_Core_MainMenu.BTN_ContinueBtnClick");
            var game = WaitReady();
            Assert.Equal(GameScenes.WorldScene, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(mainSave ? new Vector3(0f, 50f, 0f) : Vector3.zero, game.GAME_CORE.PLAYER.transform.position);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // Jobs 2, 3 and 14: each card's world starts at its helipad (the creative ones with 24 backpack
        // slots), saves to the card's own file and continues from it after a restart.
        [Theory]
        [InlineData("BTN_CreativeModeSelect", 4, "_gameCreativeMode00", 24)]
        [InlineData("BTN_CreativeModeSelect", 5, "_gameCreativeMode01", 24)]
        [InlineData("BTN_ScenarioSelect", 7, "_gameScenario00", 0)]
        public void CardNewGameIsReadyAndItsContinueRestoresItAfterARestart(string section, int card, string file, int slots)
        {
            NewGameReady();
            Do("call A_Core_Options.BTN_Save");
            byte[] main = File.ReadAllBytes(SaveFile("_game"));
            Restart();
            Do("call A_Core_MainMenu." + section, "frames 1", "call Scenario" + card + " A_Core_ScenarioPanel.BTN_ScenarioNewGame");
            var game = WaitReady();
            Assert.True(game.GAME_CORE.GameREADY);
            Assert.Equal(card, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(new Vector3(0f, 50f, 20f), game.GAME_CORE.PLAYER.transform.position);
            if (slots > 0) Assert.Equal(slots, game.GAME_CORE.UI.PlayerBackpack._curAvailableSlots);
            Do("call A_PlayerStats.UpdateCredits 60", "call A_Core_Options.BTN_BackToMainMenuBtnClick", "frames 300");
            Assert.True(File.Exists(SaveFile(file)));
            Assert.Equal(main, File.ReadAllBytes(SaveFile("_game")));

            Restart();
            Do("call A_Core_MainMenu." + section, "frames 1");
            Assert.True(Object.FindObjectsOfType<A_Core_ScenarioPanel>().First(p => p.ScenarioID == card).UI_BTN_Continue.gameObject.activeSelf);
            Do("call Scenario" + card + " A_Core_ScenarioPanel.BTN_ScenarioContinue");
            game = WaitReady();
            Assert.Equal(card, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(60, game.GAME_CORE.PlayerStats.GetCredits());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void NewDayCountsTheDayRaisesStatDayAndAutosaves()
        {
            var game = NewGameReady();
            File.Delete(SaveFile("_game"));
            game.TOD_SKY.Cycle.Hour = 23f; EngineLoop.Step();
            Assert.Equal(1, game.Day);
            game.TOD_SKY.Cycle.Hour = 7f; EngineLoop.Step();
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

        // A save of an older pack version, and one the menu wrote before the world saved it, are wiped.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SaveOfOlderPackOrWithoutGameDataIsWiped(bool olderPack)
        {
            StartProgram();
            Do("call A_Core_MainMenu.BTN_MainBtnClick");
            if (olderPack) WaitReady(); else EngineLoop.Run(5);   // closed while loading: no game data yet
            Assert.True(File.Exists(SaveFile("_game")));
            Restart();
            var saved = Find<A_Core_SavedVars>();
            int version = saved.CORE.SAVE_SavePackVersion + 1;
            if (olderPack) Do("set SavedVars A_Core_SavedVars.CurrentOKSavePackVersion " + version, "call A_Core_SavedVars.StartLoadData");
            Assert.False(File.Exists(SaveFile("_game")));
            Assert.False(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            if (olderPack)
            {
                Restart();
                Assert.Equal(version, Find<A_Core_SavedVars>().CORE.SAVE_SavePackVersion);
            }
        }

        [Theory]
        [InlineData(13.5f, 0, "14:00")]
        [InlineData(13.5f, 1, "2:00 <size=9>PM.</size>")]
        [InlineData(11.5f, 1, "12:00 <size=9>PM.</size>")]
        [InlineData(9.2f, 1, "10:00 <size=9>AM.</size>")]
        [InlineData(23.5f, 0, "00:00")]
        [InlineData(23.5f, 1, "12:00 <size=9>AM.</size>")]
        public void ClockShowsHourInTheChosenFormat(float hour, int format, string shown)
        {
            var game = NewGameReady();
            Do("set UI_HOURS_FORMAT " + format);
            game.TOD_TIME.ProgressTime = false;
            game.TOD_SKY.Cycle.Hour = hour;
            EngineLoop.Step();
            Assert.Contains("HourText \"" + shown + "\"", Show("A_Core_GameUI"));
            Assert.EndsWith(game.Day.ToString(), game.CORE_UI.DayText.text);
        }
    }
}
