// The vehicles, the raft, the world map's places, travel and the world's props (jobs 25-28): the
// cars (an enemy car with its drivers among them), the garage and its zones with the confirm notice,
// the raft's helm, sail, engine and hull, the places of interest with their map icons, the outpost's
// board and the gas station's pump, the travel map's rows, the helipads of world 1, the props that
// the saves keep, the terrain chunk and the zone scene's own script.
using System.Collections.Generic;
using A_Game;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class GameData
    {
        public static SO_Item_Data Car, Truck, CarShop, CarColor, CarParts, Credits, Helm, RaftEngine, Sail, GarageDoor, Helipad, GasPump, CarTank;
        public static SO_AllPOIs POIs;
        public static SO_POIs GasStation, Outpost;
        public static SO_SpawnAnimal CarDrivers;


        // A place of interest with its map icon.
        static SO_POIs Poi(string name, int id, _worldPOIMainType main, _worldMapIconType icon)
        {
            var poi = ScriptableObject.CreateInstance<SO_POIs>();
            poi.name = poi.Name = name;
            poi.ID = id;
            poi.MAIN = main;
            poi.WORLD_MAP_ICO_TYPE = icon;
            return poi;
        }

        static partial void RegisterVehicles()
        {
            // The game has cars, and they drive in the world.
            GameSetup.GAME_useCars = true;
            ZoneSetup.canDriveHere = true;

            // The car: driven in the world, stored, driven out of the garage, sold or taken apart into
            // its parts; the delivery truck that a liberated outpost gives; the car dealer's offer of a
            // car; the colour upgrade a stored car gets.
            CarParts = Item("CarParts", "203", _item_Family.none);
            CarParts.InteractObject_Action.Add(Action(_wo_actionSystemName.Take));
            Car = Item("Car", "200", _item_Family.playerCar, _item_subFamily.canSell, 1, 1000);
            Car.FuelMaxCapacity = 60;
            Car._globalResources = Car;
            Car.InteractObject_Action.AddRange(new[] { Action(_wo_actionSystemName.EnterVehicle), Action(_wo_actionSystemName.Drive),
                Action(_wo_actionSystemName.StoreTheCarToMyGarage, _input_key.secondary) });
            Car._scrapData = ScriptableObject.CreateInstance<SO_ScrapData>();
            Car._scrapData._scrapItems.Add(new _wo_interact_required_item { _item = CarParts, _units = 4 });
            Truck = Item("Truck", "201", _item_Family.playerCar, _item_subFamily.DeliveryCarTruck, 1, 1000);
            Truck.FuelMaxCapacity = 80;
            Truck._globalResources = Truck;
            Truck.InteractObject_Action.Add(Action(_wo_actionSystemName.EnterVehicle));
            Truck._scrapData = Car._scrapData;
            CarShop = Item("CarShop", "202", _item_Family.carbuy, _item_subFamily.none, 1, 300);
            CarShop._globalResources = Car;
            CarShop.InteractObject_Action.AddRange(new[] { Action(_wo_actionSystemName.BuyAndDrive), Action(_wo_actionSystemName.BuyAndMoveToGarage, _input_key.secondary) });
            CarColor = Item("CarColor", "205", _item_Family.upgrade_car, _item_subFamily.upgrade_color, 1);
            GameSetup.UPGRADE_CAR_COLOR_ITEM = CarColor;
            Credits = Item("Credits", "204", _item_Family.credits);
            // The raft's helm, engine and sail; the garage's doors; a helipad.
            Helm = Item("Helm", "206", _item_Family.playerRaft);
            Helm.InteractObject_Action.AddRange(new[] { Action(_wo_actionSystemName.Drive), Action(_wo_actionSystemName.Stop, _input_key.secondary) });
            RaftEngine = Item("RaftEngine", "207", _item_Family.engineRaft);
            RaftEngine.InteractObject_Action.AddRange(new[] { Action(_wo_actionSystemName.Start), Action(_wo_actionSystemName.Stop, _input_key.secondary) });
            Sail = Item("Sail", "208", _item_Family.Sail);
            Sail.InteractObject_Action.AddRange(new[] { Action(_wo_actionSystemName.Up), Action(_wo_actionSystemName.Down, _input_key.secondary) });
            GarageDoor = Item("GarageDoor", "209", _item_Family.none);
            Helipad = Item("Helipad", "210", _item_Family.none);
            Helipad.InteractObject_Action.Add(Action(_wo_actionSystemName.Travel));
            // The gas station's pump of 100 litres (found holding a tenth to a fifth of it), where a fuel can
            // gets the fuel that it pours into a car's tank (a part of the car).
            GasPump = Item("GasPump", "211", _item_Family.gasPump);
            GasPump.MaxCapacity = 100;
            GasPump._liquid = _liquidType.Gas;
            CarTank = Item("CarTank", "212", _item_Family.car);
            FuelCan.HoldObject_Action.InsertRange(1, new[] { HoldAction(_wo_actionSystemName.ReFill, _item_Family.car), HoldAction(_wo_actionSystemName.GetGas, _item_Family.gasPump) });

            // The prefabs the garage makes its cars from and a dropped part is made from.
            Car.Prefab = GameScenes.CarPrefab(Car);
            Truck.Prefab = GameScenes.CarPrefab(Truck);
            CarParts.Prefab = GameScenes.PickUpPrefab(CarParts);

            // The enemy car's drivers: two of one kind, always (the spawner's count leaves out _max).
            CarDrivers = ScriptableObject.CreateInstance<SO_SpawnAnimal>();
            CarDrivers.DATA.Add(new A_spawnAnimal { name = "Driver", TYPE = A_EnemyAiType.Animal, _prefabs = GameScenes.DriverPrefab(), _chance = 100, _min = 2, _max = 3 });

            // Two places of interest: a gas station that supplies fuel and food once cleared, and a
            // raiders' outpost that uses them, with its rewards for liberating it and its daily reward.
            GasStation = Poi("GasStation", 1, _worldPOIMainType.GasStation, _worldMapIconType.GasStation);
            GasStation.haveManagment = GasStation.produce = true;
            GasStation.FUEL = GasStation.FOOD = 2;
            Outpost = Poi("Outpost", 2, _worldPOIMainType.Outpost_Raiders, _worldMapIconType.Outpost);
            Outpost.haveManagment = Outpost.consume = true;
            Outpost.FUEL = Outpost.FOOD = -1;
            Outpost.Q_REWARDS.Add(new _wo_interact_required_item { _item = Credits, _units = 100 });
            Outpost.DAILY_REWARD.Add(new _wo_interact_required_item { _item = Credits, _units = 50 });
            foreach (SO_POIs poi in new[] { GasStation, Outpost }) poi.ShortName = poi.Description = "";
            POIs = ScriptableObject.CreateInstance<SO_AllPOIs>();
            POIs.POIsList = new List<SO_POIs> { GasStation, Outpost };
        }
    }

    public static partial class GameScenes
    {
        // The land of the world lies at 50 m, above the sea (42 m).
        const float LandHeight = 50f;

        // A car as a scene or the garage's prefab holds it: the car controller on four wheels, the
        // game's vehicle script with its items (the car, its fuel, storage and upgrades), its damage
        // handler and body, the interactable the player gets in by (the car's item, whose values
        // come from the car), one exit point on its left and its radio, with its own effects and
        // 3-D labels.
        static A_VehicleMain Car(GameObject go, SO_Item_Data item)
        {
            var rcc = go.AddComponent<RCC_CarControllerV3>();
            rcc.useFuelConsumption = true;
            rcc.FrontLeftWheelCollider = Add<RCC_WheelCollider>("FrontLeftWheel", go.transform);
            rcc.FrontRightWheelCollider = Add<RCC_WheelCollider>("FrontRightWheel", go.transform);
            rcc.RearLeftWheelCollider = Add<RCC_WheelCollider>("RearLeftWheel", go.transform);
            rcc.RearRightWheelCollider = Add<RCC_WheelCollider>("RearRightWheel", go.transform);
            var car = go.AddComponent<A_VehicleMain>();
            car._controller = rcc;
            car.CAR_ITEM = go.AddComponent<A_Item>();
            car.CAR_ITEM.ITEM_DATA = item;
            car.CAR_ITEM._vehicle = car;
            // The tank's cap at the back of its left side: the car's fuel, which a fuel can is poured into.
            var tank = Add<A_Interact>("Fuel", go.transform);
            tank.transform.localPosition = new Vector3(-1.5f, 0.5f, -1.5f);
            tank.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
            car.FUEL = tank.ITEM = tank.gameObject.AddComponent<A_Item>();
            car.FUEL.ITEM_DATA = GameData.CarTank;
            car.FUEL._vehicle = car;
            tank._createDynamicData = false;
            car.STORAGE_ITEM = Add<A_Item>("Storage", go.transform);
            car.UPGRADE_ITEM = Add<A_Item>("Upgrades", go.transform);
            car._damageHandler = go.AddComponent<vp_DamageHandler>();
            go.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4f);
            var enter = Add<A_Interact>("EnterInteract", go.transform);
            enter.gameObject.AddComponent<BoxCollider>().size = new Vector3(2.4f, 2f, 4.4f);
            enter.ITEM = car.CAR_ITEM;
            enter._root = enter.MyModel = go;
            enter._createDynamicData = false;
            car.EnterVehicleInteractGO = enter.gameObject;
            var exit = Add<A_VehicleExitPointTrigger>("ExitPoint", go.transform);
            exit.transform.localPosition = new Vector3(-2.5f, 0f, 0f);
            exit.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            car.ExitPoint.Add(exit);
            car._radioPlayer = Add<AudioSource>("CarRadio", go.transform).gameObject.AddComponent<Crosstales.Radio.RadioPlayer>();
            Elements(car, go.transform);
            return car;
        }

        // The prefabs (assets): as the scene loader leaves them, their game scripts filled.
        static GameObject FilledPrefab(GameObject prefab)
        {
            foreach (MonoBehaviour c in prefab.GetComponentsInChildren<MonoBehaviour>(true)) SceneFill.Fill(c);
            return prefab;
        }

        public static GameObject CarPrefab(SO_Item_Data item)
        {
            GameObject prefab = SceneFill.Prefab(item.name);
            Car(prefab, item);
            return FilledPrefab(prefab);
        }

        // An item lying in the world that the player takes.
        public static GameObject PickUpPrefab(SO_Item_Data item)
        {
            GameObject prefab = SceneFill.Prefab(item.name);
            ItemObject<A_Interact>(prefab, item);
            return FilledPrefab(prefab);
        }

        // An enemy car's driver: an animal-type enemy (host/Enemies.cs).
        public static GameObject DriverPrefab() => FilledPrefab(EnemyPrefab("Driver"));

        // A trigger box of the given size.
        static T TriggerBox<T>(string name, Vector3 position, Vector3 size, Transform parent = null) where T : Component
        {
            T c = Solid<T>(name, position, size, parent);
            c.GetComponent<BoxCollider>().isTrigger = true;
            return c;
        }

        // A zone of the junkyard or the depot: a car driven in is offered for sale, taken apart or
        // delivered; driven out, the offer goes.
        static A_ZoneTrigger CarZone(string name, A_ZoneTriggerMessageType type, Vector3 position)
        {
            var zone = TriggerBox<A_ZoneTrigger>(name, position, new Vector3(8f, 4f, 8f));
            zone._messageType = type;
            zone._Awake = new UnityEvent();
            zone._Start = new UnityEvent();
            zone.Enter = new UnityEvent();
            zone.Exit = new UnityEvent();
            zone.Enter.AddListener(() => zone.CallCoreAndSendMessageEnter(null));
            zone.Exit.AddListener(zone.CallCoreAndSendMessageExit);
            return zone;
        }

        static partial void WorldVehicles(A_GameCore core, int scene)
        {
            // The places of interest the game knows.
            core.GAME_ALL_POIS = GameData.POIs;

            // The raft on the sea: its lead point, the root its pieces hang under, the building pieces its
            // starter raft is made of, a little fuel in its tank; aboard, the helm with its seat and
            // wheel, the engine and the sail beside it, and the hull's trigger that feels the ground.
            core.Raft = Add<A_RaftMovement>("Raft");
            core.Raft.transform.position = new Vector3(0f, 41f, -60f);
            core.Raft.CORE = core;
            core.Raft._root = core.Raft.transform;
            core.Raft.Waypoint = Add<Transform>("RaftWaypoint");
            core.Raft.Waypoint.position = core.Raft.transform.position;
            core.Raft.fuel = 0.5f;
            core.Raft.RAFT_root_prefab = BuildingPrefab("RaftRoot", 1);
            core.Raft.RAFT_start_prefab = BuildingPrefab("RaftFloor", 2);
            A_Interact helm = WorldObject<A_Interact>("Helm", GameData.Helm, core.Raft.transform.position + new Vector3(2.5f, 1f, 2.5f), core.Raft.transform);
            var drive = helm.gameObject.AddComponent<A_RaftDriveProp>();
            drive.DRIVE_pos = Add<Transform>("Seat", helm.transform);
            drive.DRIVE_pos.localPosition = new Vector3(0f, 0f, -1f);
            drive.SteeringWheel = Add<Transform>("Wheel", helm.transform);
            // The engine's item is the raft's tank, which a can of fuel is poured into.
            core.Raft.FUEL = WorldObject<A_Interact>("RaftEngine", GameData.RaftEngine, drive.DRIVE_pos.position + new Vector3(1f, 0f, 0f), core.Raft.transform).ITEM;
            core.Raft.FUEL._Raft = core.Raft;
            A_Interact sail = WorldObject<A_Interact>("Sail", GameData.Sail, drive.DRIVE_pos.position + new Vector3(-1f, 0f, 0f), core.Raft.transform);
            var sails = sail.gameObject.AddComponent<A_RaftSail>();
            sails.SailOn = Add<Transform>("SailOn", sail.transform).gameObject;
            sails.SailOn.SetActive(false);
            sails.SailOff = Add<Transform>("SailOff", sail.transform).gameObject;
            TriggerBox<A_RaftColliderTrigger>("Hull", core.Raft.transform.position + new Vector3(2.5f, 0f, 2.5f), new Vector3(8f, 2f, 8f), core.Raft.transform);
            Elements(core.Raft, core.Raft.transform, SetWhilePlaying);

            // The garage: its way in from the world, its inside (away, hidden until entered)
            // with the player's place, its two open slots and the door out.
            core.GARAGE = Add<A_Garage>("Garage");
            core.GARAGE.CORE = core;
            // The credits that a car's sale pays and its purchase costs, as their notices name them.
            core.PlayerStats.CreditsSO = GameData.Credits;
            A_Interact door = WorldObject<A_Interact>("GarageDoor", GameData.GarageDoor, new Vector3(0f, LandHeight + 1f, 40f));
            var entrance = door.gameObject.AddComponent<A_Garage_EnterExit>();
            entrance.CORE = core;
            door.PrimaryTarget = door.gameObject;
            door.PrimaryTargetMessage = "Enter";
            entrance.ExitPoint = Add<Transform>("ExitPoint", door.transform);
            entrance.ExitPoint.position = new Vector3(0f, LandHeight + 1f, 37f);
            entrance.ExitCarPoint = Add<Transform>("ExitCarPoint", door.transform);
            entrance.ExitCarPoint.position = new Vector3(6f, LandHeight, 37f);
            core.GARAGE.GarageModels = Add<Transform>("GarageInside", core.GARAGE.transform).gameObject;
            Transform inside = core.GARAGE.GarageModels.transform;
            inside.position = new Vector3(0f, LandHeight, 300f);
            core.GARAGE.GarageEnterPoint = Add<Transform>("GarageEnterPoint", inside);
            core.GARAGE.GarageEnterPoint.localPosition = Vector3.zero;
            A_Interact way = WorldObject<A_Interact>("GarageExit", GameData.GarageDoor, inside.position + new Vector3(0f, 1f, -3f), inside);
            way.PrimaryTarget = core.GARAGE.gameObject;
            way.PrimaryTargetMessage = "ExitGarage";
            A_GarageSlots Slot(string name, Transform parent)
            {
                var slot = new A_GarageSlots { Slot = Add<Transform>(name, parent), SAVE_CAR_ID = "", SAVE_STORAGE = new(), SAVE_UPGRADES = new() };
                slot.GO_SignActiveVehicle = Add<Transform>("Sign", slot.Slot).gameObject;
                return slot;
            }
            for (int i = 0; i < 2; i++)
            {
                A_GarageSlots slot = Slot("GarageSlot" + i, inside);
                slot.Slot.localPosition = new Vector3(i * 8f - 4f, 0f, 6f);
                slot._unlocked = true;
                core.GARAGE._garageSlots.Add(slot);
            }
            core.GARAGE._activeSlotCar = Slot("NoActiveCar", core.GARAGE.transform);
            core.GARAGE.GarageModels.SetActive(false);

            // The car's HUD: its canvas fades in and out and holds the car's bars, texts and marks.
            A_UI_Stats hud = core.UI_STATS;
            hud.CAR_UI = hud.CAR_UI_CANVAS.gameObject.AddComponent<A_CanvasAlpha>();
            hud.CAR_UI._this = hud.CAR_UI_CANVAS.gameObject.AddComponent<CanvasGroup>();
            foreach (System.Reflection.FieldInfo f in typeof(A_UI_Stats).GetFields())
            {
                object part = f.GetValue(hud);
                Transform t = part is Component c ? c.transform : (part as GameObject)?.transform;
                if (f.Name.StartsWith("CAR_") && t != null && t != hud.CAR_UI_CANVAS.transform) t.SetParent(hud.CAR_UI_CANVAS.transform, false);
            }
            hud.CAR_UI_CANVAS.gameObject.SetActive(false);

            // The confirm notice shows when a zone asks: its title, description and YES and NO buttons in its container.
            A_ConfirmNotify notify = core.CONFIRM_NOTIFY;
            notify.NotifiShowEvent = new A_Core.A_Game_UIEvent();
            UnityEventTools.AddBoolPersistentListener(notify.NotifiShowEvent, notify.Notify_Container.SetActive, true);
            notify.UI_Title.transform.SetParent(notify.Notify_Container.transform, false);
            notify.UI_Description.transform.SetParent(notify.Notify_Container.transform, false);
            Wire(Add<Button>("YES"), notify.ClickNotifyYES, notify.Notify_Container);
            Wire(Add<Button>("NO"), notify.ClickNotifyNO, notify.Notify_Container);
            notify.Notify_Container.SetActive(false);

            // The world's sectors feel the player come in.
            foreach (A_WorldSectorData sector in Object.FindObjectsOfType<A_WorldSectorData>(true))
            {
                var box = sector.gameObject.AddComponent<BoxCollider>();
                box.isTrigger = true;
                box.size = new Vector3(500f, 200f, 500f);
            }

            // The ground: one terrain chunk of 1 km around the start, with its one layer, its collider
            // and the objects that show with it.
            var chunk = new A_TerrainChunk { _terrain = Add<Terrain>("TerrainChunk", core.D4SWorld.transform) };
            chunk._terrain.transform.position = new Vector3(-500f, 0f, -500f);
            chunk._terrain.terrainData = new TerrainData { size = new Vector3(1000f, 600f, 1000f), terrainLayers = new[] { new TerrainLayer() } };
            var ground = chunk._terrain.gameObject.AddComponent<TerrainCollider>();
            ground.terrainData = chunk._terrain.terrainData;
            ground.tag = RenroRix_tool_vars.TAG_Terrain;
            chunk._rootMain = Add<Transform>("TerrainObjects", chunk._terrain.transform).gameObject;
            core.D4SWorld.chunks.Add(chunk);
            core.D4SWorld.terrainSize = 1000f;

            if (scene != WorldScene) return;

            // The cars of world 1: the starting car (the garage's first car from a new game on), a
            // car found by the road, the car dealer's offer and the zones of the junkyard and the depot.
            var startCar = new GameObject("StartCar");
            startCar.transform.position = new Vector3(20f, LandHeight, 0f);
            core.StartingVehicle = Car(startCar, GameData.Car);
            var found = new GameObject("FoundCar");
            found.transform.position = new Vector3(30f, LandHeight, 0f);
            Car(found, GameData.Car);
            WorldObject<A_Interact>("CarShop", GameData.CarShop, new Vector3(40f, LandHeight + 1f, 0f));
            CarZone("SellZone", A_ZoneTriggerMessageType.SellCar, new Vector3(60f, LandHeight, 0f));
            CarZone("ScrapZone", A_ZoneTriggerMessageType.ScrapCar, new Vector3(70f, LandHeight, 0f));
            CarZone("DeliveryZone", A_ZoneTriggerMessageType.DeliveryCarTruck, new Vector3(80f, LandHeight, 0f));

            // An enemy car that chases toward its target 60 m ahead once the player comes into its zone,
            // with its enemy zone and the spawner of its drivers (woken 30 m from the target) at one
            // point beside it.
            var enemyCar = new GameObject("EnemyCar");
            enemyCar.transform.position = new Vector3(-60f, LandHeight, -60f);
            var wake = TriggerBox<A_ZoneTrigger>("EnemyCarZone", new Vector3(-40f, LandHeight, -40f), new Vector3(10f, 4f, 10f));
            wake.Enter = new UnityEvent();
            UnityEventTools.AddBoolPersistentListener(wake.Enter, enemyCar.SetActive, true);
            enemyCar.SetActive(false);
            A_VehicleMain enemy = Car(enemyCar, GameData.Car);
            var ai = enemyCar.AddComponent<A_VehicleAI>();
            enemy.AI = ai;
            ai._vehicle = enemy;
            ai._ai = enemyCar.AddComponent<RCC_AICarController>();
            ai._ai._AIType = RCC_AICarController.AIType.ChaseTarget;
            ai._ai.targetChase = Add<Transform>("EnemyCarTarget");
            ai._ai.targetChase.position = new Vector3(-60f, LandHeight, 0f);
            ai.TriggerZoneEnemy = TriggerBox<A_ZoneTrigger>("EnemyZone", enemyCar.transform.position, new Vector3(20f, 4f, 20f), enemyCar.transform).gameObject;
            ai._spawnEnemy = Add<A_SpawnEnemy>("Drivers", enemyCar.transform);
            ai._spawnEnemy.gameObject.SetActive(false);
            ai._spawnEnemy._drivers = true;
            ai._spawnEnemy.AI = ai;
            ai._spawnEnemy._enemy = GameData.CarDrivers;
            ai._spawnEnemy._AnimalWP = new[] { Add<Transform>("DriverPoint", enemyCar.transform) };
            ai._spawnEnemy._AnimalWP[0].localPosition = new Vector3(3f, 0f, 0f);
            Elements(ai, enemyCar.transform);

            // The places of interest, each with its trigger and its held and cleared look; the
            // liberated outpost has a delivery truck. Its board shows what it needs each day.
            A_WorldPOIProgress Place(string name, SO_POIs poi, Vector3 position)
            {
                var place = TriggerBox<A_WorldPOIProgress>(name, position, new Vector3(20f, 10f, 20f));
                place.POI = poi;
                place.NOTDONE_GO = Add<Transform>("Held", place.transform).gameObject;
                place.DONE_GO = Add<Transform>("Cleared", place.transform).gameObject;
                place.DONE_GO.SetActive(false);
                return place;
            }
            Place("GasStation", GameData.GasStation, new Vector3(-100f, LandHeight, 100f));
            WorldObject<A_Interact>("GasPump", GameData.GasPump, new Vector3(-96f, LandHeight + 1f, 100f));
            A_WorldPOIProgress outpost = Place("Outpost", GameData.Outpost, new Vector3(100f, LandHeight, 100f));
            var truck = new GameObject("Truck");
            truck.transform.SetParent(outpost.DONE_GO.transform, false);
            truck.transform.position = new Vector3(115f, LandHeight, 100f);
            Car(truck, GameData.Truck);
            var board = Add<A_OutpostTabuleInfo>("OutpostBoard");
            board.transform.position = new Vector3(95f, LandHeight + 1f, 88f);
            board.DATA = outpost;
            Elements(board, board.transform);

            // The map's icons of the garage and the junkyard, found when the player comes by.
            TriggerBox<A_WorldMapIcons>("GarageIcon", new Vector3(0f, LandHeight, 45f), new Vector3(10f, 4f, 10f)).TYPE = _worldMapIconType.Garage;
            TriggerBox<A_WorldMapIcons>("JunkyardIcon", new Vector3(65f, LandHeight, 10f), new Vector3(10f, 4f, 10f)).TYPE = _worldMapIconType.Junkyard;

            // The travel map's places: the helipads of the gas station and the outpost, each row's button
            // (with its name) flying to its helipad, the row's data "world,helipad"; the map opens on the
            // first row, and a pad steps through them up and down.
            for (int i = 0; i < 2; i++)
                core.TRAVEL.ZONES.Add(new A_TravelMap.A_MapZones { POI = i == 0 ? GameData.GasStation : GameData.Outpost, _helipadID = i, WORLD_ID = WorldScene });
            Elements(core.TRAVEL, core.TRAVEL.CONTAINER.transform, SetWhilePlaying);
            var rows = new List<Selectable>();
            foreach (A_TravelMap.A_MapZones zone in core.TRAVEL.ZONES)
            {
                var row = Add<Button>("TravelTo" + zone.POI.name, zone._ROOT.transform);
                zone.UI_ButtonName.transform.SetParent(row.transform, false);
                UnityEventTools.AddStringPersistentListener(row.onClick, core.TRAVEL.Travel, zone.WORLD_ID + "," + zone._helipadID);
                rows.Add(row);
            }
            core.UI.UI_TravelMapDefaultSelect = rows[0];
            Link(false, rows.ToArray());

            // The props the saves keep: car parts lying by the road, and a set of them the
            // scenario counts as taken.
            Saved(WorldObject<A_Interact>("Prop", GameData.CarParts, new Vector3(10f, LandHeight + 1f, 20f)).ITEM);
            WorldObject<A_Interact>("ScenarioItem", GameData.CarParts, new Vector3(14f, LandHeight + 1f, 20f)).gameObject.AddComponent<A_ScenarioItemTake>();
        }

        // The zone scene's own script: the helipads of world 1 (at the gas station and the outpost,
        // each where the player lands and the interactable that opens the travel map) and the
        // zone's logos.
        static partial void ZoneVehicles()
        {
            var zone = Add<A_ZoneSpecificScript>("ZoneScript");
            SO_POIs[] places = { GameData.GasStation, GameData.Outpost };
            for (int i = 0; i < 2; i++)
            {
                A_Interact pad = WorldObject<A_Interact>("Helipad" + i, GameData.Helipad, new Vector3(i == 0 ? -100f : 100f, LandHeight + 1f, 80f));
                zone.HELIPADs.Add(new A_Helipads { helipadExitPoint = pad.transform, POI = places[i] });
            }
            zone.LogoNormal = zone.LogoSmall = GameData.Placeholder("ZoneLogo");
        }
    }
}
