/*
 * Runs one full pass through the program: it starts on the main menu (scene 0), begins a new game
 * on day one and checks that the clock moves after 60 seconds. It then returns through the pause
 * menu and exits, checking that a quit was requested and that EngineLoop caught no exceptions at
 * any stage.
 */
using A_Core;
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void StartShowsTheMenuThenANewGameRunsAndTheMenuComesBack()
        {
            GameScenes.Start();
            EngineLoop.Run(30);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(Find<A_Core_MainMenu>());
            Assert.Equal(0, EngineLoop.ExceptionCount);

            A_Core_GameBaseLogic game = NewGame();
            Assert.True(game.READY);
            Assert.Equal(1, game.Day);
            string hour = game.CORE_UI.HourText.text;
            RunSeconds(60);
            Assert.NotEqual(hour, game.CORE_UI.HourText.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);

            Do("key Escape", "call A_Core_Options.BTN_BackToMainMenuBtnClick");
            // 600 frames give the world time to unload and the menu scene time to load again.
            EngineLoop.Run(600);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(Find<A_Core_MainMenu>());
            Do("call A_Core_MainMenu.BTN_ExitGameBtnClick");
            Assert.True(EngineLoop.QuitRequested);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
