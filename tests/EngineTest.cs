using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from an empty engine stand-in, its own data folder and the same random draws.
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataFolder;

        protected EngineTest()
        {
            EngineLoop.Reset();
            DataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Application.SetDataFolder(DataFolder);
            UnityEngine.Random.InitState(1);
        }

        protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

        // Starts the game as the start does and begins a new game from the main menu (see WaitReady).
        protected static A_Core.A_Core_GameBaseLogic NewGame()
        {
            GameHost.GameScenes.Start();
            EngineLoop.Run(30);
            Do("call A_Core_MainMenu.BTN_MainBtnClick");
            return WaitReady();
        }

        // Runs until the world being loaded is ready (its world loaded and the player's stats running);
        // returns its game logic.
        protected static A_Core.A_Core_GameBaseLogic WaitReady()
        {
            for (int i = 0; i < 6000 && (Find<A_Game.A_GameCore>() == null || !Find<A_Game.A_GameCore>().GameREADY); i++) EngineLoop.Step();
            return Find<A_Core.A_Core_GameBaseLogic>();
        }

        // Saves through the pause menu's way back to the menu, then continues the game.
        protected static A_Game.A_GameCore SaveAndContinue()
        {
            Do("key Escape", "frames 5", "call A_Core_Options.BTN_BackToMainMenuBtnClick", "frames 600", "call A_Core_MainMenu.BTN_ContinueBtnClick");
            return WaitReady().GAME_CORE;
        }

        // The player sleeps 8 hours in the start's bed.
        protected static void SleepEightHours()
        {
            Do("look Bed", "button PrimaryAction");
            RunSeconds(Find<A_Game.A_GameCore>().GAME_SETUP.Weather_SleepDayLenght * 60f * 8f / 24f + 1f);
        }

        // The player sleeps, 8 hours at a time, until the next morning's new day.
        protected static void SleepTillTheNextDay()
        {
            A_Core.A_Core_GameBaseLogic game = Find<A_Core.A_Core_GameBaseLogic>();
            int day = game.Day;
            for (int i = 0; i < 4 && game.Day == day; i++) SleepEightHours();
        }

        // The place's guard, woken at its post, is killed with the machete: the place is liberated.
        protected static void Liberate(string place)
        {
            Do("look " + place + "EnemyTrigger", "enter " + place + "EnemyTrigger");
            RunSeconds(1);
            Do("look Animal(Clone)", "hold Attack 90");
            RunSeconds(1);
        }

        // A new game, once the supply drop has come and its crate is looted: the bow and an arrow in the
        // weapon list, the machete in hand. The crate lands where the player stands, so the player steps
        // aside (to the radio) to look at it.
        protected static A_Game.A_GameCore Armed()
        {
            A_Game.A_GameCore core = NewGame().GAME_CORE;
            var drop = Find<A_Game.A_SupplyDropEvent>();
            for (int i = 0; i < 150 && drop._activeSupplyDrop == null; i++) RunSeconds(1);
            Do("look Radio", "look SupplyCrate(Clone)", "button PrimaryAction");
            RunSeconds(2.5f);
            return core;
        }

        // Runs lines of the start's commands, as a user types them.
        protected static void Do(params string[] lines)
        {
            foreach (string line in lines) GameHost.Commands.Run(line);
        }

        protected static string Show(string objectName) => GameHost.Commands.Show(objectName);

        protected static void RunSeconds(float seconds)
        {
            EngineLoop.Run((int)Math.Ceiling(seconds / EngineLoop.FrameSeconds));
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
        }
    }
}
