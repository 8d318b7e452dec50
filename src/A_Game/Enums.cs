/*
 * Game-wide enumerations for items, sounds, world-object actions, quests, tutorials, perks,
 * skills, materials and liquids. Item families and subfamilies assign their numbers explicitly.
 * The other enums take positional values from declaration order, so inserting a member in the
 * middle renumbers every member after it. In each enum, the member with value 0 is what a default
 * or unset field holds.
 */
namespace A_Game
{
    /// <summary>
    /// Radio through animal have no explicit values and continue from seed = 22, so Radio is 23 and
    /// animal is 29, which meets humanoid = 30 exactly. Adding a member anywhere in that run would
    /// push animal to 30 and give it the same value as humanoid, and C# allows that duplicate
    /// without any warning.
    /// </summary>
    public enum _item_Family   //9000-9999
    {
        none = 0,
        fuelContainer = 1,
        weapon = 2,
        openClose = 3,
        build = 4,
        not_used = 5,
        canWatering = 6,
        fluidContainer = 7,
        tree = 8, //9008
        fallenTree = 9, //9009
        ammo=10,
        globalResource = 11,
        building = 12,
        playerCar = 13,
        carbuy = 14,
        car = 15,
        skill = 16,
        credits = 17,
        blueprint = 18,
        repair = 19,
        craft = 20,
        canPlantHere = 21,
        seed = 22,
        Radio,//9023
        TV,
        rock,
        junk,
        carUpgradeData,
        carStorage,
        animal,
        humanoid = 30,
        zombie = 31,
        expand_inventory = 32,
        learn_blueprint = 33,
        activateZone = 34,
        armor = 35,
        playerRaft = 36,
        Water = 37,
        PurifierIn = 38,
        PurifierOut = 39,
        PurifierMain = 40,
        Sail = 41,
        engineRaft = 42,
        Compass = 43,
        Bed = 44,
        FirePlace = 45,
        InsertGlobalItem = 46,
        gasPump = 47,
        Helipad = 48,
        AroundPlayer = 49,
        Quest = 50,
        Reputation = 51,
        FutureFeature= 52,
        BuildedCar = 53,
        NpcRewardCraft = 54,
        NpcSpecialCraft = 55,
        PushStaticObject = 56,
        DontAddToInventory = 57,
        firstAid = 58,
        perkItem = 59,
        upgrade_car = 60,
        upgrade_weapon = 61,
        reedwoodTrunk = 62,
        OutpostResource = 63,
        Eatable = 64,
        Drinkable = 65
    }

    /// <summary>
    /// Every member has an explicit value from 0 to 83 with no gaps. Reordering the lines therefore
    /// leaves the numbers unchanged, and the next free value is 84. The blank lines only group
    /// members visually.
    /// </summary>
    public enum _item_subFamily   //9000-9999
    {
        none=0,
        small=1,
        normal=2,
        big=3,
        cartank=4,
        plant=5,
        bank=6,
        storageBox=7,
        weapon_shot = 8,
        weapon_melle = 9,
        pistol = 10,
        axe=11,
        hammer=12,
        buildingTool=13,
        assaultRifle = 14,
        skillGather=15,
        skillCraft=16,
        skillCombat=17,
        skillDrive=18,
        car=19,
        workbenchBase=20,
        workbenchWeapon=21,
        workbenchFood=22,
        mailBox=23,
        trader=24,
        pickaxe=25,
        random=26,
        workbenchSurvive=27,
        backpack_slot=28,
        weapon_slot = 29,
        zoneForest=30,
        zoneWinter=31,
        zoneDesert=32,
        armorHead = 33,
        armorUpper = 34,
        armorLower = 35,
        notInfinity = 36,
        btHouse = 37,
        btRaft = 38,
        underWaterOxygenFree = 39,
        armorSpecial = 40,
        underWaterOxygenBonus = 41,
        staminaBonus = 42,
        armor_slot = 43,
        prkno = 44,
        lantern = 45,
        crossbow = 46,
        btSurvive = 47,

        TravelToMain = 48,
        TravelToHome = 49,
        TravelToForest = 50,
        Garage = 51,
        rifle = 52,
        snow = 53,

        skillPlayerLV = 54,
        weapon_tool = 55,
        workbenchTanningRack = 56,
        dailyQuest = 57,
        workbenchMeltingFurnace = 58,
        workbenchBlueprints = 59,
        workbenchWoodworking = 60,
        workbenchStonecutterTable = 61,
        Ocean = 62,
        armorBoots = 63,
        canSell = 64,
        btFlora = 65,
        workbenchCarMechanic = 66,
        workbenchRewardSpecial = 67,
        workbenchSpecialCraft = 68,
        loot = 69,
        shotgun = 70,
        upgrade_color = 71,
        supplyDrop = 72,
        DeliveryCarTruck = 73,
        FirePlace = 74,
        ResourcePoint = 75,
        OR_Food = 76,
        OR_Water = 77,
        OR_Materials = 78,
        OR_Fuel = 79,
        OR_Energy = 80,
        OR_Ammo = 81,
        OR_Meds = 82,
        OR_Beds = 83
    }

