using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 17: the start's pick-ups and bed, looked at through the interact manager, which shows their
    // prompt and hands them the player's actions.
    public class InteractionTests : EngineTest
    {
        [Fact]
        public void PickUpsOfTwoKindsAreTakenTheFoodIntoOneStackAndTheBedSleeps()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Inventory bag = core.UI.PlayerBackpack;
            Do("look FoodCan");
            Assert.Contains("_Name \"FOOD\"", Show("InteractMainPanel"));
            Assert.Contains("_Label \"TAKE\"", Show("InteractMainPanel"));
            Do("button PrimaryAction");
            RunSeconds(0.5f);
            Do("look FoodCan2", "button PrimaryAction");
            RunSeconds(0.5f);
            Do("look WoodPile", "button PrimaryAction");
            RunSeconds(0.5f);
            Assert.Single(bag.DATA);
            Assert.Equal(2, bag.GetItemCouns(null, GameData.Food));
            Assert.Equal(5, core.UI.GlobalResources.GetItemCouns(null, GameData.Wood));
            Assert.Null(GameObject.Find("FoodCan"));
            Do("look");
            Assert.False(core.UI_INTERACT.InteractMainPanel.activeSelf);

            Do("look Bed");
            Assert.Contains("_Label \"SLEEP\"", Show("InteractMainPanel"));
            Assert.Contains("_Label \"8 hours\"", Show("InteractMainPanel"));
            float hour = core.A_CORE.TOD_SKY.Cycle.Hour;
            Do("button PrimaryAction");
            Assert.True(core.PlayerStats._sleep);
            RunSeconds(core.GAME_SETUP.Weather_SleepDayLenght * 60f * 8f / 24f + 1f);
            Assert.False(core.PlayerStats._sleep);
            Assert.InRange((core.A_CORE.TOD_SKY.Cycle.Hour - hour + 24f) % 24f, 8f, 9f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
