/*
 * Drives a new game through GameHost command lines (look, button, hold, frames) as a player would,
 * then reads the results from the game core's inventories, interact panels and components. Show
 * returns an object's text as field names with quoted values, which the tests search for prompts
 * and labels. Resources such as wood land in the global resource store and carried items in the
 * backpack, so each test reads the list its item goes to. Every test ends by requiring that the
 * engine loop caught no exception.
 */
using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start's pick-ups, bed, places to build, repair and unlock, junk and fuel can, looked at
    // through the interact manager, which shows their prompt and hands them the player's actions.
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
            // Both food cans merge into one backpack entry; the wood went to the global resources,
            // not the backpack.
            Assert.Single(bag.DATA);
            Assert.Equal(2, bag.GetItemCouns(null, GameData.Food));
            Assert.Equal(5, core.UI.GlobalResources.GetItemCouns(null, GameData.Wood));
            Assert.Null(GameObject.Find("FoodCan"));
            // Looking at nothing must hide the main interact panel, since the taken can is gone.
            Do("look");
            Assert.False(core.UI_INTERACT.InteractMainPanel.activeSelf);

            Do("look Bed");
            Assert.Contains("_Label \"SLEEP\"", Show("InteractMainPanel"));
            Assert.Contains("_Label \"8 hours\"", Show("InteractMainPanel"));
            float hour = core.A_CORE.TOD_SKY.Cycle.Hour;
            Do("button PrimaryAction");
            Assert.True(core.PlayerStats._sleep);
            // The setting times 60 is the seconds of a whole day while asleep, so 8/24 of it is 8
            // hours; the extra second lets the sleep end.
            RunSeconds(core.GAME_SETUP.Weather_SleepDayLenght * 60f * 8f / 24f + 1f);
            Assert.False(core.PlayerStats._sleep);
            // Adding 24 before the modulo handles a sleep past midnight: from 20 to 4 gives (4 -
            // 20 + 24) % 24 = 8. The range up to 9 allows for the extra second.
            Assert.InRange((core.A_CORE.TOD_SKY.Cycle.Hour - hour + 24f) % 24f, 8f, 9f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TheMailboxShowsItsTutorialOnceAndThenItsPrompt()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Tutorial tutorial = core.A_CORE.OPTIONS.TUTORIAL;
            Do("look PostBox");
            Assert.True(tutorial._showed);
            Assert.Contains("Title \"Mailbox\"", Show("Tutorial"));
            // The tutorial is closed, the view moved off and back; the second look must show the
            // ordinary prompt.
            Do("button Cancel", "frames 60", "look", "look PostBox");
            Assert.False(tutorial._showed);
            Assert.Contains("_Name \"MAILBOX\"", Show("InteractMainPanel"));
            Assert.Contains("_Label \"OPEN\"", Show("InteractMainPanel"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void PlacesAreBuiltForTheirWoodTheFenceRepairedOnlyWhileTheActionIsHeldAndTheDoorUnlockedWithItsKey()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Inventory resources = core.UI.GlobalResources;
            // Reads the build component's finished flag on the named scene object.
            bool Done(string name) => Commands.Find(name).GetComponent<A_InteractBuild>()._done;
            Do("look Shelter", "button PrimaryAction", "frames 10");
            Assert.False(Done("Shelter"));
            Assert.Contains("DON'T HAVE", core.UI.WarningGO_text.text);
            // The wood pile gives 5 wood; the shelter's build then leaves 3, so it costs 2.
            Do("look WoodPile", "button PrimaryAction", "frames 30", "look Shelter");
            Assert.Contains("_Label \"BUILD\"", Show("InteractMainPanel"));
            Assert.Contains("WOOD", Show("InteractBuildPanel"));
            Do("look Bed");
            Assert.DoesNotContain("WOOD", Show("UI_Interact"));   // the cost rows hide with their panel
            Do("look Shelter", "button PrimaryAction", "frames 10");
            Assert.True(Done("Shelter"));
            Assert.True(Commands.Find("Shelter/Done").activeSelf);
            Assert.Equal(3, resources.GetItemCouns(null, GameData.Wood));

            // The repair fills its progress while the action is held: a tap does nothing.
            Do("look BrokenFence", "button PrimaryAction", "frames 30");
            Assert.False(Done("BrokenFence"));
            // Held for 30 frames the repair completes, taking 1 wood: 3 becomes 2.
            Do("hold PrimaryAction 30", "frames 5");
            Assert.True(Done("BrokenFence"));
            Assert.Equal(2, resources.GetItemCouns(null, GameData.Wood));

            Do("look LockedDoor", "button PrimaryAction", "frames 10");
            Assert.False(Done("LockedDoor"));
            Do("look Key", "button PrimaryAction", "frames 40", "look LockedDoor", "button PrimaryAction", "frames 10");
            Assert.True(Done("LockedDoor"));
            // Unlocking uses up the key taken into the backpack.
            Assert.Equal(0, core.UI.PlayerBackpack.GetItemCouns(null, GameData.Key));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void JunkIsScrappedForItsWood()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Do("look Junk");
            Assert.Contains("_Label \"SCRAP\"", Show("InteractMainPanel"));
            Do("button PrimaryAction", "frames 10");
            Assert.Null(GameObject.Find("Junk"));
            // Scrapping removes the junk object and adds 2 wood to an empty store.
            Assert.Equal(2, core.UI.GlobalResources.GetItemCouns(null, GameData.Wood));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TheFuelCanHeldAtTheRaftsEnginePoursIntoItsTankAsLongAsTheActionIsHeld()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Item can = Commands.Find("FuelCan").GetComponent<A_Item>();
            // The secondary action carries the can, which the bottom panel names, and the raft's
            // engine then offers a refill.
            Do("look FuelCan", "button SecondaryAction", "frames 10", "look RaftEngine");
            Assert.Contains("_NameHandleObject \"FUELCAN - Gas\"", Show("InteractBottomPanel"));
            Assert.Contains("_Label \"REFILL\"", Show("InteractMainPanel"));
            Do("button PrimaryAction", "frames 30");
            // A tap pours 1 unit: the can goes from 5.5 to 4.5.
            Assert.Equal(1f, core.Raft.fuel);
            Assert.Equal(4.5f, can.CurCapacity);
            // Holding pours the remaining 4.5, bringing the tank to 5.5; the can empties and
            // pouring stops there.
            Do("hold PrimaryAction 60");
            Assert.Equal(5.5f, core.Raft.fuel);
            Assert.Equal(0f, can.CurCapacity);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
