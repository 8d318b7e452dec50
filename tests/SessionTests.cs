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
    // Jobs 3, 12, 13, 14: new game, continue, the game session, the pause menu, save and load.
    public class SessionTests : EngineTest
    {
        const string ItemID = "ITEM#ROPE";
        SO_Item_Data rope;
        SO_Quest quest;

        // The program's start, with a rope item in Resources and a quest (ID 77) in the start's quest list.
        void StartProgram()
        {
            rope = ScriptableObject.CreateInstance<SO_Item_Data>();
            rope.ID = ItemID; rope._systemName = "Rope"; rope._itemFamily = _item_Family.none;
            Resources.Register("ItemData/Items/Rope", rope);
            GameScenes.Start();
            quest = GameData.Quest(77, _questType.Take);
            GameData.Quests.TutorialQuests.Add(quest);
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

        static int Units(A_Inventory inv, string id) => inv.DATA.Where(d => d.CORE_ITEM_ID == id).Sum(d => d.AID_Units);

        // Closes the program and starts it again on the same data folder.
        void Restart()
        {
            EngineLoop.Reset();
            Application.SetDataFolder(DataFolder);
            StartProgram();
        }

        [Fact]
        public void ContinueAfterSaveRestoresCreditsBackpackQuestAndDay()
        {
            StartProgram();
            Commands.Call("A_Core_MainMenu.BTN_MainBtnClick");
            var game = WaitReady();
            var core = game.GAME_CORE;
            core.PlayerStats.UpdateCredits(750);
            core.UI.PlayerBackpack.AddToInventory(false, rope.CreateNewItemDataFromSO(core), 0, 3);
            Assert.True(core.QUESTS.ActiveNewQuestFromWo(77));
            core.QUESTS.ACTIVE_QUESTS.Find(q => q.Q_ID == 77).Q_DATA[0].Q_HAVE_units = 2;
            game.TOD_SKY.Cycle.Hour = 23f; EngineLoop.Step();
            game.TOD_SKY.Cycle.Hour = 8f; EngineLoop.Step();
            Assert.Equal(2, game.Day);
            Commands.Call("A_Core_Options.BTN_Save");
            Assert.Equal(0, EngineLoop.ExceptionCount);

            Restart();
            var menu = Find<A_Core_MainMenu>();
            Assert.True(menu.UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            Commands.Call("A_Core_MainMenu.BTN_ContinueBtnClick");
            game = WaitReady();
            core = game.GAME_CORE;
            Assert.Equal(2, game.Day);
            Assert.Equal(750, core.PlayerStats.GetCredits());
            Assert.Equal(3, Units(core.UI.PlayerBackpack, ItemID));
            Assert.Equal(2, core.QUESTS.ACTIVE_QUESTS.Find(q => q.Q_ID == 77).Q_DATA[0].Q_HAVE_units);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        string SaveFile(string name) => Path.Combine(DataFolder, "Saves", "SaveData" + name);

        A_Core_GameBaseLogic NewGameReady()
        {
            StartProgram();
            Commands.Call("A_Core_MainMenu.BTN_MainBtnClick");
            return WaitReady();
        }

        [Fact]
        public void PauseMenuSaveShowsMarkAndBackToMenuKeepsTheGame()
        {
            var game = NewGameReady();
            var options = Find<A_Core_Options>();
            File.Delete(SaveFile("_game"));
            Commands.Call("A_Core_Options.ShowPauseCall");
            Commands.Call("A_Core_Options.BTN_Save");
            Assert.True(options.SAVED_VARS.Saving);
            Assert.True(File.Exists(SaveFile("_game")));
            RunSeconds(2.5f);
            Assert.False(options.SAVED_VARS.Saving);

            game.GAME_CORE.PlayerStats.UpdateCredits(40);
            Commands.Call("A_Core_Options.BTN_BackToMainMenuBtnClick");
            RunSeconds(5);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            var menu = Find<A_Core_MainMenu>();
            Assert.NotNull(menu);
            Assert.True(menu.UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            Assert.Equal(40, Find<A_Core_SavedVars>().SAVE_PlayerCoins);
            Commands.Call("A_Core_MainMenu.BTN_ContinueBtnClick");
            Assert.Equal(40, WaitReady().GAME_CORE.PlayerStats.GetCredits());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void PauseMenuPausesOpensSettingsResumesAndExitSaves()
        {
            NewGameReady();
            var options = Find<A_Core_Options>();
            Commands.Call("A_Core_Options.ShowPauseCall");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(options.PAUSE_CONTAINER.activeSelf);
            Commands.Call("A_Core_Options.BTN_OpenSettings");
            EngineLoop.Step();
            Assert.True(options.SETTINGS_CONTAINER.activeSelf);
            Commands.Call("A_Core_Options.BTN_Resume");   // from the settings back to the pause menu
            EngineLoop.Run(30);
            Assert.True(options.PAUSE_CONTAINER.activeSelf);
            Assert.False(options.SETTINGS_CONTAINER.activeSelf);
            Commands.Call("A_Core_Options.BTN_Resume");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(options.PAUSE_CONTAINER.activeSelf);
            File.Delete(SaveFile("_game"));
            Commands.Call("A_Core_Options.BTN_Exit");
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
            core.PlayerStats.WakeUp();
            Assert.Equal(core.GAME_SETUP.Weather_NormalDayLenght, core.GetTimeDuration());
        }

        [Fact]
        public void GameOverBackToMenuDeletesTheSave()
        {
            NewGameReady();
            Assert.True(File.Exists(SaveFile("_game")));
            Commands.Call("A_Core_Options.BTN_GameOverBackToMainMenuBtnClick");
            Assert.False(File.Exists(SaveFile("_game")));
            RunSeconds(5);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.False(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void NewGameAfterASaveStartsAgainOnDayOne()
        {
            var game = NewGameReady();
            game.GAME_CORE.PlayerStats.UpdateCredits(300);
            game.TOD_SKY.Cycle.Hour = 23f; EngineLoop.Step();
            game.TOD_SKY.Cycle.Hour = 8f; EngineLoop.Step();   // the new day autosaves
            Restart();
            Assert.True(Find<A_Core_SavedVars>().SaveContainsGameData);
            Commands.Call("A_Core_MainMenu.RealyStartNewGame");   // the answer to "progress will be lost"
            game = WaitReady();
            Assert.Equal(1, game.Day);
            Assert.Equal(0, game.GAME_CORE.PlayerStats.GetCredits());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void DevZoneLoadsSceneThree()
        {
            StartProgram();
            Commands.Call("A_Core_MainMenu.BTN_DevZoneBtnClick");
            WaitReady();
            Assert.Equal(GameScenes.DevZoneScene, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void CreativeCardSavesToItsOwnFileAndLeavesTheMainSave()
        {
            NewGameReady();
            Commands.Call("A_Core_Options.BTN_Save");
            byte[] main = File.ReadAllBytes(SaveFile("_game"));
            Restart();
            var saved = Find<A_Core_SavedVars>();
            Assert.False(saved.ExistScenarioSave(4));
            Commands.Call("A_Core_MainMenu.BTN_CreativeModeSelect");
            Object.FindObjectsOfType<A_Core_ScenarioPanel>().First(p => p.ScenarioID == 4).BTN_ScenarioNewGame();
            Assert.True(File.Exists(SaveFile("_gameCreativeMode00")));
            Assert.Equal(main, File.ReadAllBytes(SaveFile("_game")));
            Assert.True(saved.SwapSaveFileToMainGame());
            Assert.True(saved.SaveContainsGameData);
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
            Commands.Call("A_Core_MainMenu.BTN_MainBtnClick");
            if (olderPack) WaitReady(); else EngineLoop.Run(5);   // closed while loading: no game data yet
            Assert.True(File.Exists(SaveFile("_game")));
            Restart();
            var saved = Find<A_Core_SavedVars>();
            if (olderPack)
            {
                saved.CurrentOKSavePackVersion = saved.CORE.SAVE_SavePackVersion + 1;
                saved.StartLoadData();
            }
            Assert.False(File.Exists(SaveFile("_game")));
            Assert.False(Find<A_Core_MainMenu>().UI.MM_CONTINUE_BTN.gameObject.activeSelf);
            if (olderPack)
            {
                int version = saved.CurrentOKSavePackVersion;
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
            game.OPTIONS.UI_HOURS_FORMAT.SLIDER.value = format;
            game.TOD_TIME.ProgressTime = false;
            game.TOD_SKY.Cycle.Hour = hour;
            EngineLoop.Step();
            Assert.Equal(shown, game.CORE_UI.HourText.text);
            Assert.EndsWith(game.Day.ToString(), game.CORE_UI.DayText.text);
        }
    }
}