    /// <summary>
    /// Values are positional: none is 0, and emptyBootle, the last member, is 14.
    /// </summary>
    public enum _sound_family
    {
        none,
        fruit,
        metal,
        wood,
        stone,
        harvest,
        plant,
        turnOn,
        turnOff,
        openGarage,
        closeGarage,
        cloth,
        leather,
        plastic,
        emptyBootle
    }

    /// <summary>
    /// With no explicit values, None is 0 and Loot, the last of 52 members, is 51. Adding a member
    /// before Loot would move it to 52 and shift every member after the insertion point by one.
    /// </summary>
    public enum _wo_actionSystemName   //determine singleQuest object name              -number is determined questSave
    {
        None,
        Take,
        Pickup,
        PutDown,
        Throw,
        EnterVehicle,
        Eat,
        ReFill,
        GetGas,
        Open,
        Close,
        Build,
        Craft,
        Repair,
        NoteItems,
        FillUp,
        Watering,
        Interact,
        Buy,
        Drive,
        GoToLongTrip,
        LeaveLongTrip,
        BuyAndDrive,
        BuyAndMoveToGarage,
        Push,
        RepairCarSmall,
        RepairCarNormal,
        RepairCarFull,
        Drink,
        Sleep,
        Plant,
        Harvest,
        TurnOn,
        TurnOff,
        Retune,
        Scrap,
        Unlock,
        Ignite,
        Activate,
        Stop,
        Up,
        Down,
        Start,
        AddFuel,
        Travel,
        GetQuest,
        GetDailyQuest,
        StoreTheCarToMyGarage,
        Talk,
        Heal,
        Examine,
        Loot
    }

    /// <summary>
    /// None is 0, so a quest with no category set reads as None.
    /// </summary>
    public enum _questCategory
    {
        None,
        Daily,
        Event,
        Tutorial
    }

    /// <summary>
    /// Positional values run from None at 0 to DoneMainPOI at 10.
    /// </summary>
    public enum _questType      //based on this patrameter there is action some system
    {
        None,
        Take,
        WaitQuest,
        InteractBuild,
        Kill,
        Special,
        Get,
        KillSpecific,
        GoToPlace,
        StoreAnyCarToGarage,
        DoneMainPOI
    }

    /// <summary>
    /// None is 0, and AutoComplete, the last member, is 11.
    /// </summary>
    public enum _questSubType
    {
        None,
        GoToZone,
        LearnBlueprint,
        Tutorial_OpenMailbox,
        PlaceBuilding,
        Tutorial_RepairPlayerCar,
        Tutorial_RefillCarTank,
        EnterYourCar,
        EnterAnyCar,
        ExitCar,
        TakeAny,
        AutoComplete
    }

    /// <summary>
    /// There is no None member: Tutorial is 0, so default(_questSystemStates) and any unset field
    /// of this type both read as Tutorial.
    /// </summary>
    public enum _questSystemStates
    {
        Tutorial,
        BlockBackpack,
        OnlySurviveTool,
        DontSpawnEnemy,
        BlockLearnBlueprints,
        AllowOnlyItem,
        BlockScrap,
        DisableCar,
        PlaceBuilding,
        LearnBlueprint,
        BlockEnterToGarage
    }

    /// <summary>
    /// All is 0 and therefore the default, and Prolog, the last member, is 9.
    /// </summary>
    public enum _questZone
    {
        All,
        Home,
        Forest,
        MainWorld,
        LongTripSnow,
        ScenarioForestWinter,
        ScenarioFreeBuildZone,
        EventChristmasLand,
        ScenarioArcticWinter,
        Prolog
    }

    /// <summary>
    /// Only none carries an explicit 0, and the rest follow in order, from Car_Gas at 1 to Campfire
    /// at 10.
    /// </summary>
    public enum _tutorialType
    {
        none = 0,
        Car_Gas,
        Car_Repair,
        Car_Storage,
        Car_DeliveryTruck,
        CutTree,
        SuplyDrop,
        Mailbox,
        Drive,
        BuildingTool,
        Campfire
    }

    /// <summary>
    /// None is 0, and IncrereaseCraftLevel, the last member, is 8.
    /// </summary>
    public enum _perks
    {
        None,
        EnemyOnCompas,
        ExpandPlayerBackpack,
        ExpandWeaponBackPack,
        ExpandArmorBackPack,
        DontLoseCompass,
        AddCraftPoint,
        FastedPlayerLevelExperience,
        IncrereaseCraftLevel
    }

    /// <summary>
    /// The declared values run from None at 0 to PlayerLV at 5, and the trailing comma after
    /// PlayerLV is legal C# and adds no member.
    /// </summary>
    public enum _skills     //SKILLS   10-19
    {
        None,
        Gather,
        Craft,
        Combat,
        Drive,
        PlayerLV,
    }

    public enum _material
    {
        none,
        Raider,
        Survivor,
        Wolf,
        Bear,
        Zombie,
        ZombieBoss
    }
    /// <summary>
    /// Has one member, none, which is also the zero default.
    /// </summary>
    public enum _material_spec
    {
        none
    }

    /// <summary>
    /// None, Water and SaltWater hold 0, 1 and 2, and Gas is 3, so appending new members after Gas
    /// leaves those first three values unchanged.
    /// </summary>
    public enum _liquidType //0-2 are important to MixingTable
    {
        None, //use every where not only in mixing
        Water,  //do not use in export jar (where sould be using empty glass bootle)
        SaltWater,
        Gas
    }
}
