// The game's items in their plainest form, where A_WorldEnvironment loads them (Resources
// "ItemData/Items/"): two resources and the material crafted from them, a food, a drink with its empty
// and full bottle, a medical item, a weapon with its ammo, an armour piece, the building tool, two seeds,
// a key and a can of fuel. The workbench's blueprints of the material and the armour piece, and the
// world's objects that the player, interaction, item, trading and crafting jobs reach (jobs 15-20).
using System.Collections.Generic;
using A_Game;
using UnityEngine;

namespace GameHost
{
    public static partial class GameData
    {
        public static SO_Item_Data Wood, Stone, Plank, Food, EmptyBottle, WaterBottle, Medkit, Pistol, PistolAmmo, Vest, BuildingTool, CarrotSeed, PotatoSeed;
        public static SO_Item_Data PlankBlueprint, VestBlueprint, Bed, StorageBox, Bank, MailBox, Workbench, Shop;
        public static SO_Item_Data Key, FuelCan, Shelter, BrokenFence, LockedDoor, Junk, RifleAmmo, ShotgunAmmo, AssaultRifleAmmo, Arrows;
        public static SO_Item_Data PlayerLevel, GatherSkill, CombatSkill, DriveSkill;
        public static GameObject Bullet;

        // An item asset as the saves know it (by ID), with its family, stack limit and price.
        public static SO_Item_Data Item(string name, string id, _item_Family family, _item_subFamily sub = _item_subFamily.none, int stack = 20, int price = 10)
        {
            var item = ScriptableObject.CreateInstance<SO_Item_Data>();
            item.name = item._systemName = name;
            item._systemDescription = item._systemNextValueName = "";
            item.ID = item.SystemID = id;
            item._itemFamily = family;
            item._itemSubFamily = sub;
            item.StackLimit = stack;
            item.PriceBuy = price;
            item.MAT_Bonus = ScriptableObject.CreateInstance<SO_ItemMaterialBonus>();
            item.InteractObject_Action = new List<_wo_interact_action>();
            item.HoldObject_Action = new List<_wo_hold_object_action>();
            item.Inventory_Action = new List<_inventory_object_action>();
            Resources.Register("ItemData/Items/" + name, item);
            return item;
        }

        static SO_Item_Data Ammo(string name, string id)
        {
            SO_Item_Data ammo = Item(name, id, _item_Family.ammo, stack: 50, price: 2);
            ammo.MAT_Bonus._vpItemType = ScriptableObject.CreateInstance<vp_ItemType>();
            return ammo;
        }

        // What the player does with an item in the world, on the primary or secondary action.
        static void InWorld(SO_Item_Data item, _wo_actionSystemName action, _input_key key = _input_key.primary)
            => item.InteractObject_Action.Add(Action(action, key));

        // What the player does with an item in the inventory, and the items (from the backpack, or the
        // global resources for a resource) that it takes.
        static void InInventory(SO_Item_Data item, _inv_actionSystemName action, _input_key key, params (SO_Item_Data item, int units)[] needs)
        {
            var a = new _inventory_object_action { _sysName = action, _key = key, _anyRequire = needs.Length > 0 };
            foreach (var need in needs) a._requiredItems.Add(new _wo_interact_required_item { _item = need.item, _units = need.units });
            item.Inventory_Action.Add(a);
        }

        // What an item is scrapped into.
        static SO_ScrapData Scrap(SO_Item_Data item, int units)
        {
            var scrap = ScriptableObject.CreateInstance<SO_ScrapData>();
            scrap._scrapItems.Add(Needs(item, units));
            return scrap;
        }

