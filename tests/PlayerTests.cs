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
    }
}
