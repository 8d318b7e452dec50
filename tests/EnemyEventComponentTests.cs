using System.Collections.Generic;
using System.Linq;
using A_Game;
using MalbersAnimations;
using MalbersAnimations.Controller;
using MalbersAnimations.Controller.AI;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

namespace Game.Tests
{
    public class EnemyEventComponentTests : EngineTest
    {
        // An enemy prefab wired as its prefab would be (AI, damage handler, animal, stats), kept
        // dormant under an inactive holder as an asset would be.
        static GameObject EnemyPrefab(A_EnemyAiType type)
        {
            var holder = new GameObject("prefabs");
            holder.SetActive(false);
            var go = new GameObject("enemy");
            go.transform.SetParent(holder.transform);
            go.AddComponent<AudioSource>();
            var ai = go.AddComponent<A_AI_Base>();
            var dmg = go.AddComponent<A_AI_DmgHandler>();
            dmg.AI = ai;
            ai.AI_TYPE = type;
            ai._dmgHandler = dmg;
            ai.ANIMAL = go.AddComponent<MAnimal>();
            ai.ANIMAL_AI = go.AddComponent<MAnimalAIControl>();
            ai.ANIMAL_BRAIN = go.AddComponent<MAnimalBrain>();
            ai._agent = go.AddComponent<NavMeshAgent>();
            ai._rb = go.AddComponent<Rigidbody>();
            ai._meStats = go.AddComponent<Stats>();
            ai._meStats.stats.Add(new Stat { Name = "Health" });
            return go;
        }

        static A_Core.A_Core_GameBaseLogic ReadyGame()
        {
            var game = NewGame();
            for (int i = 0; i < 3000 && !game.GAME_CORE.GameREADY; i++) EngineLoop.Step();
            return game;
        }

