using System.Linq;
using A_Game;
using GameHost;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs 29-31: the world's spawns, enemies, events, the zone's cut scene, the radio and the TV.
    public class EnemyEventComponentTests : EngineTest
    {
        // A new game, once the supply drop has come and its crate is looted: the machete in hand. The
        // crate lands where the player stands, so the player steps aside (to the radio) to look at it.
        static A_GameCore Armed()
        {
            A_GameCore core = NewGame().GAME_CORE;
            var drop = Find<A_SupplyDropEvent>();
            for (int i = 0; i < 150 && drop._activeSupplyDrop == null; i++) RunSeconds(1);
            Do("look Radio", "look SupplyCrate(Clone)", "button PrimaryAction");
            RunSeconds(2.5f);
            return core;
        }

        [Fact]
        public void ZonesSpawnAnimalsAtTheirWaypointsAndEventPacksAndPutThemAwayOnLeaving()
        {
            A_GameCore core = NewGame().GAME_CORE;
            Do("enter SpawnZone", "enter EventZone");
            RunSeconds(1);
            var spawner = Commands.Find("AnimalSpawner").GetComponent<A_SpawnEnemy>();
            Assert.InRange(spawner._spawned.Count, 2, 3);
            Assert.All(spawner._spawned, s => Assert.Contains(s.transform.position, spawner._AnimalWP.Select(w => w.position)));
            var events = Find<A_WorldSectorPOIEventsSpawn>();
            Assert.Equal(2, events.ACTIVE_PREFABS.Count);
            Assert.Equal(Vector3.forward, events.ACTIVE_PREFABS[1].transform.position - events.ACTIVE_PREFABS[0].transform.position);
            RunSeconds(39.5f);
            Assert.Equal(4, events.ACTIVE_PREFABS.Count);

            var spawned = spawner._spawned.Concat(events.ACTIVE_PREFABS.Select(p => p.GetComponent<vp_DamageHandler>())).ToList();
            Do("leave SpawnZone", "leave EventZone");
            Assert.All(spawned, s => Assert.True(s == null));
            Assert.DoesNotContain(events, core.ENV.POI_EVENTS_ACTIVE);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void ResourceTriggerLaysOutItsWoodPileForThePlayerAndHidesItBehind()
        {
            NewGame();
            Transform trigger = GameObject.Find("ResourceTrigger").transform;
            Do("enter ResourceTrigger");
            GameObject pile = trigger.GetChild(0).gameObject;
            Assert.Equal("ResourcePile(Clone)", pile.name);
            Assert.True(pile.activeSelf);
            Do("leave ResourceTrigger");
            Assert.False(pile.activeSelf);
            Do("enter ResourceTrigger");
            Assert.True(pile.activeSelf);
            Assert.Equal(1, trigger.childCount);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void SupplyDropIsLootedAndItsMacheteKillsAnAnimalForItsRewardKillQuestAndMilestoneAndTheKillStaysGone()
        {
            A_GameCore core = Armed();
            Assert.Contains(core.UI.PlayerBackpack.DATA, d => d.AID_ITEM_DATA == GameData.Food);
            Assert.Same(GameData.Machete, core.AMMO._curActiveWeapon._WeaponListData._data);
            Assert.Equal(3 + 1, core.PlayerStats.SKILLS.PerkPoints);   // the collect goal's (two things taken) and the drop's

            Do("look KillNotice", "button PrimaryAction", "frames 70", "enter SpawnZone");
            Assert.Contains("Kill", Show("Quests"));
            RunSeconds(1);
            var spawner = Commands.Find("AnimalSpawner").GetComponent<A_SpawnEnemy>();
            int animals = spawner._spawned.Count;
            float xp = core.PlayerStats.SKILLS.PlayerEXP;
            Do("look Animal(Clone)", "hold Attack 90");
            RunSeconds(1);
            Assert.Equal(xp + 1 + 10 + 50, core.PlayerStats.SKILLS.PlayerEXP);   // the hit's, the kill's and the kill quest's
            Assert.Contains(GameData.KillQuest.Q_ID, core.A_CORE.OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA_DONE);
            Assert.Equal(3 + 1 + 1, core.PlayerStats.SKILLS.PerkPoints);   // the first kill's milestone
            Assert.Contains(core.UI.MailBox.DATA, d => d.AID_ITEM_DATA == GameData.AnimalTag);
            Assert.Single(spawner._spawned, s => !s.gameObject.activeSelf);

            Do("leave SpawnZone", "enter SpawnZone");
            RunSeconds(1);
            Assert.Equal(animals - 1, spawner._spawned.Count);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void OutpostIsLiberatedByKillingItsGuardForTheKillQuestThenTheLiberatedGasStationIsAttackedAndLostWhenTheAttackRunsOut()
        {
            A_GameCore core = Armed();
            var outpost = Commands.Find("Outpost").GetComponent<A_WorldPOIProgress>();
            int perks = core.PlayerStats.SKILLS.PerkPoints;
            Do("look KillNotice", "button PrimaryAction", "frames 70", "look OutpostEnemyTrigger", "enter OutpostEnemyTrigger");
            RunSeconds(1);
            Do("look Animal(Clone)", "hold Attack 90");
            RunSeconds(1);
            Assert.True(outpost.DONE);
            Assert.Equal(perks + 3 + 1, core.PlayerStats.SKILLS.PerkPoints);   // its liberation's and the first kill's milestone's
            Assert.Contains(GameData.KillQuest.Q_ID, core.A_CORE.OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA_DONE);   // a guard of no quest's

            // An attack falls on a liberated place with management that is not an outpost.
            var gasStation = Commands.Find("GasStation").GetComponent<A_WorldPOIProgress>();
            Do("call GasStation A_WorldPOIProgress.SetMainDone");
            var attack = Find<A_OutpostAttackEvent>();
            for (int i = 0; i < 200 && !gasStation.ME_SAVE_DATA.underAttack; i++) RunSeconds(1);
            Assert.Same(gasStation.ME_SAVE_DATA, attack._poiUnderAttack);
            Assert.True(gasStation.NOTDONE_GO.activeSelf);
            RunSeconds(core.GAME_SETUP.POIAttackTime + 1);
            Assert.Null(attack._poiUnderAttack);
            Assert.False(gasStation.DONE || gasStation.ME_SAVE_DATA.DONE || gasStation.ME_SAVE_DATA.underAttack);
            Assert.True(outpost.DONE);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(3, false)]
        public void ZoneCutScenePlaysItsPathAndGivesThePlayerBack(int index, bool plays)
        {
            A_GameCore core = NewGame().GAME_CORE;
            Camera camera = core.CUT_SCENE.cutSceneCamera;
            Do("call A_ZoneSpecificScript.StartSpecialZoneCutScene " + index);
            RunSeconds(1.5f);
            Assert.Equal(plays, core.CUT_SCENE._run);
            Assert.Equal(!plays, core.PLAYER.activeSelf);
            Assert.Equal(plays, camera.gameObject.activeSelf);
            if (plays) Assert.InRange(camera.transform.position.z, -10f, 10f);

            RunSeconds(3);
            Assert.False(core.CUT_SCENE._run || core.A_CORE.OPTIONS.HideUI || camera.gameObject.activeSelf);
            Assert.True(core.PLAYER.activeSelf);
            if (plays) Assert.Equal(new Vector3(0f, 50f, 20f), camera.transform.position);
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
            Assert.Contains("Searching...", Show("InteractMainPanel"));
            RunSeconds(0.5f);
            Assert.Contains("Station2", Show("InteractMainPanel"));

            var radio = Find<A_Radio>();
            Do("leave Radio");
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
            Assert.True(tv._player.isPlaying && tv._tvScreenActive.gameObject.activeSelf);
            Assert.Contains("Video", Show("InteractMainPanel"));
            Do("button PrimaryAction");
            Assert.False(tv._player.isPlaying || tv._tvScreenActive.gameObject.activeSelf);
            Assert.True(tv._tvScreenDisable.gameObject.activeSelf);

            Do("button PrimaryAction", "leave TV");
            Assert.False(tv._playing || tv._player.isPlaying || tv._triggerStopTV.enabled);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
