/*
 * Starts a new game for each test, then drives the player's systems with scripted input and
 * simulated time. It covers hunger and thirst with eating and drinking, distance on foot, biome
 * temperature and wind, the weather's timer, the inventory and map keys, the controller's state,
 * and sleep into a cold night. Results are read from the game's components and from the shown UI
 * through Show. Each test ends by checking that the engine loop counted no exception, except the
 * inventory and map test, which does not check it.
 */
using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 15 and 16 (survival stats, weather and temperature) and the player's input, controller and walking.
    public class PlayerTests : EngineTest
    {
        [Fact]
        public void StatsFallEatingAndDrinkingRestoreThemAndTheStatsPanelShowsThem()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerStats stats = core.PlayerStats;
            A_Inventory bag = core.UI.PlayerBackpack;
            // After 70 s both stats have fallen below full but stay between 90 and 99.5, and the
            // hunger bar shows a fill of 0.9.
            RunSeconds(70);
            float thirst = stats.SKILLS.ZIZEN;
            Assert.InRange(stats.SKILLS.HLAD, 90f, 99.5f);
            Assert.InRange(thirst, 90f, 99.5f);
            Assert.Contains("FillBar fill 0.9", Show("HUD/HLAD"));

            // The food is eaten where it lies; of the box's bottles the empty one is refused.
            Do("look FoodCan", "button SecondaryAction");
            RunSeconds(0.5f);
            Assert.Equal(stats.SKILLS.maxHLAD, stats.SKILLS.HLAD);
            // The can is eaten from the world: it leaves the scene and never enters the bag.
            Assert.Null(GameObject.Find("FoodCan"));
            Assert.Equal(0, bag.GetItemCouns(null, GameData.Food));
            Do("look StorageBox", "button PrimaryAction");
            RunSeconds(0.5f);
            // TakeAll moves the box's contents into the backpack, and Cancel closes the box.
            Do("call A_Inventory.TakeAll", "button Cancel");
            RunSeconds(1);
            // The slot index comes from the item's position in the bag's DATA. The empty bottle is
            // refused, so thirst keeps falling and the bottle stays.
            Do("key Tab", $"call PlayerBackpack/Slot{bag.DATA.FindIndex(d => d.AID_ITEM_DATA == GameData.EmptyBottle)} A_UI_ItemSlot.Select", "button InvPrimary");
            RunSeconds(0.3f);
            Assert.True(stats.SKILLS.ZIZEN < thirst);
            Assert.Equal(1, bag.GetItemCouns(null, GameData.EmptyBottle));
            Do($"call PlayerBackpack/Slot{bag.DATA.FindIndex(d => d.AID_ITEM_DATA == GameData.WaterBottle)} A_UI_ItemSlot.Select", "button InvPrimary");
            Assert.Equal(stats.SKILLS.maxZIZEN, stats.SKILLS.ZIZEN);
            // Drinking one water bottle fills thirst and leaves one of the two in the bag.
            Assert.Equal(1, bag.GetItemCouns(null, GameData.WaterBottle));
            // The second bottle, drunk 30 s later, keeps thirst still for its own 45 s, past the first one's.
            RunSeconds(30);
            Do($"call PlayerBackpack/Slot{bag.DATA.FindIndex(d => d.AID_ITEM_DATA == GameData.WaterBottle)} A_UI_ItemSlot.Select", "button InvPrimary");
            RunSeconds(20);
            // This is 50 s after the first bottle, past its 45 s, but 20 s after the second, so
            // thirst is still full.
            Assert.Equal(stats.SKILLS.maxZIZEN, stats.SKILLS.ZIZEN);

            Do("call A_UI.ClickBackPackPlayerStatsShow", "frames 1");
            // The stats panel shows thirst as current and max.
            Assert.Contains("\"100 | 100\"", Show("BP_ZIZEN"));
            Assert.Contains("TITLE \"HLAD\"", Show("HLADRow"));
            Assert.Contains("Basic consume per day: 100", Show("HLADRow"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // Walking on the held axis: 100 m in 25 s count 0.1 km on foot, which the stats panel shows; the
        // run key doubles the pace.
        [Fact]
        public void AWalkOfAHundredMetresAddsToTheDistanceOnFootAndRunningIsFaster()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Transform body = core.PLAYER.transform;
            Vector3 start = body.position;
            Do("axis Vertical 1");
            RunSeconds(25);
            Do("axis Vertical 0");
            // Holding forward for 25 s covers about 100 m, and TraveledOnFoot counts it in km,
            // 0.1.
            Assert.InRange(Vector3.Distance(start, body.position), 99f, 101f);
            Assert.InRange(core.PlayerStats.SKILLS.TraveledOnFoot, 0.099f, 0.101f);
            // Tab opens the bag, and 20 frames pass before the stats panel is opened.
            Do("key Tab", "frames 20", "call A_UI.ClickBackPackPlayerStatsShow", "frames 1");
            Assert.Contains("\"0.1 km\"", Show("BP_TraveledOnFoot"));

            Do("key Tab", "frames 20");
            Vector3 from = body.position;
            // Tab has closed the bag. Running sideways while Run is held for the 60 given must
            // cover 7.5 to 8.5 m.
            Do("axis Horizontal 1", "hold Run 60", "axis Horizontal 0");
            Assert.InRange(Vector3.Distance(from, body.position), 7.5f, 8.5f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TheSnowChillsTheWarmZoneWarmsAndTheWindTurns()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerStats stats = core.PlayerStats;
            Transform wind = Find<A_WorldWind>().transform;
            Quaternion calm = wind.rotation;
            A_Core_Logic.Biome before = core.BIOME;
            Do("enter SnowBiome");
            RunSeconds(10);
            Assert.Equal(A_Core_Logic.Biome.SNOW, core.BIOME);
            // In the snow the perceived temperature goes below zero and warmth falls under its
            // max.
            Assert.True(stats.TEPLOTA < 0);
            float cold = stats.SKILLS.WARM;
            Assert.True(cold < stats.SKILLS.maxWARM);

            Do("enter WarmZone");
            RunSeconds(5);
            // The warm zone fixes the perceived temperature at 15, and warmth rises from the cold
            // value.
            Assert.Equal(15, stats.TEPLOTA);
            Assert.True(stats.SKILLS.WARM > cold);
            Do("key Tab", "call A_UI.ClickBackPackPlayerStatsShow", "frames 1");
            Assert.Contains("Perceived temperature: 15", Show("TEPLOTARow"));

            Do("leave WarmZone", "leave SnowBiome");
            Assert.Equal(before, core.BIOME);
            // Leaving both zones restores the earlier biome, and the wind has turned more than 1
            // degree since the start.
            Assert.True(Quaternion.Angle(calm, wind.rotation) > 1f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The weather changes on its timer (in the snow, where storms come too) and sets the sky's atmosphere.
        [Fact]
        public void WeatherChangesOnItsTimerAndDrivesTheSky()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Weather weather = core.WEATHER;
            Do("enter SnowBiome");
            var seen = new System.Collections.Generic.HashSet<A_Core_Logic.WeatherType>();
            for (int s = 0; s < 250; s++)
            {
                RunSeconds(1);
                seen.Add(weather.Weather);
                // Each of the 250 seconds is checked: Boure gives a Fog atmosphere and any other
                // weather gives Clear.
                Assert.Equal(weather.Weather == A_Core_Logic.WeatherType.Boure ? TOD_WeatherManager.AtmosphereType.Fog : TOD_WeatherManager.AtmosphereType.Clear,
                    weather.WEATHER_Manager.Atmosphere);
            }
            // At least two weather types must turn up within the 250 s.
            Assert.True(seen.Count > 1);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TabOpensAndClosesTheInventoryMOpensTheMapCancelClosesIt()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerInput input = core.PlayerController._input;
            Do("key Tab");
            Assert.True(input._showUI);
            // Tab opens the backpack view, and after 1 s a second Tab closes it.
            Assert.Equal(_inventoryType.BackPack, core.UI._activeType);
            RunSeconds(1);
            Do("key Tab");
            Assert.False(input._showUI);
            RunSeconds(1);

            Do("key M");
            Assert.True(input._showUI);
            // M opens the world map, and Cancel closes it.
            Assert.Equal(_inventoryType.WorldMap, core.UI._activeSubType);
            RunSeconds(1);
            Do("button Cancel");
            Assert.False(input._showUI);
        }

        [Fact]
        public void ControllerFollowsMovingCrouchZoomAndCursor()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerController controller = core.PlayerController;
            // After the two key steps, moving, crouch and zoom are set, the cursor is locked, and
            // the AI tag sits at its crouched offset.
            Do("key W C Mouse1", "key W C Mouse1");
            Assert.True(controller.isMoving);
            Assert.True(controller.isCrouched);
            Assert.True(controller.weaponZoom);
            Assert.Equal(controller.AI_TargetCrouched, core.PlayerAI_TAG.transform.localPosition);
            Assert.False(controller._input._showCursor);
            Assert.True(vp_Utility.LockCursor);

            Do("frames 2");
            // Two frames with no keys clear moving and crouch and put the AI tag back to its
            // default offset.
            Assert.False(controller.isMoving);
            Assert.False(controller.isCrouched);
            Assert.Equal(controller.AI_TargetDefault, core.PlayerAI_TAG.transform.localPosition);
            Do("key LeftAlt");
            // LeftAlt shows the cursor and unlocks it.
            Assert.True(controller._input._showCursor);
            Assert.False(vp_Utility.LockCursor);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The temperature follows the hour: the forest's day, then its night after the bed's twelve hours
        // (the scroll's next step lengthens the sleep), some 50 degrees colder.
        [Fact]
        public void TheForestIsColdAtNightAfterTheBedsTwelveHours()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Do("enter ForestBiome");
            RunSeconds(12);
            float day = core.PlayerStats.TEPLOTA;
            // A forest day reads between 3 and 11 degrees.
            Assert.InRange(day, 3f, 11f);
            Do("look Bed", "button SetNextWeapon", "frames 5", "button SetNextWeapon", "frames 5", "button SetNextWeapon", "frames 5", "button SetNextWeapon", "frames 5");
            // Four scroll steps on the bed bring its label to 12 hours.
            Assert.Contains("_Label \"12 hours\"", Show("InteractMainPanel"));
            Do("button PrimaryAction");
            // Weather_SleepDayLenght is used as minutes per day: ×60 gives seconds, ×12/24 gives
            // half a day, plus 1 s of margin. A length of 24 would give 721 s.
            RunSeconds(core.GAME_SETUP.Weather_SleepDayLenght * 60f * 12f / 24f + 1f);
            Assert.InRange(core.A_CORE.TOD_SKY.Cycle.Hour, 0f, 1f);
            Assert.InRange(core.PlayerStats.TEPLOTA, -47f, -39f);
            // Outdoors, the perceived temperature equals the outside one.
            Assert.Equal(core.PlayerStats.TEPLOTA, core.PlayerStats.TEPLOTA_OUTSIDE);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
