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
            EngineLoop.Run(600);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.NotNull(Find<A_Core_MainMenu>());
            Commands.Call("A_Core_MainMenu.BTN_ExitGameBtnClick");
            Assert.True(EngineLoop.QuitRequested);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The start's commands act as a user does: two settings dragged and clicked, the scenario card's
        // own new game, a look that shows the prompt of what the player looks at, a walk into a trigger.
        [Fact]
        public void CommandsChangeSettingsStartTheNamedCardLookAtAnObjectAndEnterATrigger()
        {
            GameScenes.Start();
            Do("frames 360", "call A_Core_MainMenu.BTN_OptionsBtnClick", "set UI_MASTER_VOLUME 40");
            Assert.Contains("Value \"40\"", Show("UI_MASTER_VOLUME"));
            Do("call A_Core_Options.BTN_NextSettings", "call A_Core_Options.BTN_NextSettings", "set UI_VSYNC false");
            Assert.Equal("False", PlayerPrefs.GetString("OPTIONS#VSYNC"));
            Do("call A_Core_Options.BTN_Back", "frames 36", "call A_Core_MainMenu.BTN_ScenarioSelect", "frames 1", "call Scenario7 A_Core_ScenarioPanel.BTN_ScenarioNewGame");
            A_Game.A_GameCore core = null;
            for (int i = 0; i < 6000 && (core == null || !core.GameREADY); i++) { EngineLoop.Step(); core = Find<A_Game.A_GameCore>(); }
            Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
            Do("look WoodPile");
            Assert.Contains("\"TAKE\"", Show("InteractMainPanel"));
            Do("enter SnowBiome");
            Assert.Equal(A_Core_Logic.Biome.SNOW, core.BIOME);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void GameSceneRunsTwoThousandFramesWithoutException()
        {
            Assert.True(NewGame().READY);
            EngineLoop.Run(2000);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
