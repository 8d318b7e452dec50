/*
 * Each test starts a new game, or the armed setup from Armed, drives it with commands and checks
 * spawned objects, the player's stats and the text Show renders. Waits that depend on an animal or
 * an attack run in bounded loops of RunSeconds, so a state that never comes fails its assertion
 * rather than hanging. Spawned objects are checked after removal with Unity's null comparison,
 * which holds for destroyed objects. Every test ends by asserting that the engine loop counted no
 * exceptions.
 */
using System.Linq;
using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 29-31: the world's spawns, enemies, events, the bow, the zone's cut scene, the radio and the TV.
    public class EnemyEventComponentTests : EngineTest
    {
        [Fact]
        public void ZonesSpawnAnimalsThatWalkToTheirWaypointsAndEventPacksAndPutThemAwayOnLeaving()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Do("enter SpawnZone", "enter EventZone");
            RunSeconds(2);
            var spawner = Commands.Find("AnimalSpawner").GetComponent<A_SpawnEnemy>();
            // Two or three animals spawn, and after 2 s each stands within 1 unit of one of the
            // spawner's waypoints.
            Assert.InRange(spawner._spawned.Count, 2, 3);
            Assert.All(spawner._spawned, s => Assert.Contains(spawner._AnimalWP, w => Vector3.Distance(w.position, s.transform.position) <= 1f));
            var events = Find<A_WorldSectorPOIEventsSpawn>();
            // The event zone places two packs exactly one unit apart along the forward (z) axis.
            Assert.Equal(2, events.ACTIVE_PREFABS.Count);
            Assert.Equal(Vector3.forward, events.ACTIVE_PREFABS[1].transform.position - events.ACTIVE_PREFABS[0].transform.position);
            RunSeconds(38.5f);
            // 38.5 s later the count has gone from 2 to 4 packs.
            Assert.Equal(4, events.ACTIVE_PREFABS.Count);

            // Animals and the packs' damage handlers are collected before leaving, so they can be
            // checked after the leave.
            var spawned = spawner._spawned.Concat(events.ACTIVE_PREFABS.Select(p => p.GetComponent<vp_DamageHandler>())).ToList();
            Do("leave SpawnZone", "leave EventZone");
            // s == null uses Unity's overloaded equality, which is true for a destroyed object.
            // Assert.Null would test the C# reference, which is still set.
            Assert.All(spawned, s => Assert.True(s == null));
            // The events spawner also leaves the environment's list of active POI events.
            Assert.DoesNotContain(events, core.ENV.POI_EVENTS_ACTIVE);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void AnAnimalThatSeesThePlayerClosesInAndWoundsHimTillHeDiesAndIsRevived()
        {
            A_GameCore core = NewGame().GAME_CORE;
            A_PlayerStats stats = core.PlayerStats;
            Do("enter SpawnZone");
            RunSeconds(1);
            Do("look Animal(Clone)");
            Transform animal = Commands.Find("Animal(Clone)").transform, player = core.PLAYER.transform;
            // The distance when the animal is first looked at. Half a second later it must be
            // shorter.
            float near = Vector3.Distance(animal.position, player.position);
            RunSeconds(0.5f);
            Assert.True(Vector3.Distance(animal.position, player.position) < near);
            // Its first attack misses, marked on the HUD from where it came.
            Assert.Contains("sprite MissIndicator", Show("DamageIndicator"));
            // Waits up to 120 × 0.5 = 60 s for a hit to lower HP.
            for (int i = 0; i < 120 && stats.SKILLS.HP == stats.SKILLS.maxHP; i++) RunSeconds(0.5f);
            Assert.Contains("sprite HitIndicator", Show("DamageIndicator"));
            // All damage comes in whole tens. For example, maxHP 100 and HP 80 give 20 % 10 = 0.
            Assert.Equal(0f, (stats.SKILLS.maxHP - stats.SKILLS.HP) % 10f);   // 10 a hit

            // Waits up to 300 × 0.5 = 150 s for death, which must also show the Die panel.
            for (int i = 0; i < 300 && !stats._die; i++) RunSeconds(0.5f);
            Assert.True(stats._die && core.UI.Die.activeSelf);
            // 3.5 s after death the player is alive again, at full HP and at (0, 50, 0).
            RunSeconds(3.5f);
            Assert.False(stats._die || core.UI.Die.activeSelf);
            Assert.Equal(stats.SKILLS.maxHP, stats.SKILLS.HP);
            Assert.Equal(new Vector3(0f, 50f, 0f), player.position);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void ResourceTriggerLaysOutItsWoodPileForThePlayerToTakeAndHidesItBehind()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Transform trigger = GameObject.Find("ResourceTrigger").transform;
            Do("enter ResourceTrigger");
            // Entering the trigger places the pile as its first child.
            GameObject pile = trigger.GetChild(0).gameObject;
            Assert.Equal("ResourcePile(Clone)", pile.name);
            Do("leave ResourceTrigger");
            // Leaving hides the pile. Entering again shows the same pile, and the child count
            // stays at 1.
            Assert.False(pile.activeSelf);
            Do("enter ResourceTrigger");
            Assert.True(pile.activeSelf);
            Assert.Equal(1, trigger.childCount);

            Do("look ResourcePile(Clone)", "button PrimaryAction", "frames 60");
            // Taking the pile gives 1 wood and destroys the pile, which the Unity null check below
            // confirms.
            Assert.Equal(1, core.UI.GlobalResources.GetItemCouns(null, GameData.Wood));
            Assert.True(pile == null);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void SupplyDropsMacheteKillsAnAnimalForItsRewardAndTheKillQuestWhoseCompletionPlaysTheZoneCutScene()
        {
            A_GameCore core = Armed();
            Assert.Contains(core.UI.PlayerBackpack.DATA, d => d.AID_ITEM_DATA == GameData.Food);
            Assert.Same(GameData.Machete, core.AMMO._curActiveWeapon._WeaponListData._data);
            Assert.Equal(3 + 1, core.PlayerStats.SKILLS.PerkPoints);   // the collect goal's (two things taken) and the drop's

            Do("look KillNotice", "button PrimaryAction", "frames 70", "enter SpawnZone");
            Assert.Contains("Kill", Show("Quests"));
            RunSeconds(1);
            var spawner = Commands.Find("AnimalSpawner").GetComponent<A_SpawnEnemy>();
            // The count before the kill, compared after leaving and re-entering to show the killed
            // animal is not spawned again.
            int animals = spawner._spawned.Count;
            A_PlayerStats stats = core.PlayerStats;
            float xp = stats.SKILLS.PlayerEXP, maxHP = stats.SKILLS.maxHP;
            int craft = stats.SKILLS.CraftPoints;
            Do("look Animal(Clone)", "hold Attack 90");
            RunSeconds(1);
            // The hit's, the kill's and the kill quest's experience, a level's worth: the player's level 2,
            // with its perk and craft points and more health.
            Assert.Equal((2, xp + 1 + 10 + 1300 - 1255), (stats.SKILLS.Player_LV, stats.SKILLS.PlayerEXP));
            Assert.Contains(GameData.KillQuest.Q_ID, core.A_CORE.OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA_DONE);
            Assert.Equal(3 + 1 + 1 + 2, stats.SKILLS.PerkPoints);   // the first kill's milestone and the level's
            // Level 2 also adds 5 craft points and 2.5 max HP.
            Assert.Equal((craft + 5, maxHP + 2.5f), (stats.SKILLS.CraftPoints, stats.SKILLS.maxHP));
            // The animal's tag goes to the mailbox, not the backpack.
            Assert.Contains(core.UI.MailBox.DATA, d => d.AID_ITEM_DATA == GameData.AnimalTag);
            // The killed animal stays in the spawner's list but is deactivated, and exactly one
            // entry is.
            Assert.Single(spawner._spawned, s => !s.gameObject.activeSelf);

            // The quest's completion plays the zone's cut scene: its letterboxed camera flies its path while the
            // player is away, then the player is back.
            Camera camera = core.CUT_SCENE.cutSceneCamera;
            Assert.True(core.CUT_SCENE._run && camera.gameObject.activeSelf);
            Assert.False(core.PLAYER.activeSelf);
            Assert.True(GameObject.Find("CinemaBars") != null);
            // The camera's height is the aspect ratio divided by 2.4, checked to 3 decimals. At
            // 1920 × 1080 that is 1.778 / 2.4 ≈ 0.741 of the screen.
            Assert.Equal((float)Screen.width / Screen.height / 2.4f, camera.rect.height, 3);
            Do("button Inventory", "frames 2");                             // no backpack while it plays
            Assert.Equal("UI_MAIN (hidden)\n", Show("UI_MAIN"));
            // After 4.5 s the cut scene has ended and left its camera at (0, 50, 20).
            RunSeconds(4.5f);
            Assert.False(core.CUT_SCENE._run || camera.gameObject.activeSelf);
            Assert.True(core.PLAYER.activeSelf);
            Assert.Equal(new Vector3(0f, 50f, 20f), camera.transform.position);

            // The kill stays gone.
            Do("leave SpawnZone", "enter SpawnZone");
            RunSeconds(1);
            // Re-entering spawns one animal fewer than before: the killed one.
            Assert.Equal(animals - 1, spawner._spawned.Count);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void BowLoadsShootsAndDropsItsArrowWhereItLandsToBeTakenAgain()
        {
            A_GameCore core = Armed();
            var bow = Find<A_ArrowReloadAndFire>();
            vp_PlayerInventory inventory = core.PlayerController.vpInventory;
            Do("key Alpha5", "key R");
            // After Alpha5 and R the reload object shows. About a second later the fire object
            // shows, with one arrow loaded and none left in the weapon list.
            Assert.True(bow.ArrowReload.activeSelf);
            RunSeconds(1.1f);
            Assert.False(bow.ArrowReload.activeSelf);
            Assert.True(bow.ArrowFire.activeSelf);
            Assert.Equal(1, inventory.GetAmmoInCurrentWeapon());
            Assert.Equal(0, core.UI.WeaponList.GetItemCouns(null, GameData.Arrows));

            Do("look Junk", "hold Attack 2", "frames 2");
            Assert.False(bow.ArrowFire.activeSelf);
            Assert.Equal(0, inventory.GetAmmoInCurrentWeapon());
            GameObject arrow = GameObject.Find("Arrow(Clone)");
            // The arrow ends up inside the bounds of the Junk collider it was shot at.
            Assert.True(Commands.Find("Junk").GetComponent<Collider>().bounds.Contains(arrow.transform.position));

            Do("look Arrow(Clone)", "button PrimaryAction", "frames 2");
            // Taking the arrow hides it and puts 1 arrow back in the weapon list.
            Assert.False(arrow.activeSelf);
            Assert.Equal(1, core.UI.WeaponList.GetItemCouns(null, GameData.Arrows));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void GasStationIsLiberatedByKillingItsGuardThenAttackedWithTheMapOpenAndLostWhenTheAttackRunsOut()
        {
            A_GameCore core = Armed();
            var gasStation = Commands.Find("GasStation").GetComponent<A_WorldPOIProgress>();
            Do("enter GasStation");
            Liberate("GasStation");
            Assert.True(gasStation.DONE);

            var attack = Find<A_OutpostAttackEvent>();
            // Waits up to 200 s for an attack on the liberated station. The attack event must hold
            // this station's save data, and the station's not-done object shows again.
            for (int i = 0; i < 200 && !gasStation.ME_SAVE_DATA.underAttack; i++) RunSeconds(1);
            Assert.Same(gasStation.ME_SAVE_DATA, attack._poiUnderAttack);
            Assert.True(gasStation.NOTDONE_GO.activeSelf);
            Do("button Map", "frames 2");
            Assert.True(core.UI.UI_WorldMap_Container.activeSelf);
            Assert.NotNull(attack._poiMapIconUI);
            Do("frames 20", "button Map");   // closed (a press within 0.2 s of the opening is not taken)
            // The attack runs one second past POIAttackTime. By then it has run out and the
            // station is lost, with DONE cleared on both the component and its save data.
            RunSeconds(core.GAME_SETUP.POIAttackTime + 1);
            Assert.Null(attack._poiUnderAttack);
            Assert.False(gasStation.DONE || gasStation.ME_SAVE_DATA.DONE || gasStation.ME_SAVE_DATA.underAttack);
            Do("button Map", "frames 30");
            Assert.DoesNotContain("%", Show("MAP_ICONs_CONTAINER"));   // its attack's fill and text hidden with their container
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void HeldAttackFiresThePistolTwiceASecondAndItsRoundsKillTheOutpostsGuard()
        {
            A_GameCore core = NewGame().GAME_CORE;
            int credits = core.PlayerStats.GetCredits();
            // Takes everything from the storage box, closes it, then presses Alpha1 and Reload.
            // The 1.5 s wait lets the reload finish before the fight.
            Do("look StorageBox", "button PrimaryAction", "frames 30", "call A_Inventory.TakeAll", "button Cancel", "frames 60", "key Alpha1", "button Reload");
            RunSeconds(1.5f);
            Do("enter Outpost", "look OutpostEnemyTrigger", "enter OutpostEnemyTrigger");
            RunSeconds(1);
            Do("look Animal(Clone)", "hold Attack 120");
            RunSeconds(1);
            // After the held attack the HUD shows 004 | 008 rounds. Killing the guard marks the
            // outpost done and pays 100 credits.
            Assert.Contains("UI_AmmoUnits \"004 | 008\"", Show("HUD"));
            Assert.True(Commands.Find("Outpost").GetComponent<A_WorldPOIProgress>().DONE);
            Assert.Equal(credits + 100, core.PlayerStats.GetCredits());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void RadioPlaysTwoStationsInTurnAndStopsWhenThePlayerLeaves()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Do("look Radio", "button PrimaryAction");
            RunSeconds(0.5f);
            Assert.Contains("Station1", Show("InteractMainPanel"));
            Do("button SecondaryAction");
            // SecondaryAction shows Searching... first, and half a second later the next station.
            Assert.Contains("Searching...", Show("InteractMainPanel"));
            RunSeconds(0.5f);
            Assert.Contains("Station2", Show("InteractMainPanel"));

            var radio = Find<A_Radio>();
            Do("leave Radio");
            // Leaving stops the radio's player and removes it from the core's list of radios.
            Assert.False(radio._radioPlayer._playing);
            Assert.DoesNotContain(radio._radioPlayer, core._radios);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TVPlaysItsVideoTurnsOffAndStopsWhenThePlayerLeaves()
        {
            NewGame();
            var tv = Find<A_TV>();
            Do("look TV", "button PrimaryAction", "frames 1");
            // One frame after it is turned on, the video plays on the active screen. The next
            // press stops it and shows the disabled screen.
            Assert.True(tv._player.isPlaying && tv._tvScreenActive.gameObject.activeSelf);
            Assert.Contains("Video", Show("InteractMainPanel"));
            Do("button PrimaryAction");
            Assert.False(tv._player.isPlaying || tv._tvScreenActive.gameObject.activeSelf);
            Assert.True(tv._tvScreenDisable.gameObject.activeSelf);

            Do("button PrimaryAction", "leave TV");
            // Turning it on again and then leaving stops playback and disables the TV's stop
            // trigger.
            Assert.False(tv._playing || tv._player.isPlaying || tv._triggerStopTV.enabled);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
