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

        // A car found in the world, driven by the player, with a price and scrap parts.
        static (A_GameCore, A_VehicleMain, SO_Item_Data) DrivenCar(_item_subFamily sub)
        {
            SO_Item_Data data = Item("CAR_FOUND");
            data._itemSubFamily = sub;
            data.PriceBuy = 1000;
            data._scrapData = ScriptableObject.CreateInstance<SO_ScrapData>();
            SO_Item_Data scrap = Item("SCRAP_METAL");
            data._scrapData._scrapItems.Add(new _wo_interact_required_item { _item = scrap, _units = 4 });
            A_GameCore core = CarsOn(Started(NewGame()).GAME_CORE);
            core.WORLD_MAP._anyOutpostDone = true;   // delivery trucks come only once an outpost is liberated
            var go = new GameObject("Car");
            go.transform.position = new Vector3(30, 0, 30);
            A_VehicleMain car = Car(data, go);
            EngineLoop.Run(70);
            core.PLAYER_INTERACT.EnterVehicle(car);
            RunSeconds(1);
            return (core, car, scrap);
        }

        // A junkyard's or a depot's zone as a scene holds it: entering calls the core with its message.
        static A_ZoneTrigger Zone(A_ZoneTriggerMessageType type)
        {
            var go = new GameObject("Zone");
            go.SetActive(false);
            var zone = go.AddComponent<A_ZoneTrigger>();
            zone._messageType = type;
            zone._Awake = new UnityEngine.Events.UnityEvent();
            zone._Start = new UnityEngine.Events.UnityEvent();
            zone.Enter = new UnityEngine.Events.UnityEvent();
            zone.Exit = new UnityEngine.Events.UnityEvent();
            zone.Enter.AddListener(() => zone.CallCoreAndSendMessageEnter(null));
            zone.Exit.AddListener(zone.CallCoreAndSendMessageExit);
            go.SetActive(true);
            EngineLoop.Step();
            return zone;
        }

        [Fact]
        public void Job25_CarDrivenIntoTheJunkyardIsSoldOnYes()
        {
            var (core, car, _) = DrivenCar(_item_subFamily.canSell);
            int credits = core.PlayerStats.GetCredits();
            car._controller.GAME_CurDamage = 25;   // a quarter off the price (1000 / 2.5)
            EngineLoop.Step();
            Zone(A_ZoneTriggerMessageType.SellCar).gameObject.SendMessage("OnTriggerEnter", Trigger(RenroRix_tool_vars.TAG_VehiclePlayer));
            Assert.Equal(A_ConfirmNotifyType.SellCar, core.CONFIRM_NOTIFY._currentType);
            Assert.Equal("This car can be sold for 300 credits.", core.CONFIRM_NOTIFY.UI_Description.text);

            core.CONFIRM_NOTIFY.ClickNotifyYES();
            EngineLoop.Run(2);
            Assert.Equal(credits + 300, core.PlayerStats.GetCredits());
            Assert.Null(core.CurVehicle);
            Assert.True(car == null);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(A_ZoneTriggerMessageType.ScrapCar, _item_subFamily.canSell, 0)]
        [InlineData(A_ZoneTriggerMessageType.DeliveryCarTruck, _item_subFamily.DeliveryCarTruck, 1)]
        public void ScrappedOrDeliveredCarGivesItsPartsAndADeliveryAPerkPoint(A_ZoneTriggerMessageType type, _item_subFamily sub, int perk)
        {
            var (core, car, scrap) = DrivenCar(sub);
            int perks = core.PlayerStats.SKILLS.PerkPoints;
            Zone(type).gameObject.SendMessage("OnTriggerEnter", Trigger(RenroRix_tool_vars.TAG_VehiclePlayer));
            Assert.Equal((A_ConfirmNotifyType)System.Enum.Parse(typeof(A_ConfirmNotifyType), type.ToString()), core.CONFIRM_NOTIFY._currentType);
            core.CONFIRM_NOTIFY.ClickNotifyYES();
            EngineLoop.Run(2);
            Assert.True(car == null);
            Assert.Equal(4, core.UI.GlobalResources.GetItemCouns(null, scrap));
            Assert.Equal(perks + perk, core.PlayerStats.SKILLS.PerkPoints);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(A_ZoneTriggerMessageType.SellCar, _item_subFamily.none, true)]            // shown, refused on yes
        [InlineData(A_ZoneTriggerMessageType.DeliveryCarTruck, _item_subFamily.canSell, false)] // not a delivery truck: not asked
        public void CarTheZoneCannotTakeStays(A_ZoneTriggerMessageType type, _item_subFamily sub, bool asked)
        {
            var (core, car, _) = DrivenCar(sub);
            int credits = core.PlayerStats.GetCredits();
            A_ZoneTrigger zone = Zone(type);
            zone.gameObject.SendMessage("OnTriggerEnter", Trigger(RenroRix_tool_vars.TAG_VehiclePlayer));
            Assert.Equal(asked, core.CONFIRM_NOTIFY._currentType != A_ConfirmNotifyType.None);
            core.CONFIRM_NOTIFY.ClickNotifyYES();
            EngineLoop.Run(2);
            Assert.Same(car, core.CurVehicle);
            Assert.Equal(credits, core.PlayerStats.GetCredits());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job25_BoughtCarIsPaidStoredInTheGarageAndDrivenOut()
        {
            SO_Item_Data carData = Item("CAR_SHOP", _item_Family.playerCar);
            carData._itemSubFamily = _item_subFamily.canSell;
            carData.FuelMaxCapacity = 40;
            carData._globalResources = carData;
            carData.Prefab = SceneFill.Prefab("ShopCarPrefab");
            Car(carData, carData.Prefab);
            SO_Item_Data offerData = Item("CAR_SHOP_OFFER");
            offerData.PriceBuy = 300;
            offerData._globalResources = carData;
            offerData.InteractObject_Action = new System.Collections.Generic.List<_wo_interact_action> { new _wo_interact_action { _sysName = _wo_actionSystemName.BuyAndDrive, _key = _input_key.primary } };
            A_GameCore core = CarsOn(Started(NewGame()).GAME_CORE);
            core.ZONE_SETUP.canDriveHere = true;
            core.PlayerStats.UpdateCredits(500);
            int credits = core.PlayerStats.GetCredits();
            var shop = new GameObject("ShopCar");
            shop.transform.position = new Vector3(-15, 0, 8);
            var item = shop.AddComponent<A_Item>();
            item.ITEM_DATA = offerData;
            item.Units = 1;
            var offer = shop.AddComponent<A_Interact>();
            EngineLoop.Step();
            offer._root = shop;

            Input.PressButton("PrimaryAction");
            core.PLAYER_INTERACT.CompileActions(null, offer);
            RunSeconds(1);
            Assert.Equal(credits - 300, core.PlayerStats.GetCredits());
            A_GarageSlots slot = core.GARAGE._garageSlots[0];
            Assert.Equal(carData, slot.VehicleScript.CAR_ITEM.ITEM_DATA);
            Assert.Same(slot, core.GARAGE._activeSlotCar);
            Assert.Same(slot.VehicleScript, core.CurVehicle);
            Assert.Equal(new Vector3(-15, 0, 8), slot.VehicleGO.transform.position);
            Assert.InRange(slot.VehicleScript._controller.fuelTank, 39f, 40f);   // bought full, then driven
            Assert.False(shop.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // An enemy car as a scene holds it: the AI driver, its enemy zone and its drivers' spawner
        // (an animal-type driver prefab, kept dormant as an asset, at one waypoint beside the car).
        static A_VehicleAI EnemyCar(A_GameCore core, Vector3 pos, Transform target, RCC_AICarController.AIType type)
        {
            var go = new GameObject("EnemyCar");
            go.SetActive(false);
            go.transform.position = pos;
            A_VehicleMain car = Car(Item("CAR_ENEMY_AI"), go);
            var ai = go.AddComponent<A_VehicleAI>();
            car.AI = ai;
            ai._vehicle = car;
            ai._ai = go.AddComponent<RCC_AICarController>();
            ai._ai._AIType = type;
            ai._ai.targetChase = target;
            var zone = new GameObject("EnemyZone");
            zone.SetActive(false);
            var trigger = zone.AddComponent<A_ZoneTrigger>();
            trigger._Awake = new UnityEngine.Events.UnityEvent();
            trigger._Start = new UnityEngine.Events.UnityEvent();
            trigger.Enter = new UnityEngine.Events.UnityEvent();
            trigger.Exit = new UnityEngine.Events.UnityEvent();
            ai.TriggerZoneEnemy = zone;
            ai.RADIO = new GameObject("Radio");
            ai.CAR_AI_TAG = new GameObject("AiTag");
            ai.DRIVERS_MODEL = new GameObject("Drivers");
            var holder = new GameObject("prefabs");
            holder.SetActive(false);
            var driver = new GameObject("driver");
            driver.transform.SetParent(holder.transform);
            driver.AddComponent<AudioSource>();
            var dai = driver.AddComponent<A_AI_Base>();
            var dmg = driver.AddComponent<A_AI_DmgHandler>();
            dmg.AI = dai;
            dai.AI_TYPE = A_EnemyAiType.Animal;
            dai._dmgHandler = dmg;
            dai.ANIMAL = driver.AddComponent<MalbersAnimations.Controller.MAnimal>();
            dai.ANIMAL_AI = driver.AddComponent<MalbersAnimations.Controller.AI.MAnimalAIControl>();
            dai.ANIMAL_BRAIN = driver.AddComponent<MalbersAnimations.Controller.AI.MAnimalBrain>();
            dai._agent = driver.AddComponent<UnityEngine.AI.NavMeshAgent>();
            dai._rb = driver.AddComponent<Rigidbody>();
            dai._meStats = driver.AddComponent<MalbersAnimations.Stats>();
            dai._meStats.stats.Add(new MalbersAnimations.Stat { Name = "Health" });
            var spawnGo = new GameObject("Drivers");
            spawnGo.SetActive(false);
            spawnGo.transform.SetParent(go.transform, false);
            ai._spawnEnemy = spawnGo.AddComponent<A_SpawnEnemy>();
            ai._spawnEnemy._drivers = true;
            ai._spawnEnemy.AI = ai;
            ai._spawnEnemy._enemy = ScriptableObject.CreateInstance<SO_SpawnAnimal>();
            ai._spawnEnemy._enemy.DATA.Add(new A_spawnAnimal { TYPE = A_EnemyAiType.Animal, _prefabs = driver, _chance = 100, _min = 2, _max = 3 });
            var wp = new GameObject("DriverWP").transform;
            wp.SetParent(go.transform, false);
            wp.localPosition = new Vector3(3, 0, 0);
            ai._spawnEnemy._AnimalWP = new[] { wp };
            trigger.Enter.AddListener(() => spawnGo.SetActive(true));   // the player at the car wakes its drivers
            zone.SetActive(true);
            go.SetActive(true);
            return ai;
        }

        [Fact]
        public void Job25_EnemyCarIsRegisteredAndItsDriversGetOutNearItsTarget()
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            core.A_CORE.ItsDay = true;
            var target = new GameObject("Outpost").transform;
            target.position = new Vector3(100, 0, 100);
            A_VehicleAI ai = EnemyCar(core, new Vector3(100, 0, 160), target, RCC_AICarController.AIType.ChaseTarget);
            EngineLoop.Run(70);
            Assert.Contains(ai, core.ENV.ENEMY_CAR_AI);
            Assert.True(ai._ai._haveDriver);
            Assert.Empty(ai._spawnEnemy._spawned);

            ai.transform.position = new Vector3(100, 0, 120);
            RunSeconds(1);
            Assert.False(ai._ai._haveDriver);
            Assert.False(ai._vehicle._controller.engineRunning);
            Assert.NotEmpty(ai._spawnEnemy._spawned);
            Assert.All(ai._spawnEnemy._spawned, d => Assert.Equal(new Vector3(103, 0, 120), d.transform.position));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(false, true)]   // the player on foot beside a chasing car: the drivers get out
        [InlineData(true, false)]   // the player in a car: the enemy zone is off, they keep driving
        public void EnemyCarChasingThePlayerStopsOnlyForAPlayerOnFoot(bool playerInCar, bool spawned)
        {
            A_GameCore core = CarsOn(Started(NewGame()).GAME_CORE);
            core.A_CORE.ItsDay = true;
            var own = new GameObject("Car");
            Vector3 at = own.transform.position = core.PLAYER.transform.position;
            A_VehicleMain car = Car(Item("CAR_OLD"), own);
            A_VehicleAI ai = EnemyCar(core, at + new Vector3(0, 0, 30), core.PLAYER.transform, RCC_AICarController.AIType.ChaseTarget);
            EngineLoop.Run(70);
            if (playerInCar) core.PLAYER_INTERACT.EnterVehicle(car);
            RunSeconds(1);
            ai.transform.position = at + new Vector3(0, 0, 5);
            EngineLoop.Run(2);
            Assert.Equal(!playerInCar, ai.TriggerZoneEnemy.activeSelf);
            if (ai.TriggerZoneEnemy.activeSelf) ai.TriggerZoneEnemy.SendMessage("OnTriggerEnter", Trigger(RenroRix_tool_vars.TAG_Player));
            RunSeconds(1);
            Assert.Equal(!spawned, ai._ai._haveDriver);
            Assert.Equal(spawned, ai._spawnEnemy._spawned.Count > 0);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job27_WorldMapShowsThePlayerTheCarAndFoundPlacesAndZooms()
        {
            A_GameCore core = CarsOn(Started(NewGame()).GAME_CORE);
            A_WorldMap map = core.WORLD_MAP;
            SO_Item_Data carData = Item("CAR_START");
            carData.Prefab = SceneFill.Prefab("StartCarPrefab");
            Car(carData, carData.Prefab);
            var start = new GameObject("StartCarPos").transform;
            start.position = new Vector3(90, 0, 30);
            Assert.True(core.GARAGE.SetStartCar(core.GARAGE.StoreNewCarToGarage(carData, true), start));
            A_WorldMapIcons garage = Icon(_worldMapIconType.Garage, new Vector3(-60, 0, 120));
            EngineLoop.Run(2);
            garage.gameObject.SendMessage("OnTriggerEnter", Trigger(RenroRix_tool_vars.TAG_BigTrigger));
            core.PLAYER.transform.position = new Vector3(30, 2, -15);

            Input.PressKey(KeyCode.M);
            RunSeconds(1);
            Assert.True(map._active);
            Assert.Equal(new Vector2(10, -5), map.UI_PLAYER_POS.anchoredPosition);
            Assert.True(map.UI_PLAYER_CAR_POS.gameObject.activeSelf);
            Assert.Equal(new Vector2(30, 10), map.UI_PLAYER_CAR_POS.anchoredPosition);
            Assert.Contains(map.Active_MAP_Icons_Rect, i => i.TYPE == _worldMapIconType.Garage && i._rect.anchoredPosition == new Vector2(-20, 40));

            Input.SetAxis("Mouse ScrollWheel", 1);
            RunSeconds(1);
            Input.SetAxis("Mouse ScrollWheel", 0);
            Assert.InRange(map.MAP_CONTAINER.localScale.x, 1.09f, 1.11f);
            Input.SetAxis("Mouse ScrollWheel", -1);
            RunSeconds(30);
            Input.SetAxis("Mouse ScrollWheel", 0);
            Assert.Equal(map.MinZoom, map.MAP_CONTAINER.localScale.x, 3);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // A POI as a scene holds it: its progress script with the models of the cleared and the held place.
        static A_WorldPOIProgress Poi(SO_POIs data, Vector3 pos)
        {
            var go = new GameObject("POI");
            go.SetActive(false);
            go.transform.position = pos;
            var poi = go.AddComponent<A_WorldPOIProgress>();
            poi.POI = data;
            poi.DONE_GO = new GameObject("Done");
            poi.NOTDONE_GO = new GameObject("NotDone");
            go.SetActive(true);
            EngineLoop.Step();
            return poi;
        }

        static SO_POIs Outpost(int id)
        {
            var data = ScriptableObject.CreateInstance<SO_POIs>();
            data.ID = id;
            data.Name = "Fort";
            data.MAIN = _worldPOIMainType.Outpost_Raiders;
            data.WORLD_MAP_ICO_TYPE = _worldMapIconType.Outpost;
            data.Q_REWARDS.Add(new _wo_interact_required_item { _item = Item("CREDITS", _item_Family.credits), _units = 120 });
            return data;
        }

        [Fact]
        public void Job27_PoiIsExploredLiberatedWithItsRewardsAndStaysLiberatedAfterLoad()
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            SO_POIs data = Outpost(21);
            A_WorldPOIProgress poi = Poi(data, new Vector3(200, 0, -80));
            Assert.True(poi.NOTDONE_GO.activeSelf);
            poi.gameObject.SendMessage("OnTriggerEnter", Trigger(RenroRix_tool_vars.TAG_BigTrigger));
            A_WorldPOIDataForSave saved = core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA.Find(d => d.ID == 21);
            Assert.True(saved.EXPLORED);
            Assert.Equal(new Vector2(200, -80), saved.POS);
            int credits = core.PlayerStats.GetCredits();
            int perks = core.PlayerStats.SKILLS.PerkPoints;

            poi.SetMainDone();   // as the outpost's last enemy killed calls it
            EngineLoop.Run(2);
            Assert.True(saved.DONE);
            Assert.True(poi.DONE_GO.activeSelf);
            Assert.False(poi.NOTDONE_GO.activeSelf);
            Assert.Equal(credits + 120, core.PlayerStats.GetCredits());
            Assert.Equal(perks + 3, core.PlayerStats.SKILLS.PerkPoints);
            Assert.True(core.WORLD_MAP._anyOutpostDone);

            core = SaveAndContinue().GAME_CORE;
            A_WorldPOIProgress again = Poi(data, new Vector3(200, 0, -80));
            Assert.True(again.EXPLORED && again.DONE);
            Assert.True(again.DONE_GO.activeSelf);
            Assert.False(again.NOTDONE_GO.activeSelf);
            Assert.Single(core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA, d => d.ID == 21);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(6, 0, "(OK)", "(!)")]   // food for a day, no water
        [InlineData(1, 9, "(!)", "(OK)")]
        public void OutpostBoardShowsWhichDailyNeedsItsStoresCover(int food, int water, string foodMark, string waterMark)
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            SO_POIs data = Outpost(22);
            data.haveManagment = data.consume = true;
            data.FOOD = -5;
            data.WATER = -3;
            A_WorldPOIProgress poi = Poi(data, new Vector3(0, 0, 300));
            poi.ME_SAVE_DATA.CUR_MATERIALS = new A_PlayerOutpostMaterials { FOOD = food, WATER = water };
            var go = new GameObject("Board");
            go.SetActive(false);
            var board = go.AddComponent<A_OutpostTabuleInfo>();
            board.DATA = poi;
            SceneFill.Fill(board);
            go.SetActive(true);
            EngineLoop.Run(2);
            Assert.Equal("Fort", board.UI_Title.text);
            Assert.Contains(foodMark + "</color> - Daily Cost 5", board.UI_Food.text);
            Assert.Contains(waterMark + "</color> - Daily Cost 3", board.UI_Water.text);
            Assert.True(board.UI_FoodIco.gameObject.activeSelf);
            Assert.False(board.UI_FuelIco.gameObject.activeSelf);   // no fuel needed: its icon hidden
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job27_SectorsShowNearThePlayerAreMarkedVisitedAndSaved()
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            A_WorldSectorsOrganize org = core.ENV.SECTORS;
            Assert.Equal(9, core.WORLD_MAP.UI_SECTORs.Count);
            core.PLAYER.transform.position = new Vector3(520, 5, -480);
            EngineLoop.Run(2);
            A_WorldSectorData here = org.SECTOR_LIST.Find(s => s.transform.position == new Vector3(500, 0, -500));
            Assert.True(here.gameObject.activeSelf);
            Assert.False(org.SECTOR_LIST.Find(s => s.transform.position == new Vector3(-500, 0, 500)).gameObject.activeSelf);

            here.gameObject.SendMessage("OnTriggerEnter", Trigger(RenroRix_tool_vars.TAG_BigTrigger));
            Assert.True(here._visited);

            core = SaveAndContinue().GAME_CORE;
            Assert.True(core.ENV.SECTORS.SECTOR_LIST.Find(s => s.transform.position == new Vector3(500, 0, -500))._visited);
            Assert.Single(core.ENV.SECTORS.SECTOR_LIST, s => s._visited);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // A zone's own script as its zone scene holds it: two helipads (outposts with their exit points)
        // and a special object shown by an event.
        static A_ZoneSpecificScript ZoneScript(params SO_POIs[] helipadPois)
        {
            var go = new GameObject("ZoneScript");
            go.SetActive(false);
            var zone = go.AddComponent<A_ZoneSpecificScript>();
            for (int i = 0; i < helipadPois.Length; i++)
            {
                var exit = new GameObject("HelipadExit" + i).transform;
                exit.position = new Vector3(100 * i, 3, 50);
                zone.HELIPADs.Add(new A_Helipads { helipadExitPoint = exit, POI = helipadPois[i] });
            }
            zone.SpecialGO.Add(new GameObject("Bridge"));
            zone.LogoNormal = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            zone.Bool_afterTutorialIsDone = true;
            zone.Go_afterTutorialIsDone = new GameObject("Village");
            zone.GoToDisable_afterTutorialIsDone = new GameObject("TutorialFence");
            go.SetActive(true);
            return zone;
        }

        [Fact]
        public void Job28_ZoneScriptSetsItselfTheHelipadsAndLogoAndShowsItsSpecialObjects()
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            A_ZoneSpecificScript zone = ZoneScript(Outpost(31), Outpost(32));
            Assert.False(zone.SpecialGO[0].activeSelf);   // hidden on waking
            Assert.False(zone.Go_afterTutorialIsDone.activeSelf);
            Assert.True(zone.GoToDisable_afterTutorialIsDone.activeSelf);
            core.QUESTS.Q_STATES.Remove(_questSystemStates.Tutorial);
            EngineLoop.Run(2);
            Assert.True(core.QUESTS.QUEST_SYSTEM_READY);
            Assert.True(zone.Go_afterTutorialIsDone.activeSelf);   // the tutorial over: the zone after it shows
            Assert.False(zone.GoToDisable_afterTutorialIsDone.activeSelf);
            Assert.Same(zone, core.ZONE_SCRIPT);
            Assert.Equal(zone.HELIPADs, core.HELIPADs);
            Assert.Same(zone.LogoNormal, core.UI.CutSceneZoneLogoNormal_sprite.sprite);
            zone.ActivateSpecialGO(0);
            zone.ActivateSpecialGO(5);   // no such object: nothing
            Assert.True(zone.SpecialGO[0].activeSelf);
            zone.DeactivateSpecialGO(0);
            Assert.False(zone.SpecialGO[0].activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The travel map's row for an outpost helipad, with its panel, texts and marks.
        static A_TravelMap.A_MapZones MapZone(SO_POIs poi, int helipad)
        {
            GameObject Go(string n) => new GameObject(n);
            UnityEngine.UI.Text Text(string n) => Go(n).AddComponent<UnityEngine.UI.Text>();
            return new A_TravelMap.A_MapZones
            {
                POI = poi, _helipadID = helipad, _itsOutpost = true, WORLD_ID = 1,
                _ROOT = Go("Root" + helipad), PANEL = Go("Panel" + helipad),
                UI_Name = Text("Name"), UI_Distance = Text("Distance"), UI_ButtonName = Text("Button"),
                UI_OnMap_PlayerIco = Go("PlayerIco"), UI_OnMap_Dot = Go("Dot"),
                UI_PlayerIco = Go("PlayerIcoImage").AddComponent<UnityEngine.UI.Image>()
            };
        }

        [Theory]
        [InlineData("1,1", 10, 1)]   // to the other helipad, whose outpost has fuel: flown there
        [InlineData("1,1", 0, 0)]    // its outpost has no fuel: the helipad is not ready
        [InlineData("1,0", 10, 0)]   // the helipad the player stands at: you are here
        public void Job27_TravelMapShowsTheHelipadsAndFliesWhereTheTargetHasFuel(string target, int fuel, int arrivesAt)
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            SO_POIs home = Outpost(41), other = Outpost(42);
            other.Name = "Dam";
            A_ZoneSpecificScript zone = ZoneScript(home, other);
            A_WorldPOIProgress dam = Poi(other, new Vector3(100, 0, 50));
            dam.ME_SAVE_DATA.CUR_MATERIALS = new A_PlayerOutpostMaterials { FUEL = fuel };
            core.TRAVEL.ZONES.Add(MapZone(home, 0));
            core.TRAVEL.ZONES.Add(MapZone(other, 1));
            EngineLoop.Run(2);

            SO_Item_Data pad = Item("HELIPAD");
            pad.InteractObject_Action = new System.Collections.Generic.List<_wo_interact_action> { new _wo_interact_action { _sysName = _wo_actionSystemName.Travel, _key = _input_key.primary } };
            var padGo = new GameObject("Helipad");
            var item = padGo.AddComponent<A_Item>();
            item.ITEM_DATA = pad;
            item.Units = 1;
            var interact = padGo.AddComponent<A_Interact>();
            EngineLoop.Step();
            interact._root = zone.HELIPADs[0].helipadExitPoint.gameObject;
            Input.PressButton("PrimaryAction");
            core.PLAYER_INTERACT.CompileActions(null, interact);
            RunSeconds(1);
            Assert.True(core.TRAVEL.CONTAINER.activeSelf);
            Assert.Equal("Fort (you are here)", core.TRAVEL.ZONES[0].UI_Name.text);
            Assert.Equal("Dam", core.TRAVEL.ZONES[1].UI_Name.text);

            Vector3 before = core.PLAYER.transform.position;
            core.TRAVEL.Travel(target);
            EngineLoop.Run(2);
            bool flew = arrivesAt == 1;
            Assert.Equal(flew ? zone.HELIPADs[1].helipadExitPoint.position : before, core.PLAYER.transform.position);
            Assert.Equal(!flew, core.UI.WarningGO.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job28_TerrainChunksShowNearTheCameraAndTheirLayersFollowNight()
        {
            A_GameCore core = Started(NewGame()).GAME_CORE;
            var root = new GameObject("Terrains");
            root.SetActive(false);
            var world = root.AddComponent<A_WorldTerrainProccess>();
            world._terrainsRoot = root.transform;
            world.terrainSize = 1000;
            world.AfterGameStart = new UnityEngine.Events.UnityEvent();
            int started = 0;
            world.AfterGameStart.AddListener(() => started++);
            Vector3 p = core.PLAYER_CAMERA.transform.position;
            A_TerrainChunk Chunk(Vector3 at)
            {
                var t = new GameObject("Terrain").AddComponent<Terrain>();
                t.transform.SetParent(root.transform, false);
                t.transform.position = at;
                t.terrainData = new TerrainData();
                t.terrainData.terrainLayers = new[] { new TerrainLayer(), new TerrainLayer() };
                var c = new A_TerrainChunk { _terrain = t, _rootMain = new GameObject("Objects") };
                world.chunks.Add(c);
                return c;
            }
            A_TerrainChunk near = Chunk(new Vector3(Mathf.Floor(p.x / 1000) * 1000, 0, Mathf.Floor(p.z / 1000) * 1000));
            A_TerrainChunk far = Chunk(near._terrain.transform.position + new Vector3(5000, 0, 0));
            root.SetActive(true);
            EngineLoop.Run(3);
            Assert.Same(world, core.D4SWorld);
            Assert.Equal(1, started);
            Assert.True(near._terrain.enabled && near._rootMain.activeSelf && near._terrain.drawTreesAndFoliage);
            Assert.False(far._terrain.enabled || far._rootMain.activeSelf || far._terrain.drawTreesAndFoliage);

            core.A_CORE.TOD_SKY.Cycle.Hour = 23;
            EngineLoop.Run(2);
            Assert.All(near._terrain.terrainData.terrainLayers, l => Assert.Equal(0, l.normalScale));
            core.A_CORE.TOD_SKY.Cycle.Hour = 12;
            EngineLoop.Run(2);
            Assert.All(near._terrain.terrainData.terrainLayers, l => Assert.Equal(0.5f, l.normalScale));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