        [Fact]
        public void SeededPickIsTheSameForTheSameSeedAndPosition()
        {
            int Pick()
            {
                RenroRix_tool_vars.SetSeed(4242);
                var objects = new List<GameObject> { new GameObject("a"), new GameObject("b"), new GameObject("c") };
                var host = new GameObject("select");
                host.transform.position = new Vector3(37.5f, 0f, -112.25f);
                host.AddComponent<RenroRix_SelectRandomObject>()._objects = objects;
                EngineLoop.Step();
                Assert.Single(objects, o => o.activeSelf);
                return objects.FindIndex(o => o.activeSelf);
            }
            Assert.Equal(Pick(), Pick());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void SpawnerPlacesEnemiesAtWaypointsAndKillsStayGone()
        {
            var game = ReadyGame();
            game.ItsDay = true;
            var data = ScriptableObject.CreateInstance<SO_SpawnAnimal>();
            data.DATA.Add(new A_spawnAnimal { TYPE = A_EnemyAiType.Animal, _prefabs = EnemyPrefab(A_EnemyAiType.Animal), _chance = 100, _min = 3, _max = 4 });
            var wp = new[] { new GameObject("wp0").transform, new GameObject("wp1").transform };
            wp[0].position = new Vector3(10, 0, 10);
            wp[1].position = new Vector3(-10, 0, 5);
            var spawnerGo = new GameObject("spawner");
            spawnerGo.SetActive(false);
            var spawner = spawnerGo.AddComponent<A_SpawnEnemy>();
            spawner._enemy = data;
            spawner._AnimalWP = wp;

            spawnerGo.SetActive(true);
            RunSeconds(1f);
            Assert.Equal(3, spawner._spawned.Count);
            Assert.All(spawner._spawned, s => Assert.Contains(s.transform.position, wp.Select(w => w.position)));

            var victim = (A_AI_DmgHandler)spawner._spawned[0];
            victim.Damage(new vp_DamageInfo(500f, null), null);
            victim.Damage(new vp_DamageInfo(500f, null), null);
            Assert.True(victim.AI._die);
            Assert.Equal(1, spawner._spawned_cache[0]._killedUnits);
            RunSeconds(1f);
            Assert.False(victim.gameObject.activeSelf);

            var living = spawner._spawned.Skip(1).Select(s => s.gameObject).ToList();
            spawnerGo.SetActive(false);
            EngineLoop.Step();
            Assert.All(living, g => Assert.True(g == null));

            spawnerGo.SetActive(true);
            RunSeconds(1f);
            Assert.Equal(2, spawner._spawned.Count);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void PlayerKillDiesOnceAndPaysXPAndTheKillReward()
        {
            var core = ReadyGame().GAME_CORE;
            var tag = ScriptableObject.CreateInstance<SO_Item_Data>();
            tag._systemName = "Animal tag";
            core.GAME_SETUP.REWARD_TAG_Animal = tag;
            var prefab = EnemyPrefab(A_EnemyAiType.Animal);
            var skill = ScriptableObject.CreateInstance<SO_SkillUp>();
            skill._skill = _skills.PlayerLV;
            skill._skillUp = 5f;
            prefab.GetComponent<A_AI_Base>().SkillUpKill = skill;
            var enemy = Object.Instantiate(prefab, new Vector3(3, 50, 3), Quaternion.identity).GetComponent<A_AI_Base>();
            EngineLoop.Step();
            float xp = core.PlayerStats.SKILLS.PlayerEXP;
            int mail = core.UI.MailBox.DATA.Count;

            enemy._fromPlayerKill = true;
            enemy._dmgHandler.Damage(new vp_DamageInfo(150f, core.PLAYER.transform), null);
            enemy._dmgHandler.Damage(new vp_DamageInfo(150f, core.PLAYER.transform), null);
            enemy.SetDie();
            RunSeconds(1f);

            Assert.True(enemy._die);
            Assert.Equal(xp + 5f, core.PlayerStats.SKILLS.PlayerEXP, 2);
            Assert.Equal(mail + 1, core.UI.MailBox.DATA.Count);
            Assert.False(enemy.gameObject.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void SupplyDropFliesOverThePlayerAndDropsACrate()
        {
            var game = ReadyGame();
            var ev = new GameObject("supply");
            ev.SetActive(false);
            var drop = ev.AddComponent<A_SupplyDropEvent>();
            drop.AIRPLANE = new GameObject("plane");
            drop.AIRPLANE_AS = drop.AIRPLANE.AddComponent<AudioSource>();
            var crate = new GameObject("crate");
            crate.SetActive(false);
            var padak = crate.AddComponent<RenroRix_PadakDrop>();
            padak.rb = crate.AddComponent<Rigidbody>();
            drop.SUPPLY_DROP_PREFAB = crate;
            drop.useWaitTimeFromSetup = false;
            drop.WaitFrom = drop.WaitTo = 1f;
            drop._airplaneSpeed = 1000f;
            ev.SetActive(true);

            var c = game.GAME_CORE;
            c.PLAYER.transform.position = new Vector3(0, c.GAME_SETUP.GetActualWeather_waterLv() + 5f, 0);
            RunSeconds(0.5f);
            RunSeconds(2f);
            var player = game.GAME_CORE.GetPlayerV3Position();
            Assert.NotNull(drop._activeSupplyDrop);
            Assert.Equal(player.x, drop._activeSupplyDrop.transform.position.x, 2);
            Assert.Equal(player.z, drop._activeSupplyDrop.transform.position.z, 2);
            RunSeconds(1f);
            Assert.False(drop.AIRPLANE.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void CutScenePlaysItsPathThenRestoresThePlayerAndUI()
        {
            var game = ReadyGame();
            var core = game.GAME_CORE;
            var pathGo = new GameObject("path");
            pathGo.SetActive(false);
            var setting = pathGo.AddComponent<A_CutScenePathSetting>();
            setting.PATH = pathGo.AddComponent<CPC_CameraPath>();
            setting.PATH.points.Add(new GameObject("p0").transform);
            setting.PATH.points.Add(new GameObject("p1").transform);
            setting._PathTime = 2f;
            setting.WaitSecAfterEnded = 1f;
            setting.CutSceneTitle = "Arrival";

            core.CUT_SCENE.StartCutSceneSetPath(setting);
            RunSeconds(1f);
            Assert.True(core.CUT_SCENE._run);
            Assert.False(core.PLAYER.activeSelf);
            Assert.True(core.A_CORE.OPTIONS.HideUI);
            Assert.Equal("Arrival", core.UI.UI_OverlayCutSceneTitle.text);

            RunSeconds(3f);
            Assert.False(core.CUT_SCENE._run);
            Assert.True(core.PLAYER.activeSelf);
            Assert.False(core.A_CORE.OPTIONS.HideUI);
            Assert.False(pathGo.activeSelf);
            Assert.Equal("", core.UI.UI_OverlayCutSceneTitle.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void RotateTurnsAVisibleObject()
        {
            var go = new GameObject("rot");
            go.AddComponent<MeshRenderer>();
            go.AddComponent<RenroRix_Rotate>().rotation = new Vector3(0, 90, 0);
            RunSeconds(0.5f);
            Assert.InRange(go.transform.eulerAngles.y, 40f, 50f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void SceneTriggerRaisesItsEventATenthOfASecondAfterThePlayerEnters()
        {
            var go = new GameObject("trigger");
            var trig = go.AddComponent<A_SceneTrigger>();
            trig.EnterEvent = new A_Core.A_Game_UIEvent();
            trig.ExitEvent = new A_Core.A_Game_UIEvent();
            int entered = 0, left = 0;
            trig.EnterEvent.AddListener(() => entered++);
            trig.ExitEvent.AddListener(() => left++);
            var player = new GameObject("player");
            player.tag = RenroRix_tool_vars.TAG_Player;
            var col = player.AddComponent<BoxCollider>();
            var other = new GameObject("rock").AddComponent<BoxCollider>();

            go.SendMessage("OnTriggerEnter", other);
            go.SendMessage("OnTriggerEnter", col);
            EngineLoop.Step();
            Assert.Equal(0, entered);
            RunSeconds(0.15f);
            Assert.Equal(1, entered);
            go.SendMessage("OnTriggerExit", col);
            RunSeconds(0.15f);
            Assert.Equal(1, left);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void CanvasAlphaFadesInThenOut()
        {
            var go = new GameObject("panel");
            var fade = go.AddComponent<A_CanvasAlpha>();
            fade._this = go.AddComponent<CanvasGroup>();
            EngineLoop.Step();
            fade.Show(2f);
            RunSeconds(0.25f);
            Assert.InRange(fade._this.alpha, 0.3f, 0.7f);
            RunSeconds(0.4f);
            Assert.Equal(1f, fade._this.alpha, 2);
            Assert.False(fade._run);
            fade.Hide(2f);
            RunSeconds(0.7f);
            Assert.True(fade._this.alpha <= 0f);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(false, 2f)]
        [InlineData(true, 105f)]
        public void TriggerDoorOpensForThePlayerAndClosesBehind(bool rotate, float open)
        {
            var go = new GameObject("doorway");
            var door = new GameObject("door");
            door.transform.SetParent(go.transform);
            var trigger = go.AddComponent<A_TriggerDoor>();
            trigger.DOOR = door;
            trigger._rotate = rotate;
            var player = new GameObject("player") { tag = RenroRix_tool_vars.TAG_Player }.AddComponent<BoxCollider>();
            float Value() => rotate ? door.transform.localEulerAngles.y : door.transform.localPosition.y;

            go.SendMessage("OnTriggerEnter", new GameObject("crate").AddComponent<BoxCollider>());
            RunSeconds(1.5f);
            Assert.Equal(0f, Value(), 2);
            go.SendMessage("OnTriggerEnter", player);
            RunSeconds(1.5f);
            Assert.Equal(open, Value(), 2);
            go.SendMessage("OnTriggerExit", player);
            RunSeconds(1.5f);
            Assert.Equal(0f, Value(), 2);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void SpawnPrefabSpawnsTheSeededPickOnceAndRemovesItself()
        {
            RenroRix_tool_vars.SetSeed(777);
            var holder = new GameObject("prefabs");
            holder.SetActive(false);
            var prefabs = Enumerable.Range(0, 4).Select(i => { var p = new GameObject("prefab" + i); p.transform.SetParent(holder.transform); return p; }).ToList();
            var go = new GameObject("spawnpoint");
            go.transform.position = new Vector3(120f, 3f, 48f);
            go.AddComponent<RenroRix_SpawnPrefab>()._objects = prefabs;
            RunSeconds(0.1f);

            int pick = RenroRix_tool_vars.SelectRandomObject(120f, 48f, RenroRix_tool_vars.GetSeed(), 0, prefabs.Count - 1, false);
            Assert.Equal(1, go.transform.childCount);
            Assert.StartsWith(prefabs[pick].name, go.transform.GetChild(0).name);
            Assert.Equal(Vector3.zero, go.transform.GetChild(0).localPosition);
            Assert.Null(go.GetComponent<RenroRix_SpawnPrefab>());
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void RadioTurnsOnRetunesAndStopsWhenThePlayerLeaves()
        {
            var game = ReadyGame();
            var core = game.GAME_CORE;
            core._radioManager.Stations.Clear();
            core._radioManager.Stations.Add(new Crosstales.Radio.Model.RadioStation { Name = "Coast FM" });
            core._radioManager.Stations.Add(new Crosstales.Radio.Model.RadioStation { Name = "Night Talk" });
            var go = new GameObject("radio");
            go.SetActive(false);
            var radio = go.AddComponent<A_Radio>();
            radio._interact = go.AddComponent<A_Interact>();
            radio._radioPlayer = go.AddComponent<Crosstales.Radio.RadioPlayer>();
            go.SetActive(true);
            radio._interact.CORE = core;

            radio.Play();
            RunSeconds(0.5f);
            Assert.True(radio._interact._on);
            Assert.Equal("Coast FM", radio.CurPlaying());
            Assert.Contains(radio._radioPlayer, core._radios);

            radio.ReTune();
            Assert.Equal("Searching...", radio.CurPlaying());
            RunSeconds(0.5f);
            Assert.Equal("Night Talk", radio.CurPlaying());

            go.SendMessage("OnTriggerExit", core.PLAYER.GetComponent<Collider>());
            RunSeconds(0.1f);
            Assert.False(radio._radioPlayer._playing);
            Assert.DoesNotContain(radio._radioPlayer, core._radios);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void DevToolsLogTheirRollsAndALiquidMismatch()
        {
            var output = new System.IO.StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(output);
            try
            {
                var res = ScriptableObject.CreateInstance<SO_SpawnResources>();
                res._posibleItems.Add(new _wo_interact_required_item { or_prefab = new GameObject("stone") });
                var source = ScriptableObject.CreateInstance<SO_RandomStorage>();
                source.name = "ROCKS";
                source._data.Add(new _randomStorageData { _resources = res, _chance = 100 });
                var dev = new GameObject("dev").AddComponent<A_Dev_RandomResourcesSpawn>();
                dev.GAME_SETUP = ScriptableObject.CreateInstance<SO_GameSetup>();
                dev.SOURCE = source;
                dev._count = 7;
                dev._run = true;

                var item = new GameObject("bottle").AddComponent<A_Item>();
                item._liquid = _liquidType.None;
                var liquid = new GameObject("liquid").AddComponent<A_Dev_TestLiquid>();
                liquid.ITEM = item;
                liquid._liquid = _liquidType.None;
                EngineLoop.Step();
                Assert.DoesNotContain("Error: ?", output.ToString());
                liquid._liquid = (_liquidType)1;
                EngineLoop.Step();
            }
            finally { System.Console.SetOut(console); }
            var log = output.ToString();
            Assert.Contains("-- FIND IN 7 ROCKS", log);
            Assert.Contains("stone 7", log);
            Assert.Contains("Error: ?", log);
        }

        [Fact]
        public void DevUfpsDamageHurtsItsTargetWhileOneIsSet()
        {
            var target = new GameObject("target");
            var handler = target.AddComponent<vp_DamageHandler>();
            var dev = new GameObject("dev").AddComponent<A_Dev_UFPS_dmg>();
            dev.Target = target.transform;
            dev.DMG_value = 15;
            dev.Attack = true;
            EngineLoop.Step();
            Assert.True(handler.CurrentHealth < 100f);
            float hp = handler.CurrentHealth;
            dev.Target = null;
            RunSeconds(0.2f);
            Assert.Equal(hp, handler.CurrentHealth, 3);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // The player's big interact trigger, as it enters spawn triggers.
        static Collider BigTrigger() => new GameObject("bigTrigger") { tag = RenroRix_tool_vars.TAG_BigTrigger }.AddComponent<SphereCollider>();

        static SO_RandomStorage Storage(GameObject prefab, bool enemy)
        {
            var res = ScriptableObject.CreateInstance<SO_SpawnResources>();
            res._posibleItems.Add(new _wo_interact_required_item { or_prefab = prefab });
            var storage = ScriptableObject.CreateInstance<SO_RandomStorage>();
            storage._data.Add(new _randomStorageData { _resources = res, _chance = 100, _itsEnemy = enemy });
            return storage;
        }

        static GameObject Dormant(string name)
        {
            var holder = new GameObject("prefabs");
            holder.SetActive(false);
            var go = new GameObject(name);
            go.transform.SetParent(holder.transform);
            return go;
        }

        [Fact]
        public void SpawnResourcesTriggerSpawnsItsPrefabOnceForThePlayersTriggerAndHidesItOnExit()
        {
            ReadyGame();
            var go = new GameObject("resTrigger");
            go.AddComponent<BoxCollider>();
            var trigger = go.AddComponent<A_SpawnResourcesTrigger>();
            trigger.RESOURCES_NEW = Storage(Dormant("berries"), false);
            var big = BigTrigger();

            go.SendMessage("OnTriggerEnter", new GameObject("rock").AddComponent<BoxCollider>());
            EngineLoop.Step();
            Assert.Equal(0, go.transform.childCount);

            go.SendMessage("OnTriggerEnter", big);
            EngineLoop.Step();
            Assert.Equal(1, go.transform.childCount);
            var spawned = go.transform.GetChild(0).gameObject;
            Assert.StartsWith("berries", spawned.name);
            Assert.True(spawned.activeSelf);
            Assert.Equal(Vector3.zero, spawned.transform.localPosition);
            Assert.True(trigger._spawnedDay && trigger._curSpawned);

            go.SendMessage("OnTriggerExit", big);
            EngineLoop.Step();
            Assert.False(spawned.activeSelf);
            Assert.False(trigger._curSpawned);

            go.SendMessage("OnTriggerEnter", big);
            EngineLoop.Step();
            Assert.Equal(1, go.transform.childCount);
            Assert.True(spawned.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TriggerGroupCountsKillsUnlocksItsDoorAndCallsAllDead()
        {
            var core = ReadyGame().GAME_CORE;
            var groupGo = new GameObject("cave");
            groupGo.SetActive(false);
            groupGo.transform.position = core.GetPlayerV3Position();
            var group = groupGo.AddComponent<A_SpawnResourcesTriggerGroup>();
            group.OnAllEnemyDeath = new UnityEngine.Events.UnityEvent();
            int allDead = 0;
            group.OnAllEnemyDeath.AddListener(() => allDead++);
            var triggers = new List<A_SpawnResourcesTrigger>();
            for (int i = 0; i < 2; i++)
            {
                var t = new GameObject("t" + i);
                t.transform.SetParent(groupGo.transform);
                t.transform.localPosition = new Vector3(i * 2f, 0, 0);
                t.AddComponent<BoxCollider>().enabled = false;
                var trig = t.AddComponent<A_SpawnResourcesTrigger>();
                trig.RESOURCES_NEW = Storage(EnemyPrefab(A_EnemyAiType.Animal), true);
                triggers.Add(trig);
            }
            var doorGo = new GameObject("door");
            var door = doorGo.AddComponent<A_InteractBuild>();
            door._hideAfterDone = new GameObject("locked");
            door._showAfterDone = new GameObject("open");
            door._showAfterDone.SetActive(false);
            door._hideAfterDoneNexts = new List<GameObject>();
            door.AfterDone = new UnityEngine.Events.UnityEvent();
            group._actions.Add(new A_SpawnResourcesTriggerGroup.A_SRTG_ActionToReaction { FROM = triggers[0], TO_TYPE = A_SpawnResourcesTriggerGroup.A_SRTG_ActionToReactionType.UnlockDoor, TO = door });
            groupGo.SetActive(true);
            EngineLoop.Step();
            Assert.Equal(2, group._AllTargetsCount);
            Assert.Equal(2, group._activeTriggers);

            var big = BigTrigger();
            foreach (var t in triggers) t.gameObject.SendMessage("OnTriggerEnter", big);
            RunSeconds(0.1f);
            Assert.All(triggers, t => Assert.NotNull(t._curActiveAI));

            void Kill(A_SpawnResourcesTrigger t)
            {
                t._curActiveAI._dmgHandler.Damage(new vp_DamageInfo(500f, null), null);
                t._curActiveAI._dmgHandler.Damage(new vp_DamageInfo(500f, null), null);
                EngineLoop.Step();
            }
            Kill(triggers[1]);
            Assert.Equal(1, group._AllTargetsCount);
            Assert.False(door._done);
            Assert.Equal(0, allDead);

            Kill(triggers[0]);
            Assert.Equal(0, group._AllTargetsCount);
            Assert.True(door._done);
            Assert.True(door._showAfterDone.activeSelf);
            Assert.False(door._hideAfterDone.activeSelf);
            RunSeconds(0.1f);
            Assert.Equal(1, allDead);

            groupGo.SetActive(false);
            Assert.False(door._done);
            Assert.Equal(2, group._AllTargetsCount);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(A_SpawnSpecial.A_SpawnSpecialSpawnType.Default, 0f)]
        [InlineData(A_SpawnSpecial.A_SpawnSpecialSpawnType.Line, 0f)]
        [InlineData(A_SpawnSpecial.A_SpawnSpecialSpawnType.Circle, 0.5f)]
        public void SpawnSpecialLaysOutItsUnitsByType(A_SpawnSpecial.A_SpawnSpecialSpawnType type, float delay)
        {
            var go = new GameObject("special");
            go.SetActive(false);
            go.transform.position = new Vector3(5, 0, 5);
            var special = go.AddComponent<A_SpawnSpecial>();
            special.On_Start = new A_Core.A_Game_UIEvent();
            special.On_Enable = new A_Core.A_Game_UIEvent();
            special.On_Start.AddListener(special.Spawn);
            special.DelaySpawn = delay;
            special.TO_SPAWN.Add(new A_SpawnSpecial.A_SpawnSpecialPrefabs { _prefab = Dormant("crate"), units = 4, _TYPE = type, fixOnGround = false });
            go.SetActive(true);
            EngineLoop.Step();
            Assert.Equal(delay > 0 ? 0 : 4, go.transform.childCount);
            RunSeconds(delay + 0.1f);

            Assert.Equal(4, go.transform.childCount);
            for (int i = 0; i < 4; i++)
            {
                var offset = go.transform.GetChild(i).position - go.transform.position;
                if (type == A_SpawnSpecial.A_SpawnSpecialSpawnType.Default) Assert.Equal(Vector3.zero, offset);
                if (type == A_SpawnSpecial.A_SpawnSpecialSpawnType.Line) Assert.Equal(Vector3.forward * i, offset);
                if (type == A_SpawnSpecial.A_SpawnSpecialSpawnType.Circle)
                {
                    Assert.InRange(offset.magnitude, 10f, 25f);
                    Assert.Equal(90f * i, Quaternion.LookRotation(offset).eulerAngles.y, 1);
                }
            }
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void POIEventsSpawnOnTheirTimerUpToTheLimitAndAreRemovedOnDisable()
        {
            var core = ReadyGame().GAME_CORE;
            var specialGo = new GameObject("special");
            specialGo.SetActive(false);
            var special = specialGo.AddComponent<A_SpawnSpecial>();
            special.On_Start = new A_Core.A_Game_UIEvent();
            special.On_Enable = new A_Core.A_Game_UIEvent();
            special.TO_SPAWN.Add(new A_SpawnSpecial.A_SpawnSpecialPrefabs { _prefab = Dormant("camp"), units = 1, _TYPE = A_SpawnSpecial.A_SpawnSpecialSpawnType.Default, fixOnGround = false });
            specialGo.SetActive(true);

            var go = new GameObject("events");
            go.SetActive(false);
            var events = go.AddComponent<A_WorldSectorPOIEventsSpawn>();
            events.TO_SPAWN.Add(special);
            events.WaitFrom = events.WaitTO = 1f;
            events.MaxEvenetsLimit = 3;
            go.SetActive(true);
            EngineLoop.Step();
            Assert.True(events._active);
            Assert.Contains(events, core.ENV.POI_EVENTS_ACTIVE);
            Assert.Single(events.ACTIVE_PREFABS);
            RunSeconds(1.1f);
            Assert.Equal(2, events.ACTIVE_PREFABS.Count);
            RunSeconds(3f);
            Assert.Equal(3, events.ACTIVE_PREFABS.Count);
            Assert.All(events.ACTIVE_PREFABS, p => Assert.Same(go.transform, p.transform.parent));

            var spawned = events.ACTIVE_PREFABS.ToList();
            go.SetActive(false);
            EngineLoop.Step();
            Assert.All(spawned, p => Assert.True(p == null));
            Assert.DoesNotContain(events, core.ENV.POI_EVENTS_ACTIVE);
            Assert.False(events._active);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void OutpostAttackPutsALiberatedPOIUnderAttackAndRevertsItWhenTimeRunsOut()
        {
            var core = ReadyGame().GAME_CORE;
            core.GAME_SETUP.POIAttackTime = 5f;
            var poiData = ScriptableObject.CreateInstance<SO_POIs>();
            poiData.Name = "Harbor";
            poiData.haveManagment = true;
            poiData.WORLD_MAP_ICO_TYPE = _worldMapIconType.Default;
            var saved = new A_WorldPOIDataForSave { WorldID = core.ZONE_SETUP.WORLD_ID, DONE = true, POI_DATA = poiData };
            saved.NEXT_DATA.Add(new A_WorldPOIDataNextForSave { DONE = true });
            var notLiberated = new A_WorldPOIDataForSave { WorldID = core.ZONE_SETUP.WORLD_ID, DONE = false, POI_DATA = poiData };
            core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA.Add(notLiberated);
            core.A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA.Add(saved);

            var ev = new GameObject("attack");
            ev.SetActive(false);
            var attack = ev.AddComponent<A_OutpostAttackEvent>();
            attack.useWaitTimeFromSetup = false;
            attack.WaitFrom = attack.WaitTo = 1f;
            ev.SetActive(true);
            for (int i = 0; i < 60 * 40 && attack._poiUnderAttack == null; i++) EngineLoop.Step();

            Assert.Same(saved, attack._poiUnderAttack);
            Assert.True(saved.underAttack);
            Assert.False(notLiberated.underAttack);
            RunSeconds(5.5f);
            Assert.False(saved.DONE);
            Assert.False(saved.NEXT_DATA[0].DONE);
            Assert.Null(attack._poiUnderAttack);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void TVTurnsOnAndOffAndStopsWhenThePlayerLeaves()
        {
            var core = ReadyGame().GAME_CORE;
            var go = new GameObject("tv");
            go.SetActive(false);
            var tv = go.AddComponent<A_TV>();
            tv._interact = go.AddComponent<A_Interact>();
            tv._interact.CORE = core;
            tv._player = go.AddComponent<UnityEngine.Video.VideoPlayer>();
            var clip = (UnityEngine.Video.VideoClip)System.Activator.CreateInstance(typeof(UnityEngine.Video.VideoClip), true);
            clip.name = "Evening news";
            tv._player.clip = clip;
            tv._tvScreenActive = new GameObject("on").AddComponent<MeshRenderer>();
            tv._tvScreenDisable = new GameObject("off").AddComponent<MeshRenderer>();
            tv._triggerStopTV = go.AddComponent<BoxCollider>();
            go.SetActive(true);
            EngineLoop.Step();
            Assert.False(tv._playing);
            Assert.False(tv._tvScreenActive.gameObject.activeSelf);

            tv.Play();
            Assert.True(tv._playing && tv._interact._on && tv._player.isPlaying);
            Assert.Equal("Evening news", tv._curPlaying);
            Assert.True(tv._tvScreenActive.gameObject.activeSelf);
            Assert.False(tv._tvScreenDisable.gameObject.activeSelf);
            Assert.True(tv._triggerStopTV.enabled);

            tv.Play();
            Assert.False(tv._playing || tv._player.isPlaying);
            Assert.Equal("", tv._curPlaying);

            tv.Play();
            go.SendMessage("OnTriggerExit", core.PLAYER.GetComponent<Collider>());
            Assert.False(tv._playing || tv._player.isPlaying);
            Assert.True(tv._tvScreenDisable.gameObject.activeSelf);
            Assert.False(tv._triggerStopTV.enabled);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void DevRandomStorageLogsTheSummedUnitsOfItsRolls()
        {
            var output = new System.IO.StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(output);
            try
            {
                var item = ScriptableObject.CreateInstance<SO_Item_Data>();
                item._systemName = "Bandage";
                var res = ScriptableObject.CreateInstance<SO_SpawnResources>();
                res._posibleItems.Add(new _wo_interact_required_item { _item = item, _units = 2, _unitsAll = true });
                var source = ScriptableObject.CreateInstance<SO_RandomStorage>();
                source.name = "MEDKIT";
                source._data.Add(new _randomStorageData { _resources = res, _chance = 100 });
                var dev = new GameObject("dev").AddComponent<A_Dev_RandomSpawnStorageItems>();
                dev.GAME_SETUP = ScriptableObject.CreateInstance<SO_GameSetup>();
                dev.SOURCE = source;
                dev._count = 5;
                dev._run = true;
                EngineLoop.Step();
                EngineLoop.Step();
            }
            finally { System.Console.SetOut(console); }
            var log = output.ToString();
            Assert.Contains("-- FIND IN 5 MEDKIT", log);
            Assert.Contains("Bandage 10", log);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, "-- FIND IN"));
        }
    }
}
