using System.Collections.Generic;
using System.Reflection;
using A_Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : EngineTest
    {
        // A new game with the player out of the water (the start puts it at 0, below the water level).
        static A_GameCore Game()
        {
            A_GameCore core = NewGame().GAME_CORE;
            core.PLAYER.transform.position = new Vector3(0, 60, 0);
            RunSeconds(3);
            return core;
        }

        static SO_Item_Data Item(_item_Family family, _wo_actionSystemName action, float hlad = 0, float zizen = 0)
        {
            var data = ScriptableObject.CreateInstance<SO_Item_Data>();
            data._itemFamily = family;
            data.MAT_Bonus = ScriptableObject.CreateInstance<SO_ItemMaterialBonus>();
            data.MAT_Bonus.Hlad = hlad;
            data.MAT_Bonus.Zizen = zizen;
            data.InteractObject_Action = new List<_wo_interact_action> { new _wo_interact_action { _sysName = action, _key = _input_key.primary } };
            return data;
        }

        static A_Interact WorldItem(SO_Item_Data data)
        {
            var go = new GameObject("WorldItem");
            var item = go.AddComponent<A_Item>();
            item.ITEM_DATA = data;
            item.Units = 1;
            var interact = go.AddComponent<A_Interact>();
            EngineLoop.Step();
            return interact;
        }

        static void Trigger(MonoBehaviour trigger, string message, A_GameCore core)
        {
            Collider c = core.PLAYER.GetComponent<Collider>() ?? core.PLAYER.AddComponent<CapsuleCollider>();
            trigger.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(trigger, new object[] { c });
        }

        [Fact]
        public void SurvivalStatsFallOverTimeDamageKillsAndReviveRestores()
        {
            A_GameCore core = Game();
            A_PlayerStats stats = core.PlayerStats;
            stats.HLAD_perDay = stats.ZIZEN_perDay = stats.UNAVA_perDay = 100;
            RunSeconds(70);
            Assert.InRange(stats.SKILLS.HLAD, 1, 99.9f);
            Assert.InRange(stats.SKILLS.ZIZEN, 1, 99.9f);
            Assert.InRange(stats.SKILLS.UNAVA, 1, 99.9f);

            stats.SetDamageToUFPS(30, false, null);
            EngineLoop.Step();
            Assert.InRange(stats.SKILLS.HP, 60f, 70f);

            int credits = stats.GetCredits();
            stats.UpdateCredits(250);
            Assert.Equal(credits + 250, stats.GetCredits());

            stats.SetDMG(-100);
            EngineLoop.Step();
            Assert.True(stats._die);
            RunSeconds(4);
            Assert.False(stats._die);
            Assert.Equal(stats.SKILLS.maxHP, stats.SKILLS.HP);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void BiomeTriggerAndWarmZoneDriveTemperatureIntoPlayerStats()
        {
            A_GameCore core = Game();
            var snow = new GameObject("Snow").AddComponent<A_BiomeChangeTrigger>();
            snow.ENTERED_BIOME = A_Core_Logic.Biome.SNOW;
            A_Core_Logic.Biome before = core.BIOME;
            float warm = core.PlayerStats.TEPLOTA;

            Trigger(snow, "OnTriggerEnter", core);
            EngineLoop.Step();
            Assert.Equal(A_Core_Logic.Biome.SNOW, core.BIOME);
            Assert.True(core.PlayerStats.TEPLOTA <= warm - 20);

            var fire = new GameObject("Fire").AddComponent<A_TeplotaTriggerBonus>();
            fire._warmZone = true;
            fire.TEPLOTA_Bonus = 15;
            Trigger(fire, "OnTriggerEnter", core);
            EngineLoop.Step();
            Assert.Equal(15, core.PlayerStats.TEPLOTA);
            Trigger(fire, "OnTriggerExit", core);

            Trigger(snow, "OnTriggerExit", core);
            EngineLoop.Step();
            Assert.Equal(before, core.BIOME);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void EatingDrinkingAndTakingThroughCompileActions()
        {
            A_GameCore core = Game();
            A_PlayerStats stats = core.PlayerStats;
            stats.SKILLS.HLAD = stats.SKILLS.ZIZEN = 40;

            A_Interact food = WorldItem(Item(_item_Family.none, _wo_actionSystemName.Eat, hlad: 30));
            Input.PressButton("PrimaryAction");
            core.PLAYER_INTERACT.CompileActions(null, food);
            Assert.Equal(70, stats.SKILLS.HLAD, 1);

            A_Interact water = WorldItem(Item(_item_Family.none, _wo_actionSystemName.Drink, zizen: 25));
            Input.PressButton("PrimaryAction");
            core.PLAYER_INTERACT.CompileActions(null, water);
            Assert.Equal(65, stats.SKILLS.ZIZEN, 1);

            SO_Item_Data stone = Item(_item_Family.none, _wo_actionSystemName.Take);
            A_Interact res = WorldItem(stone);
            Input.PressButton("PrimaryAction");
            core.PLAYER_INTERACT.CompileActions(null, res);
            RunSeconds(1);
            Assert.Contains(core.UI.PlayerBackpack.DATA, d => d.AID_ITEM_DATA == stone);
            Assert.True(res == null);

        }
            [Fact]
        public void SleepPassesHoursAtSleepSpeedAndWakeUpRestoresFatigue()
        {
            A_GameCore core = Game();
            A_PlayerStats stats = core.PlayerStats;
            stats.SKILLS.UNAVA = 20;
            float hour = core.A_CORE.TOD_SKY.Cycle.Hour;

            stats.CallSleep(null);
            Assert.True(stats._sleep);
            Assert.Equal(core.GAME_SETUP.Weather_SleepDayLenght, core.A_CORE.TOD_TIME.DayLengthInMinutes);
            RunSeconds(core.GAME_SETUP.Weather_SleepDayLenght * 60f * stats._curSleepHours / 24f + 1f);

            Assert.False(stats._sleep);
            Assert.Equal(stats.SKILLS.maxUNAVA, stats.SKILLS.UNAVA);
            Assert.Equal(core.GAME_SETUP.Weather_NormalDayLenght, core.A_CORE.TOD_TIME.DayLengthInMinutes);
            Assert.InRange((core.A_CORE.TOD_SKY.Cycle.Hour - hour + 24f) % 24f, stats._curSleepHours, stats._curSleepHours + 1f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(_skills.Gather)]
        [InlineData(_skills.Craft)]
        [InlineData(_skills.Combat)]
        [InlineData(_skills.Drive)]
        public void SkillExperienceLevelsTheSkillUp(_skills skill)
        {
            A_PlayerStats stats = Game().PlayerStats;
            stats.UpdateSkill(null, skill, stats.RequiredExpToNextLV(skill, 1) + 5);
            Assert.Equal(2, stats.GetSkillValue(_item_subFamily.none, skill));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void PlayerLevelUpGivesPerkAndCraftPointsAndRefillsStats()
        {
            A_GameCore core = Game();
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
            A_GameCore core = Game();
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
            A_GameCore core = Game();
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
            A_GameCore core = Game();
            A_Weather weather = core.WEATHER;
            weather.Pocasi_minChangeTime = weather.Pocasi_maxChangeTime = 1;
            core.BIOME = biome;
            var seen = new HashSet<A_Core_Logic.WeatherType>();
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
        public void TemperatureFollowsHourInteriorsAndWornItems()
        {
            A_GameCore core = Game();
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

            var house = new GameObject("House").AddComponent<A_TeplotaTriggerBonus>();
            house._insideInterier = true;
            house.TEPLOTA_Bonus = 20;
            Trigger(house, "OnTriggerEnter", core);
            EngineLoop.Run(2);
            Assert.True(weather.insideInterier);
            Assert.Equal(-20, core.PlayerStats.TEPLOTA);
            Trigger(house, "OnTriggerExit", core);

            SO_Item_Data coat = Item(_item_Family.none, _wo_actionSystemName.Take);
            coat.MAT_Bonus.ZimaResist = 12;
            A_ItemData worn = coat.CreateNewItemDataFromSO(core);
            worn.AID_Equiped = true;
            core.AMMO.EquipmentList.Add(worn);
            EngineLoop.Run(2);
            Assert.False(weather.insideInterier);
            Assert.Equal(core.GAME_SETUP.GAME_useChladPostih ? 12 : 0, core.PlayerStats.TEPLOTA_CurResist);
            Assert.Equal(12, core.PlayerStats.TEPLOTA_ZimaResist);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TabOpensAndClosesTheInventoryMOpensTheMapCancelClosesIt()
        {
            A_GameCore core = Game();
            A_PlayerInput input = core.PLAYER.GetComponent<A_PlayerInput>();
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
            A_GameCore core = Game();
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
        public void HudAndBackpackStatsShowThePlayersValues()
        {
            A_GameCore core = Game();
            A_PlayerStats stats = core.PlayerStats;
            stats.SetCredits(321);
            stats.SKILLS.HP = stats.SKILLS.maxHP / 2;
            var element = new GameObject("HP info").AddComponent<A_BackPackPlayerStatsElement>();
            element.TYPE = A_BackPackPlayerStatsElement.A_PlayerStatsValue.HP;
            element.NAME = "Health";
            element.TITLE = element.gameObject.AddComponent<UnityEngine.UI.Text>();
            element.DESCRIPTION = new GameObject("desc").AddComponent<UnityEngine.UI.Text>();
            EngineLoop.Run(2);
            core.UI_STATS.BackPackUIShowed();

            Assert.Equal("321", core.UI_STATS.CREDIST.text);
            Assert.Equal(0.5f, core.UI_STATS.HP.FillBar.fillAmount, 2);
            Assert.Equal(stats.SKILLS.HP.ToString("F0") + " | " + stats.SKILLS.maxHP, core.UI_STATS.BP_HP.ValueA.text);
            Assert.Equal("Health", element.TITLE.text);
            Assert.NotEqual("", element.DESCRIPTION.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void WindWaterAudioFlagsAndDayNightLightsRun()
        {
            A_GameCore core = Game();
            Assert.NotNull(Find<A_WaterWindAudio>()); Assert.NotNull(Find<A_WorldWind>()); Assert.NotNull(Find<A_WindFlag>()); Assert.NotNull(Find<A_DayNightLightProps>());
            core.BIOME = A_Core_Logic.Biome.SNOW;
            RunSeconds(3);
            core.A_CORE.TOD_SKY.Cycle.Hour = 23;
            RunSeconds(3);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
