using System.Collections.Generic;
using A_Game;
using UnityEngine;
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
    }
}
