using A_Core;
using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 25-28: vehicles and garage, raft, world map and POIs, world props.
    public class WorldTests : EngineTest
    {
        // Saves through the pause menu's way back to the menu, then continues the game.
        static A_Core_GameBaseLogic SaveAndContinue()
        {
            Commands.Call("A_Core_Options.BTN_BackToMainMenuBtnClick");
            EngineLoop.Run(600);
            Commands.Call("A_Core_MainMenu.BTN_ContinueBtnClick");
            for (int i = 0; i < 3000 && (Find<A_Core_GameBaseLogic>() == null || !Find<A_Core_GameBaseLogic>().READY); i++) EngineLoop.Step();
            return Started(Find<A_Core_GameBaseLogic>());
        }

        // READY comes before the world's final start (player, car and raft placed 5 s later, play 2.5 s after).
        static A_Core_GameBaseLogic Started(A_Core_GameBaseLogic game)
        {
            for (int i = 0; i < 1200 && !game.GAME_CORE.GameREADY; i++) EngineLoop.Step();
            return game;
        }

        static SO_Item_Data Item(string id, _item_Family family = _item_Family.none)
        {
            var data = ScriptableObject.CreateInstance<SO_Item_Data>();
            data.ID = data._systemName = id;
            data._itemFamily = family;
            return data;
        }

        // A world prop as a scene holds it: the interactable with its item and its save record.
        static A_SaveWorldProps Prop(SO_Item_Data data, Vector3 pos, int units)
        {
            var go = new GameObject("Prop");
            go.transform.position = pos;
            var item = go.AddComponent<A_Item>();
            item.ITEM_DATA = data;
            item.Units = units;
            var interact = go.AddComponent<vp_Interactable>();
            interact.ITEM = item;
            interact._root = go;
            var save = go.AddComponent<A_SaveWorldProps>();
            save._item = item;
            save._interactable = interact;
            return save;
        }

        static A_WorldMapIcons Icon(_worldMapIconType type, Vector3 pos)
        {
            var go = new GameObject("Icon");
            go.transform.position = pos;
            var icon = go.AddComponent<A_WorldMapIcons>();
            icon.TYPE = type;
            return icon;
        }

        static Collider Trigger(string tag)
        {
            var go = new GameObject("Trigger") { tag = tag };
            return go.AddComponent<BoxCollider>();
        }

        // A car as a scene or a garage prefab holds it: the RCC controller, the game's vehicle script,
        // its items (car, fuel, storage, upgrades) and one exit point.
        static A_VehicleMain Car(SO_Item_Data data, GameObject go)
        {
            var rcc = go.AddComponent<RCC_CarControllerV3>();
            rcc.useFuelConsumption = true;
            foreach (string wheel in new[] { "FrontLeftWheelCollider", "FrontRightWheelCollider", "RearLeftWheelCollider", "RearRightWheelCollider" })
            {
                var w = new GameObject(wheel).AddComponent<RCC_WheelCollider>();
                w.transform.SetParent(go.transform, false);
                typeof(RCC_CarControllerV3).GetField(wheel).SetValue(rcc, w);
            }
            var v = go.AddComponent<A_VehicleMain>();
            v._controller = rcc;
            v.CAR_ITEM = go.AddComponent<A_Item>();
            v.CAR_ITEM.ITEM_DATA = data;
            v.FUEL = new GameObject("Fuel").AddComponent<A_Item>();
            v.STORAGE_ITEM = new GameObject("Storage").AddComponent<A_Item>();
            v.UPGRADE_ITEM = new GameObject("Upgrades").AddComponent<A_Item>();
            foreach (A_Item i in new[] { v.FUEL, v.STORAGE_ITEM, v.UPGRADE_ITEM }) i.transform.SetParent(go.transform, false);
            v._damageHandler = go.AddComponent<vp_DamageHandler>();
            var exit = new GameObject("Exit").AddComponent<A_VehicleExitPointTrigger>();
            exit.transform.SetParent(go.transform, false);
            exit.transform.localPosition = new Vector3(-2, 0, 0);
            v.ExitPoint.Add(exit);
            v.EnterVehicleInteractGO = new GameObject("EnterInteract");
            v.EnterVehicleInteractGO.transform.SetParent(go.transform, false);
            foreach (string fx in new[] { "FX_Damage_50", "FX_Damage_75", "FX_Damage_90" })
            {
                var o = new GameObject(fx);
                o.transform.SetParent(go.transform, false);
                o.SetActive(false);
                typeof(A_VehicleMain).GetField(fx).SetValue(v, o);
            }
            v.EventEnterVehicle = new UnityEngine.Events.UnityEvent();
            v.EventExitVehicle = new UnityEngine.Events.UnityEvent();
            return v;
        }

        // The game setup of a world with cars: the flag and the colour upgrade item a stored car gets.
        static A_GameCore CarsOn(A_GameCore core)
        {
            core.GAME_SETUP.GAME_useCars = true;
            core.GAME_SETUP.UPGRADE_CAR_COLOR_ITEM = Item("UPG_COLOR", _item_Family.upgrade_car);
            core.GAME_SETUP.UPGRADE_CAR_COLOR_ITEM._itemSubFamily = _item_subFamily.upgrade_color;
            return core;
        }

        [Fact]
        public void Job25_CarIsEnteredShownOnTheHudLeftAtItsExitPointAndStoredInTheGarage()
        {
            SO_Item_Data carData = Item("CAR_PICKUP");
            carData._itemSubFamily = _item_subFamily.canSell;
            carData.FuelMaxCapacity = 60;
            carData._globalResources = carData;
            carData.Prefab = SceneFill.Prefab("CarPrefab");
            Car(carData, carData.Prefab);
            Resources.Register("ItemData/Items/CAR_PICKUP", carData);
            A_GameCore core = CarsOn(Started(NewGame()).GAME_CORE);
            var go = new GameObject("Car");
            go.transform.position = new Vector3(20, 0, 20);
            A_VehicleMain car = Car(carData, go);
            EngineLoop.Run(70);
            car._controller.fuelTank = 30;

            core.PLAYER_INTERACT.EnterVehicle(car);
            RunSeconds(1);
            Assert.Same(car, core.CurVehicle);
            Assert.True(core.PlayerStats.inVehicle);
            Assert.True(car._controller.engineRunning);
            Assert.Equal(0, EngineLoop.ExceptionCount);
            Assert.Equal(car._controller.fuelTank / 60f, core.UI_STATS.CAR_FUEL.FillBar.fillAmount, 2);
            Assert.True(car._controller.fuelTank < 30);

            core.PLAYER_INTERACT.ExitVehicle(true);
            Assert.Null(core.CurVehicle);
            Assert.False(car._controller.canControl);
            Assert.Equal(new Vector3(18, 0, 20), core.PLAYER.transform.position);

            core.PLAYER_INTERACT.EnterVehicle(car);
            RunSeconds(1);
            float gas = car._controller.fuelTank;
            core.GARAGE.StoreCar(car);
            EngineLoop.Run(2);
            Assert.Null(core.CurVehicle);
            A_GarageSlots slot = core.GARAGE._garageSlots[0];
            Assert.Equal("CAR_PICKUP", slot.SAVE_CAR_ID);

            core = SaveAndContinue().GAME_CORE;
            slot = core.GARAGE._garageSlots[0];
            Assert.NotNull(slot.VehicleScript);
            Assert.Equal(gas, slot.VehicleScript._controller.fuelTank, 2);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job28_WorldPropKeepsItsChangedStateAfterSaveAndLoad()
        {
            SO_Item_Data water = Item("W_BARREL");
            Resources.Register("ItemData/Items/W_BARREL", water);
            A_GameCore core = NewGame().GAME_CORE;
            Assert.Same(water, core.ENV.GetCorrectSODATA("W_BARREL"));

            A_SaveWorldProps prop = Prop(water, new Vector3(10, 1, 5), 3);
            EngineLoop.Run(5);
            Assert.True(prop._loaded);
            Assert.Contains(core.ENV.WORLD_PROPS, wp => wp.SAVE_World_PosID == prop.World_PosID);
            prop._item.Units = 1;
            EngineLoop.Run(2);

            core = SaveAndContinue().GAME_CORE;
            A_SaveWorldProps again = Prop(water, new Vector3(10, 1, 5), 3);
            EngineLoop.Run(5);
            Assert.True(again._loaded);
            Assert.Equal(1, again._item.Units);
            Assert.Single(core.ENV.WORLD_PROPS, wp => wp.SAVE_World_PosID == again.World_PosID);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job27_EnteringAMapIconMarksItFoundSavesItAndAddsARevivePoint()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_WorldMapIcons icon = Icon(_worldMapIconType.RevivePoint, new Vector3(40, 2, -30));
            EngineLoop.Run(2);
            icon.gameObject.SendMessage("OnTriggerEnter", Trigger(RenroRix_tool_vars.TAG_BigTrigger));
            Assert.True(icon.EXPLORED);
            Assert.Contains(new Vector3(40, 2, -30), core.ENV.REVIVE_POINTS);
            Assert.Equal(new Vector3(40, 2, -30), core.ENV.FindPosibleRevivePoint());

            core = SaveAndContinue().GAME_CORE;
            Assert.Contains(core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_MAP_ICONS, s => s.POS == new Vector2(40, -30) && s.TYPE == _worldMapIconType.RevivePoint);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job26_RaftDrivesUnderEngineBurnsFuelAndComesBackFromTheSave()
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            A_RaftMovement raft = core.Raft;
            var helm = new GameObject("Helm").AddComponent<A_RaftDriveProp>();
            helm.DRIVE_pos = new GameObject("Seat").transform;
            helm.DRIVE_pos.SetParent(raft.transform, false);
            core.PLAYER_INTERACT.StartDriveRaft(helm);
            raft.fuel = 20;
            raft.StartEngine();
            RunSeconds(1.5f);
            Assert.True(raft.EngineRun);
            Assert.Equal(A_RaftEnginePowerType.Engine, raft.MOVEMENT);

            Vector3 start = raft.transform.position;
            Input.SetAxis("Vertical", 1);
            RunSeconds(3);
            Input.SetAxis("Vertical", 0);
            Assert.True(raft.transform.position.z > start.z + 1, "raft moved " + (raft.transform.position - start));
            Assert.True(raft.fuel < 20);
            Vector3 pose = raft.transform.position;
            float fuel = raft.fuel;

            core = SaveAndContinue().GAME_CORE;
            Assert.Equal(pose, core.Raft.transform.position);
            Assert.Equal(fuel, core.Raft.fuel, 3);
            Assert.NotNull(core.Raft.RAFT_Root_BuildingPiece);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(false, false)]   // every exit blocked: refused, the player stays in
        [InlineData(true, true)]     // must get out: above the car
        public void CarExitWithEveryExitPointBlocked(bool mustFindAny, bool leaves)
        {
            A_GameCore core = CarsOn(Started(NewGame()).GAME_CORE);
            var go = new GameObject("Car");
            go.transform.position = new Vector3(20, 0, 20);
            A_VehicleMain car = Car(Item("CAR_OLD"), go);
            EngineLoop.Run(70);
            core.PLAYER_INTERACT.EnterVehicle(car);
            RunSeconds(1);
            car.ExitPoint[0].gameObject.SendMessage("OnTriggerEnter", Trigger("Untagged"));
            Assert.True(car.ExitPoint[0].hitAny);

            core.PLAYER_INTERACT.ExitVehicle(true, mustFindAny);
            Assert.Equal(!leaves, core.PlayerStats.inVehicle);
            if (leaves) Assert.Equal(new Vector3(20, 2, 20), core.PLAYER.transform.position);
            else Assert.Same(car, core.CurVehicle);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void CarThatCannotBeSoldIsNotStored()
        {
            A_GameCore core = CarsOn(Started(NewGame()).GAME_CORE);
            A_VehicleMain car = Car(Item("CAR_ENEMY"), new GameObject("Car"));
            EngineLoop.Run(70);
            core.PLAYER_INTERACT.EnterVehicle(car);
            RunSeconds(1);
            core.GARAGE.StoreCar(car);
            Assert.Same(car, core.CurVehicle);
            Assert.All(core.GARAGE._garageSlots, slot => Assert.True(slot.VehicleGO == null));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void RaftStopsOnTerrainRunsOnSailsAndItsEngineNeedsFuel()
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            A_RaftMovement raft = core.Raft;
            var helm = new GameObject("Helm").AddComponent<A_RaftDriveProp>();
            helm.DRIVE_pos = raft.transform;
            core.PLAYER_INTERACT.StartDriveRaft(helm);
            raft.fuel = 0;
            raft.StartEngine();
            RunSeconds(1.5f);
            Assert.False(raft.EngineRun);

            var sail = new GameObject("Sail").AddComponent<A_RaftSail>();
            sail.SailOn = new GameObject("On");
            sail.SailOff = new GameObject("Off");
            raft.SailsUpDown(sail, true);
            RunSeconds(1);
            Assert.Equal(A_RaftEnginePowerType.Sail, raft.MOVEMENT);
            Assert.True(sail.SailOn.activeSelf);
            Assert.False(sail.SailOff.activeSelf);
            Assert.True(raft.CurSpeed > 0);

            var hull = new GameObject("Hull").AddComponent<A_RaftColliderTrigger>();
            EngineLoop.Run(2);
            hull.gameObject.SendMessage("OnTriggerEnter", Trigger(RenroRix_tool_vars.TAG_Terrain));
            Assert.True(raft.getHitFromTerrain);
            Vector3 stopped = raft.Waypoint.position;
            EngineLoop.Run(30);
            Assert.Equal(stopped.z, raft.Waypoint.position.z, 2);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(_worldMapIconType.Garage, "InteractBigTrigger", true)]
        [InlineData(_worldMapIconType.Garage, "Untagged", false)]
        [InlineData(_worldMapIconType.ForQuest_NotSAVE, "InteractBigTrigger", false)]
        public void MapIconIsSavedOnceAndOnlyForTheBigTrigger(_worldMapIconType type, string tag, bool saved)
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            A_WorldMapIcons icon = Icon(type, new Vector3(-5, 0, 7));
            EngineLoop.Run(2);
            icon.gameObject.SendMessage("OnTriggerEnter", Trigger(tag));
            icon.EXPLORED = false;
            icon.gameObject.SendMessage("OnTriggerEnter", Trigger(tag));
            Assert.Equal(saved ? 1 : 0, core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_MAP_ICONS.FindAll(s => s.POS == new Vector2(-5, 7)).Count);
            Assert.Empty(core.ENV.REVIVE_POINTS);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TakenScenarioItemStaysGoneAfterSaveAndLoad()
        {
            Started(NewGame());
            var item = new GameObject("Note").AddComponent<A_ScenarioItemTake>();
            item.transform.position = new Vector3(3, 1, 4);
            EngineLoop.Run(2);
            Assert.True(item._checked);
            Object.Destroy(item.gameObject);
            EngineLoop.Run(2);

            Started(SaveAndContinue());
            var again = new GameObject("Note").AddComponent<A_ScenarioItemTake>();
            again.transform.position = new Vector3(3, 1, 4);
            var other = new GameObject("Other").AddComponent<A_ScenarioItemTake>();
            other.transform.position = new Vector3(3, 1, 5);
            EngineLoop.Run(2);
            Assert.True(again == null);
            Assert.False(other == null);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(5, 50)]   // food for the outpost's need: the daily reward is paid
        [InlineData(1, 0)]    // not enough food: no reward
        public void OutpostDailyRewardIsPaidOnlyWhenItsNeedsAreMet(int food, int paid)
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            var poi = ScriptableObject.CreateInstance<SO_POIs>();
            poi.ID = 9;
            poi.haveManagment = poi.consume = true;
            poi.FOOD = -2;
            poi.DAILY_REWARD.Add(new _wo_interact_required_item { _item = Item("CREDITS", _item_Family.credits), _units = 50 });
            core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA.Add(new A_WorldPOIDataForSave { ID = 9, WorldID = core.ZONE_SETUP.WORLD_ID, DONE = true, POI_DATA = poi });
            core.PlayerStats.MATERIALS.FOOD = food;
            int credits = core.PlayerStats.GetCredits();

            core.GAME_ALL_POIS.GetDailyRewards();
            EngineLoop.Run(5);
            Assert.Equal(credits + paid, core.PlayerStats.GetCredits());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
