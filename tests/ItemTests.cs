using System.Linq;
using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 18-20: the inventories, the trader and the workbench, on the start's storage box, bank,
    // mailbox, trader and workbench and the items of its catalog.
    public class ItemTests : EngineTest
    {
        string pointed;

        // Points at the slot that shows the item in an inventory panel (leaving the slot pointed at
        // before) and presses an inventory button on it.
        void Click(A_Inventory inventory, SO_Item_Data item, string button)
        {
            if (pointed != null) Do($"call {pointed} A_UI_ItemSlot.DeSelect");
            pointed = $"{inventory.name}/Slot{inventory._myUI._slots.FindIndex(s => s.ITEM != null && s.ITEM.AID_ITEM_DATA == item)}";
            Do($"call {pointed} A_UI_ItemSlot.Select", "button " + button);
            RunSeconds(0.3f);
        }

        static void TakeBothFoodCans()
        {
            Do("look FoodCan", "button PrimaryAction");
            RunSeconds(0.5f);
            Do("look FoodCan2", "button PrimaryAction");
            RunSeconds(0.5f);
        }

        static void TakeAllFromTheStorageBox()
        {
            Do("look StorageBox", "button PrimaryAction");
            RunSeconds(0.5f);
            Do("call ActiveStorageBox A_Inventory.TakeAll", "button Cancel");
            RunSeconds(1);
        }

        [Fact]
        public void TheBoxIsTakenIntoItsInventoriesWhereWeaponAndArmourAreEquippedPutAwayAndRepaired()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_UI ui = core.UI;
            Do("look StorageBox", "button PrimaryAction");
            RunSeconds(0.5f);
            Assert.Equal(6, ui.ActiveStorageBox.DATA.Count);
            Do("call ActiveStorageBox A_Inventory.TakeAll");
            Assert.Empty(ui.ActiveStorageBox.DATA);
            Assert.Equal(2, ui.PlayerBackpack.GetItemCouns(null, GameData.WaterBottle));
            Assert.Equal(20, ui.GlobalResources.GetItemCouns(null, GameData.Stone));
            Assert.Equal(16, ui.WeaponList.GetItemCouns(null, GameData.PistolAmmo));
            A_ItemData pistol = ui.WeaponList.DATA.Single(d => d.AID_ITEM_DATA == GameData.Pistol);
            A_ItemData vest = ui.ArmorList.DATA.Single(d => d.AID_ITEM_DATA == GameData.Vest);
            Assert.True(pistol.AID_weaponSlotData._active);   // into its empty handgun slot
            Do("button Cancel");
            RunSeconds(1);
            Assert.Null(ui.ActiveStorageBoxInteractGO);
            Assert.False(core.PlayerController._input._showUI);

            Do("key Tab", "call A_UI.ClickGlobalResourcesShow");
            Assert.Contains("_units \"20\"", Show("GlobalResources"));
            Do("call A_UI.ClickWeaponListShow");
            Click(ui.WeaponList, GameData.Pistol, "InvSecondary2");
            Assert.Contains("\"The repair requires 5 pcs Stone you have 20\"", Show("ItemInfoPanel"));
            Click(ui.WeaponList, GameData.Pistol, "InvPrimary");
            Assert.False(pistol.AID_weaponSlotData._active);
            Click(ui.WeaponList, GameData.Pistol, "InvPrimary");
            Assert.True(pistol.AID_weaponSlotData._active);
            Click(ui.WeaponList, GameData.Pistol, "InvSecondary");
            RunSeconds(1);
            Assert.Equal(100, pistol.AID_Durability);
            Assert.Equal(15, ui.GlobalResources.GetItemCouns(null, GameData.Stone));

            Do("call A_UI.ClickArmorListShow");
            Click(ui.ArmorList, GameData.Vest, "InvPrimary");
            Assert.True(vest.AID_Equiped);
            Assert.Equal(10, core.PlayerStats.ARMOR_CurArmor);
            Assert.Equal(5, core.PlayerStats.TEPLOTA_ZimaResist);
            Click(ui.ArmorList, GameData.Vest, "InvPrimary");
            Assert.False(vest.AID_Equiped);
            Assert.Equal(0, core.PlayerStats.ARMOR_CurArmor);
            Click(ui.ArmorList, GameData.Vest, "InvSecondary");
            RunSeconds(1);
            Assert.Equal(100, vest.AID_Durability);
            Assert.Equal(10, ui.GlobalResources.GetItemCouns(null, GameData.Stone));
            Assert.False(ui._craftClickInProgress);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData("StorageBox", "ActiveStorageBox")]
        [InlineData("BankBox", "Bank")]
        [InlineData("PostBox", "MailBox")]
        public void AStackMovesIntoTheOpenedBoxAndOneItemBack(string box, string panel)
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Inventory bag = core.UI.PlayerBackpack;
            var target = (A_Inventory)typeof(A_UI).GetField(panel).GetValue(core.UI);
            TakeBothFoodCans();
            Do($"look {box}", "button PrimaryAction");
            RunSeconds(0.5f);
            Assert.True(target._active);

            Click(bag, GameData.Food, "InvSecondary");
            Assert.Equal(0, bag.GetItemCouns(null, GameData.Food));
            Assert.Equal(2, target.GetItemCouns(null, GameData.Food));
            Click(target, GameData.Food, "InvPrimary");
            Assert.Equal(1, bag.GetItemCouns(null, GameData.Food));
            Assert.Equal(1, target.GetItemCouns(null, GameData.Food));
            if (box == "StorageBox") Assert.Contains(core.UI.ActiveStorageBoxInteractGO.ITEM.DATA, d => d.AID_ITEM_DATA == GameData.Food);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TheTraderBuysTheBottlesSellsFoodForCreditsAndRefusesWithoutThem()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_UI ui = core.UI;
            A_PlayerStats stats = core.PlayerStats;
            TakeAllFromTheStorageBox();
            Do("look Trader", "button PrimaryAction");
            RunSeconds(0.5f);
            Assert.Equal(_inventoryType.Trader, ui._activeType);
            Assert.Contains("(Unfriendly)", ui.UI_ActiveTraderTitle.text);
            Assert.Equal(new[] { GameData.Food, GameData.Medkit }, ui.ActiveTrader.DATA.Select(d => d.AID_ITEM_DATA));

            // A water bottle sells at a third of its price times the trader's rate, 3 a piece; one is bought back.
            Click(ui.PlayerBackpack, GameData.WaterBottle, "InvSecondary");
            Assert.Equal(6, stats.GetCredits());
            Assert.Equal(2, ui.ActiveTraderBuyBack.GetItemCouns(null, GameData.WaterBottle));
            Click(ui.ActiveTraderBuyBack, GameData.WaterBottle, "InvPrimary");
            Assert.Equal(3, stats.GetCredits());
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.WaterBottle));

            // Food costs its price times the rate, 6: refused for 3 credits, bought for 6.
            Click(ui.ActiveTrader, GameData.Food, "InvPrimary");
            Assert.Equal(3, stats.GetCredits());
            Assert.Equal(0, ui.PlayerBackpack.GetItemCouns(null, GameData.Food));
            Assert.Contains("CREDITS", ui.WarningGO_text.text);
            Click(ui.PlayerBackpack, GameData.WaterBottle, "InvPrimary");
            Click(ui.ActiveTrader, GameData.Food, "InvPrimary");
            Assert.Equal(0, stats.GetCredits());
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.Food));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TheWorkbenchCraftsAPlankFromWoodAndStoneAndRefusesWithoutThem()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_UI ui = core.UI;
            Do("look WoodPile", "button PrimaryAction");
            TakeAllFromTheStorageBox();
            Do("look Workbench", "button PrimaryAction");
            RunSeconds(0.5f);
            A_Inventory blueprints = ui.Craft._myInventory;
            Assert.Same(GameData.PlankBlueprint, blueprints.DATA.Single().AID_ITEM_DATA);

            // The blueprint's notes and its own info panel list what it takes against what the player has.
            Click(blueprints, GameData.PlankBlueprint, "InvPrimary");
            string info = Show("CraftInfoPanel");
            Assert.Contains("_name \"WOOD\"", info);
            Assert.Contains(">5</color> / 3", info);
            Assert.Contains(">20</color> / 1", info);
            Assert.True(ui.UI_NOTES._show);
            Assert.Contains(">5</color> / 3", ui.UI_NOTES.DATA[0]._UI_text.text);

            RunSeconds(0.5f);
            Click(blueprints, GameData.PlankBlueprint, "InvSecondary");
            RunSeconds(0.5f);
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.Plank));
            Assert.Equal(2, ui.GlobalResources.GetItemCouns(null, GameData.Wood));
            Assert.Equal(19, ui.GlobalResources.GetItemCouns(null, GameData.Stone));
            Click(blueprints, GameData.PlankBlueprint, "InvSecondary");
            RunSeconds(0.5f);
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.Plank));
            Assert.Contains("DON'T HAVE", ui.WarningGO_text.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