        static partial void RegisterItems()
        {
            // Wood and stone are global resources, counted in their own store (where the building costs,
            // the workbench and the campfire take them from); a world object of wood is taken.
            Wood = Item("Wood", "1", _item_Family.globalResource);
            InWorld(Wood, _wo_actionSystemName.Take);
            Stone = Item("Stone", "2", _item_Family.globalResource, price: 5);
            Wood.unlimitedStack = Stone.unlimitedStack = true;
            Plank = Item("Plank", "3", _item_Family.none, price: 30);
            // A plank is scrapped (with the run key) for 2 wood.
            Plank._scrapData = Scrap(Wood, 2);
            InInventory(Plank, _inv_actionSystemName.Scrap, _input_key.secondary3);
            // Food is taken or eaten where it lies, and eaten from the backpack.
            Food = Item("Food", "4", _item_Family.Eatable, stack: 10, price: 5);
            Food.MAT_Bonus.Hlad = 30;
            InWorld(Food, _wo_actionSystemName.Take);
            InWorld(Food, _wo_actionSystemName.Eat, _input_key.secondary);
            InInventory(Food, _inv_actionSystemName.Eat, _input_key.primary);
            // Dropped from the backpack, food lies in the world as a pick-up.
            InInventory(Food, _inv_actionSystemName.Drop, _input_key.secondary);
            Food.Prefab = GameScenes.PickUpPrefab(Food);
            // The empty bottle holds a litre of what it is filled with, and is drunk from by its liquid.
            EmptyBottle = Item("EmptyBottle", "5", _item_Family.fluidContainer, stack: 1, price: 5);
            EmptyBottle.MaxCapacity = 1;
            EmptyBottle.MAT_Bonus = null;
            InInventory(EmptyBottle, _inv_actionSystemName.Drink, _input_key.primary);
            WaterBottle = Item("WaterBottle", "6", _item_Family.Drinkable, stack: 10);
            WaterBottle.MAT_Bonus.Zizen = 30;
            InInventory(WaterBottle, _inv_actionSystemName.Drink, _input_key.primary);
            Medkit = Item("Medkit", "7", _item_Family.firstAid, stack: 5, price: 40);
            Medkit.MAT_Bonus.HP = 25;
            InInventory(Medkit, _inv_actionSystemName.Use, _input_key.primary);
            // The pistol shoots its ammo in the player's handgun slot (its weapon type is the scene's,
            // set by WorldItems); pistol and vest are equipped, put away and repaired with stone.
            PistolAmmo = Ammo("PistolAmmo", "9");
            PistolAmmo.MAT_Bonus.Damage = 1;   // the pistol's damage times 1
            // The ammo of the other shooting weapons, which the ammo counts keep.
            RifleAmmo = Ammo("RifleAmmo", "16");
            ShotgunAmmo = Ammo("ShotgunAmmo", "17");
            AssaultRifleAmmo = Ammo("AssaultRifleAmmo", "18");
            Arrows = Ammo("Arrows", "19");
            Pistol = Item("Pistol", "8", _item_Family.weapon, _item_subFamily.weapon_shot, 1, 100);
            Pistol._itemSpecialFamily = _item_subFamily.pistol;
            Pistol.MAT_Bonus.Ammo = PistolAmmo;
            Pistol.MAT_Bonus.AmmoCapacity = 8;
            Pistol.MAT_Bonus.Damage = 10;
            // A bullet a round, two rounds a second, each hitting what the player looks at for a quarter of
            // an enemy's health.
            Pistol.MAT_Bonus.PocetKulet = 1;
            Pistol.MAT_Bonus.RateOfFire = 2;
            Bullet = SceneFill.Prefab("Bullet");
            Bullet.AddComponent<vp_HitscanBullet>().Damage = 25f;
            Vest = Item("Vest", "10", _item_Family.armor, _item_subFamily.armorUpper, 1, 50);
            Vest.MAT_Bonus.Armor = 10;
            Vest.MAT_Bonus.ZimaResist = 5;
            foreach (SO_Item_Data worn in new[] { Pistol, Vest })
            {
                InInventory(worn, _inv_actionSystemName.Equip, _input_key.primary);
                InInventory(worn, _inv_actionSystemName.UnEquip, _input_key.primary);
                InInventory(worn, _inv_actionSystemName.Repair, _input_key.secondary, (Stone, 1));
            }
            BuildingTool = Item("BuildingTool", "11", _item_Family.weapon, _item_subFamily.weapon_tool, 1);
            BuildingTool._itemSpecialFamily = _item_subFamily.buildingTool;
            BuildingTool._itemSpecialFamilySub = _item_subFamily.btHouse;
            InInventory(BuildingTool, _inv_actionSystemName.Equip, _input_key.primary);
            InInventory(BuildingTool, _inv_actionSystemName.UnEquip, _input_key.primary);
            CarrotSeed = Item("CarrotSeed", "12", _item_Family.seed);
            PotatoSeed = Item("PotatoSeed", "13", _item_Family.seed);

            // The workbench's blueprints: a plank from wood and stone, ...
            PlankBlueprint = Item("PlankBlueprint", "20", _item_Family.blueprint);
            PlankBlueprint._globalResources = Plank;
            InInventory(PlankBlueprint, _inv_actionSystemName.Craft, _input_key.secondary, (Wood, 3), (Stone, 1));
            Blueprints.Blueprints_WorkBench.Add(PlankBlueprint);
            // ... and a vest from a plank (in the backpack) and stone, learned first for 2 craft points.
            VestBlueprint = Item("VestBlueprint", "21", _item_Family.blueprint);
            VestBlueprint._globalResources = Vest;
            VestBlueprint.requireLearn = true;
            VestBlueprint.requireLearnCost = 2;
            InInventory(VestBlueprint, _inv_actionSystemName.Craft, _input_key.secondary, (Plank, 1), (Stone, 2));
            Blueprints.Blueprints_WorkBench.Add(VestBlueprint);

            // The world's furniture: a bed, a storage box, the bank and mailbox (opened), a workbench and a
            // shop (bought from).
            Bed = Item("Bed", "30", _item_Family.Bed);
            InWorld(Bed, _wo_actionSystemName.Sleep);
            StorageBox = Item("StorageBox", "31", _item_Family.none, _item_subFamily.storageBox);
            StorageBox.StorageDefaultCapacity = StorageBox.StorageMaxCapacity = 8;
            Bank = Item("Bank", "32", _item_Family.none, _item_subFamily.bank);
            Bank.StorageDefaultCapacity = Bank.StorageMaxCapacity = 8;
            MailBox = Item("MailBox", "33", _item_Family.none, _item_subFamily.mailBox);
            foreach (SO_Item_Data box in new[] { StorageBox, Bank, MailBox }) InWorld(box, _wo_actionSystemName.Open);
            Workbench = Item("Workbench", "34", _item_Family.none, _item_subFamily.workbenchBase);
            InWorld(Workbench, _wo_actionSystemName.Craft);
            Shop = Item("Shop", "35", _item_Family.none, _item_subFamily.trader);
            InWorld(Shop, _wo_actionSystemName.Buy);

            // The world's places that the player builds (2 wood), repairs (holding the action, 1 wood) and
            // unlocks (with a key, which is taken); junk scrapped for 2 wood.
            Key = Item("Key", "14", _item_Family.none, stack: 1);
            InWorld(Key, _wo_actionSystemName.Take);
            Shelter = Item("Shelter", "36", _item_Family.build);
            Shelter.InteractObject_Action.Add(Action(_wo_actionSystemName.Build, _input_key.primary, Needs(Wood, 2)));
            BrokenFence = Item("BrokenFence", "37", _item_Family.repair);
            BrokenFence.InteractObject_Action.Add(Action(_wo_actionSystemName.Repair, _input_key.primary, Needs(Wood, 1)));
            BrokenFence.InteractObject_Action[0]._holdAction = true;
            LockedDoor = Item("LockedDoor", "38", _item_Family.build);
            LockedDoor.InteractObject_Action.Add(Action(_wo_actionSystemName.Unlock, _input_key.primary, Needs(Key, 1)));
            Junk = Item("Junk", "39", _item_Family.junk);
            Junk._scrapData = Scrap(Wood, 2);
            InWorld(Junk, _wo_actionSystemName.Scrap);
            // A can of 5 litres of fuel, picked up and poured into the raft's engine.
            FuelCan = Item("FuelCan", "15", _item_Family.fuelContainer, stack: 1);
            FuelCan.MaxCapacity = 5;
            FuelCan._liquid = _liquidType.Gas;
            FuelCan.InteractObject_Action.Add(Action(_wo_actionSystemName.Pickup, _input_key.secondary));
            FuelCan.HoldObject_Action = new List<_wo_hold_object_action> { HoldAction(_wo_actionSystemName.ReFill, _item_Family.engineRaft), HoldAction(_wo_actionSystemName.PutDown) };

            // The player's level and skills, which the notices of experience and of a level up name (the craft
            // skill is the building's CraftLevel).
            PlayerLevel = Item("PlayerLevel", "40", _item_Family.skill, _item_subFamily.skillPlayerLV);
            GatherSkill = Item("GatherSkill", "41", _item_Family.skill, _item_subFamily.skillGather);
            CombatSkill = Item("CombatSkill", "42", _item_Family.skill, _item_subFamily.skillCombat);
            DriveSkill = Item("DriveSkill", "43", _item_Family.skill, _item_subFamily.skillDrive);

            // Body warmth with its cold and heat penalties.
            GameSetup.GAME_useBodyWarm = GameSetup.GAME_useChladPostih = GameSetup.GAME_useHorkoPostih = true;
        }
    }

