// The world's building, farming, quest, perk, collectible and tutorial parts (jobs 21-24): the building
// tool and the raft's on the ground and a spot to build on in its building area, piles of wood and stone,
// the building pieces (a wall with a wood and a stone variant, a foundation that needs craft level 2, the
// raft's floor), a field box with two slots, two seeds and a bottle of salt water to hold, a purifier by
// a campfire, a quest board with a get, a kill and a daily notice, two perks (parent and child), a
// collect goal and a milestone, and the tutorials of the building tool, the mailbox and the delivery
// truck.
using System.Collections.Generic;
using A_Game;
using uConstruct;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;

namespace GameHost
{
    public static partial class GameData
    {
        public static SO_BuildingCategories BuildingCategories;
        public static SO_AllPerks Perks;
        public static SO_AllCollectibles Collectibles;
        public static List<SO_TutorialEnumStates> Tutorials;
        public static SO_Item_Data RaftTool, Wall, Foundation, CraftLevel, RaftFloor, WoodPile, StonePile, FieldBox, FieldSlot, CarrotPlant, PotatoPlant,
            Purifier, PurifierIn, PurifierOut, Campfire, GetWoodNotice, KillNotice, DailyNotice, PerkBackpack, PerkCraftPoints;
        public static SO_Quest GetWoodQuest, KillQuest, DailyQuest;

        // What the player does with an object of the world, on the primary or secondary action, and the items it takes.
        static _wo_interact_action Action(_wo_actionSystemName name, _input_key key = _input_key.primary, params _wo_interact_required_item[] needs) =>
            new _wo_interact_action { _sysName = name, _key = key, _anyRequire = needs.Length > 0, _requiredItems = new List<_wo_interact_required_item>(needs) };

        // An action of a held object on what the player looks at (of the target family), or on its own.
        static _wo_hold_object_action HoldAction(_wo_actionSystemName name, _item_Family? target = null) =>
            new _wo_hold_object_action { _sysName = name, _key = _input_key.primary, _requiredAny = target != null, _requiredFamily = target ?? _item_Family.none };

        public static _wo_interact_required_item Needs(SO_Item_Data item, int units) => new _wo_interact_required_item { _item = item, _units = units };

        public static SO_BuildingElementData Cost(params _wo_interact_required_item[] needs)
        {
            var cost = ScriptableObject.CreateInstance<SO_BuildingElementData>();
            cost._resource.AddRange(needs);
            return cost;
        }

