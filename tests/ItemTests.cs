/*
 * Tests the player's inventories, the storage, bank and mail boxes, the traders and the workbench.
 * Click finds the UI slot that shows an item, selects it through a command naming its parent and
 * slot objects, then sends a key or inventory button to the selected slot. Presses act on the open
 * panels: in the backpack InvSecondary moves a whole stack into an open box or sells it to an open
 * trader, InvPrimary moves, buys or equips one. Credits, stone and wood are traced from the box's
 * contents, piles and trades through to each assertion.
 */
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
        // Clicks the slot that shows the item in an inventory panel (which leaves the slot selected before)
        // and presses an inventory button (or keys) on it.
        static void Click(A_Inventory inventory, SO_Item_Data item, string press)
        {
            // Matches the first slot whose item's data is the given item; if no slot shows it,
            // slot is null and the next line throws.
            A_UI_ItemSlot slot = inventory._myUI._slots.Find(s => s.ITEM != null && s.ITEM.AID_ITEM_DATA == item);
            // The slot is addressed as parent/slot, for example GlobalResources/Slot0.
            Do($"call {slot.transform.parent.name}/{slot.name} A_UI_ItemSlot.Select", press);
            // Gives the press time to take effect before the caller asserts.
            RunSeconds(0.3f);
        }

        /// <summary>
        /// The two cans end up as one backpack stack of 2 food.
        /// </summary>
        static void TakeBothFoodCans()
        {
            Do("look FoodCan", "button PrimaryAction");
            RunSeconds(0.5f);
            Do("look FoodCan2", "button PrimaryAction");
            RunSeconds(0.5f);
        }

        static void OpenTrader(string name)
        {
            Do("look " + name, "button PrimaryAction");
            RunSeconds(0.5f);
        }

        /// <summary>
        /// The box's contents are two water bottles, stone, the pistol, its ammo and the vest;
        /// Cancel closes the box afterwards.
        /// </summary>
        static void TakeAllFromTheStorageBox()
        {
            Do("look StorageBox", "button PrimaryAction");
            RunSeconds(0.5f);
            Do("call A_Inventory.TakeAll", "button Cancel");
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
            Do("call A_Inventory.TakeAll");   // the box's take-all button
            Assert.Empty(ui.ActiveStorageBox.DATA);
            // Each entry goes to the list of its kind: bottles to the backpack, stone to the
            // resource store, ammo to the weapon list.
            Assert.Equal(2, ui.PlayerBackpack.GetItemCouns(null, GameData.WaterBottle));
            Assert.Equal(20, ui.GlobalResources.GetItemCouns(null, GameData.Stone));
            Assert.Equal(16, ui.WeaponList.GetItemCouns(null, GameData.PistolAmmo));
            A_ItemData pistol = ui.WeaponList.DATA.Single(d => d.AID_ITEM_DATA == GameData.Pistol);
            A_ItemData vest = ui.ArmorList.DATA.Single(d => d.AID_ITEM_DATA == GameData.Vest);
            Assert.True(pistol.AID_weaponSlotData._active);   // into its empty handgun slot
            Do("button Cancel");
            RunSeconds(1);
            // Closing the box clears its interact object and returns the input from the UI to the
            // game.
            Assert.Null(ui.ActiveStorageBoxInteractGO);
            Assert.False(core.PlayerController._input._showUI);

            // In hand the pistol is reloaded from its ammo; put away, its ammo hides from the HUD.
            Do("key Alpha1", "button Reload");
            RunSeconds(1.5f);
            // The magazine holds 8; of the 16 rounds taken, 8 stay in the inventory.
            Assert.Contains("UI_AmmoUnits \"008 | 008\"", Show("HUD"));
            Assert.Contains("UI_AmmoUnitsInInventory \"008\"", Show("HUD"));
            // Backspace puts the weapon away, and Alpha1 below takes it back for the list tests.
            Do("key Backspace", "frames 2");
            Assert.DoesNotContain("008", Show("HUD"));
            Do("key Alpha1", "frames 2");

            // The backpack's tabs show its lists; a resource shows no prices, the bottle's left behind.
            Do("key Tab", "frames 20");
            Assert.Contains("VALUE_One", Show("ItemInfoPanel"));
            // The resource store's first slot is the stone, 20 units.
            Do("call A_UI.ClickGlobalResourcesShow", "call GlobalResources/Slot0 A_UI_ItemSlot.Select");
            Assert.Contains("_units \"20\"", Show("GlobalResources"));
            Assert.DoesNotContain("VALUE_", Show("ItemInfoPanel"));
            Do("call A_UI.ClickWeaponListShow");
            // InvSecondary2 shows the repair's cost before anything is repaired.
            Click(ui.WeaponList, GameData.Pistol, "button InvSecondary2");
            Assert.Contains("\"The repair requires 5 pcs Stone you have 20\"", Show("ItemInfoPanel"));
            Assert.Contains("\"10 x 1\"", Show("ItemInfoPanel"));   // its damage times its ammo's
            // InvPrimary toggles the pistol: pressed twice it is put away and equipped again.
            Click(ui.WeaponList, GameData.Pistol, "button InvPrimary");
            Assert.False(pistol.AID_weaponSlotData._active);
            Assert.DoesNotContain("008", Show("HUD"));   // put away from the list, it leaves the hand
            Click(ui.WeaponList, GameData.Pistol, "button InvPrimary");
            Assert.True(pistol.AID_weaponSlotData._active);
            // The repair restores durability to 100 for 5 stone: 20 becomes 15.
            Click(ui.WeaponList, GameData.Pistol, "button InvSecondary");
            RunSeconds(1);
            Assert.Equal(100, pistol.AID_Durability);
            Assert.Equal(15, ui.GlobalResources.GetItemCouns(null, GameData.Stone));

            Do("call A_UI.ClickArmorListShow");
            // Wearing the vest gives 10 armour and 5 cold resistance; taking it off returns armour
            // to 0.
            Click(ui.ArmorList, GameData.Vest, "button InvPrimary");
            Assert.True(vest.AID_Equiped);
            Assert.DoesNotContain("Damage", Show("ItemInfoPanel"));   // the pistol's stats hide with their group
            Assert.Equal(10, core.PlayerStats.ARMOR_CurArmor);
            Assert.Equal(5, core.PlayerStats.TEPLOTA_ZimaResist);
            Click(ui.ArmorList, GameData.Vest, "button InvPrimary");
            Assert.False(vest.AID_Equiped);
            Assert.Equal(0, core.PlayerStats.ARMOR_CurArmor);
            // The vest's repair also costs 5 stone: 15 becomes 10.
            Click(ui.ArmorList, GameData.Vest, "button InvSecondary");
            RunSeconds(1);
            Assert.Equal(100, vest.AID_Durability);
            Assert.Equal(10, ui.GlobalResources.GetItemCouns(null, GameData.Stone));
            // The craft click flag is cleared once the repairs are done.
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
            // Reads the public A_UI field named by the case; the cast requires it to be an
            // inventory.
            var target = (A_Inventory)typeof(A_UI).GetField(panel).GetValue(core.UI);
            TakeBothFoodCans();
            Do($"look {box}", "button PrimaryAction");
            RunSeconds(0.5f);
            Assert.True(target._active);

            // InvSecondary moves the whole stack of 2 into the open box.
            Click(bag, GameData.Food, "button InvSecondary");
            Assert.Equal(0, bag.GetItemCouns(null, GameData.Food));
            Assert.Equal(2, target.GetItemCouns(null, GameData.Food));
            // InvPrimary in the box moves a single item back, leaving 1 on each side.
            Click(target, GameData.Food, "button InvPrimary");
            Assert.Equal(1, bag.GetItemCouns(null, GameData.Food));
            Assert.Equal(1, target.GetItemCouns(null, GameData.Food));
            // The storage box's contents are also held by its world object's item, so the food
            // shows there too.
            if (box == "StorageBox") Assert.Contains(core.UI.ActiveStorageBoxInteractGO.ITEM.DATA, d => d.AID_ITEM_DATA == GameData.Food);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The box keeps what it holds, a taken pile and a planted seed stay taken across a continue.
        [Fact]
        public void TheBoxPileAndSeedKeepWhatWasDoneToThemAcrossAContinue()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Do("look FoodCan", "button PrimaryAction");
            RunSeconds(0.5f);
            Do("look StorageBox", "button PrimaryAction");
            RunSeconds(0.5f);
            Do("call A_Inventory.TakeAll");
            Click(core.UI.PlayerBackpack, GameData.Food, "button InvSecondary");
            // Before the save: the box holds only the food, the stone pile is taken and a carrot
            // seed is carried and planted in the first field slot.
            Do("button Cancel", "look StonePile", "button PrimaryAction", "look CarrotSeed", "button SecondaryAction", "look FieldSlot0", "button PrimaryAction", "frames 30");

            // Going back to the main menu saves; continue loads that save.
            core = SaveAndContinue();
            Do("look StorageBox", "button PrimaryAction");
            RunSeconds(0.5f);
            Assert.Same(GameData.Food, Assert.Single(core.UI.ActiveStorageBox.DATA).AID_ITEM_DATA);
            // Repeats the pile and seed steps after loading: both were taken, so nothing more
            // happens.
            Do("button Cancel", "look StonePile", "button PrimaryAction", "look CarrotSeed", "button SecondaryAction", "look FieldSlot1", "button PrimaryAction", "frames 30");
            // 20 from the box plus 5 from the pile before the save; an untaken pile would have
            // made 30.
            Assert.Equal(25, core.UI.GlobalResources.GetItemCouns(null, GameData.Stone));
            // Field slot 1 still holds its empty slot item, so no second seed was planted.
            Assert.Same(GameData.FieldSlot, Find<A_FieldBox>().PLANTS_SLOTS[1].INTERACT.ITEM.ITEM_DATA);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TheTraderBuysTheBottlesSellsFoodForCreditsAndRefusesWithoutThem()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_UI ui = core.UI;
            A_PlayerStats stats = core.PlayerStats;
            TakeAllFromTheStorageBox();
            OpenTrader("Trader");
            Assert.Equal(_inventoryType.Trader, ui._activeType);
            Assert.Equal("SHOP - Forest (Unfriendly)", ui.UI_ActiveTraderTitle.text);
            // The trader's stock holds food and a medkit, in this order.
            Assert.Equal(new[] { GameData.Food, GameData.Medkit }, ui.ActiveTrader.DATA.Select(d => d.AID_ITEM_DATA));

            // A water bottle sells at a third of its price times the trader's rate, 3 a piece; one is bought back.
            Click(ui.PlayerBackpack, GameData.WaterBottle, "button InvSecondary");
            Assert.Equal(6, stats.GetCredits());
            // Sold bottles wait in the buy-back list, from which InvPrimary buys one back at its
            // sale price, 3.
            Assert.Equal(2, ui.ActiveTraderBuyBack.GetItemCouns(null, GameData.WaterBottle));
            Click(ui.ActiveTraderBuyBack, GameData.WaterBottle, "button InvPrimary");
            Assert.Equal(3, stats.GetCredits());
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.WaterBottle));

            // Food costs its price times the rate, 6: refused for 3 credits, bought for 6.
            Click(ui.ActiveTrader, GameData.Food, "button InvPrimary");
            Assert.Equal(3, stats.GetCredits());
            Assert.Equal(0, ui.PlayerBackpack.GetItemCouns(null, GameData.Food));
            Assert.Contains("CREDITS", ui.WarningGO_text.text);
            // Selling the remaining bottle brings 3 + 3 = 6, enough for the food, leaving 0.
            Click(ui.PlayerBackpack, GameData.WaterBottle, "button InvPrimary");
            Click(ui.ActiveTrader, GameData.Food, "button InvPrimary");
            Assert.Equal(0, stats.GetCredits());
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.Food));

            // With no credits left, a bottle sold is not bought back.
            Click(ui.ActiveTraderBuyBack, GameData.WaterBottle, "button InvPrimary");
            Assert.Equal(0, stats.GetCredits());
            Assert.Equal(0, ui.PlayerBackpack.GetItemCouns(null, GameData.WaterBottle));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TheSecondTraderRefusesAPlayerBelowItsReputationAndServesOnceTheWoodQuestRaisesIt()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_UI ui = core.UI;
            TakeAllFromTheStorageBox();
            OpenTrader("Trader2");
            Assert.Equal("SHOP - Forest (Neutral)", ui.UI_ActiveTraderTitle.text);
            Click(ui.PlayerBackpack, GameData.WaterBottle, "button InvSecondary");   // sold for 6 credits
            // The neutral trader refuses on reputation, not on credits: the player holds the 6
            // credits from the bottles.
            Click(ui.ActiveTrader, GameData.Food, "button InvPrimary");
            Assert.Contains("REPUTATION", ui.WarningGO_text.text);
            Assert.Equal(0, ui.PlayerBackpack.GetItemCouns(null, GameData.Food));

            // The wood notice's quest is accepted and completed by taking the wood pile, raising
            // the Forest reputation to level 2.
            Do("button Cancel", "frames 60", "look GetWoodNotice", "button PrimaryAction", "frames 70", "look WoodPile", "button PrimaryAction", "frames 30");
            Assert.Equal(2, core.PlayerStats.GetReputationLv(_faction.Forest));
            OpenTrader("Trader2");
            // Now the food is bought for the 6 credits.
            Click(ui.ActiveTrader, GameData.Food, "button InvPrimary");
            Assert.Equal(0, core.PlayerStats.GetCredits());
            Assert.Equal(2, ui.PlayerBackpack.GetItemCouns(null, GameData.Food));   // the quest's and the one bought
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void AClosedTradersSlotsHideAndTheBackpacksNextPressActsOnTheBackpackAlone()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_UI ui = core.UI;
            TakeAllFromTheStorageBox();
            OpenTrader("Trader");
            Click(ui.PlayerBackpack, GameData.WaterBottle, "button InvSecondary");
            // Only selects the trader's food; no purchase key is sent.
            Click(ui.ActiveTrader, GameData.Food, "frames 1");   // selected, not bought
            Do("button Cancel");
            RunSeconds(1);
            Assert.DoesNotContain("ActiveTrader", Show("UI"));

            // The backpack opens on its first slot, the empty bottle, which is not drunk; the food stays the trader's.
            Do("key Tab", "frames 20", "button InvPrimary", "frames 20");
            // Credits still at 6 show that the trader's selected food was not bought.
            Assert.Equal(6, core.PlayerStats.GetCredits());
            Assert.Equal(0, ui.PlayerBackpack.GetItemCouns(null, GameData.Food));
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.EmptyBottle));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void APadsActionButtonTakesAllFromTheOpenBoxAndThenClosesIt()
        {
            A_GameCore core = NewGame().GAME_CORE;
            // Connects a pad and gives the game time to switch to it while the box is open.
            Do("look StorageBox", "button PrimaryAction", "frames 30", "joystick Controller (Xbox One For Windows)", "frames 150");
            // The pad's action button takes everything from the box; the UI stays shown until the
            // next press closes it.
            Do("button PrimaryAction", "frames 30");
            Assert.Empty(core.UI.ActiveStorageBox.DATA);
            Assert.Equal(2, core.UI.PlayerBackpack.GetItemCouns(null, GameData.WaterBottle));
            Assert.True(core.PlayerController._input._showUI);
            Do("button PrimaryAction", "frames 30");
            Assert.False(core.PlayerController._input._showUI);
            // (the pad's cursor calls Windows' SetCursorPos, which throws elsewhere: README's limits)
        }

        [Fact]
        public void TheWorkbenchCraftsAPlankFromWoodAndStoneAndRefusesWithoutThem()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_UI ui = core.UI;
            // The pile gives 5 wood and the box 20 stone, the amounts the plank's cost is checked
            // against.
            Do("look WoodPile", "button PrimaryAction");
            TakeAllFromTheStorageBox();
            Do("look Workbench", "button PrimaryAction");
            RunSeconds(0.5f);
            A_Inventory blueprints = ui.Craft._myInventory;
            Assert.Equal(new[] { GameData.PlankBlueprint, GameData.VestBlueprint }, blueprints.DATA.Select(d => d.AID_ITEM_DATA));

            // The blueprint's notes and its own info panel list what it takes against what the player has.
            Click(blueprints, GameData.PlankBlueprint, "button InvPrimary");
            string info = Show("CraftInfoPanel");
            Assert.Contains("_name \"WOOD\"", info);
            // What the player has is the first number and what the plank needs the second: 5 wood
            // against 3, and 20 stone against 1.
            Assert.Contains(">5</color> / 3", info);
            Assert.Contains(">20</color> / 1", info);
            Assert.True(ui.UI_NOTES._show);
            Assert.Contains(">5</color> / 3", ui.UI_NOTES.DATA[0]._UI_text.text);

            RunSeconds(0.5f);
            // Crafting makes one plank for 3 wood and 1 stone: wood 5 becomes 2, stone 20 becomes
            // 19.
            Click(blueprints, GameData.PlankBlueprint, "button InvSecondary");
            RunSeconds(0.5f);
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.Plank));
            Assert.Equal(2, ui.GlobalResources.GetItemCouns(null, GameData.Wood));
            Assert.Equal(19, ui.GlobalResources.GetItemCouns(null, GameData.Stone));
            // With 2 wood left against the 3 needed, the second craft is refused and the plank
            // count stays 1.
            Click(blueprints, GameData.PlankBlueprint, "button InvSecondary");
            RunSeconds(0.5f);
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.Plank));
            Assert.Contains("DON'T HAVE", ui.WarningGO_text.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void APlankIsScrappedForWoodAndCraftXPAndDroppedFoodLiesInTheWorldOnARecordUntilTakenBack()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_UI ui = core.UI;
            // True while the world's props hold an entry marked as dropped with the food's ID.
            bool Recorded() => core.ENV.WORLD_PROPS.Exists(p => p.SAVE_itsDropedProps && p.SAVE_ID == GameData.Food.ID);
            Do("look WoodPile", "button PrimaryAction", "look StonePile", "button PrimaryAction");
            TakeBothFoodCans();
            Do("look Workbench", "button PrimaryAction");
            RunSeconds(0.5f);
            // The plank takes 3 of the pile's 5 wood, leaving 2.
            Click(ui.Craft._myInventory, GameData.PlankBlueprint, "button InvSecondary");
            Do("button Cancel");
            RunSeconds(1);
            Do("key Tab");
            RunSeconds(0.3f);

            // Scrapped with the run key held (Shift+Q): its 2 wood back and a point of craft XP.
            Click(ui.PlayerBackpack, GameData.Plank, "key LeftShift Q");
            RunSeconds(1);
            Assert.Equal(0, ui.PlayerBackpack.GetItemCouns(null, GameData.Plank));
            // The scrap returns 2 wood to the 2 left: 4.
            Assert.Equal(4, ui.GlobalResources.GetItemCouns(null, GameData.Wood));
            Assert.Equal(1, core.PlayerStats.SKILLS.CraftEXP);

            // The food stack dropped lies before the player, recorded among the world's props, and is taken back.
            Click(ui.PlayerBackpack, GameData.Food, "button InvSecondary");
            Assert.Equal(0, ui.PlayerBackpack.GetItemCouns(null, GameData.Food));
            Assert.Equal(2, GameObject.Find("Food(Clone)").GetComponent<A_Item>().Units);
            Assert.True(Recorded());
            Do("key Tab");
            RunSeconds(1);
            // Taking the dropped food back returns both units to the backpack and removes its
            // record.
            Do("look Food(Clone)", "button PrimaryAction");
            RunSeconds(1);
            Assert.Equal(2, ui.PlayerBackpack.GetItemCouns(null, GameData.Food));
            Assert.False(Recorded());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TheVestIsLearnedForCraftPointsAndCraftedFromAPlankAndStoneIntoTheMailboxWhenTheArmourListIsFull()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_UI ui = core.UI;
            var skills = core.PlayerStats.SKILLS;
            A_Inventory blueprints = ui.Craft._myInventory;
            TakeAllFromTheStorageBox();   // the box's vest fills the armour list's one slot
            // Stone is 20 from the box plus 5 from the pile, 25; wood is 5.
            Do("look WoodPile", "button PrimaryAction", "look StonePile", "button PrimaryAction", "look Workbench", "button PrimaryAction");
            RunSeconds(0.5f);

            // Learning costs 2 craft points; the player starts with 1.
            Click(blueprints, GameData.VestBlueprint, "button InvPrimary");
            Assert.Contains("UI_LearnButtonsValue \"COST 2 POINT\"", Show("Craft"));
            // With 1 point against a cost of 2, nothing is learned and a warning is shown.
            Click(blueprints, GameData.VestBlueprint, "button InvSecondary");
            Assert.Empty(skills.learnedBP);
            Assert.Contains("ENOUGH", ui.WarningGO_text.text);

            // The two takes completed the collect goal (3 perk points): its perks give 5 craft points, and the vest is learned.
            Do("button Cancel", "frames 60", "button Inventory", "frames 40", "call A_UI.ClickBackPackPlayerPerksShow",
                "call PlayerPerks/Slot0 A_UI_ItemSlot.Select", "key Mouse0", "frames 20", "call PlayerPerks/Slot1 A_UI_ItemSlot.Select", "key Mouse0", "frames 20",
                "button Inventory", "frames 40", "look Workbench", "button PrimaryAction");
            RunSeconds(4);
            Click(blueprints, GameData.VestBlueprint, "button InvSecondary");
            Assert.Equal(new[] { "VestBlueprint" }, skills.learnedBP);
            // Points: the starting 1 plus the perks' 5, less the 2 spent on learning, make 4.
            Assert.Equal(4, ui.Craft.GetCurrentCraftPoinst());
            Assert.Contains("LEARNED", ui.WarningGO_text.text);

            // It takes a plank from the backpack and stone from the store: refused without the plank.
            RunSeconds(4);
            Click(blueprints, GameData.VestBlueprint, "button InvSecondary");
            Assert.Contains("DON'T HAVE", ui.WarningGO_text.text);
            // The plank costs 1 stone and 3 wood: stone 25 becomes 24.
            Click(blueprints, GameData.PlankBlueprint, "button InvSecondary");
            RunSeconds(0.5f);
            Assert.Equal(1, ui.PlayerBackpack.GetItemCouns(null, GameData.Plank));
            Assert.Equal(24, ui.GlobalResources.GetItemCouns(null, GameData.Stone));
            RunSeconds(4);
            // The vest takes the plank and 2 stone: 24 becomes 22. The armour list's one slot
            // already holds the box's vest, so the new vest goes to the mailbox with a full
            // warning.
            Click(blueprints, GameData.VestBlueprint, "button InvSecondary");
            RunSeconds(0.5f);
            Assert.Equal(0, ui.PlayerBackpack.GetItemCouns(null, GameData.Plank));
            Assert.Equal(22, ui.GlobalResources.GetItemCouns(null, GameData.Stone));
            Assert.Single(ui.ArmorList.DATA);
            Assert.Contains(ui.MailBox.DATA, d => d.AID_ITEM_DATA == GameData.Vest);
            Assert.Contains("FULL", ui.WarningGO_text.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