    public static partial class GameScenes
    {
        // An item that the player looks at and interacts with: its collider, its item and its interactable
        // (whose root and item are set, as a copy of a prefab is used before it starts), on a prefab's
        // object or on a new object of the world.
        static T ItemObject<T>(GameObject go, SO_Item_Data data) where T : vp_Interactable
        {
            go.AddComponent<BoxCollider>();
            var item = go.AddComponent<A_Item>();
            item.ITEM_DATA = data;
            T interact = go.AddComponent<T>();
            interact._root = go;
            interact.ITEM = item;
            return interact;
        }

        static T WorldObject<T>(string name, SO_Item_Data data, Vector3 position, Transform parent = null) where T : vp_Interactable
        {
            GameObject go = Add<Transform>(name, parent).gameObject;
            go.transform.position = position;
            return ItemObject<T>(go, data);
        }

        // A world object whose state the saves keep by its place (taken, built, what it holds and has left).
        static A_Item Saved(A_Item item)
        {
            var save = item.gameObject.AddComponent<A_SaveWorldProps>();
            save._item = item;
            save._interactable = item.GetComponent<vp_Interactable>();
            return item;
        }

        // Units of an item as a box holds them, worn down to the durability.
        static A_ItemData Holds(SO_Item_Data data, int units, float durability = 100f)
        {
            A_ItemData held = data.CreateNewItemDataFromSO(null, _units: units);
            held.AID_Durability = durability;
            return held;
        }