        static partial void RegisterBuilding()
        {
            // The building tool is picked up into the weapon list as a tool (held as the camera's BuildingTool
            // weapon, equipped and put away there); its tutorial shows once, as the mailbox's and the delivery
            // truck's do. The raft's building tool builds the raft's pieces.
            RaftTool = Item("RaftTool", "106", _item_Family.weapon, _item_subFamily.weapon_tool, 1);
            RaftTool._itemSpecialFamily = _item_subFamily.buildingTool;
            RaftTool._itemSpecialFamilySub = _item_subFamily.btRaft;
            InInventory(RaftTool, _inv_actionSystemName.Equip, _input_key.primary);
            InInventory(RaftTool, _inv_actionSystemName.UnEquip, _input_key.primary);
            Tutorials = new List<SO_TutorialEnumStates> { ScriptableObject.CreateInstance<SO_TutorialEnumStates>() };
            Tutorials[0].TYPE = _tutorialType.BuildingTool;
            Tutorials[0].Title = "BuildingTool";
            Tutorials[0].Description = "";
            Tutorials.Add(Object.Instantiate(Tutorials[0]));   // the mailbox's, once too
            Tutorials[1].TYPE = _tutorialType.Mailbox;
            Tutorials[1].Title = "Mailbox";
            Tutorials.Add(Object.Instantiate(Tutorials[0]));   // the delivery truck's, once too
            Tutorials[2].TYPE = _tutorialType.Car_DeliveryTruck;
            Tutorials[2].Title = "DeliveryTruck";

            // The building pieces' items, and the craft level that the foundation asks for.
            Wall = Item("Wall", "100", _item_Family.building);
            Foundation = Item("Foundation", "101", _item_Family.building);
            CraftLevel = Item("CraftLevel", "102", _item_Family.skill, _item_subFamily.skillCraft);
            RaftFloor = Item("RaftFloor", "103", _item_Family.building);
            // The world lets the building tool build its houses (in a building area).
            ZoneSetup.canBuildHere = true;
            // Piles that give their global resource when taken (the take counts toward the collect goal).
            var gather = ScriptableObject.CreateInstance<SO_SkillUp>();
            gather._skill = _skills.Gather;
            gather._skillUp = 1;
            WoodPile = Item("WoodPile", "104", _item_Family.globalResource);
            StonePile = Item("StonePile", "105", _item_Family.globalResource);
            foreach (var pile in new[] { WoodPile, StonePile })
            {
                pile.InteractObject_Action.Add(Action(_wo_actionSystemName.Take, _input_key.primary));
                pile.InteractObject_Action[0]._skillUpData = gather;
            }
            WoodPile._globalResources = Wood;
            StonePile._globalResources = Stone;

            // Farming: the field box, its empty slot, and a carrot and a potato plant that the seeds grow
            // into and that are harvested for food once grown. Seeds are picked up and planted in a slot.
            FieldBox = Item("FieldBox", "110", _item_Family.building);
            FieldSlot = Item("FieldSlot", "111", _item_Family.canPlantHere);
            CarrotPlant = Item("CarrotPlant", "112", _item_Family.canWatering);
            PotatoPlant = Item("PotatoPlant", "113", _item_Family.canWatering);
            foreach (var plant in new[] { CarrotPlant, PotatoPlant })
            {
                plant.MaxCapacity = 1;
                plant._globalResources = Food;
                plant.InteractObject_Action.Add(Action(_wo_actionSystemName.Harvest, _input_key.primary));
            }
            CarrotSeed._globalResources = CarrotPlant;
            PotatoSeed._globalResources = PotatoPlant;
            foreach (var seed in new[] { CarrotSeed, PotatoSeed })
            {
                seed.InteractObject_Action.Add(Action(_wo_actionSystemName.Pickup, _input_key.secondary));
                seed.HoldObject_Action = new List<_wo_hold_object_action> { HoldAction(_wo_actionSystemName.Plant, _item_Family.canPlantHere), HoldAction(_wo_actionSystemName.PutDown) };
            }
            // A bottle held in the hand pours into the purifier, fills up from it and waters a plant; held things are put down.
            EmptyBottle.InteractObject_Action.Add(Action(_wo_actionSystemName.Pickup, _input_key.secondary));
            EmptyBottle.HoldObject_Action = new List<_wo_hold_object_action> { HoldAction(_wo_actionSystemName.ReFill, _item_Family.PurifierIn),
                HoldAction(_wo_actionSystemName.FillUp, _item_Family.PurifierOut), HoldAction(_wo_actionSystemName.Watering, _item_Family.canWatering),
                HoldAction(_wo_actionSystemName.PutDown) };

            // The purifier with its tank in and out, and the campfire lit with a piece of wood that it needs.
            Purifier = Item("Purifier", "120", _item_Family.PurifierMain);
            PurifierIn = Item("PurifierIn", "121", _item_Family.PurifierIn);
            PurifierOut = Item("PurifierOut", "122", _item_Family.PurifierOut);
            Campfire = Item("Campfire", "123", _item_Family.FirePlace);
            Campfire.InteractObject_Action.Add(Action(_wo_actionSystemName.Ignite, _input_key.primary, Needs(Wood, 1)));

            // The quest board's notices, each holding its quest: get three pieces of wood (rewarded with food,
            // experience and a level of the forest's reputation), kill one enemy, and a daily wait that the
            // board offers again each day.
            GetWoodQuest = Quest(100, _questType.Get);
            GetWoodQuest.Q_NAME = "GetWood";
            GetWoodQuest.Q_DATA[0].Q_NEED_item = Wood;
            GetWoodQuest.Q_DATA[0].Q_NEED_units = 3;
            GetWoodQuest.Q_RewardPlayerExp = 50;
            GetWoodQuest.Q_REWARDS.Add(Needs(Food, 1));
            GetWoodQuest.Q_RewardForFaction = _faction.Forest;
            GetWoodQuest.Q_RewardFactionValue = 12550;   // a level's worth (10000 x 1.255)
            KillQuest = Quest(101, _questType.Kill);
            KillQuest.Q_NAME = "Kill";
            KillQuest.Q_DATA[0].Q_NEED_units = 1;
            KillQuest.Q_RewardPlayerExp = 1300;   // a level's worth
            DailyQuest = Quest(102, _questType.WaitQuest);
            DailyQuest.Q_NAME = "Daily";
            DailyQuest.Q_CAT = _questCategory.Daily;
            DailyQuest.repeatEveryIngameDay = true;
            Quests.BaseQuests.AddRange(new[] { GetWoodQuest, KillQuest });
            Quests.MainWorldDailyQuests.Add(DailyQuest);
            GetWoodNotice = Item("GetWoodNotice", "130", _item_Family.Quest);
            KillNotice = Item("KillNotice", "131", _item_Family.Quest);
            DailyNotice = Item("DailyNotice", "132", _item_Family.Quest);
            foreach (var (notice, quest) in new[] { (GetWoodNotice, GetWoodQuest), (KillNotice, KillQuest), (DailyNotice, DailyQuest) })
            {
                notice.QUESTs.Add(quest);
                notice.InteractObject_Action.Add(Action(quest == DailyQuest ? _wo_actionSystemName.GetDailyQuest : _wo_actionSystemName.GetQuest, _input_key.primary));
            }

            // Two perks: a bigger backpack (2 points) and, after it, five craft points (1 point).
            Perks = ScriptableObject.CreateInstance<SO_AllPerks>();
            Perks.PerksList = new List<SO_Perks>();
            PerkBackpack = Item("PerkBackpack", "140", _item_Family.perkItem);
            PerkCraftPoints = Item("PerkCraftPoints", "141", _item_Family.perkItem);
            foreach (var (item, kind, cost) in new[] { (PerkBackpack, _perks.ExpandPlayerBackpack, 2), (PerkCraftPoints, _perks.AddCraftPoint, 1) })
            {
                var perk = ScriptableObject.CreateInstance<SO_Perks>();
                perk.PERKS = kind;
                perk.PERKS_ID = Perks.PerksList.Count + 1;
                perk.Cost = cost;
                perk.PERK_ITEM = item;
                item.PERK = perk;
                item.Inventory_Action = new List<_inventory_object_action> { new _inventory_object_action { _sysName = _inv_actionSystemName.Acquire, _key = _input_key.primary } };
                Perks.PerksList.Add(perk);
            }
            Perks.PerksList[1].Parent = Perks.PerksList[0];
            Perks.PerksList[0].Child = Perks.PerksList[1];

            // A collect goal (take two things: 3 perk points) and a milestone (a first kill: 1 perk point).
            Collectibles = ScriptableObject.CreateInstance<SO_AllCollectibles>();
            Collectibles.CollectiblesList = new List<SO_Collectibles>();
            foreach (var (type, kind, need, reward) in new[] { (_collectiblesTypes.Collectible, _collectibles.GetAny, 2, 3), (_collectiblesTypes.Challenge, _collectibles.Kill_Any_T1, 1, 1) })
            {
                var goal = ScriptableObject.CreateInstance<SO_Collectibles>();
                goal.TYPE = type;
                goal.COLLECTIBLES = kind;
                goal.COLLECTIBLES_ID = Collectibles.CollectiblesList.Count + 1;
                goal.COLLECTIBLES_Name = goal.COLLECTIBLES_Description = "";
                goal.CollectiblesNeed = need;
                goal.PerkPointsReward = reward;
                Collectibles.CollectiblesList.Add(goal);
            }
            BuildingCategories = ScriptableObject.CreateInstance<SO_BuildingCategories>();
        }
    }

