using System.Collections.Generic;
using System.Linq;
using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BuildingQuestTests : EngineTest
    {
        static SO_Item_Data Item(string name, _item_Family family = _item_Family.globalResource, int stack = 50)
        {
            var item = ScriptableObject.CreateInstance<SO_Item_Data>();
            item._systemName = item.ID = name;
            item._itemFamily = family;
            item.StackLimit = stack;
            Resources.Register("ItemData/Items/" + name, item); // where a load finds it again
            return item;
        }

        // A new game, as NewGame starts it, whose quest list also holds the given quests.
        static A_Core.A_Core_GameBaseLogic NewGameWith(params SO_Quest[] quests)
        {
            GameScenes.Start();
            GameData.Quests.BaseQuests.AddRange(quests);
            EngineLoop.Run(30);
            Commands.Call("A_Core_MainMenu.BTN_MainBtnClick");
            return Started();
        }

        // The game once READY and its world's final start is done (player placed, GameREADY).
        static A_Core.A_Core_GameBaseLogic Started()
        {
            for (int i = 0; i < 3000 && (Find<A_Core.A_Core_GameBaseLogic>() == null || !Find<A_Core.A_Core_GameBaseLogic>().READY); i++) EngineLoop.Step();
            var game = Find<A_Core.A_Core_GameBaseLogic>();
            for (int i = 0; i < 3000 && (game.READY_Waiting || !game.GAME_CORE.GameREADY); i++) EngineLoop.Step();
            EngineLoop.Run(5);
            return game;
        }

        static SO_Quest Quest(int id, _questType type, SO_Item_Data need = null, float units = 1)
        {
            SO_Quest q = GameData.Quest(id, type);
            q.Q_NAME = "Quest " + id;
            q.Q_DATA[0].Q_NEED_item = need;
            q.Q_DATA[0].Q_NEED_units = units;
            return q;
        }

        static A_QuestData Active(A_Quests quests, int id) => quests.ACTIVE_QUESTS.FirstOrDefault(q => q.Q_ID == id);

        // The world's quest board with one notice: the interactable the player takes the quest from.
        static A_Interact Board(A_GameCore core, SO_Quest quest, out A_QuestGiver giver)
        {
            giver = Find<A_QuestGiver>();
            var notice = new GameObject("Notice");
            notice.transform.SetParent(giver.transform, false);
            var item = notice.AddComponent<A_Item>();
            item.ITEM_DATA = Item("Notice", _item_Family.none);
            item.ITEM_DATA.QUESTs.Add(quest);
            item.ITEM_DATA.InteractObject_Action = new List<_wo_interact_action> { new _wo_interact_action { _sysName = _wo_actionSystemName.GetQuest, _key = _input_key.primary } };
            var interact = notice.AddComponent<A_Interact>();
            interact.ITEM = item;
            interact.MyQuestTabule = giver; // as the board's Start links its notices
            giver.QUESTS.Add(item);
            EngineLoop.Run(3);
            return interact;
        }


        // Saves through the pause menu's way back to the menu, then continues the game.
        static A_Core.A_Core_GameBaseLogic SaveAndContinue()
        {
            Commands.Call("A_Core_Options.BTN_BackToMainMenuBtnClick");
            EngineLoop.Run(600);
            Commands.Call("A_Core_MainMenu.BTN_ContinueBtnClick");
            return Started();
        }

        // A building piece as uConstruct places it, costing the given resources (a skill item's
        // units are the craft level it needs), with its save record, known to the saves.
        static GameObject Piece(int prefabID, SO_Item_Data item, params _wo_interact_required_item[] cost)
        {
            GameObject prefab = SceneFill.Prefab("Piece" + prefabID);
            var building = prefab.AddComponent<uConstruct.BaseBuilding>();
            building.prefabID = prefabID;
            building.ITEM = item;
            building.readableName = "Piece";
            building.buildingResources = ScriptableObject.CreateInstance<SO_BuildingElementData>();
            building.buildingResources._resource.AddRange(cost);
            var a = prefab.AddComponent<A_Item>();
            a.ITEM_DATA = item;
            building._saveData = prefab.AddComponent<A_SaveBuildingWorldProps>();
            building._saveData._currentBuilding = building;
            building._saveData._item = a;
            uConstruct.Core.Saving.UCSavingManager.RegisterPrefab(prefab);
            return prefab;
        }

        static _wo_interact_required_item Cost(SO_Item_Data item, int units) => new _wo_interact_required_item { _item = item, _units = units };

        static A_BuildingSystem Categories(A_GameCore core, GameObject piece, SO_Item_Data item)
        {
            core.GAME_BUILDING_CATEGORIES.buildingsCategoriesSurvive = new[] { new BuildingSlot { categoryName = "Walls", buildings = new[] { new BuildingVars { _name = "Piece", _prefab = piece, ITEM = item } } } };
            core.BUILDING_SYSTEM.SetCorrectBuildingCategory(_item_subFamily.btSurvive);
            return core.BUILDING_SYSTEM;
        }

        static uConstruct.BaseBuilding Placed(int prefabID) => Object.FindObjectsOfType<uConstruct.BaseBuilding>().FirstOrDefault(b => b.prefabID == prefabID && b.isPlaced);


        // Places a piece through the building tool where its placing ray would put it.
        static uConstruct.BaseBuilding Build(A_GameCore core, GameObject prefab, SO_Item_Data item, Vector3 at)
        {
            A_BuildingSystem bs = Categories(core, prefab, item);
            bs.currentSlot = 0;
            bs.currentId = 0;
            uConstruct.BaseBuilding piece = bs.currentBuilding;
            piece.transform.position = at;
            bs.PlaceBuilding();
            EngineLoop.Run(2);
            return piece;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A planter box piece with two slots; each slot shows the plant's S, M and L models.
        static GameObject FieldBox(SO_Item_Data box, SO_Item_Data empty, SO_Item_Data plant)
        {
            GameObject prefab = Piece(70, box);
            var field = prefab.AddComponent<A_FieldBox>();
            field.ITEM = prefab.GetComponent<A_Item>();
            field.SAVE_B = prefab.GetComponent<A_SaveBuildingWorldProps>();
            field.EMPTY_Plant = empty;
            for (int i = 0; i < 2; i++)
            {
                GameObject slot = Child(prefab, "Slot" + i);
                var item = slot.AddComponent<A_Item>();
                item.ITEM_DATA = empty;
                var interact = slot.AddComponent<vp_Interactable>();
                interact.ITEM = item;
                var props = slot.AddComponent<A_FieldPropsData>();
                GameObject root = Child(slot, "Plant");
                props.DATA.Add(new A_FieldPropsData.A_FieldPropsContent { ITEM = plant, _root = root, S = Child(root, "S"), M = Child(root, "M"), L = Child(root, "L") });
                field.PLANTS_SLOTS.Add(new A_FieldBox.A_FieldBoxSlots { INTERACT = interact, PROPS = props });
            }
            return prefab;
        }

        [Fact]
        public void Job22_PlantGrowsShowsItsStageIsHarvestedAndComesBackAfterSaveAndLoad()
        {
            var box = Item("FieldBox", _item_Family.building);
            var empty = Item("EmptySlot", _item_Family.canPlantHere);
            var plant = Item("Carrot", _item_Family.none);
            plant.MaxCapacity = 50;
            A_GameCore core = NewGameWith().GAME_CORE;
            A_FieldBox field = Build(core, FieldBox(box, empty, plant), box, new Vector3(3, 0, 4)).GetComponent<A_FieldBox>();
            A_FieldBox.A_FieldBoxSlots slot = field.PLANTS_SLOTS[1];

            field.PlantNew(slot.INTERACT, plant);
            slot.INTERACT.ITEM.CurCapacity = 10; // watered
            RunSeconds(2);
            Assert.Same(plant, slot.INTERACT.ITEM.ITEM_DATA);
            Assert.InRange(slot.ITEM_DATA.AID_Durability, 0.01f, 99.99f); // grown a little
            Assert.InRange(slot.INTERACT.ITEM.CurCapacity, 0.01f, 9.99f); // dried a little
            Assert.True(slot.PROPS.DATA[0].S.activeSelf);
            slot.ITEM_DATA.AID_Durability = 30;
            EngineLoop.Run(1);
            Assert.True(slot.PROPS.DATA[0].M.activeSelf && !slot.PROPS.DATA[0].S.activeSelf);
            slot.ITEM_DATA.AID_Durability = 0;
            EngineLoop.Run(1);
            Assert.True(slot.PROPS.DATA[0].L.activeSelf && !slot.PROPS.DATA[0].M.activeSelf);

            field.PlantNew(field.PLANTS_SLOTS[0].INTERACT, plant);
            field.RemovePlant(field.PLANTS_SLOTS[0].INTERACT); // harvested
            Assert.Same(empty, field.PLANTS_SLOTS[0].INTERACT.ITEM.ITEM_DATA);
            Assert.False(field.PLANTS_SLOTS[0].PROPS.DATA[0]._root.activeSelf);

            core = SaveAndContinue().GAME_CORE;
            EngineLoop.Run(3);
            field = Object.FindObjectsOfType<A_FieldBox>().Single(f => f.GetComponent<uConstruct.BaseBuilding>()?.isPlaced == true);
            Assert.Same(plant, field.PLANTS_SLOTS[1].INTERACT.ITEM.ITEM_DATA);
            Assert.True(field.PLANTS_SLOTS[1].PROPS.DATA[0].L.activeSelf);
            Assert.Same(empty, field.PLANTS_SLOTS[0].INTERACT.ITEM.ITEM_DATA);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job22_PurifierTurnsSaltIntoFreshWaterOnlyWhileItsRequiredObjectIsActiveAndKeepsTheAmounts()
        {
            var main = Item("Purifier", _item_Family.PurifierMain);
            var tank = Item("Tank", _item_Family.fluidContainer);
            A_GameCore core = NewGameWith().GAME_CORE;
            GameObject prefab = Piece(80, main);
            var purifier = prefab.AddComponent<A_Purifier>();
            purifier.MAIN = prefab.GetComponent<A_Item>();
            purifier.MAIN.DATA.Add(tank.CreateNewItemDataFromSO(core));
            purifier.MAIN.DATA.Add(tank.CreateNewItemDataFromSO(core));
            purifier.SAVE_B = prefab.GetComponent<A_SaveBuildingWorldProps>();
            purifier.IN = Child(prefab, "In").AddComponent<A_Item>();
            purifier.OUT = Child(prefab, "Out").AddComponent<A_Item>();
            purifier.IN.ITEM_DATA = purifier.OUT.ITEM_DATA = tank;
            purifier.WORK_GO = Child(prefab, "Work");
            purifier._requireAny = true;
            purifier._requireGO = Child(prefab, "Fire");
            purifier._requireGO.SetActive(false); // unlit until the player lights it
            purifier.MaxCapacity = 1;
            purifier.PurifyPerSec = 0.1f;
            purifier = Build(core, prefab, main, new Vector3(8, 0, 2)).GetComponent<A_Purifier>();

            purifier.IN.CurCapacity = 1; // salt water poured in
            RunSeconds(3);
            Assert.Equal(0, purifier.OUT.CurCapacity);
            Assert.False(purifier.WORK_GO.activeSelf);

            purifier._requireGO.SetActive(true);
            RunSeconds(3);
            Assert.True(purifier._working && purifier.WORK_GO.activeSelf);
            Assert.InRange(purifier.OUT.CurCapacity, 0.2f, 0.31f);
            Assert.Equal(1f, purifier.IN.CurCapacity + purifier.OUT.CurCapacity, 3);
            Assert.Equal(_liquidType.Water, purifier.OUT._liquid);
            float fresh = purifier.OUT.CurCapacity;

            SaveAndContinue();
            EngineLoop.Run(3);
            purifier = Object.FindObjectsOfType<A_Purifier>().Single(p => p.GetComponent<uConstruct.BaseBuilding>()?.isPlaced == true);
            Assert.InRange(purifier.OUT.CurCapacity, fresh - 0.01f, fresh + 0.01f);
            Assert.InRange(purifier.IN.CurCapacity, 0.99f - fresh, 1.01f - fresh);
            Assert.Equal(_liquidType.SaltWater, purifier.IN._liquid);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job21_PieceIsListedPreviewedPlacedForItsCostSavedLoadedAndRefundedOnDestroy()
        {
            var wood = Item("Wood");
            var craft = Item("Craft", _item_Family.skill);
            var wallItem = Item("Wall", _item_Family.building);
            SO_Quest build = Quest(60, _questType.Special);
            build.Q_SUBTYPE = _questSubType.PlaceBuilding;
            build.Item = wallItem;
            A_GameCore core = NewGameWith(build).GAME_CORE;
            GameObject prefab = Piece(60, wallItem, Cost(wood, 3), Cost(craft, 2));
            A_BuildingSystem bs = Categories(core, prefab, wallItem);
            A_Inventory res = core.UI.GlobalResources;

            Assert.Single(bs.UI_Categories);
            Assert.Equal("WALLS", bs.UI_Categories[0]._name.text);
            Assert.Contains("From Craft Level 2", bs.UI_Categories[0].UI_Slots[0]._name.text);

            bs.currentSlot = 0; // the tool's first pick only clears the hands
            bs.currentId = 0;
            Assert.True(bs.currentBuilding.isBeingPlaced); // the preview

            bs.PlaceBuilding(); // no wood: refused, the preview is made anew
            Assert.True(bs.currentBuilding.isBeingPlaced);
            res.AddToInventory(false, wood.CreateNewItemDataFromSO(core), 0, 5);
            bs.PlaceBuilding(); // craft level 1 of 2
            Assert.True(bs.currentBuilding.isBeingPlaced);
            Assert.Equal(5, res.GetItemCouns(null, wood));

            core.QUESTS.ActiveNewQuestFromWo(60);
            core.QUESTS.Q_STATES.Add(_questSystemStates.PlaceBuilding);
            core.QUESTS.Q_STATES.Add(_questSystemStates.AllowOnlyItem);
            core.QUESTS.Q_STATES_AllowedItem = wallItem;
            core.PlayerStats.SKILLS.Craft_LV = 2;
            float xp = core.PlayerStats.SKILLS.CraftEXP;
            uConstruct.BaseBuilding piece = bs.currentBuilding;
            piece.transform.position = new Vector3(5, 0, 7); // where the placing ray puts it
            bs.PlaceBuilding();
            Assert.True(piece.isPlaced);
            Assert.Equal(2, res.GetItemCouns(null, wood));
            Assert.True(core.PlayerStats.SKILLS.CraftEXP > xp || core.PlayerStats.SKILLS.Craft_LV > 2); // craft XP
            RunSeconds(0.5f);
            Assert.Contains(60, core.A_CORE.OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA_DONE);

            core = SaveAndContinue().GAME_CORE;
            uConstruct.BaseBuilding loaded = Placed(60);
            Assert.NotNull(loaded);
            Assert.Equal(new Vector3(5, 0, 7), loaded.transform.position);
            res = core.UI.GlobalResources;
            int before = res.GetItemCouns(null, wood);
            core.BUILDING_SYSTEM.DestroyBuilding(loaded, new RaycastHit());
            EngineLoop.Run(2);
            Assert.Equal(before + 3, res.GetItemCouns(null, wood));
            Assert.Null(Placed(60));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void Job23_IntroQuestStartsBoardQuestProgressesCompletesWithRewardsAndFollowUp()
        {
            var wood = Item("Wood");
            var coins = Item("Coins", _item_Family.credits);
            SO_Quest take = Quest(50, _questType.Take, wood, 2);
            SO_Quest next = Quest(51, _questType.Kill, null, 1);
            take.Q_RewardPlayerExp = 30;
            take.Q_REWARDS.Add(new _wo_interact_required_item { _item = coins, _units = 7 });
            take.Q_NEXTs.Add(next);
            var game = NewGameWith(take, next);
            A_GameCore core = game.GAME_CORE;
            A_Quests quests = core.QUESTS;

            Assert.NotNull(Active(quests, 1)); // the intro quest of a new game
            Assert.True(quests.QUEST_SYSTEM_READY);

            A_Interact notice = Board(core, take, out A_QuestGiver giver);
            Input.PressButton("PrimaryAction");
            core.PLAYER_INTERACT.CompileActions(null, notice);
            Input.EndFrame();
            A_QuestData taken = Active(quests, 50);
            Assert.NotNull(taken);
            Assert.False(notice.gameObject.activeSelf); // the board hides the taken notice
            A_QuestUISlot slot = taken.Q_UI_SLOT;
            Assert.Contains("Quest 50", slot.UI_Q_Name.text);
            Assert.Contains("0</color> / 2", slot.UI_Q_List[0].Q_Text.text);

            int credits = core.PlayerStats.Credits;
            float exp = core.PlayerStats.SKILLS.PlayerEXP;
            quests.CheckPosibleQuestProgres(_questType.Take, wood, 1);
            Assert.Equal(1, taken.Q_DATA[0].Q_HAVE_units);
            Assert.Contains("1</color> / 2", slot.UI_Q_List[0].Q_Text.text);
            quests.CheckPosibleQuestProgres(_questType.Take, wood, 1);
            RunSeconds(0.5f);

            Assert.Null(Active(quests, 50));
            Assert.Contains(50, core.A_CORE.OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA_DONE);
            Assert.Equal(credits + 7, core.PlayerStats.Credits);
            Assert.True(core.PlayerStats.SKILLS.PlayerEXP > exp || core.PlayerStats.SKILLS.Player_LV > 1);
            Assert.NotNull(Active(quests, 51)); // the follow-up
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
        [Theory]
        [InlineData(_questType.Kill, false)]
        [InlineData(_questType.StoreAnyCarToGarage, false)]
        [InlineData(_questType.KillSpecific, true)]
        [InlineData(_questType.InteractBuild, true)]
        [InlineData(_questType.GoToPlace, true)]
        [InlineData(_questType.DoneMainPOI, true)]
        public void QuestProgressCountsOnlyForItsOwnTarget(_questType type, bool onlyItsOwn)
        {
            SO_Quest quest = Quest(70, type, null, 2);
            SO_Quest other = Quest(71, type, null, 2);
            A_Quests quests = NewGameWith(quest).GAME_CORE.QUESTS;
            quests.ActiveNewQuestFromWo(70);
            A_QuestData active = Active(quests, 70);

            quests.CheckPosibleQuestProgres(type, null, 1, other);
            Assert.Equal(onlyItsOwn ? 0 : 1, active.Q_DATA[0].Q_HAVE_units);
            quests.CheckPosibleQuestProgres(_questType.Take, null, 1, quest); // another type counts nothing
            Assert.Equal(onlyItsOwn ? 0 : 1, active.Q_DATA[0].Q_HAVE_units);
            quests.CheckPosibleQuestProgres(type, null, 5, quest);
            Assert.Equal(2, active.Q_DATA[0].Q_HAVE_units); // capped at what it needs
            RunSeconds(0.5f);
            Assert.Null(Active(quests, 70));
            Assert.NotNull(Active(quests, 1)); // the intro quest, with nothing done, stays
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void GetQuestFollowsTheBackpackAndTakeProgressComesBackAfterSaveAndLoad()
        {
            var wood = Item("Wood", _item_Family.none);
            var stone = Item("Stone", _item_Family.none);
            SO_Quest get = Quest(80, _questType.Get, wood, 3);
            SO_Quest take = Quest(81, _questType.Take, stone, 3);
            A_GameCore core = NewGameWith(get, take).GAME_CORE;
            core.QUESTS.ActiveNewQuestFromWo(80);
            core.QUESTS.ActiveNewQuestFromWo(81);
            A_Inventory bag = core.UI.PlayerBackpack;
            bag._curAvailableSlots = 5;

            bag.AddToInventory(false, wood.CreateNewItemDataFromSO(core), 0, 2);
            Assert.Equal(2, Active(core.QUESTS, 80).Q_DATA[0].Q_HAVE_units);
            Assert.False(Active(core.QUESTS, 80).Q_DATA[0].Q_PART_DONE);
            core.QUESTS.CheckPosibleQuestProgres(_questType.Take, stone, 1);
            core.QUESTS.CheckPosibleQuestProgres(_questType.Take, wood, 1); // not the item it needs

            core = SaveAndContinue().GAME_CORE;
            A_QuestData loaded = Active(core.QUESTS, 81);
            Assert.Equal(1, loaded.Q_DATA[0].Q_HAVE_units);
            Assert.Contains("1</color> / 3", loaded.Q_UI_SLOT.UI_Q_List[0].Q_Text.text);
            Assert.Equal(2, Active(core.QUESTS, 80).Q_DATA[0].Q_HAVE_units);

            core.UI.PlayerBackpack.AddToInventory(false, wood.CreateNewItemDataFromSO(core), 0, 1);
            RunSeconds(0.5f);
            Assert.Null(Active(core.QUESTS, 80));
            Assert.Contains(80, core.A_CORE.OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA_DONE);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void BoardShowsItsQuestsAgainOnANewDayAndTheAdminFreeBuildStaysBehindTheGate()
        {
            var wood = Item("Wood");
            SO_Quest daily = Quest(90, _questType.WaitQuest);
            daily.Q_CAT = _questCategory.Daily;
            daily.repeatEveryIngameDay = true;
            A_GameCore core = NewGameWith(daily).GAME_CORE;
            A_Interact notice = Board(core, daily, out A_QuestGiver giver);
            Input.PressButton("PrimaryAction");
            core.PLAYER_INTERACT.CompileActions(null, notice);
            Input.EndFrame();
            Assert.NotNull(Active(core.QUESTS, 90));
            Assert.False(notice.gameObject.activeSelf);
            core.NewDayCome();
            Assert.Null(Active(core.QUESTS, 90));
            Assert.True(notice.gameObject.activeSelf);

            // Alt+F3 toggles free building for admins only; this Steam ID is none.
            Input.PressKey(KeyCode.LeftAlt);
            Input.PressKey(KeyCode.F3);
            EngineLoop.Step();
            Input.EndFrame();
            Assert.False(core.GetAdmin());
            A_BuildingSystem bs = Categories(core, Piece(95, Item("Post", _item_Family.building), Cost(wood, 2)), null);
            bs.currentSlot = 0;
            bs.currentId = 0;
            bs.PlaceBuilding();
            Assert.True(bs.currentBuilding.isBeingPlaced); // refused: no wood
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void CompletedQuestGivesItsFactionAndTheWorldFactionReputation()
        {
            var wood = Item("Wood");
            SO_Quest take = Quest(52, _questType.Take, wood, 1);
            take.Q_RewardForFaction = _faction.Desert;
            take.Q_RewardFactionValue = 40;
            var game = NewGameWith(take);
            A_GameCore core = game.GAME_CORE;
            foreach (var (f, id) in new[] { (_faction.Desert, 1), (_faction.Forest, 2) })
            {
                var so = ScriptableObject.CreateInstance<SO_Faction>();
                so.FACTION = f; so.FACTION_ID = id;
                core.GAME_FACTIONS_LIST.FactionList.Add(so);
            }
            A_Interact notice = Board(core, take, out _);
            Input.PressButton("PrimaryAction");
            core.PLAYER_INTERACT.CompileActions(null, notice);
            Input.EndFrame();
            Assert.NotNull(Active(core.QUESTS, 52));

            core.QUESTS.CheckPosibleQuestProgres(_questType.Take, wood, 1);
            RunSeconds(0.5f);

            Assert.Null(Active(core.QUESTS, 52));
            Assert.Equal(40f, core.PlayerStats.GetReputationValue(_faction.Desert));
            Assert.Equal(core.GAME_SETUP.Reputation_BaseEXPForCommonAction, core.PlayerStats.GetReputationValue(_faction.Forest)); // the world's faction
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