        static partial void WorldItems(A_GameCore core, int scene)
        {
            // The pistol is held in the player's handgun slot, and its ammo counted there and loaded into its
            // bank by a reload (its clip). The armour list has one open slot. The player's stats name the level
            // and skills.
            core.UI.ArmorList._curAvailableSlots = 1;
            Transform handgun = core.PLAYER_CAMERA.transform.Find("Handgun");
            var bank = (vp_UnitBankType)handgun.GetComponent<vp_ItemIdentifier>().Type;
            GameData.Pistol.MAT_Bonus._vpItemType = bank;
            bank.Unit = (vp_ItemType)GameData.PistolAmmo.MAT_Bonus._vpItemType;
            var reload = new AnimationClip { name = "HandgunReload" };
            handgun.gameObject.AddComponent<Animation>().AddClip(reload, reload.name);
            handgun.gameObject.AddComponent<vp_FPWeaponReloader>().AnimationReload = reload;
            handgun.GetComponent<vp_FPWeaponShooter>().ProjectilePrefab = GameData.Bullet;
            core.AMMO._ammoHandgun = GameData.PistolAmmo;
            core.AMMO._ammoRifle = GameData.RifleAmmo;
            core.AMMO._ammoShotgun = GameData.ShotgunAmmo;
            core.AMMO._ammoAssaultRifle = GameData.AssaultRifleAmmo;
            core.AMMO._ammoArrow = GameData.Arrows;
            A_PlayerStats stats = core.PlayerStats;
            stats.SkillSOPlayerLV = GameData.PlayerLevel;
            stats.SkillSOGather = GameData.GatherSkill;
            stats.SkillSOCraft = GameData.CraftLevel;
            stats.SkillSOCombat = GameData.CombatSkill;
            stats.SkillSODrive = GameData.DriveSkill;

            // Pick-ups a few steps from the start: two cans of food (the wood and stone piles are host/Building.cs's).
            var at = new Vector3(0f, 50f, 10f);
            Vector3 Next() => at += new Vector3(4f, 0f, 0f);
            foreach (string name in new[] { "FoodCan", "FoodCan2" })
                Saved(WorldObject<A_Interact>(name, GameData.Food, Next()).ITEM);

            // The bed, and the workbench with its blueprints.
            WorldObject<A_Interact>("Bed", GameData.Bed, Next());
            WorldObject<A_Interact>("Workbench", GameData.Workbench, Next());

            // A storage box with bottles, stone and a worn pistol and vest in a new game (a continue gives it
            // what its save holds); the bank and the mailbox.
            A_InteractOpenCloseStorageBox Box(string name, SO_Item_Data data) => WorldObject<A_InteractOpenCloseStorageBox>(name, data, Next());
            A_Item storage = Saved(Box("StorageBox", GameData.StorageBox).ITEM);
            if (Object.FindObjectOfType<A_Core.A_Core_Options>().SAVED_VARS.SAVE_NewGame) storage.DATA.AddRange(new[] {
                Holds(GameData.WaterBottle, 2), Holds(GameData.EmptyBottle, 1), Holds(GameData.Stone, 20),
                Holds(GameData.Pistol, 1, 50f), Holds(GameData.PistolAmmo, 16), Holds(GameData.Vest, 1, 50f) });
            Box("BankBox", GameData.Bank);
            Box("PostBox", GameData.MailBox);

            // The traders of the forest faction, who sell food and medkits to a player of the reputation level
            // they ask for: the first level, and the second (Trader2).
            foreach (var (name, asks) in new[] { ("Trader", _reputation.Unfriendly), ("Trader2", _reputation.Neutral) })
            {
                var shop = Box(name, GameData.Shop);
                var trader = shop.TRADER = shop.gameObject.AddComponent<A_Trader>();
                shop.GetComponent<A_Item>()._Trader = trader;
                trader._interact = shop;
                trader.FACTION = GameData.Factions.FactionList.Find(f => f.FACTION == _faction.Forest);
                trader.ReputationValue = asks;
                trader.COMODITIES.AddRange(new[] { GameData.Food, GameData.Medkit });
            }

            // The biomes the player walks into, and a warm zone.
            foreach (var (name, biome) in new[] { ("ForestBiome", A_Core_Logic.Biome.FOREST), ("SnowBiome", A_Core_Logic.Biome.SNOW), ("DesertBiome", A_Core_Logic.Biome.DESERT) })
            {
                var trigger = Add<A_BiomeChangeTrigger>(name);
                trigger.transform.position = Next();
                trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                trigger.ENTERED_BIOME = biome;
            }
            var warm = Add<A_TeplotaTriggerBonus>("WarmZone");
            warm.transform.position = Next();
            warm.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            warm._warmZone = true;
            warm.TEPLOTA_Bonus = 15;

            // A row behind: the key and the door it unlocks, the shelter to build, the fence to repair,
            // the junk to scrap and the can of fuel for the raft's engine.
            at = new Vector3(0f, 50f, 16f);
            Saved(WorldObject<A_Interact>("Key", GameData.Key, Next()).ITEM);
            foreach (var (name, data) in new[] { ("LockedDoor", GameData.LockedDoor), ("Shelter", GameData.Shelter), ("BrokenFence", GameData.BrokenFence) })
            {
                var place = WorldObject<A_InteractBuild>(name, data, Next());
                Saved(place.ITEM);
                place._hideAfterDone = Child("NotDone", place.transform);
                place._showAfterDone = Child("Done", place.transform);
                place._hideAfterDoneNexts = new List<GameObject>();
            }
            WorldObject<A_Interact>("Junk", GameData.Junk, Next());
            A_Item can = Saved(WorldItem(Solid<A_InteractGrab>("FuelCan", Next(), new Vector3(0.4f, 0.5f, 0.3f)), GameData.FuelCan));
            can._liquid = _liquidType.Gas;
            can.CurCapacity = can.MaxCapacity;
        }
    }
}
