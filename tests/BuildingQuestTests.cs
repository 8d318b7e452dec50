/*
 * Each test starts a new game, steers it with Do commands (look, button, key, enter, frames, call)
 * and checks the outcome through inventory counts, the text Show renders and component fields.
 * Building, farming, quest and perk flows are followed step by step, so each assertion depends on
 * the state the earlier commands left. Tests that continue a saved game reassign core from
 * SaveAndContinue, and every later read goes through the returned core. Every test ends by
 * asserting that the engine loop counted no exceptions.
 */
using System.Linq;
using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 21-24 on the start's world: the building tool and pieces, the field box and purifier, the
    // quest board, the perks, collectibles, notices and tutorial.
    public class BuildingQuestTests : EngineTest
    {
        /// <summary>
        /// Counts an item through GetItemCouns with null as its first argument. The tests use it on
        /// the global resources, which hold wood and stone, and on the player's backpack, which
        /// holds food.
        /// </summary>
        static int Count(A_Inventory inventory, SO_Item_Data item) => inventory.GetItemCouns(null, item);

        /// <summary>
        /// Returns the single placed wall, or null when there is none. SingleOrDefault throws if
        /// there are two placed walls, so a wall duplicated by a reload fails the test instead of
        /// passing on the first match. Pieces that are not placed are skipped through isPlaced.
        /// </summary>
        static uConstruct.BaseBuilding Wall() => Object.FindObjectsOfType<uConstruct.BaseBuilding>().SingleOrDefault(b => b.ITEM == GameData.Wall && b.isPlaced);

        [Fact]
        public void PieceIsPlacedWithTheToolOnceItsCostIsPaidUpgradedKeptAfterContinueAndRefundedOnDestroy()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_Inventory resources = core.UI.GlobalResources;
            // With wood and stone taken and the tool held (its tutorial closed) in the building area, the foundation
            // is refused for want of craft level 2; the wall is placed for its wood.
            Do("enter BuildingArea", "look WoodPile", "button PrimaryAction", "look StonePile", "button PrimaryAction", "look BuildingToolPickup", "button Cancel", "frames 70",
                "button PrimaryAction", "key Alpha8", "frames 3", "key RightBracket", "frames 2", "key RightBracket", "frames 2", "key RightBracket", "frames 2",
                "look BuildSpot", "key Mouse0", "frames 2");
            // Building mode stays on after the refusal. The warning and the red requirement show
            // why the foundation was not placed, and the 5 wood from the pile is untouched.
            Assert.True(core.BUILDING_SYSTEM._run);
            Assert.Contains("DON'T HAVE", core.UI.WarningGO_text.text);
            Assert.Contains("CRAFTLEVEL Level <color=#AA0003>2</color> | 1", Show("UI_Building_SelectedSpecialName"));
            Assert.Equal(5, Count(resources, GameData.Wood));
            // LeftBracket moves the selection back one piece, to the wall. Placing it costs 3
            // wood: 5 - 3 = 2.
            Do("key LeftBracket", "frames 2", "look BuildSpot", "key Mouse0", "frames 2");
            Assert.NotNull(Wall());
            Assert.Equal(2, Count(resources, GameData.Wood));

            // Upgraded from wood to stone: the stone is paid, the wood given back.
            Do("key G", "frames 2", "look Wall", "frames 2", "key Period", "frames 2", "key Mouse0", "frames 2");
            // After the upgrade the wall's variant index is 1 and 3 stone is left. The wall's 3
            // wood comes back, so 2 + 3 = 5.
            Assert.Equal(1, Wall().selectedMainVariant);
            Assert.Equal(3, Count(resources, GameData.Stone));
            Assert.Equal(5, Count(resources, GameData.Wood));
            // Keeps the wall's position to compare with the wall rebuilt by the load, which must
            // stand at the same world position.
            Vector3 at = Wall().transform.position;

            Do("key G", "frames 70");   // a piece in hand keeps the pause menu shut: the hands are cleaned first
            // The rest of the test reads the continued game through the core returned here.
            core = SaveAndContinue();
            uConstruct.BaseBuilding wall = Wall();
            Assert.Equal(at, wall.transform.position);
            Assert.Equal(1, wall.selectedMainVariant);
            // The upgrade must survive the save: both the variant index and the model shown belong
            // to variant 1.
            Assert.True(wall.buildingVariants[1].model.activeSelf);

            // Wood is read again from the reloaded inventory, so the refund is checked as a
            // difference rather than against a fixed count.
            int wood = Count(core.UI.GlobalResources, GameData.Wood);
            // A loaded piece is a copy of its prefab (Wall(Clone)).
            Do("key Alpha8", "frames 3", "look Wall(Clone)", "frames 2", "key Mouse1", "frames 3");
            Assert.Null(Wall());
            // With the tool drawn, Mouse1 on the loaded wall removes it and gives back 3 wood,
            // although the wall had been upgraded to stone.
            Assert.Equal(wood + 3, Count(core.UI.GlobalResources, GameData.Wood));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void BuildingToolGoesIntoTheWeaponListAndIsStillHeldAfterContinueWithItsPickUpGone()
        {
            A_GameCore core = NewGame().GAME_CORE;
            // Cancel closes the tool's tutorial, 70 frames pass, then PrimaryAction takes the tool
            // and Alpha8 makes it the active weapon.
            Do("look BuildingToolPickup", "button Cancel", "frames 70", "button PrimaryAction", "key Alpha8", "frames 3");
            Assert.Same(GameData.BuildingTool, core.AMMO._curActiveWeapon._WeaponListData._data);

            Do("key G", "frames 70");
            core = SaveAndContinue();
            Do("frames 150");
            // After the reload and 150 frames the tool is still the active weapon and building
            // mode runs, while no object named BuildingToolPickup is found in the scene.
            Assert.Same(GameData.BuildingTool, core.AMMO._curActiveWeapon._WeaponListData._data);
            Assert.True(core.BUILDING_SYSTEM._run);
            Assert.Null(GameObject.Find("BuildingToolPickup"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void RaftToolTakenWhileTheBuildingToolIsHeldIsEquippedFromTheWeaponListAndBuildsTheRaftsFloor()
        {
            A_GameCore core = NewGame().GAME_CORE;
            // Counts the placed raft floors, so the test checks the change from the starting count
            // rather than a fixed number.
            int Floors() => Object.FindObjectsOfType<uConstruct.BaseBuilding>().Count(b => b.ITEM == GameData.RaftFloor && b.isPlaced);
            int floors = Floors();
            // Opens the inventory with Tab, shows the weapon list, selects the given slot, equips
            // it with InvPrimary, then closes the inventory and draws with Alpha8. The asserts
            // below show that slot 1 holds the raft tool and slot 0 the building tool.
            void Equip(int slot) => Do("key Tab", "frames 20", "call A_UI.ClickWeaponListShow", $"call WeaponList/Slot{slot} A_UI_ItemSlot.Select", "button InvPrimary",
                "frames 20", "key Tab", "frames 30", "key Alpha8", "frames 3");
            Do("enter BuildingArea", "look WoodPile", "button PrimaryAction", "look BuildingToolPickup", "button Cancel", "frames 70", "button PrimaryAction", "key Alpha8", "frames 3",
                "look RaftToolPickup", "button PrimaryAction", "frames 150");
            Assert.NotEqual(_item_subFamily.btRaft, core.BUILDING_SYSTEM.BUILDING_MODE);   // the building tool still held
            Equip(1);
            // Picking up the raft tool did not change the mode by itself. Only equipping it from
            // the list switches building to raft mode.
            Assert.Equal(_item_subFamily.btRaft, core.BUILDING_SYSTEM.BUILDING_MODE);
            Do("key RightBracket", "frames 2", "look RaftFloor", "key Mouse0", "frames 2");
            Assert.Equal(floors + 1, Floors());
            // The pile's 5 wood, less the floor's cost, leaves 3, so the floor took 2.
            Assert.Equal(3, Count(core.UI.GlobalResources, GameData.Wood));
            Equip(0);
            Assert.Same(GameData.BuildingTool, core.AMMO._curActiveWeapon._WeaponListData._data);   // back in hand, building the wall
            Do("key RightBracket", "frames 2");
            Assert.Contains("\"BUILDING MODE\"", Show("BUILDING_TYPE_TITLE"));
            // Back on the wall piece, its wood need shows in green with 3 wood left. An unmet
            // need, as in the quest list, shows in red.
            Assert.Contains("WOOD <color=#659A2A>3</color> | 3", Show("UI_Building_SelectedSpecialName"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void SeedsArePlantedWateredGrownAndHarvestedWithWaterFromTheLitPurifier()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_FieldBox field = Find<A_FieldBox>();
            A_Purifier purifier = Find<A_Purifier>();
            // Reads the item on a field slot's interaction point: the plant grown from the seed
            // placed there, or the empty field slot item after a harvest.
            A_Item Slot(int i) => field.PLANTS_SLOTS[i].INTERACT.ITEM;
            Do("look CarrotSeed", "button SecondaryAction", "look FieldSlot0", "button PrimaryAction", "frames 30",
                "look PotatoSeed", "button SecondaryAction", "look FieldSlot1", "button PrimaryAction", "frames 30");
            Assert.Same(GameData.CarrotPlant, Slot(0).ITEM_DATA);
            Assert.Same(GameData.PotatoPlant, Slot(1).ITEM_DATA);
            Do("look FieldSlot0", "button PrimaryAction", "frames 5");
            Assert.Equal(0, Count(core.UI.PlayerBackpack, GameData.Food)); // unripe: nothing to harvest

            // Salt water poured into the purifier comes out fresh while the campfire burns.
            Do("look WoodPile", "button PrimaryAction", "frames 30", "look Campfire", "button PrimaryAction",
                "look Bottle", "button SecondaryAction", "look PurifierIn", "button PrimaryAction", "frames 420", "look PurifierOut");
            // After 420 frames of the burning campfire the outlet offers fresh water at 0.5
            // capacity, checked to one decimal.
            Assert.Contains("PURIFIEROUT - Fresh Water", Show("UI_Interact"));
            Assert.Equal(0.5f, purifier.OUT.CurCapacity, 1);

            Do("button PrimaryAction", "frames 15",
                "look FieldSlot0", "button PrimaryAction", "frames 15", "look FieldSlot1", "button PrimaryAction", "frames 15", "look", "button PrimaryAction");
            // Both slots must hold water before the test waits for growth.
            Assert.True(Slot(0).CurCapacity > 0 && Slot(1).CurCapacity > 0);
            // Waits up to 100 × 1000 frames for the second plant's durability to run out. The
            // bound turns a plant that never grows into a failed assertion instead of an endless
            // loop.
            for (int i = 0; i < 100 && Slot(1).Durability > 0; i++) Do("frames 1000");
            Assert.True(field.PLANTS_SLOTS[0].PROPS.DATA[0].L.activeSelf);

            Do("look FieldSlot0", "button PrimaryAction", "frames 5", "look FieldSlot1", "button PrimaryAction", "frames 5");
            // Harvesting both slots puts 12 food in the backpack, and the first slot holds the
            // empty field slot item again.
            Assert.Equal(12, Count(core.UI.PlayerBackpack, GameData.Food));
            Assert.Same(GameData.FieldSlot, Slot(0).ITEM_DATA);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void BoardQuestIsTakenCountedOnlyForItsItemCompletedWithRewardsAndTheDailyComesBackNextDay()
        {
            A_Core.A_Core_GameBaseLogic game = NewGame();
            A_GameCore core = game.GAME_CORE;
            // Returns the active quest with the given id, or null once it is no longer active.
            A_QuestData Active(int id) => core.QUESTS.ACTIVE_QUESTS.FirstOrDefault(q => q.Q_ID == id);
            Do("look GetWoodNotice", "button PrimaryAction", "frames 70");
            Assert.NotNull(Active(100));
            Assert.False(Commands.Find("GetWoodNotice").activeSelf); // the board hides the taken notice
            // The red 0 / 3 shows the quest wants 3 wood and none has been counted yet.
            Assert.Contains("WOOD  <color=#AA0003>0</color> / 3", Show("Quests"));

            // Experience and the world faction's reputation are stored first, so the reward can be
            // checked as a gain.
            float exp = core.PlayerStats.SKILLS.PlayerEXP, reputation = core.PlayerStats.GetReputationValue(core.PlayerStats.GetWorldFaction());
            Do("look StonePile", "button PrimaryAction", "frames 30");
            Assert.Contains("WOOD  <color=#AA0003>0</color> / 3", Show("Quests")); // not the item it asks for
            // The wood pile gives at least the 3 wood asked for, so one take completes the quest.
            // Its id goes into the saved list of done quests, with 1 food, at least 50 experience
            // and more reputation as rewards.
            Do("look WoodPile", "button PrimaryAction", "frames 30");
            Assert.Null(Active(100));
            Assert.DoesNotContain("WOOD", Show("Quests"));
            Assert.Contains(100, core.A_CORE.OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA_DONE);
            Assert.Equal(1, Count(core.UI.PlayerBackpack, GameData.Food));
            Assert.True(core.PlayerStats.SKILLS.PlayerEXP >= exp + 50);
            Assert.True(core.PlayerStats.GetReputationValue(core.PlayerStats.GetWorldFaction()) > reputation);

            Do("look DailyNotice", "button PrimaryAction", "frames 70");
            Assert.NotNull(Active(102));
            // Quest 102 must be dropped when the day changes. The loop waits up to 100 × 1000
            // frames for Day to move on.
            int day = game.Day;
            for (int i = 0; i < 100 && game.Day == day; i++) Do("frames 1000");
            Assert.Null(Active(102));
            Do("look DailyNotice");
            // On the new day the notice offers the daily quest again.
            Assert.Contains("GET DAILY QUEST", Show("UI_Interact"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TutorialShowsOnceCollectibleRewardsPerkPointsWithANoticeThatFadesAndPerksAreBoughtAfterTheirParent()
        {
            A_GameCore core = NewGame().GAME_CORE;
            var skills = core.PlayerStats.SKILLS;
            Do("look BuildingToolPickup");
            // The first look at the pickup opens its tutorial. After Cancel and 70 frames the
            // panel stays hidden on the next look, and the pickup's own prompt shows instead.
            Assert.Contains("Title \"BuildingTool\"", Show("TutorialPanel"));
            Do("button Cancel", "look", "frames 70", "look BuildingToolPickup");
            Assert.Equal("TutorialPanel (hidden)\n", Show("TutorialPanel"));
            Assert.Contains("BUILDINGTOOL", Show("UI_Interact"));

            // No points yet: neither the backpack perk nor its child, which also waits for it, is bought. The
            // collectibles' texts stay on their tab.
            Do("button Inventory", "frames 40", "call A_UI.ClickBackPackPlayerCollectiblesShow", "frames 5");
            Assert.Contains("Perk Points will be Awarded", Show("ItemInfoPanel"));
            // With no perk points, clicking the child perk in slot 1 and then its parent in slot 0
            // buys neither.
            Do("call A_UI.ClickBackPackPlayerPerksShow", "call PlayerPerks/Slot1 A_UI_ItemSlot.Select", "key Mouse0", "frames 20");
            Assert.DoesNotContain("Perk Points will be Awarded", Show("ItemInfoPanel"));
            Do("call PlayerPerks/Slot0 A_UI_ItemSlot.Select", "key Mouse0", "frames 20", "button Inventory", "frames 40");
            Assert.Empty(skills.Perks);

            // Two things taken complete the collect goal: 3 perk points, and its notice, which fades.
            Do("look WoodPile", "button PrimaryAction", "look StonePile", "button PrimaryAction", "frames 30");
            // Taking the wood and the stone makes the two things the collect goal wants, which
            // gives 3 perk points.
            Assert.Equal(3, skills.PerkPoints);
            Assert.Contains("Collectable <color=#659A2A>GetAny</color> is completed!", Show("UI_NotifyHandlerLEFT"));
            // After 600 frames the notice is gone.
            Do("frames 600");
            Assert.DoesNotContain("GetAny", Show("UI_NotifyHandlerLEFT"));

            Do("button Inventory", "frames 40", "call A_UI.ClickBackPackPlayerPerksShow", "call PlayerPerks/Slot1 A_UI_ItemSlot.Select", "key Mouse0", "frames 20");
            Assert.Empty(skills.Perks); // its parent first
            Do("call PlayerPerks/Slot0 A_UI_ItemSlot.Select", "key Mouse0", "frames 20");
            // The parent in slot 0 is bought. Its effect shows as 12 usable backpack slots.
            Assert.Equal(12, core.UI.PlayerBackpack._curAvailableSlots);
            int craftPoints = skills.CraftPoints;
            Do("call PlayerPerks/Slot1 A_UI_ItemSlot.Select", "key Mouse0", "frames 20");
            // Now the child can be bought. It adds 5 craft points, and the two perks together use
            // all 3 perk points.
            Assert.Equal(craftPoints + 5, skills.CraftPoints);
            Assert.Equal(0, skills.PerkPoints);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
