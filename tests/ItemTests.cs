using System.Collections.Generic;
using System.Linq;
using A_Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ItemTests : EngineTest
    {
        static SO_Item_Data Item(string name, _item_Family family = _item_Family.none, int stack = 5, int price = 10)
        {
            var item = ScriptableObject.CreateInstance<SO_Item_Data>();
            item._systemName = name;
            item._itemFamily = family;
            item.StackLimit = stack;
            item.PriceBuy = price;
            return item;
        }

        static A_ItemData Add(A_Inventory inv, SO_Item_Data item, int units)
        {
            A_ItemData data = item.CreateNewItemDataFromSO(inv.CORE);
            inv.AddToInventory(false, data, 0, units);
            return data;
        }

        // The slots an inventory's UI shows, as its panel in the scene holds them.
        static void GiveSlots(A_Inventory inv, int count)
        {
            for (int i = 0; i < count; i++)
            {
                var slot = new GameObject(inv.name + "Slot" + i).AddComponent<A_UI_ItemSlot>();
                SceneFill.Fill(slot);
                inv._myUI._slots.Add(slot);
            }
        }

        [Fact]
        public void InventoryStacksCountsRemovesAndRefusesWhenFull()
        {
            var game = NewGame();
            A_Inventory bag = game.GAME_CORE.UI.PlayerBackpack;
            bag.DATA.Clear();
            bag._curAvailableSlots = 2;
            var wood = Item("Wood", stack: 5);
            var stone = Item("Stone", stack: 5);

            Add(bag, wood, 3);
            Add(bag, wood, 2);
            Assert.Single(bag.DATA);
            Assert.Equal(5, bag.DATA[0].AID_Units);
            Add(bag, wood, 4);
            Assert.Equal(2, bag.DATA.Count);
            Assert.Equal(9, bag.GetItemCouns(null, wood));

            Assert.False(bag.itsFreeSpace(stone.CreateNewItemDataFromSO(game.GAME_CORE), 1));
            Assert.True(bag.itsFreeSpace(wood.CreateNewItemDataFromSO(game.GAME_CORE), 1));

            bag.RemoveItem(false, bag.DATA[1], 1, 1);
            Assert.Equal(8, bag.GetItemCouns(null, wood));
            bag.RemoveItem(false, bag.DATA[1], 1);
            Assert.Single(bag.DATA);
            Assert.True(bag.itsFreeSpace(stone.CreateNewItemDataFromSO(game.GAME_CORE), 1));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
        // A trader as the scene holds one: its storage-box interactable and its commodities.
        static A_Trader Trader(A_GameCore core, params SO_Item_Data[] goods)
        {
            var go = new GameObject("Trader");
            var box = go.AddComponent<A_InteractOpenCloseStorageBox>();
            box.CORE = core;
            box.ITEM = go.AddComponent<A_Item>();
            box.ITEM.ITEM_DATA = Item("Shop");
            box.ITEM.ITEM_DATA._itemSubFamily = _item_subFamily.trader;
            var trader = go.AddComponent<A_Trader>();
            trader._interact = box;
            trader.COMODITIES.AddRange(goods);
            box.TRADER = trader;
            EngineLoop.Step();
            // What the box does when opened as a trader (A_InteractOpenCloseStorageBox.TryInteract).
            core.UI._activeType = _inventoryType.Trader;
            core.UI.ActiveStorageBoxInteractGO = box;
            core.UI.ActiveTrader.FillInventoryData(trader.DATA);
            core.PlayerController._input.ShowMasterUI();
            return trader;
        }

        static A_UI_ItemSlot SlotOf(A_Inventory inv, A_ItemData item)
        {
            inv._myUI.FillInventorySlots(0);
            return inv._myUI._slots.Find(s => s.ITEM == item);
        }

        [Fact]
        public void TraderSellsForKoefPriceRefusesWithoutCreditsAndBuysBack()
        {
            var game = NewGame();
            A_GameCore core = game.GAME_CORE;
            var food = Item("Food", _item_Family.Eatable, stack: 10, price: 10);
            A_Trader trader = Trader(core, food);
            GiveSlots(core.UI.ActiveTrader, 4);
            GiveSlots(core.UI.PlayerBackpack, 8);
            GiveSlots(core.UI.ActiveTraderBuyBack, 4);
            core.UI.PlayerBackpack.DATA.Clear();
            core.PlayerStats.UpdateCredits(100 - core.PlayerStats.GetCredits());

            A_UI_ItemSlot offer = SlotOf(core.UI.ActiveTrader, trader.DATA[0]);
            core.UI.ActiveTrader._myUI.FinalClick(offer, _input_key.primary);
            int price = Mathf.FloorToInt(10 * trader.GetTraderKoef(food));
            Assert.Equal(100 - price, core.PlayerStats.GetCredits());
            Assert.Equal(1, core.UI.PlayerBackpack.GetItemCouns(null, food));

            RunSeconds(0.3f);
            A_UI_ItemSlot mine = SlotOf(core.UI.PlayerBackpack, core.UI.PlayerBackpack.DATA[0]);
            core.UI.PlayerBackpack._myUI.FinalClick(mine, _input_key.primary);
            Assert.Equal(0, core.UI.PlayerBackpack.GetItemCouns(null, food));
            Assert.Equal(1, core.UI.ActiveTraderBuyBack.GetItemCouns(null, food));
            int afterSale = core.PlayerStats.GetCredits();
            Assert.True(afterSale > 100 - price);

            RunSeconds(0.3f);
            A_UI_ItemSlot back = SlotOf(core.UI.ActiveTraderBuyBack, core.UI.ActiveTraderBuyBack.DATA[0]);
            core.UI.ActiveTraderBuyBack._myUI.FinalClick(back, _input_key.primary);
            Assert.Equal(1, core.UI.PlayerBackpack.GetItemCouns(null, food));
            Assert.Equal(100 - price, core.PlayerStats.GetCredits());

            RunSeconds(0.3f);
            core.PlayerStats.UpdateCredits(-core.PlayerStats.GetCredits());
            core.UI.ActiveTrader._myUI.FinalClick(SlotOf(core.UI.ActiveTrader, core.UI.ActiveTrader.DATA[0]), _input_key.primary);
            Assert.Equal(1, core.UI.PlayerBackpack.GetItemCouns(null, food));
            Assert.True(core.UI.WarningGO.activeSelf);
            Assert.Contains("CREDITS", core.UI.WarningGO_text.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
        [Fact]
        public void NotifyShowsThenFadesAndRemovesAndConfirmNoCloses()
        {
            var game = NewGame();
            A_UI ui = game.GAME_CORE.UI;
            var food = Item("Food", _item_Family.Eatable);
            int before = ui.UI_ItemNotify.UI_NotifyHandler.childCount;
            ui.UI_ItemNotify.AddToNotify(A_notifyType.Item, food, null, null, 3, true);
            EngineLoop.Step();
            Assert.Equal(before + 1, ui.UI_ItemNotify.UI_NotifyHandler.childCount);
            var note = ui.UI_ItemNotify.UI_NotifyHandler.GetChild(before).GetComponent<A_ItemNotifyInfoData>();
            EngineLoop.Step();
            Assert.Contains("3", note._name.text);
            RunSeconds(3.5f);
            Assert.Equal(before, ui.UI_ItemNotify.UI_NotifyHandler.childCount);

            A_ConfirmNotify confirm = Find<A_ConfirmNotify>();
            confirm.Notify_Container.SetActive(true);
            confirm.ShowNotify(A_ConfirmNotifyType.None);
            confirm.ClickNotifyNO();
            Assert.False(confirm.Notify_Container.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    
        // A new game as NewGame() starts it, with the given blueprints on the workbench's list.
        static A_Core.A_Core_GameBaseLogic NewGameWithBlueprints(params SO_Item_Data[] blueprints)
        {
            GameHost.GameScenes.Start();
            GameHost.GameData.Blueprints.Blueprints_WorkBench.AddRange(blueprints);
            EngineLoop.Run(30);
            GameHost.Commands.Call("A_Core_MainMenu.BTN_MainBtnClick");
            for (int i = 0; i < 6000 && (Find<A_GameCore>() == null || !Find<A_GameCore>().GameREADY); i++) EngineLoop.Step();
            return Find<A_Core.A_Core_GameBaseLogic>();
        }

        // A blueprint: `units` of the product for the required items (item, units) pairs.
        static SO_Item_Data Blueprint(SO_Item_Data product, int units, params (SO_Item_Data item, int units)[] needs)
        {
            var bp = Item("BP_" + product._systemName);
            bp.name = bp._systemName;
            bp._globalResources = product;
            bp._wo_units = units;
            var action = new _inventory_object_action { _anyRequire = true };
            foreach (var n in needs) action._requiredItems.Add(new _wo_interact_required_item { _item = n.item, _units = n.units });
            bp.Inventory_Action = new List<_inventory_object_action> { action };
            return bp;
        }

        // Opens the craft of a base workbench as A_PlayerInteract does for its Craft action.
        static A_Craft OpenWorkbench(A_GameCore core)
        {
            var bench = new GameObject("Workbench").AddComponent<A_Item>();
            bench.ITEM_DATA = Item("Workbench");
            bench.ITEM_DATA._itemSubFamily = _item_subFamily.workbenchBase;
            A_Craft craft = core.UI.Craft;
            GiveSlots(craft._myInventory, 4);
            foreach (A_Inventory inv in new[] { core.UI.PlayerBackpack, core.UI.WeaponList, core.UI.ArmorList, core.UI.MailBox })
                if (inv._myUI._slots.Count == 0) GiveSlots(inv, 8);
            for (int i = 0; i < 4; i++)
                craft._myInventory._myUI._myPanel._craftResources.Add(new A_UI_ItemInfoPanel.A_UI_ItemInfoPanelCraftResources
                    { _panel = new GameObject("Res" + i), _ico = new GameObject().AddComponent<Image>(), _name = new GameObject().AddComponent<Text>(), _units = new GameObject().AddComponent<Text>() });
            core.UI._activeType = _inventoryType.Craft;
            craft._fromWorkbench = bench;
            craft.ActiveWorkbench = bench.ITEM_DATA._itemSubFamily;
            core.PlayerController._input.ShowMasterUI();
            RunSeconds(0.5f);
            return craft;
        }

        static void ClickBlueprint(A_Craft craft, int slot)
        {
            craft._myInventory._myUI.FinalClick(craft._myInventory._myUI._slots[slot], _input_key.secondary);
            RunSeconds(0.6f);
        }

        [Fact]
        public void WorkbenchShowsBlueprintsAndCraftTakesResourcesForProduct()
        {
            var wood = Item("Wood", stack: 10);
            var plank = Item("Plank", stack: 10);
            var game = NewGameWithBlueprints(Blueprint(plank, 2, (wood, 3)));
            A_GameCore core = game.GAME_CORE;
            A_Inventory bag = core.UI.PlayerBackpack;
            bag.DATA.Clear();
            Add(bag, wood, 4);

            A_Craft craft = OpenWorkbench(core);
            Assert.Equal("BP_Plank", craft._myInventory._myUI._slots[0].ITEM.AID_ITEM_DATA._systemName);

            ClickBlueprint(craft, 0);
            Assert.Equal(1, bag.GetItemCouns(null, wood));
            Assert.Equal(2, bag.GetItemCouns(null, plank));

            ClickBlueprint(craft, 0);
            Assert.Equal(1, bag.GetItemCouns(null, wood));
            Assert.Equal(2, bag.GetItemCouns(null, plank));
            Assert.Contains("DON'T HAVE", core.UI.WarningGO_text.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(_item_Family.none, false, "PlayerBackpack")]
        [InlineData(_item_Family.armor, false, "ArmorList")]
        [InlineData(_item_Family.none, true, "MailBox")]
        [InlineData(_item_Family.armor, true, "MailBox")]
        public void CraftedProductGoesWhereItsFamilyGoesOrToMailboxWhenFull(_item_Family family, bool full, string goesTo)
        {
            var wood = Item("Wood", stack: 10);
            var product = Item("Product", family, stack: 10);
            var game = NewGameWithBlueprints(Blueprint(product, 2, (wood, 1)));
            A_UI ui = game.GAME_CORE.UI;
            ui.PlayerBackpack.DATA.Clear();
            Add(ui.PlayerBackpack, wood, 1);
            A_Craft craft = OpenWorkbench(game.GAME_CORE);
            if (full) (family == _item_Family.armor ? ui.ArmorList : ui.PlayerBackpack)._curAvailableSlots = 0;

            ClickBlueprint(craft, 0);
            var where = (A_Inventory)typeof(A_UI).GetField(goesTo).GetValue(ui);
            Assert.Equal(2, where.GetItemCouns(null, product));
            Assert.Equal(0, ui.PlayerBackpack.GetItemCouns(null, wood));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void BlueprintIsLearnedForCraftPointsAndRefusedBelowSkillLevel()
        {
            var wood = Item("Wood", stack: 10);
            var skill = Item("CraftSkill", _item_Family.skill);
            skill._itemSubFamily = _item_subFamily.skillCraft;
            var learnable = Blueprint(Item("Rope"), 1, (wood, 1));
            learnable.requireLearn = true;
            learnable.requireLearnCost = 2;
            var expert = Blueprint(Item("Saw"), 1, (wood, 1), (skill, 99));
            var game = NewGameWithBlueprints(learnable, expert);
            A_GameCore core = game.GAME_CORE;
            var skills = core.PlayerStats.SKILLS;
            core.UI.PlayerBackpack.DATA.Clear();
            Add(core.UI.PlayerBackpack, wood, 5);
            A_Craft craft = OpenWorkbench(core);

            skills.CraftPoints = skills.usedCraftPoints + 1;
            core.UI.WarningGO.SetActive(false);
            ClickBlueprint(craft, 0);
            Assert.DoesNotContain("BP_Rope", skills.learnedBP);
            Assert.Contains("POINTS", core.UI.WarningGO_text.text);

            skills.CraftPoints++;
            ClickBlueprint(craft, 0);
            Assert.Contains("BP_Rope", skills.learnedBP);
            Assert.Equal(0, craft.GetCurrentCraftPoinst());
            Assert.Equal(5, core.UI.PlayerBackpack.GetItemCouns(null, wood));

            core.UI.WarningGO.SetActive(false);
            ClickBlueprint(craft, 1);
            Assert.Equal(5, core.UI.PlayerBackpack.GetItemCouns(null, wood));
            Assert.Contains("DON'T HAVE", core.UI.WarningGO_text.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        static SO_Perks Perk(_perks kind, int cost, SO_Perks parent = null)
        {
            var perk = ScriptableObject.CreateInstance<SO_Perks>();
            perk.PERKS = kind;
            perk.PERKS_ID = (int)kind + 1;
            perk.Cost = cost;
            perk.Parent = parent;
            if (parent != null) parent.Child = perk;
            perk.PERK_ITEM = Item("Perk" + kind);
            perk.PERK_ITEM.PERK = perk;
            perk.PERK_ITEM.Inventory_Action = new List<_inventory_object_action> { new _inventory_object_action { _sysName = _inv_actionSystemName.Acquire, _key = _input_key.primary } };
            return perk;
        }

        [Fact]
        public void PerkIsBoughtForItsPriceAfterItsParentAndApplied()
        {
            var game = NewGame();
            A_GameCore core = game.GAME_CORE;
            var skills = core.PlayerStats.SKILLS;
            var backpack = Perk(_perks.ExpandPlayerBackpack, 2);
            var craftPoints = Perk(_perks.AddCraftPoint, 1, backpack);
            core.GAME_PERKS_LIST.PerksList.AddRange(new[] { backpack, craftPoints });
            core.GAME_PERKS_LIST.CompileLoadedPerksData();
            A_Inventory perks = core.UI.PlayerPerks;
            GiveSlots(perks, 2);
            perks._curAvailableSlots = 2;
            core.UI._activeType = _inventoryType.BackPack;
            core.UI.PlayerBackpack._curAvailableSlots = 8;
            core.UI.PlayerBackpack._maxAvailableSlots = 20;
            int craftBefore = skills.CraftPoints;

            void Buy(int slot)
            {
                perks._myUI.FillInventorySlots(0);
                perks._myUI.FinalClick(perks._myUI._slots[slot], _input_key.primary);
                RunSeconds(0.3f);
            }

            skills.PerkPoints = 1;
            Buy(0);
            Buy(1);
            Assert.Empty(skills.Perks);
            Assert.Equal(8, core.UI.PlayerBackpack._curAvailableSlots);

            skills.PerkPoints = 3;
            Buy(0);
            Assert.Equal(12, core.UI.PlayerBackpack._curAvailableSlots);
            Assert.Equal(1, skills.PerkPoints);
            Buy(0);
            Assert.Equal(12, core.UI.PlayerBackpack._curAvailableSlots);

            Buy(1);
            Assert.Equal(0, skills.PerkPoints);
            Assert.Equal(craftBefore + 5, skills.CraftPoints);
            Assert.Equal(2, skills.Perks.Count);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        static SO_Collectibles Goal(A_GameCore core, _collectibles kind, int id, float need, int reward)
        {
            var goal = ScriptableObject.CreateInstance<SO_Collectibles>();
            goal.COLLECTIBLES = kind;
            goal.COLLECTIBLES_ID = id;
            goal.COLLECTIBLES_Name = kind.ToString();
            goal.CollectiblesNeed = need;
            goal.PerkPointsReward = reward;
            core.GAME_COLLECTIBLES_LIST.CollectiblesList.Add(goal);
            return goal;
        }

        [Theory]
        [InlineData("kill", _collectibles.Kill_Any_T2)]
        [InlineData("loot", _collectibles.Loot_AnyAnimal)]
        [InlineData("craft", _collectibles.CraftAny)]
        [InlineData("pickup", _collectibles.GetAny)]
        public void CollectibleCountsItsEventsAndPaysTheRewardOnce(string happening, _collectibles kind)
        {
            var game = NewGame();
            A_GameCore core = game.GAME_CORE;
            var skills = core.PlayerStats.SKILLS;
            Goal(core, kind, 7, 2, 3);
            Goal(core, _collectibles.Animal_Kill_Bear, 8, 1, 50);
            int points = skills.PerkPoints;
            void Happen()
            {
                SO_AllCollectibles all = core.GAME_COLLECTIBLES_LIST;
                if (happening == "kill") all.CompileKillCollectibles(A_EnemyAiType.Animal, A_EnemyAiSpecificType.Wolf, _item_subFamily.none);
                if (happening == "loot") all.CompileLootCollectibles(_material.Wolf, default);
                if (happening == "craft") all.CompileCraftItemCollectibles(null, 1);
                if (happening == "pickup") all.CompileGetItemCollectibles(null, 5);
            }

            Happen();
            Assert.Equal(points, skills.PerkPoints);
            Happen();
            Assert.Equal(points + 3, skills.PerkPoints);
            Happen();
            Assert.Equal(points + 3, skills.PerkPoints);
            Assert.Equal(3f, skills.Collectibles.Find(c => c.COLLECTIBLES_ID == 7).PROGRESS);
            Assert.DoesNotContain(skills.Collectibles, c => c.COLLECTIBLES_ID == 8);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void CollectiblesAreRelinkedAfterLoadAndShownDoneAfterOpen()
        {
            var game = NewGame();
            Goal(game.GAME_CORE, _collectibles.CraftAny, 7, 1, 1);
            Goal(game.GAME_CORE, _collectibles.GetAny, 9, 5, 1);
            game.GAME_CORE.GAME_COLLECTIBLES_LIST.CompileCraftItemCollectibles(null, 2);
            game.GAME_CORE.GAME_COLLECTIBLES_LIST.CompileGetItemCollectibles(null, 1);

            GameHost.Commands.Call("A_Core_Options.BTN_BackToMainMenuBtnClick");
            EngineLoop.Run(600);
            GameHost.Commands.Call("A_Core_MainMenu.BTN_ContinueBtnClick");
            for (int i = 0; i < 6000 && (Find<A_GameCore>() == null || !Find<A_GameCore>().GameREADY); i++) EngineLoop.Step();
            A_GameCore core = Find<A_GameCore>();
            var saved = core.PlayerStats.SKILLS.Collectibles;
            Assert.Equal(2, saved.Count);
            Assert.Same(core.GAME_COLLECTIBLES_LIST.CollectiblesList[0], saved.Find(c => c.COLLECTIBLES_ID == 7).COLLECTIBLES_OBJECT);

            GiveSlots(core.UI.PlayerBackpack, 4);
            core.UI._activeType = _inventoryType.BackPack;
            core.PlayerController._input.ShowMasterUI();
            RunSeconds(0.5f);
            core.UI.ClickBackPackPlayerCollectiblesShow();
            RunSeconds(0.3f);
            var bars = core.UI.UI_PlayerCollectibles_List;
            Assert.Equal(2, bars.Count);
            Assert.Equal("GetAny", bars[0].COLLECTIBLES.GetName());
            Assert.Contains("1</color> | 5", bars[0].FillBar.ValueB.text);
            Assert.Same(saved.Find(c => c.COLLECTIBLES_ID == 7), bars[1].DATA);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TutorialPopUpShowsOncePerSave()
        {
            NewGame();
            var tip = ScriptableObject.CreateInstance<SO_TutorialEnumStates>();
            tip.TYPE = _tutorialType.Car_Gas;
            tip.Title = "Fuel";
            tip.Description = "";
            bool Shown()
            {
                A_Tutorial tutorial = Find<A_GameCore>().A_CORE.OPTIONS.TUTORIAL;
                if (!tutorial._allTutorials.Contains(tip)) tutorial._allTutorials.Add(tip);
                tutorial.CONTAINER.SetActive(false);
                tutorial.ShowTutorial(_tutorialType.Car_Gas);
                bool shown = tutorial.CONTAINER.activeSelf;
                if (shown) tutorial.HideTutorial();
                return shown;
            }

            Assert.True(Shown());
            Assert.Equal("Fuel", Find<A_GameCore>().A_CORE.OPTIONS.TUTORIAL.TutorialTitle.text);
            Assert.False(Shown());
            RunSeconds(1.1f);
            Assert.False(Find<A_GameCore>().A_CORE.OPTIONS.TUTORIAL._waitForHide);

            GameHost.Commands.Call("A_Core_Options.BTN_BackToMainMenuBtnClick");
            EngineLoop.Run(600);
            GameHost.Commands.Call("A_Core_MainMenu.BTN_ContinueBtnClick");
            for (int i = 0; i < 6000 && (Find<A_GameCore>() == null || !Find<A_GameCore>().GameREADY); i++) EngineLoop.Step();
            Assert.False(Shown());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // A storage box, bank or mailbox as the world holds one, opened with the primary action.
        static A_InteractOpenCloseStorageBox OpenBox(A_GameCore core, _item_subFamily kind, params A_ItemData[] content)
        {
            var go = new GameObject("Box");
            var box = go.AddComponent<A_InteractOpenCloseStorageBox>();
            box.CORE = core;
            box.ITEM = go.AddComponent<A_Item>();
            box.ITEM.ITEM_DATA = Item("Box");
            box.ITEM.ITEM_DATA._itemSubFamily = kind;
            box.ITEM.ITEM_DATA.StorageMaxCapacity = 6;
            box.ITEM.ITEM_DATA.StorageDefaultCapacity = 6;
            SceneFill.Fill(box);
            EngineLoop.Step();
            box.ITEM.DATA.AddRange(content);
            Input.PressButton("PrimaryAction");
            Assert.True(box.TryInteract(core.PlayerController.vpPlayer));
            RunSeconds(0.5f);
            return box;
        }

        [Theory]
        [InlineData(_item_subFamily.storageBox, "ActiveStorageBox")]
        [InlineData(_item_subFamily.bank, "Bank")]
        [InlineData(_item_subFamily.mailBox, "MailBox")]
        public void FinalClickMovesAnItemIntoTheOpenedBoxAndTheStackBack(_item_subFamily kind, string panel)
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Inventory bag = core.UI.PlayerBackpack;
            bag.DATA.Clear();
            var wood = Item("Wood", stack: 10);
            Add(bag, wood, 5);
            A_InteractOpenCloseStorageBox box = OpenBox(core, kind);
            var target = (A_Inventory)typeof(A_UI).GetField(panel).GetValue(core.UI);
            Assert.True(core.PlayerController._input._showUI);
            Assert.True(target._active);
            A_UI_ItemSlot mine = bag._myUI._slots[0];
            Assert.Same(bag.DATA[0], mine.ITEM);
            Assert.Equal("5", mine._units.text);
            Assert.False(bag._myUI._slots[bag._curAvailableSlots]._active);

            bag._myUI.FinalClick(mine, _input_key.primary);
            Assert.Equal(4, bag.GetItemCouns(null, wood));
            Assert.Equal(1, target.GetItemCouns(null, wood));
            if (kind == _item_subFamily.storageBox) Assert.Equal(1, box.ITEM.DATA.Count);

            RunSeconds(0.3f);
            bag._myUI.FinalClick(SlotOf(bag, bag.DATA[0]), _input_key.primary);
            RunSeconds(0.3f);
            target._myUI.FinalClick(SlotOf(target, target.DATA[0]), _input_key.secondary);
            Assert.Equal(5, bag.GetItemCouns(null, wood));
            Assert.Equal(0, target.GetItemCouns(null, wood));
            if (kind == _item_subFamily.storageBox) Assert.Empty(box.ITEM.DATA);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void GamepadPrimaryActionTakesAllFromTheOpenedBox()
        {
            A_GameCore core = NewGame().GAME_CORE;
            core.UI.PlayerBackpack.DATA.Clear();
            var wood = Item("Wood", stack: 10);
            var stone = Item("Stone", stack: 10);
            A_InteractOpenCloseStorageBox box = OpenBox(core, _item_subFamily.storageBox,
                wood.CreateNewItemDataFromSO(core, _units: 3), stone.CreateNewItemDataFromSO(core, _units: 2));
            Assert.Equal(2, core.UI.ActiveStorageBox.DATA.Count);

            // The take-all of A_PlayerInput answers the console's controller, which no joystick name selects.
            // (The controller's gamepad cursor calls Windows' user32, which this machine lacks: it is held still.)
            core.A_CORE.OPTIONS.CONTROLLER = A_Core_Logic.Controllers.XBOX_ONE;
            core.PlayerController.enabled = false;
            Input.PressButton("PrimaryAction");
            EngineLoop.Step();
            Assert.Equal(3, core.UI.PlayerBackpack.GetItemCouns(null, wood));
            Assert.Equal(2, core.UI.PlayerBackpack.GetItemCouns(null, stone));
            Assert.Empty(core.UI.ActiveStorageBox.DATA);
            Assert.Empty(box.ITEM.DATA);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        static SO_Item_Data WithAction(SO_Item_Data item, _inv_actionSystemName action, _input_key key)
        {
            item.Inventory_Action = new List<_inventory_object_action> { new _inventory_object_action { _sysName = action, _key = key } };
            return item;
        }

        [Fact]
        public void BackpackScrapsIntoReturnMaterialsAndDropsIntoTheWorld()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Inventory bag = core.UI.PlayerBackpack;
            bag.DATA.Clear();
            var iron = Item("Iron", _item_Family.globalResource, stack: 100);
            var crate = WithAction(Item("Crate", stack: 5), _inv_actionSystemName.Scrap, _input_key.secondary3);
            crate._scrapData = ScriptableObject.CreateInstance<SO_ScrapData>();
            crate._scrapData._scrapItems.Add(new _wo_interact_required_item { _item = iron, _units = 2 });
            var lamp = WithAction(Item("Lamp"), _inv_actionSystemName.Drop, _input_key.primary);
            lamp.Prefab = SceneFill.Prefab("LampPrefab");
            lamp.Prefab.AddComponent<MeshRenderer>();
            var lampItem = lamp.Prefab.AddComponent<A_Item>();
            lampItem.ITEM_DATA = lamp;
            var lampInteract = lamp.Prefab.AddComponent<A_Interact>();
            lampInteract.ITEM = lampItem;
            lampInteract._root = lamp.Prefab;
            Add(bag, crate, 3);
            Add(bag, lamp, 1);
            core.UI._activeType = _inventoryType.BackPack;
            core.PlayerController._input.ShowMasterUI();
            RunSeconds(0.5f);
            int ironBefore = core.UI.GlobalResources.GetItemCouns(null, iron);

            bag._myUI.FinalClick(bag._myUI._slots[0], _input_key.secondary3);
            RunSeconds(1f);
            Assert.Equal(0, bag.GetItemCouns(null, crate));
            Assert.Equal(ironBefore + 6, core.UI.GlobalResources.GetItemCouns(null, iron));

            bag._myUI.FinalClick(SlotOf(bag, bag.DATA[0]), _input_key.primary);
            RunSeconds(0.5f);
            Assert.Equal(0, bag.GetItemCouns(null, lamp));
            A_Item dropped = core.WorldObjectHandler.GetComponentsInChildren<A_Item>().Single(i => i.ITEM_DATA == lamp);
            Assert.Equal(1, dropped.Units);
            Assert.True((dropped.transform.position - core.PLAYER.transform.position).magnitude < 1.5f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void ArmourIsEquippedWithItsBonusAndAmmoIsAddedAndRemoved()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_InventoryAmmo ammo = core.AMMO;
            A_UI ui = core.UI;
            ui.ArmorList.DATA.Clear();
            var suit = WithAction(Item("DivingSuit", _item_Family.armor, stack: 1), _inv_actionSystemName.Equip, _input_key.primary);
            suit._itemSpecialFamily = _item_subFamily.underWaterOxygenFree;
            suit.MAT_Bonus = ScriptableObject.CreateInstance<SO_ItemMaterialBonus>();
            A_ItemData worn = Add(ui.ArmorList, suit, 1);
            Assert.Contains(worn, ammo.EquipmentList);

            GiveSlots(ui.ArmorList, 4);
            GiveSlots(ui.WeaponList, 4);
            ui._activeType = _inventoryType.BackPack;
            core.PlayerController._input.ShowMasterUI();
            RunSeconds(0.5f);
            ui.ClickArmorListShow();
            Assert.Same(worn, ui.ArmorList._myUI._slots[0].ITEM);
            ui.ArmorList._myUI.FinalClick(ui.ArmorList._myUI._slots[0], _input_key.primary);
            Assert.True(worn.AID_Equiped);
            core.PlayerStats._underWater = true;
            EngineLoop.Step();
            Assert.True(ammo._oxygenFree);

            ui.ArmorList.RemoveItem(false, worn, 0);
            EngineLoop.Step();
            Assert.False(ammo._oxygenFree);
            Assert.DoesNotContain(worn, ammo.EquipmentList);

            SO_Item_Data bullets = ammo._ammoHandgun;
            bullets._itemFamily = _item_Family.ammo;
            bullets.StackLimit = 50;
            bullets.MAT_Bonus._vpItemType = ScriptableObject.CreateInstance<vp_ItemType>();
            A_ItemData box = Add(ui.WeaponList, bullets, 30);
            EngineLoop.Step();
            Assert.Equal(30, ammo._ammoHandgunUnits);
            ui.WeaponList.RemoveItem(false, box, 0, 10);
            EngineLoop.Step();
            Assert.Equal(20, ammo._ammoHandgunUnits);
            Assert.Equal(20, ui.WeaponList.GetItemCouns(null, bullets));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void NotesShowTheItemsATaskNeedsAgainstTheBackpack()
        {
            A_GameCore core = NewGame().GAME_CORE;
            core.UI.PlayerBackpack.DATA.Clear();
            var wood = Item("Wood", stack: 10);
            var rope = Item("Rope", stack: 10);
            Add(core.UI.PlayerBackpack, wood, 4);
            var task = Item("Shelter");
            task.InteractObject_Action = new List<_wo_interact_action> { new _wo_interact_action { _sysName = _wo_actionSystemName.NoteItems, _key = _input_key.secondary } };
            task.InteractObject_Action[0]._requiredItems.Add(new _wo_interact_required_item { _item = wood, _units = 3 });
            task.InteractObject_Action[0]._requiredItems.Add(new _wo_interact_required_item { _item = rope, _units = 2 });
            var go = new GameObject("Shelter");
            go.AddComponent<A_Item>().ITEM_DATA = task;
            var interact = go.AddComponent<A_Interact>();
            EngineLoop.Step();

            Input.PressButton("SecondaryAction");
            core.PLAYER_INTERACT.CompileActions(null, interact);
            EngineLoop.Step();
            A_UI_NoteItems notes = core.UI.UI_NOTES;
            Assert.True(notes._show);
            Assert.True(notes.ME_Canvas.gameObject.activeSelf);
            Assert.Contains(">4</color> / 3", notes.DATA[0]._UI_text.text);
            Assert.Contains(RenroRix_tool_vars.StringColorGREEN, notes.DATA[0]._UI_text.text);
            Assert.Contains(">0</color> / 2", notes.DATA[1]._UI_text.text);
            Assert.Contains(RenroRix_tool_vars.StringColorRED, notes.DATA[1]._UI_text.text);
            Assert.Equal("", notes.DATA[2]._UI_text.text);

            Add(core.UI.PlayerBackpack, rope, 2);
            EngineLoop.Step();
            Assert.Contains(">2</color> / 2", notes.DATA[1]._UI_text.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void WeaponIsAddedEquippedIntoTheSlotOfItsTypeAndWieldedWithItsBonus()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_InventoryAmmo ammo = core.AMMO;
            A_WeaponSlots slot = ammo.WeaponSlots.Single(s => s._weapon.name == "Rifle");
            var rifle = Item("HuntingRifle", _item_Family.weapon, stack: 1);
            rifle._itemSubFamily = _item_subFamily.weapon_shot;
            rifle.MAT_Bonus = ScriptableObject.CreateInstance<SO_ItemMaterialBonus>();
            rifle.MAT_Bonus._vpItemType = slot._type;
            rifle.MAT_Bonus.Ammo = ammo._ammoRifle;
            rifle.MAT_Bonus.AmmoCapacity = 5;
            rifle.MAT_Bonus.PocetKulet = 3;
            rifle.MAT_Bonus.ZimaResist = 4;

            ammo.AddWeapon(rifle, false);
            A_ItemData held = core.UI.WeaponList.DATA.Single(d => d.AID_ITEM_DATA == rifle);
            Assert.Same(held.AID_weaponSlotData, slot._WeaponListData);
            Assert.True(held.AID_weaponSlotData._active);
            Assert.Equal(5, ((vp_UnitBankType)slot._type).Capacity);
            RunSeconds(2.5f);
            Assert.Equal(slot._slotID, core.PlayerController.vpPlayer.CurrentWeaponIndex.Get());
            Assert.Same(slot, ammo._curActiveWeapon);
            Assert.Equal(3, slot._weaponShoterData.ProjectileCount);
            Assert.Equal(4f, ammo._weaponChladResistBonus);
            Assert.Equal("000 | 005", core.UI.UI_AmmoUnits.text);

            // Put away, the bonus goes; a slot whose weapon the player has not got cannot be wielded.
            core.PlayerController.vpPlayer.SetWeapon.TryStart(0);
            EngineLoop.Step();
            Assert.Null(ammo._curActiveWeapon);
            Assert.Equal(0f, ammo._weaponChladResistBonus);
            int other = ammo.WeaponSlots.Single(s => s._weapon.name == "Melee")._slotID;
            Assert.False(core.PlayerController.vpPlayer.SetWeapon.TryStart(other));
            Assert.True(core.PlayerController.vpPlayer.SetWeapon.TryStart(slot._slotID));
            EngineLoop.Step();
            Assert.Equal(4f, ammo._weaponChladResistBonus);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void InfoPanelShowsTheSelectedItemsNameDescriptionBonusAndValues()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Inventory bag = core.UI.PlayerBackpack;
            bag.DATA.Clear();
            var beans = WithAction(Item("Beans", _item_Family.Eatable, stack: 5, price: 40), _inv_actionSystemName.Eat, _input_key.primary);
            beans._systemDescription = "A can of beans.";
            beans.MAT_Bonus = ScriptableObject.CreateInstance<SO_ItemMaterialBonus>();
            beans.MAT_Bonus.HP = 20;
            Add(bag, beans, 3);
            core.UI._activeType = _inventoryType.BackPack;
            core.PlayerController._input.ShowMasterUI();
            RunSeconds(0.5f);

            bag._myUI._slots[0].Select();
            A_UI_ItemInfoPanel panel = bag._myUI._myPanel;
            Assert.True(panel.gameObject.activeSelf);
            Assert.Equal("BEANS", panel._itemPanel_itemName.text);
            Assert.Equal("A can of beans.", panel._itemPanel_itemInfo.text);
            Assert.Equal("STACK LIMIT - 5", panel._itemPanel_stackInfo.text);
            Assert.True(panel.HP.gameObject.activeSelf);
            Assert.Contains("+ 20", panel.HP.ValueA.text);
            int one = Mathf.FloorToInt(40 / core.GAME_SETUP.Trader_priceSellReduce);
            Assert.Equal(one.ToString(), panel.VALUE_One.text);
            Assert.Equal((one * 3).ToString(), panel.VALUE_This.text);
            Assert.True(panel.VALUE.activeSelf);
            Assert.False(panel.WeaponsStatsContainer.activeSelf);
            Assert.Equal("EAT", core.UI.UI_PlayerBackpackKeyboardButtons[0]._text.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
}
}