    public static partial class GameScenes
    {
        // An object with a box collider of that size, so that look and the rays find it.
        static T Solid<T>(string name, Vector3 position, Vector3 size, Transform parent = null) where T : Component
        {
            T c = Add<T>(name, parent);
            c.transform.position = position;
            c.gameObject.AddComponent<BoxCollider>().size = size;
            return c;
        }

        // An item in the world with its values as set here (not drawn from its data at start).
        static A_Item WorldItem<T>(T interact, SO_Item_Data data, int units = 1) where T : vp_Interactable
        {
            var item = interact.gameObject.AddComponent<A_Item>();
            item.ITEM_DATA = data;
            item.Units = units;
            item.Durability = data.Durability;
            item.MaxCapacity = data.MaxCapacity;
            interact.ITEM = item;
            interact._createDynamicData = false;
            return item;
        }

        // A building piece's prefab as uConstruct places it: its collider, item, costs and save record,
        // known to the saves by its prefab ID.
        static BaseBuilding Piece(string name, int prefabID, SO_Item_Data item, SO_BuildingElementData cost)
        {
            GameObject prefab = BuildingPrefab(name, prefabID);
            prefab.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 0.2f);
            var building = prefab.GetComponent<BaseBuilding>();
            building.ITEM = item;
            building.readableName = name;
            building.buildingResources = cost;
            building.hasGroup = true;
            building._saveData = prefab.AddComponent<A_SaveBuildingWorldProps>();
            building._saveData._currentBuilding = building;
            building._saveData._item = prefab.AddComponent<A_Item>();
            building._saveData._item.ITEM_DATA = item;
            return building;
        }

