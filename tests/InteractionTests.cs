using System.Collections.Generic;
using A_Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 17: interactables with an A_Item, driven through A_PlayerInteract.CompileActions and the
    // interactables' own TryInteract, as the player's interact manager calls them.
    public class InteractionTests : EngineTest
    {
        static A_GameCore Game()
        {
            A_GameCore core = NewGame().GAME_CORE;
            core.PLAYER.transform.position = new Vector3(0, 60, 0);
            RunSeconds(3);
            return core;
        }

        static SO_Item_Data Data(string name, _item_Family family, params _wo_interact_action[] actions)
        {
            var data = ScriptableObject.CreateInstance<SO_Item_Data>();
            data._systemName = name;
            data._itemFamily = family;
            data.MAT_Bonus = ScriptableObject.CreateInstance<SO_ItemMaterialBonus>();
            data.InteractObject_Action = new List<_wo_interact_action>(actions);
            return data;
        }

        static _wo_interact_action Action(_wo_actionSystemName name, SO_Item_Data needs = null, int units = 0)
        {
            var a = new _wo_interact_action { _sysName = name, _key = _input_key.primary };
            if (needs != null)
            {
                a._anyRequire = true;
                a._requiredItems.Add(new _wo_interact_required_item { _item = needs, _units = units });
            }
            return a;
        }

        static T Interactable<T>(SO_Item_Data data) where T : vp_Interactable
        {
            var go = new GameObject(data._systemName);
            go.AddComponent<BoxCollider>();
            var item = go.AddComponent<A_Item>();
            item.ITEM_DATA = data;
            item.Units = 1;
            return go.AddComponent<T>();
        }

        static bool Primary(A_GameCore core, vp_Interactable target)
        {
            Input.PressButton("PrimaryAction");
            return target.TryInteract(null);
        }

        [Fact]
        public void BedSleepsThePlayer()
        {
            A_GameCore core = Game();
            var bed = Interactable<A_Interact>(Data("bed", _item_Family.none, Action(_wo_actionSystemName.Sleep)));
            EngineLoop.Step();
            Assert.True(Primary(core, bed));
            Assert.True(core.PlayerStats._sleep);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(_wo_actionSystemName.Build, 5, true)]
        [InlineData(_wo_actionSystemName.Repair, 3, true)]
        [InlineData(_wo_actionSystemName.Unlock, 2, false)]
        public void BuildRepairUnlockTakeTheRequiredItemsOrAreRefused(_wo_actionSystemName action, int have, bool done)
        {
            A_GameCore core = Game();
            SO_Item_Data plank = Data("plank", _item_Family.none);
            plank.CanStatck = true; plank.StackLimit = 50;
            if (have > 0) core.UI.PlayerBackpack.AddToInventory(true, plank.CreateNewItemDataFromSO(core), 0f, have);
            var build = Interactable<A_InteractBuild>(Data("wall", _item_Family.none, Action(action, plank, 3)));
            build._hideAfterDone = new GameObject("broken");
            build._showAfterDone = new GameObject("fixed");
            build._hideAfterDoneNexts = new List<GameObject>();
            build.AfterDone = new UnityEngine.Events.UnityEvent();
            EngineLoop.Step();
            Assert.False(build._showAfterDone.activeSelf);

            Assert.True(Primary(core, build));
            Assert.Equal(done, build._done);
            Assert.Equal(done, build._showAfterDone.activeSelf);
            Assert.Equal(done ? have - 3 : have, core.UI.PlayerBackpack.GetItemCouns(null, plank));
            Assert.Equal(!done, core.UI.WarningGO.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
            static A_InteractOpenCloseStorageBox Box(A_GameCore core, bool lid, _item_subFamily special, SO_Item_Data content, int units)
        {
            SO_Item_Data data = Data("box", _item_Family.none);
            data._itemSubFamily = _item_subFamily.storageBox;
            data._itemSpecialFamilySub = special;
            data.StorageDefaultCapacity = data.StorageMaxCapacity = 6;
            var box = Interactable<A_InteractOpenCloseStorageBox>(data);
            box._storageCanBeopen = lid;
            box.onOpen = new A_Core.A_Game_UIEvent();
            box.onClose = new A_Core.A_Game_UIEvent();
            EngineLoop.Step();
            box.ITEM.DATA.Add(content.CreateNewItemDataFromSO(core));
            box.ITEM.DATA[0].AID_Units = units;
            return box;
        }

        [Fact]
        public void StorageBoxOpensIntoTheStorageUiAndClosesWithItsLid()
        {
            A_GameCore core = Game();
            SO_Item_Data plank = Data("plank", _item_Family.none);
            A_InteractOpenCloseStorageBox box = Box(core, true, _item_subFamily.none, plank, 4);
            A_PlayerInput input = core.PLAYER.GetComponent<A_PlayerInput>();

            Assert.True(Primary(core, box));
            Assert.True(box._on && box._running);
            Assert.Equal(_inventoryType.StorageBox, core.UI._activeType);
            Assert.Same(box, core.UI.ActiveStorageBoxInteractGO);
            Assert.Equal(6, core.UI.ActiveStorageBox._curAvailableSlots);
            Assert.Equal(4, core.UI.ActiveStorageBox.GetItemCouns(null, plank));
            Assert.True(input._showUI);
            Assert.False(Primary(core, box));   // still moving: no action

            box.CloseBox();                     // closed while the lid moves: shut at once
            Assert.False(box._on || box._running);
            Assert.Equal(_inventoryType.NotSet, core.UI._activeType);
            Assert.Null(core.UI.ActiveStorageBoxInteractGO);
            RunSeconds(1);
            Assert.False(input._showUI);

            Assert.True(Primary(core, box));
            RunSeconds(box.MoveTime + 0.1f);
            Assert.False(box._running);
            box.CloseBox();                     // at rest: the lid closes over its move time
            Assert.True(box._running);
            RunSeconds(box.MoveTime + 0.1f);
            Assert.False(box._on || box._running);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void LootContainerEmptiesIntoTheBackpackAndStopsInteracting()
        {
            A_GameCore core = Game();
            SO_Item_Data plank = Data("plank", _item_Family.none);
            A_InteractOpenCloseStorageBox box = Box(core, false, _item_subFamily.loot, plank, 4);

            Assert.True(Primary(core, box));
            Assert.Equal(4, core.UI.PlayerBackpack.GetItemCouns(null, plank));
            Assert.Empty(box.ITEM.DATA);
            Assert.False(box.GetComponent<Collider>().enabled);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
