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
            RunSeconds(0.25f);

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
            [Fact]
        public void GrabPicksUpHoldsPutsDownAndTakesIntoTheBackpack()
        {
            A_GameCore core = Game();
            SO_Item_Data can = Data("can", _item_Family.none, Action(_wo_actionSystemName.Pickup));
            can.HoldObject_Action = new List<_wo_hold_object_action> {
                new _wo_hold_object_action { _sysName = _wo_actionSystemName.PutDown, _key = _input_key.primary },
                new _wo_hold_object_action { _sysName = _wo_actionSystemName.Take, _key = _input_key.secondary } };
            var shelf = new GameObject("shelf").transform;
            var grab = Interactable<A_InteractGrab>(can);
            grab.transform.SetParent(shelf, true);
            EngineLoop.Step();

            Assert.True(Primary(core, grab));
            Assert.True(grab.m_IsGrabbed);
            Assert.Same(core.PLAYER_CAMERA.transform, grab.transform.parent);
            EngineLoop.Step();

            Assert.True(Primary(core, grab));   // put down where it is held
            Assert.False(grab.m_IsGrabbed);
            Assert.Same(shelf, grab.transform.parent);
            EngineLoop.Step();

            Primary(core, grab);
            EngineLoop.Step();
            Input.PressButton("SecondaryAction");
            Assert.True(grab.TryInteract(null));
            Assert.False(grab.m_IsGrabbed);
            RunSeconds(0.5f);
            Assert.Equal(1, core.UI.PlayerBackpack.GetItemCouns(null, can));
            Assert.True(grab == null);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void ScrapGivesTheReturnMaterialsAndRemovesTheObject()
        {
            A_GameCore core = Game();
            SO_Item_Data metal = Data("metal", _item_Family.globalResource);
            SO_Item_Data wreck = Data("wreck", _item_Family.none, Action(_wo_actionSystemName.Scrap));
            wreck._scrapData = ScriptableObject.CreateInstance<SO_ScrapData>();
            wreck._scrapData._scrapItems.Add(new _wo_interact_required_item { _item = metal, _units = 7 });
            var scrap = Interactable<A_Interact>(wreck);
            EngineLoop.Step();

            Assert.True(Primary(core, scrap));
            EngineLoop.Step();
            Assert.Equal(7, core.UI.GlobalResources.GetItemCouns(null, metal));
            Assert.True(scrap == null);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(4, true)]
        [InlineData(1, false)]
        public void AddingFuelBurnsTheFireplaceLongerForItsWood(int wood, bool added)
        {
            A_GameCore core = Game();
            SO_Item_Data log = Data("log", _item_Family.none);
            core.UI.PlayerBackpack.AddToInventory(true, log.CreateNewItemDataFromSO(core), 0f, wood);
            var fire = Interactable<A_InteractBuild>(Data("fireplace", _item_Family.none));
            fire._hideAfterDone = new GameObject("cold");
            fire._showAfterDone = new GameObject("burning");
            fire._hideAfterDoneNexts = new List<GameObject>();
            fire._respawnTicTac = 30;
            fire.GetComponent<A_Item>()._interactBuild = fire;
            _wo_interact_action addFuel = Action(_wo_actionSystemName.AddFuel, log, 2);
            addFuel._key = _input_key.secondary;
            var slot = Interactable<A_Interact>(Data("fuel slot", _item_Family.none, addFuel));
            slot.GetComponent<A_Item>().ROOT_ITEM = fire.GetComponent<A_Item>();
            EngineLoop.Step();

            Input.PressButton("SecondaryAction");
            Assert.True(slot.TryInteract(null));
            Assert.Equal(added ? 90 : 30, fire._respawnTicTac, 1);
            Assert.Equal(added ? wood - 2 : wood, core.UI.PlayerBackpack.GetItemCouns(null, log));
            Assert.Equal(!added, slot.gameObject.activeSelf);   // hidden a second after a refuel
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
            [Fact]
        public void PromptsShowTheLookedAtActionsAndTheHeldObjectsActions()
        {
            A_GameCore core = Game();
            A_UI_Interact ui = core.UI_INTERACT;
            _wo_interact_action scrap = Action(_wo_actionSystemName.Scrap);
            scrap._key = _input_key.secondary;
            var bed = Interactable<A_Interact>(Data("bed", _item_Family.Bed, Action(_wo_actionSystemName.Sleep), scrap));
            SO_Item_Data can = Data("can", _item_Family.none);
            can.HoldObject_Action = new List<_wo_hold_object_action> {
                new _wo_hold_object_action { _sysName = _wo_actionSystemName.Throw, _key = _input_key.attack },
                new _wo_hold_object_action { _sysName = _wo_actionSystemName.Drink, _key = _input_key.secondary } };
            var held = Interactable<A_InteractGrab>(can);
            EngineLoop.Step();

            core.PLAYER_INTERACT.ShowUI(bed);
            Assert.True(ui.InteractMainPanel.activeSelf);
            Assert.Equal("SLEEP", ui.InteractActions[0]._Label.text);
            Assert.Equal("SCRAP", ui.InteractActions[1]._Label.text);
            Assert.True(ui.InteractActions[0].Panel.activeSelf && ui.InteractActions[1].Panel.activeSelf);
            Assert.Equal(core.PlayerStats._curSleepHours + " hours", ui.InteractSpecialActions[0]._Label.text);
            core.PLAYER_INTERACT.ShowUI(null);
            Assert.False(ui.InteractMainPanel.activeSelf);

            core.PLAYER_INTERACT.HideUI(held);
            Assert.True(ui.InteractBottomPanel.activeSelf);
            Assert.Equal(new[] { "", "THROW", "DRINK" }, new[] { ui.BottomActions[0]._Label.text, ui.BottomActions[1]._Label.text, ui.BottomActions[2]._Label.text });
            Assert.False(ui.BottomActions[0].Panel.activeSelf);
            core.PLAYER_INTERACT.HideUI(null);
            Assert.False(ui.InteractBottomPanel.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
            [Fact]
        public void HeldBottleRefillsTheTargetItIsAimedAt()
        {
            A_GameCore core = Game();
            SO_Item_Data bottle = Data("bottle", _item_Family.fluidContainer, Action(_wo_actionSystemName.Pickup));
            bottle.MaxCapacity = 3;
            var refill = new _wo_hold_object_action { _sysName = _wo_actionSystemName.ReFill, _key = _input_key.primary, _requiredAny = true, _requiredFamily = _item_Family.canWatering };
            bottle.HoldObject_Action = new List<_wo_hold_object_action> { refill };
            SO_Item_Data can = Data("watering can", _item_Family.canWatering);
            can.MaxCapacity = 5;
            var held = Interactable<A_InteractGrab>(bottle);
            var target = Interactable<A_Interact>(can);
            EngineLoop.Step();
            held.ITEM._liquid = _liquidType.Water;
            held.ITEM.CurCapacity = 2;

            Primary(core, held);
            EngineLoop.Step();
            core.PLAYER_INTERACT.ShowUIforRequiredGO(held, target, refill, null);   // as the interact manager does when aiming at it
            Assert.Equal("REFILL", core.UI_INTERACT.InteractActions[0]._Label.text);
            Assert.True(Primary(core, held));
            RunSeconds(0.5f);

            Assert.Equal(1.5f, held.ITEM.CurCapacity, 2);
            Assert.Equal(0.5f, target.ITEM.CurCapacity, 2);
            Assert.Equal(_liquidType.Water, target.ITEM._liquid);
            Assert.True(held.m_IsGrabbed);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
            [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void HoldToBuildFinishesOnlyWhileTheButtonIsHeld(bool held)
        {
            A_GameCore core = Game();
            SO_Item_Data plank = Data("plank", _item_Family.none);
            core.UI.PlayerBackpack.AddToInventory(true, plank.CreateNewItemDataFromSO(core), 0f, 3);
            _wo_interact_action build = Action(_wo_actionSystemName.Build, plank, 3);
            build._holdAction = true;
            var wall = Interactable<A_InteractBuild>(Data("wall", _item_Family.none, build));
            wall._hideAfterDone = new GameObject("broken");
            wall._showAfterDone = new GameObject("fixed");
            wall._hideAfterDoneNexts = new List<GameObject>();
            wall.AfterDone = new UnityEngine.Events.UnityEvent();
            EngineLoop.Step();

            Assert.True(Primary(core, wall));
            for (int f = 0; f < 90; f++)
            {
                if (held) Input.PressButton("PrimaryAction");
                EngineLoop.Step();
            }
            RunSeconds(0.2f);
            Assert.Equal(held, wall._done);
            Assert.Equal(held ? 0 : 3, core.UI.PlayerBackpack.GetItemCouns(null, plank));
            Assert.Equal(0f, core.UI_INTERACT.InteractActions[0]._holdProgress.fillAmount);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