        // A building placed in the world itself (the field box, the purifier): saved by its position, not by uConstruct.
        static A_SaveBuildingWorldProps PlacedInWorld(GameObject go, int prefabID, A_Item item)
        {
            var building = go.AddComponent<BaseBuilding>();
            building.prefabID = prefabID;
            building.ITEM = item.ITEM_DATA;
            building._dontRemove = true;
            var save = go.AddComponent<A_SaveBuildingWorldProps>();
            save._currentBuilding = building;
            save._item = item;
            save._itsNotPartOfBuildingSystem = true;
            return save;
        }

        static GameObject Child(string name, Transform parent) => Add<Transform>(name, parent).gameObject;

        static partial void WorldBuilding(A_GameCore core, int scene)
        {
            core.GAME_PERKS_LIST = GameData.Perks;
            core.GAME_COLLECTIBLES_LIST = GameData.Collectibles;
            core.GAME_BUILDING_CATEGORIES = GameData.BuildingCategories;
            core.BUILDING_SYSTEM.playerCamera = core.PLAYER_CAMERA;

            // The building tools on the ground, a few metres off the animals' path: taken as the camera's
            // BuildingTool weapon (key Alpha8 holds it), and gone for good once taken.
            vp_ItemType toolType = core.PLAYER_CAMERA.transform.Find("BuildingTool").GetComponent<vp_ItemIdentifier>().Type;
            foreach (var (name, item, z) in new[] { ("BuildingToolPickup", GameData.BuildingTool, 0f), ("RaftToolPickup", GameData.RaftTool, -4f) })
            {
                item.MAT_Bonus._vpItemType = toolType;
                var tool = Solid<A_Interact>(name, new Vector3(10f, 50f, z), new Vector3(0.5f, 0.2f, 0.5f));
                WorldItem(tool, item);
                tool._pickUp = tool.gameObject.AddComponent<vp_ItemPickup>();
                tool.gameObject.AddComponent<vp_ItemIdentifier>().Type = toolType;
                tool.gameObject.AddComponent<A_ScenarioItemTake>();
            }
            // The spot to build on in its building area (where the world lets the building tool build its houses,
            // a survive kit elsewhere), and the piles of wood and stone that pay for the pieces.
            Solid<Transform>("BuildSpot", new Vector3(0f, 49f, -10f), new Vector3(4f, 0.2f, 4f));
            var area = At<A_Trigger>("BuildingArea", 0f, -10f);
            Trigger(area);
            area.OnlyToSmallPlayerTrigger = true;
            area.Enter = new UnityEvent();
            area.Exit = new UnityEvent();
            UnityEventTools.AddPersistentListener(area.Enter, area.EnteredBuildingArea);
            UnityEventTools.AddPersistentListener(area.Exit, area.LeaveBuildingArea);
            Saved(WorldItem(Solid<A_Interact>("WoodPile", new Vector3(6f, 50f, 4f), Vector3.one), GameData.WoodPile, 5));
            Saved(WorldItem(Solid<A_Interact>("StonePile", new Vector3(6f, 50f, 8f), Vector3.one), GameData.StonePile, 5));

            // The pieces: a wall of wood that upgrades to stone, a foundation from craft level 2, the raft's floor.
            BaseBuilding wall = Piece("Wall", 10, GameData.Wall, GameData.Cost(GameData.Needs(GameData.Wood, 3)));
            foreach (var (material, cost) in new[] { (GameData.Wood, wall.buildingResources), (GameData.Stone, GameData.Cost(GameData.Needs(GameData.Stone, 2))) })
                wall.buildingVariants.Add(new BuildingMainVariant { item = material, resource = cost, model = Child(material.name + "Model", wall.transform) });
            BaseBuilding foundation = Piece("Foundation", 11, GameData.Foundation, GameData.Cost(GameData.Needs(GameData.Wood, 2), GameData.Needs(GameData.CraftLevel, 2)));
            BuildingSlot Category(string name, params BaseBuilding[] pieces) => new BuildingSlot
            {
                categoryName = name,
                buildings = System.Array.ConvertAll(pieces, p => new BuildingVars { _name = p.readableName, _prefab = p.gameObject, ITEM = p.ITEM }),
            };
            core.GAME_BUILDING_CATEGORIES.buildingsCategories = core.GAME_BUILDING_CATEGORIES.buildingsCategoriesSurvive = new[] { Category("Walls", wall, foundation) };
            var raftFloor = core.Raft.RAFT_start_prefab.GetComponent<BaseBuilding>();
            raftFloor.gameObject.AddComponent<BoxCollider>().size = new Vector3(2.5f, 0.2f, 2.5f);
            raftFloor.ITEM = GameData.RaftFloor;
            raftFloor.readableName = "RaftFloor";
            raftFloor.buildingResources = GameData.Cost(GameData.Needs(GameData.Wood, 2));
            core.GAME_BUILDING_CATEGORIES.buildingsCategoriesRaft = new[] { Category("Raft", raftFloor) };

            // The field box with two slots, each showing a carrot's or a potato's small, medium and large model.
            var fieldBox = Add<A_FieldBox>("FieldBox");
            fieldBox.transform.position = new Vector3(-6f, 50f, 0f);
            fieldBox.ITEM = fieldBox.gameObject.AddComponent<A_Item>();
            fieldBox.ITEM.ITEM_DATA = GameData.FieldBox;
            fieldBox.SAVE_B = PlacedInWorld(fieldBox.gameObject, 20, fieldBox.ITEM);
            fieldBox.EMPTY_Plant = GameData.FieldSlot;
            fieldBox.GROW_perDay = 100;
            for (int i = 0; i < 2; i++)
            {
                var slot = Solid<A_Interact>("FieldSlot" + i, new Vector3(-7.25f + 2.5f * i, 50.3f, 0f), new Vector3(0.8f, 0.2f, 0.8f), fieldBox.transform);
                WorldItem(slot, GameData.FieldSlot)._FieldBox = fieldBox;
                var props = slot.gameObject.AddComponent<A_FieldPropsData>();
                foreach (var plant in new[] { GameData.CarrotPlant, GameData.PotatoPlant })
                {
                    GameObject root = Child(plant.name, slot.transform);
                    props.DATA.Add(new A_FieldPropsData.A_FieldPropsContent { ITEM = plant, _root = root, S = Child("S", root.transform), M = Child("M", root.transform), L = Child("L", root.transform) });
                }
                fieldBox.PLANTS_SLOTS.Add(new A_FieldBox.A_FieldBoxSlots { INTERACT = slot, PROPS = props });
            }
            // The seeds and the bottle (of a litre, half full of salt water) lie on the ground to be picked up.
            Saved(WorldItem(Solid<A_InteractGrab>("CarrotSeed", new Vector3(-6f, 50f, 4f), new Vector3(0.3f, 0.3f, 0.3f)), GameData.CarrotSeed));
            Saved(WorldItem(Solid<A_InteractGrab>("PotatoSeed", new Vector3(-6f, 50f, 8f), new Vector3(0.3f, 0.3f, 0.3f)), GameData.PotatoSeed));
            A_Item bottle = Saved(WorldItem(Solid<A_InteractGrab>("Bottle", new Vector3(-6f, 50f, 12f), new Vector3(0.3f, 0.3f, 0.3f)), GameData.EmptyBottle));
            bottle._liquid = _liquidType.SaltWater;
            bottle.CurCapacity = 0.5f;
            bottle.MaxCapacity = 1f;

            // The purifier: salt water poured into its tank comes out fresh while the campfire beside it burns.
            // A placed prop whose saved tanks it reads, so it stands where props are saved: not in the dev zone.
            if (scene != DevZoneScene)
            {
                var purifier = Add<A_Purifier>("Purifier");
                purifier.transform.position = new Vector3(-12f, 50f, 0f);
                purifier.MAIN = purifier.gameObject.AddComponent<A_Item>();
                purifier.MAIN.ITEM_DATA = GameData.Purifier;
                purifier.MAIN.DATA.Add(new A_ItemData { AID_ITEM_DATA = GameData.PurifierIn, CORE_ITEM_ID = GameData.PurifierIn.ID, AID_sysName = "PurifierIn" });
                purifier.MAIN.DATA.Add(new A_ItemData { AID_ITEM_DATA = GameData.PurifierOut, CORE_ITEM_ID = GameData.PurifierOut.ID, AID_sysName = "PurifierOut" });
                purifier.SAVE_B = PlacedInWorld(purifier.gameObject, 21, purifier.MAIN);
                var tankIn = Solid<A_Interact>("PurifierIn", new Vector3(-12f, 50f, -1f), new Vector3(0.6f, 0.6f, 0.6f), purifier.transform);
                purifier.IN = WorldItem(tankIn, GameData.PurifierIn);
                var tankOut = Solid<A_Interact>("PurifierOut", new Vector3(-12f, 50f, 1f), new Vector3(0.6f, 0.6f, 0.6f), purifier.transform);
                purifier.OUT = WorldItem(tankOut, GameData.PurifierOut);
                purifier.IN._Purifier = purifier.OUT._Purifier = purifier;
                purifier.WORK_GO = Child("Working", purifier.transform);
                var campfire = Solid<A_InteractBuild>("Campfire", new Vector3(-12f, 50f, 5f), new Vector3(1f, 0.5f, 1f));
                WorldItem(campfire, GameData.Campfire);
                campfire._hideAfterDone = Child("Unlit", campfire.transform);
                campfire._hideAfterDoneNexts = new List<GameObject>();
                campfire._showAfterDone = Child("Fire", campfire.transform);
                campfire._respawn = true;
                campfire._meBuildCollider = campfire.GetComponent<BoxCollider>();
                purifier._requireAny = true;
                purifier._requireGO = campfire._showAfterDone;
            }

            // The quest board with its three notices.
            var board = Add<A_QuestGiver>("QuestBoard");
            board.transform.position = new Vector3(0f, 50f, 10f);
            board.ANY_ACTIVE_QUEST = Child("AnyQuest", board.transform);
            board.NOTANY_ACTIVE_QUEST = Child("NoQuest", board.transform);
            int n = 0;
            foreach (var notice in new[] { GameData.GetWoodNotice, GameData.KillNotice, GameData.DailyNotice })
                board.QUESTS.Add(WorldItem(Solid<A_Interact>(notice.name, new Vector3(-1.5f + 1.5f * n++, 50f, 10f), new Vector3(1f, 1f, 0.1f), board.transform), notice));
        }
    }
}
