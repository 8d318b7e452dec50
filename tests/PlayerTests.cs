using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 15 and 16 (survival stats, weather and temperature) and the player's input and controller.
    public class PlayerTests : EngineTest
    {
        [Fact]
        public void StatsFallEatingAndDrinkingRestoreThemAndTheStatsPanelShowsThem()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerStats stats = core.PlayerStats;
            A_Inventory bag = core.UI.PlayerBackpack;
            RunSeconds(70);
            float thirst = stats.SKILLS.ZIZEN;
            Assert.InRange(stats.SKILLS.HLAD, 90f, 99.5f);
            Assert.InRange(thirst, 90f, 99.5f);
            Assert.Contains("FillBar fill 0.9", Show("HUD/HLAD"));

            // The food is eaten where it lies; of the box's bottles the empty one is refused.
            Do("look FoodCan", "button SecondaryAction");
            RunSeconds(0.5f);
            Assert.Equal(stats.SKILLS.maxHLAD, stats.SKILLS.HLAD);
            Assert.Null(GameObject.Find("FoodCan"));
            Assert.Equal(0, bag.GetItemCouns(null, GameData.Food));
            Do("look StorageBox", "button PrimaryAction");
            RunSeconds(0.5f);
            Do("call A_Inventory.TakeAll", "button Cancel");
            RunSeconds(1);
            Do("key Tab", $"call PlayerBackpack/Slot{bag.DATA.FindIndex(d => d.AID_ITEM_DATA == GameData.EmptyBottle)} A_UI_ItemSlot.Select", "button InvPrimary");
            RunSeconds(0.3f);
            Assert.True(stats.SKILLS.ZIZEN < thirst);
            Assert.Equal(1, bag.GetItemCouns(null, GameData.EmptyBottle));
            Do($"call PlayerBackpack/Slot{bag.DATA.FindIndex(d => d.AID_ITEM_DATA == GameData.WaterBottle)} A_UI_ItemSlot.Select", "button InvPrimary");
            Assert.Equal(stats.SKILLS.maxZIZEN, stats.SKILLS.ZIZEN);
            Assert.Equal(1, bag.GetItemCouns(null, GameData.WaterBottle));

            Do("call A_UI.ClickBackPackPlayerStatsShow", "frames 1");
            Assert.Contains("\"100 | 100\"", Show("UI/BP_ZIZEN"));
            Assert.Contains("TITLE \"HLAD\"", Show("HLADRow"));
            Assert.Contains("Basic consume per day: 100", Show("HLADRow"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void DamageKillsAndTheRevivedPlayerHasFullHealth()
        {
            A_PlayerStats stats = NewGame().GAME_CORE.PlayerStats;
            Do("call A_PlayerStats.SetDMG -30");
            Assert.Equal(stats.SKILLS.maxHP - 30, stats.SKILLS.HP);
            Do("call A_PlayerStats.SetDMG -100", "frames 1");
            Assert.True(stats._die);
            RunSeconds(4);
            Assert.False(stats._die);
            Assert.Equal(stats.SKILLS.maxHP, stats.SKILLS.HP);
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
            Assert.True(stats.TEPLOTA < 0);
            float cold = stats.SKILLS.WARM;
            Assert.True(cold < stats.SKILLS.maxWARM);

            Do("enter WarmZone");
            RunSeconds(5);
            Assert.Equal(15, stats.TEPLOTA);
            Assert.True(stats.SKILLS.WARM > cold);
            Do("key Tab", "call A_UI.ClickBackPackPlayerStatsShow", "frames 1");
            Assert.Contains("Perceived temperature: 15", Show("TEPLOTARow"));

            Do("leave WarmZone", "leave SnowBiome");
            Assert.Equal(before, core.BIOME);
            Assert.True(Quaternion.Angle(calm, wind.rotation) > 1f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(_skills.Gather)]
        [InlineData(_skills.Craft)]
        [InlineData(_skills.Combat)]
        [InlineData(_skills.Drive)]
        public void SkillExperienceLevelsTheSkillUp(_skills skill)
        {
            A_PlayerStats stats = NewGame().GAME_CORE.PlayerStats;
            stats.UpdateSkill(null, skill, stats.RequiredExpToNextLV(skill, 1) + 5);
            Assert.Equal(2, stats.GetSkillValue(_item_subFamily.none, skill));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }


        [Fact]
        public void PlayerLevelUpGivesPerkAndCraftPointsAndRefillsStats()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerStats stats = core.PlayerStats;
            int perks = stats.SKILLS.PerkPoints, craft = stats.SKILLS.CraftPoints;
            float maxHP = stats.SKILLS.maxHP;
            stats.SKILLS.HLAD = 10;

            stats.UpdateSkill(null, _skills.PlayerLV, stats.RequiredExpToNextLV(_skills.PlayerLV, 1) - 1);
            Assert.Equal(1, stats.SKILLS.Player_LV);
            stats.UpdateSkill(null, _skills.PlayerLV, 11);

            Assert.Equal(2, stats.SKILLS.Player_LV);
            Assert.Equal(10, stats.SKILLS.PlayerEXP, 1);
            Assert.Equal(perks + core.GAME_SETUP.PerksPointsPerLv, stats.SKILLS.PerkPoints);
            Assert.Equal(craft + core.GAME_SETUP.CraftPointsPerLv, stats.SKILLS.CraftPoints);
            Assert.Equal(maxHP + core.GAME_SETUP.PlayerLvUpHPincrerease, stats.SKILLS.maxHP);
            Assert.Equal(stats.SKILLS.maxHLAD, stats.SKILLS.HLAD);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }


        [Fact]
        public void CreditsSubtractAndReputationRisesByLevelPerFaction()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerStats stats = core.PlayerStats;
            stats.SetCredits(500);
            stats.UpdateCredits(-120);
            Assert.Equal(380, stats.GetCredits());

            SO_Faction faction = stats.GetReputationSOobject(_faction.Snow);
            stats.SetReputationValue(_faction.Snow, 10);
            Assert.Equal(1, stats.GetReputationLv(_faction.Snow));
            stats.SetReputationValue(_faction.Snow, stats.RequiredReputationExpToNextLV(faction, 1));
            Assert.Equal(2, stats.GetReputationLv(_faction.Snow));
            Assert.Equal(1, stats.GetReputationLv(_faction.Desert));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }


        [Theory]
        [InlineData(true, 4, true)]
        [InlineData(true, 3, false)]
        [InlineData(false, 4, false)]
        public void DemoLimitEndsTheGameFromDayFour(bool demo, int day, bool ends)
        {
            A_GameCore core = NewGame().GAME_CORE;
            core.A_CORE.OPTIONS.DEMO = demo;
            core.A_CORE.Day = day;
            EngineLoop.Step();
            Assert.Equal(ends, core.PlayerStats._demoEnded);
            Assert.Equal(ends, core.PlayerStats.SKILLS.HP == 0);
            RunSeconds(12);
            Assert.Equal(ends, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0);
        }

            [Theory]
        [InlineData(A_Core_Logic.Biome.SNOW, true)]
        [InlineData(A_Core_Logic.Biome.FOREST, false)]
        public void WeatherIsPickedByBiomeOnItsTimerAndDrivesTheSky(A_Core_Logic.Biome biome, bool storms)
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Weather weather = core.WEATHER;
            weather.Pocasi_minChangeTime = weather.Pocasi_maxChangeTime = 1;
            core.BIOME = biome;
            var seen = new System.Collections.Generic.HashSet<A_Core_Logic.WeatherType>();
            for (int s = 0; s < 150; s++)
            {
                RunSeconds(1);
                seen.Add(weather.Weather);
                if (weather.Weather == A_Core_Logic.WeatherType.Boure)
                    Assert.Equal(TOD_WeatherManager.AtmosphereType.Fog, weather.WEATHER_Manager.Atmosphere);
                else
                    Assert.Equal(TOD_WeatherManager.AtmosphereType.Clear, weather.WEATHER_Manager.Atmosphere);
            }
            Assert.True(seen.Count > 1);
            Assert.Equal(storms, seen.Contains(A_Core_Logic.WeatherType.Boure));
        }


        [Fact]
        public void TabOpensAndClosesTheInventoryMOpensTheMapCancelClosesIt()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerInput input = core.PlayerController._input;
            Input.PressKey(KeyCode.Tab);
            EngineLoop.Step();
            Assert.True(input._showUI);
            Assert.Equal(_inventoryType.BackPack, core.UI._activeType);
            RunSeconds(1);
            Input.PressKey(KeyCode.Tab);
            EngineLoop.Step();
            Assert.False(input._showUI);
            RunSeconds(1);

            Input.PressKey(KeyCode.M);
            EngineLoop.Step();
            Assert.True(input._showUI);
            Assert.Equal(_inventoryType.WorldMap, core.UI._activeSubType);
            RunSeconds(1);
            Input.PressButton(A_Core_Logic.GetControllerInput(core.A_CORE.OPTIONS.CONTROLLER, A_Core_Logic.ControllersInput.CANCEL, core.A_CORE.OPTIONS.LEFT_HANDED));
            EngineLoop.Step();
            Assert.False(input._showUI);
        }


        [Fact]
        public void ControllerFollowsMovingCrouchZoomAndCursor()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerController controller = core.PlayerController;
            Input.PressKey(KeyCode.W); Input.PressKey(KeyCode.C); Input.PressKey(KeyCode.Mouse1);
            EngineLoop.Step();
            Input.PressKey(KeyCode.W); Input.PressKey(KeyCode.C); Input.PressKey(KeyCode.Mouse1);
            EngineLoop.Step();
            Assert.True(controller.isMoving);
            Assert.True(controller.isCrouched);
            Assert.True(controller.weaponZoom);
            Assert.Equal(controller.AI_TargetCrouched, core.PlayerAI_TAG.transform.localPosition);
            Assert.False(controller._input._showCursor);
            Assert.True(vp_Utility.LockCursor);

            EngineLoop.Run(2);
            Assert.False(controller.isMoving);
            Assert.False(controller.isCrouched);
            Assert.Equal(controller.AI_TargetDefault, core.PlayerAI_TAG.transform.localPosition);
            Input.PressKey(KeyCode.LeftAlt);
            EngineLoop.Step();
            Assert.True(controller._input._showCursor);
            Assert.False(vp_Utility.LockCursor);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }


        [Fact]
        public void TemperatureFollowsTheHour()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Weather weather = core.WEATHER;
            weather.Teplota_minChange = weather.Teplota_maxChange = 0;
            weather.CancelInvoke("ChangeWeather");
            weather.PocasiCurInt = 0;
            core.BIOME = A_Core_Logic.Biome.FOREST;
            core.A_CORE.TOD_SKY.Cycle.Hour = 12;
            RunSeconds(12);
            Assert.Equal(10, core.PlayerStats.TEPLOTA);

            core.A_CORE.TOD_SKY.Cycle.Hour = 0.2f;
            EngineLoop.Run(2);
            Assert.Equal(-40, core.PlayerStats.TEPLOTA);
            Assert.Equal(-40, core.PlayerStats.TEPLOTA_OUTSIDE);

            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
