// The enemies, spawns and events of the world, its radio and TV, its small parts (triggers, doors,
// props, camera helpers), the zone's cut scene and the dev zone's tools. The prefabs are the game's
// assets (made with its data, in no scene, so what they leave unset stays unset in their copies).
using System.Collections.Generic;
using A_Core;
using A_Game;
using MalbersAnimations;
using MalbersAnimations.Controller;
using MalbersAnimations.Controller.AI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEditor.Events;

namespace GameHost
{
    public static partial class GameData
    {
        public static SO_Item_Data AnimalTag, Radio, TV, SupplyDrop, WinterZone, Machete, Bow;
        public static GameObject Enemy, ResourcePile, SupplyCrate, Arrow, ArrowShot, OutpostGuard;
        // The tag that the enemies look for, which the player's AI target holds.
        public static Tag PlayerTag;
        // What the resource trigger spawns (a wood pile), what the outpost's trigger spawns (an enemy).
        public static SO_RandomStorage WoodSpawn, EnemySpawn;

        static partial void RegisterEnemies()
        {
            // The item that a killed animal pays into the mailbox.
            AnimalTag = Item("AnimalTag", "300", _item_Family.none);
            GameSetup.REWARD_TAG_Animal = AnimalTag;
            // An attack on a liberated POI lasts a minute.
            GameSetup.POIAttackTime = 60f;
            // The radio and the TV: turned on and off with the primary action, the radio re-tuned with the secondary.
            Radio = Item("Radio", "301", _item_Family.Radio, stack: 1);
            Radio.InteractObject_Action.Add(new _wo_interact_action { _sysName = _wo_actionSystemName.TurnOn, _key = _input_key.primary });
            Radio.InteractObject_Action.Add(new _wo_interact_action { _sysName = _wo_actionSystemName.TurnOff, _key = _input_key.primary });
            Radio.InteractObject_Action.Add(new _wo_interact_action { _sysName = _wo_actionSystemName.Retune, _key = _input_key.secondary });
            TV = Item("TV", "302", _item_Family.TV, stack: 1);
            TV.InteractObject_Action.Add(new _wo_interact_action { _sysName = _wo_actionSystemName.TurnOn, _key = _input_key.primary });
            TV.InteractObject_Action.Add(new _wo_interact_action { _sysName = _wo_actionSystemName.TurnOff, _key = _input_key.primary });
            // The bow: one arrow at a time, a shot a second (its weapon type is the scene's, set by WorldSmallParts).
            Bow = Item("Bow", "306", _item_Family.weapon, _item_subFamily.weapon_shot, 1, 60);
            Bow._itemSpecialFamily = _item_subFamily.crossbow;
            Bow.MAT_Bonus.Ammo = Arrows;
            Bow.MAT_Bonus.AmmoCapacity = Bow.MAT_Bonus.PocetKulet = 1;
            Bow.MAT_Bonus.RateOfFire = 1;
            // The supply drop's crate, looted at once: a bow and an arrow, a machete (taken last, so in hand) and a food.
            Machete = Item("Machete", "303", _item_Family.weapon, _item_subFamily.weapon_melle, 1, 40);
            SupplyDrop = Item("SupplyDrop", "304", _item_Family.openClose, _item_subFamily.storageBox, 1);
            SupplyDrop._itemSpecialFamily = _item_subFamily.random;
            SupplyDrop._itemSpecialFamilySub = _item_subFamily.loot;
            SupplyDrop._randomStorageData = Storage(false, Bow, Arrows, Machete, Food);
            SupplyDrop._randomStorageData.name = "SupplyDropContent";
            InWorld(SupplyDrop, _wo_actionSystemName.Open);
            // The switch that takes the player's zone to winter.
            WinterZone = Item("WinterZone", "305", _item_Family.activateZone, _item_subFamily.zoneWinter, 1);
            WinterZone.InteractObject_Action.Add(new _wo_interact_action { _sysName = _wo_actionSystemName.Activate, _key = _input_key.primary });
            // The kill quest's completion plays the zone's cut scene.
            UnityEventTools.AddIntPersistentListener(KillQuest.BeforeComplete, KillQuest.Zone_PlaySpecialCutScene, 0);

            // The enemy: an animal.
            Enemy = GameScenes.EnemyPrefab("Animal");
            var ai = Enemy.GetComponent<A_AI_Base>();
            // It sees the player within 4 m, closes in to 1 m and, there, attacks every 2 s: its attack
            // mode's start wired to its ranged attack (10 damage) and its attack sound.
            PlayerTag = ScriptableObject.CreateInstance<Tag>();
            PlayerTag.name = "Player";
            ai.ANIMAL_BRAIN.LookFor = PlayerTag;
            ai.ANIMAL_BRAIN.LookRange = 4f;
            ai.ANIMAL_AI.StoppingDistance = 1f;
            ai.RangedDMGToPlayer = new MalbersAnimations.Scriptables.FloatReference { Value = 10f };
            ai.AttackSounds.Add(AudioClip.Create("Attack", 1, 1, 44100, false));
            UnityEventTools.AddVoidPersistentListener(ai.ANIMAL.OnModeStart, ai.RangedAttack);
            UnityEventTools.AddVoidPersistentListener(ai.ANIMAL.OnModeStart, ai.PlayAttackAudio);

            // A wood pile, the resource that a spawn trigger lays out.
            ResourcePile = SceneFill.Prefab("ResourcePile");
            ResourcePile.AddComponent<BoxCollider>();
            ResourcePile.AddComponent<A_Item>().ITEM_DATA = Wood;
            ResourcePile.AddComponent<A_Interact>();
            WoodSpawn = Storage(false, ResourcePile);
            WoodSpawn.name = "WoodSpawn";
            EnemySpawn = Storage(true, Enemy);
            // An outpost's guard post: a trigger that sets an enemy there. Its quest is left unset, as a guard
            // of no quest's (a scene's copy of it keeps it unset): its kill counts for any kill quest.
            OutpostGuard = SceneFill.Prefab("OutpostEnemyTrigger");
            OutpostGuard.AddComponent<BoxCollider>().isTrigger = true;
            var post = OutpostGuard.AddComponent<A_SpawnResourcesTrigger>();
            post.RESOURCES_NEW = post.RESOURCES_NEW_NIGHT = EnemySpawn;

            // An arrow as it lies where it landed, taken again with the primary action (one arrow, as it fell), and
            // the bow's shot that drops it.
            Arrow = SceneFill.Prefab("Arrow");
            Arrow.AddComponent<BoxCollider>();
            Arrow.AddComponent<A_Item>().ITEM_DATA = Arrows;
            Arrow.AddComponent<vp_ItemIdentifier>().Type = (vp_ItemType)Arrows.MAT_Bonus._vpItemType;
            var take = Arrow.AddComponent<A_Interact>();
            take._pickUp = Arrow.AddComponent<vp_ItemPickup>();
            take._createDynamicData = false;
            ArrowShot = SceneFill.Prefab("ArrowShot");
            ArrowShot.AddComponent<vp_HitscanBullet>().Damage = 50f;
            ArrowShot.AddComponent<A_BulletArrowDrop>().Arrow = Arrow;

            // The supply drop's crate, with its parachute; opening it closes the drop (its own CloseSupplyDrop,
            // wired as the inspector does, so each copy calls its own).
            SupplyCrate = SceneFill.Prefab("SupplyCrate");
            SupplyCrate.AddComponent<BoxCollider>();
            var padak = SupplyCrate.AddComponent<RenroRix_PadakDrop>();
            padak.rb = SupplyCrate.AddComponent<Rigidbody>();
            padak.coll = SupplyCrate.GetComponent<BoxCollider>();
            SupplyCrate.AddComponent<A_Item>().ITEM_DATA = SupplyDrop;
            var crate = SupplyCrate.AddComponent<A_InteractOpenCloseStorageBox>();
            crate.onOpen = new A_Game_UIEvent();
            UnityEventTools.AddPersistentListener(crate.onOpen, crate.CloseSupplyDrop);
        }

        internal static SO_SkillUp SkillUp(float xp)
        {
            var skill = ScriptableObject.CreateInstance<SO_SkillUp>();
            skill._skill = _skills.PlayerLV;
            skill._skillUp = xp;
            return skill;
        }

        // A random storage: one sure row per item or prefab.
        static SO_RandomStorage Storage(bool enemy, params Object[] content)
        {
            var storage = ScriptableObject.CreateInstance<SO_RandomStorage>();
            foreach (Object o in content)
            {
                var resources = ScriptableObject.CreateInstance<SO_SpawnResources>();
                resources._posibleItems.Add(o is GameObject prefab ? new _wo_interact_required_item { or_prefab = prefab } : new _wo_interact_required_item { _item = (SO_Item_Data)o, _units = 1 });
                storage._data.Add(new _randomStorageData { _resources = resources, _chance = 100, _itsEnemy = enemy });
            }
            return storage;
        }
    }

    public static partial class GameScenes
    {
        // An animal-type enemy: its AI with its damage handler and the animal's controller, AI, brain, agent,
        // body and health.
        public static GameObject EnemyPrefab(string name)
        {
            GameObject prefab = SceneFill.Prefab(name);
            prefab.AddComponent<AudioSource>();
            var ai = prefab.AddComponent<A_AI_Base>();
            var damage = prefab.AddComponent<A_AI_DmgHandler>();
            damage.AI = ai;
            ai.AI_TYPE = A_EnemyAiType.Animal;
            ai._dmgHandler = damage;
            ai.ANIMAL = prefab.AddComponent<MAnimal>();
            ai.ANIMAL_AI = prefab.AddComponent<MAnimalAIControl>();
            ai.ANIMAL_BRAIN = prefab.AddComponent<MAnimalBrain>();
            ai._agent = prefab.AddComponent<NavMeshAgent>();
            ai._rb = prefab.AddComponent<Rigidbody>();
            ai._meStats = prefab.AddComponent<Stats>();
            ai._meStats.stats.Add(new Stat { Name = "Health" });
            // Tagged, with its body's collider; a hit and a kill give the player XP.
            prefab.tag = RenroRix_tool_vars.TAG_Enemy;
            prefab.AddComponent<BoxCollider>();
            ai.SkillUpHit = GameData.SkillUp(1f);
            ai.SkillUpKill = GameData.SkillUp(10f);
            return prefab;
        }

        static T At<T>(string name, float x, float z, Transform parent = null) where T : Component
        {
            T c = Add<T>(name, parent);
            c.transform.position = new Vector3(x, 50f, z);
            return c;
        }

        static BoxCollider Trigger(Component c)
        {
            var box = c.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            return box;
        }

        static partial void WorldEnemies(A_GameCore core, int scene)
        {
            // The spawn zone: entering it wakes the animal spawner, leaving puts its animals away. Two or
            // three animals, each at one of two waypoints; the ones killed stay gone.
            var spawner = At<A_SpawnEnemy>("AnimalSpawner", 5f, 0f);
            spawner._enemy = ScriptableObject.CreateInstance<SO_SpawnAnimal>();
            spawner._enemy.DATA.Add(new A_spawnAnimal { name = "Animal", TYPE = A_EnemyAiType.Animal, _prefabs = GameData.Enemy, _chance = 100, _min = 2, _max = 4 });
            spawner._AnimalWP = new[] { At<Transform>("AnimalWP0", 6f, 2f, spawner.transform), At<Transform>("AnimalWP1", 4f, -2f, spawner.transform) };
            WakesInZone("SpawnZone", 5f, 0f, spawner.gameObject);
            // The event zone wakes the sector's events: at once and then every 20 to 40 s, up to three
            // times, a pack of two animals in a line.
            var events = At<A_WorldSectorPOIEventsSpawn>("POIEvents", 5f, 8f);
            events.WaitFrom = 20f;
            events.WaitTO = 40f;
            events.MaxEvenetsLimit = 3;
            var pack = Add<A_SpawnSpecial>("AnimalPack", events.transform);
            pack.TO_SPAWN.Add(new A_SpawnSpecial.A_SpawnSpecialPrefabs { _prefab = GameData.Enemy, units = 2, _TYPE = A_SpawnSpecial.A_SpawnSpecialSpawnType.Line, fixOnGround = false });
            events.TO_SPAWN.Add(pack);
            WakesInZone("EventZone", 5f, 8f, events.gameObject);

            // A resource trigger that lays out a wood pile (the same by night) when the player comes near; its box
            // spans the ground around the pile, so from there the camera's ray reaches the pile.
            var wood = At<A_SpawnResourcesTrigger>("ResourceTrigger", 0f, 5f);
            Trigger(wood).size = new Vector3(6f, 4f, 6f);
            wood.RESOURCES_NEW = wood.RESOURCES_NEW_NIGHT = GameData.WoodSpawn;

            // The guards of the places (host/Vehicles.cs's, in world 1), each place's enemy trigger (a copy of the
            // guard post's prefab) in a group of its own among the place's held parts; killing them all liberates it.
            foreach (A_WorldPOIProgress place in Object.FindObjectsOfType<A_WorldPOIProgress>())
            {
                var group = Add<A_SpawnResourcesTriggerGroup>(place.name + "Group", place.NOTDONE_GO.transform);
                group._itsOutpost = place.POI == GameData.Outpost;
                group.OnAllEnemyDeath = new UnityEvent();
                UnityEventTools.AddVoidPersistentListener(group.OnAllEnemyDeath, place.SetMainDone);
                GameObject guard = Object.Instantiate(GameData.OutpostGuard, group.transform);
                guard.name = place.name + "EnemyTrigger";
                guard.transform.position = place.transform.position + new Vector3(0f, 0f, 4f);
            }
            // Attacks on liberated POIs with management (not on an outpost), every 10 to 20 s; the map shows them.
            var attack = Add<A_OutpostAttackEvent>("OutpostAttack");
            attack.useWaitTimeFromSetup = false;
            attack.WaitFrom = 10f;
            attack.WaitTo = 20f;
            core.WORLD_MAP.ATK_Event = attack;

            // The enemies see the player by the tag of the player's AI target (tagged as the player), and hurt him:
            // the damage indicator marks where each attack came from, its hits take his health, his level grows
            // from their kills.
            core.PlayerAI_TAG.tag = RenroRix_tool_vars.TAG_Player;
            core.PlayerAI_TAG.tags.Add(GameData.PlayerTag);
            var indicator = Add<A_DamageIndicator_System>("DamageIndicator", core.UI.transform);
            indicator.CORE = core;
            indicator.HitIndicator = Mark("HitIndicator", indicator.transform);
            indicator.MissIndicator = Mark("MissIndicator", indicator.transform);

            // The supply drop: a plane flies over the player every 30 to 60 s and drops its crate.
            var drop = Add<A_SupplyDropEvent>("SupplyDropEvent");
            drop.AIRPLANE = Add<Transform>("Airplane", drop.transform).gameObject;
            drop.AIRPLANE_AS = drop.AIRPLANE.AddComponent<AudioSource>();
            drop.SUPPLY_DROP_PREFAB = GameData.SupplyCrate;
            drop.useWaitTimeFromSetup = false;
            drop.WaitFrom = 30f;
            drop.WaitTo = 60f;
            // The machete equips into the camera's melee weapon.
            GameData.Machete.MAT_Bonus._vpItemType = core.PLAYER_CAMERA.transform.Find("Melee").GetComponent<vp_ItemIdentifier>().Type;

            // The radio, its own interactable sending to it, and the two stations it tunes to in turn.
            var radio = At<A_Radio>("Radio", 2f, -4f);
            radio._radioPlayer = radio.gameObject.AddComponent<Crosstales.Radio.RadioPlayer>();
            radio._interact = Interactable(radio, GameData.Radio, "Play", "ReTune");
            radio._interact.ITEM._Radio = radio;
            core._radioManager.Stations.Add(new Crosstales.Radio.Model.RadioStation { Name = "Station1" });
            core._radioManager.Stations.Add(new Crosstales.Radio.Model.RadioStation { Name = "Station2" });
            // The TV with its video, its screens on and off, and the trigger that stops it when the player leaves.
            var tv = At<A_TV>("TV", -2f, -4f);
            tv._interact = Interactable(tv, GameData.TV, "Play", "");
            tv._triggerStopTV = Trigger(tv);
            tv._interact.ITEM._TV = tv;
            tv._player = tv.gameObject.AddComponent<UnityEngine.Video.VideoPlayer>();
            tv._player.clip = (UnityEngine.Video.VideoClip)System.Activator.CreateInstance(typeof(UnityEngine.Video.VideoClip), true);
            tv._player.clip.name = "Video";
            tv._tvScreenActive = Add<MeshRenderer>("ScreenOn", tv.transform);
            tv._tvScreenDisable = Add<MeshRenderer>("ScreenOff", tv.transform);

            WorldSmallParts(core);
            if (scene == DevZoneScene) DevTools(core);
        }

        // A hidden mark of the HUD with its blank placeholder art.
        static Image Mark(string name, Transform parent)
        {
            var mark = Add<Image>(name, parent);
            mark.sprite = GameData.Placeholder(name);
            mark.gameObject.SetActive(false);
            return mark;
        }

        // A clip of the animation whose event calls the method of its object's scripts.
        static AnimationClip Clip(Animation animation, string name, string call)
        {
            var clip = new AnimationClip { name = name };
            clip.AddEvent(new AnimationEvent { functionName = call });
            animation.AddClip(clip, name);
            return clip;
        }

        // A zone trigger that wakes the object while the player is inside it.
        static void WakesInZone(string name, float x, float z, GameObject sleeper)
        {
            var zone = At<A_ZoneTrigger>(name, x, z);
            Trigger(zone);
            sleeper.SetActive(false);
            zone.Enter = new UnityEvent();
            UnityEventTools.AddBoolPersistentListener(zone.Enter, sleeper.SetActive, true);
            zone.Exit = new UnityEvent();
            UnityEventTools.AddBoolPersistentListener(zone.Exit, sleeper.SetActive, false);
        }

        // An interactable with its collider and item, sending its primary and secondary actions to the owner.
        static A_Interact Interactable(Component owner, SO_Item_Data data, string primary, string secondary)
        {
            var interact = ItemObject<A_Interact>(owner.gameObject, data);
            interact.PrimaryTarget = owner.gameObject;
            interact.PrimaryTargetMessage = primary;
            if (secondary != "") interact.SecondaryTarget = owner.gameObject;
            interact.SecondaryTargetMessage = secondary;
            return interact;
        }

        static A_Trigger PlayerTrigger(string name, float x, float z, UnityAction enter, Transform parent = null)
        {
            var trigger = At<A_Trigger>(name, x, z, parent);
            Trigger(trigger);
            trigger.OnlyToSmallPlayerTrigger = true;
            trigger.Enter = new UnityEvent();
            trigger.Enter.AddListener(enter);
            return trigger;
        }

        static void WorldSmallParts(A_GameCore core)
        {
            // The cave: its entrance takes the player down (the screen goes dark and fades back), where its
            // lights come on one a second, and its exit brings the player back up.
            var cave = At<A_UndergroundEnterExit>("Underground", 0f, -10f);
            cave.UndegroundGO = Add<Transform>("Cave", cave.transform).gameObject;
            cave.EnterPoint = At<Transform>("CaveEnterPoint", 0f, -14f, cave.UndegroundGO.transform);
            cave.ExitPoint = At<Transform>("CaveExitPoint", 0f, -8f, cave.transform);
            PlayerTrigger("CaveEntrance", 0f, -10f, () => cave.Enter());
            PlayerTrigger("CaveExit", 0f, -16f, cave.Exit, cave.UndegroundGO.transform);
            var lights = Add<RenroRix_ShowCorountine>("CaveLights", cave.UndegroundGO.transform);
            lights.GO = new List<GameObject> { Add<Light>("CaveLight0", lights.transform).gameObject, Add<Light>("CaveLight1", lights.transform).gameObject };
            lights.GO.ForEach(l => l.SetActive(false));
            // An air pocket under water where the player is safe.
            Trigger(At<A_SafeUnderwaterLocation>("AirPocket", -4f, -10f));

            // A door that slides open for the player, and a gate whose animator opens it and takes its fake wall away.
            var door = At<A_TriggerDoor>("TriggerDoor", 4f, -10f);
            Trigger(door);
            door.DOOR = Add<Transform>("Door", door.transform).gameObject;
            var gate = At<A_GateDoor>("Gate", 8f, -10f);
            Trigger(gate);
            gate._animator = gate.gameObject.AddComponent<Animator>();
            gate._as = gate.gameObject.AddComponent<AudioSource>();
            gate.FAKE_WALL = Add<Transform>("FakeWall", gate.transform).gameObject;

            // The zone triggers (forest, winter, desert), one on at a time, and a switch that takes the player to winter.
            var zones = Add<A_SceneTriggerActivate>("ZoneTriggers");
            core.SCENE_ZONE_TRIGGER = zones;
            // Walking into a zone's trigger shows its scenery, walking out hides it.
            A_SceneTrigger ZoneTrigger(string name)
            {
                var t = Add<A_SceneTrigger>(name + "Trigger", zones.transform);
                Trigger(t);
                GameObject scenery = Add<Transform>(name + "Scenery", t.transform).gameObject;
                scenery.SetActive(false);
                t.EnterEvent = new A_Game_UIEvent();
                t.ExitEvent = new A_Game_UIEvent();
                UnityEventTools.AddBoolPersistentListener(t.EnterEvent, scenery.SetActive, true);
                UnityEventTools.AddBoolPersistentListener(t.ExitEvent, scenery.SetActive, false);
                return t;
            }
            zones.FOREST_trigger = ZoneTrigger("Forest");
            zones.WINTER_trigger = ZoneTrigger("Winter");
            zones.DESERT_trigger = ZoneTrigger("Desert");
            WorldObject<A_Interact>("WinterSwitch", GameData.WinterZone, new Vector3(-8f, 50f, -4f));

            // A reflection probe, shown or hidden with the water quality.
            var probe = At<A_ReflectionProbe>("ReflectionProbe", 0f, 0f);
            probe._probe = probe.gameObject.AddComponent<ReflectionProbe>();

            // The basketball court: a throw through trigger A, then B, wins.
            var court = At<A_MiniGame_Basketball>("Basketball", 12f, 0f);
            court.FX = Add<Transform>("BasketballFX", court.transform).gameObject;
            foreach (string hit in new[] { "A", "B" })
            {
                var basket = At<A_MiniGame_Trigger>("BasketTrigger" + hit, 12f, hit == "A" ? 2f : 3f, court.transform);
                Trigger(basket);
                basket.OnEnterTarget = court.gameObject;
                basket.OnEnterTargetMessage = "Trigger" + hit + "Hit";
            }

            // A sitting NPC, its outfit picked from two at start.
            var npc = At<A_NPC_StaticAnim>("SittingNPC", -8f, 4f);
            npc._animator = npc.gameObject.AddComponent<Animator>();
            npc.TYPE = A_NPC_StaticAnim.A_NPC_AnimType.SitOnChair;
            var outfit = Add<RenroRix_ChangeMeshRenderer>("Outfit", npc.transform);
            outfit.StartOnAwake = true;
            outfit.BONE_ROOT = Add<Transform>("Hips", npc.transform);
            outfit.ACTUAL = Add<SkinnedMeshRenderer>("Jacket", npc.transform);
            foreach (string name in new[] { "JacketA", "JacketB" })
            {
                GameObject prefab = SceneFill.Prefab(name);
                Add<SkinnedMeshRenderer>(name + "Mesh", prefab.transform);
                outfit.VARIANTS.Add(new RenroRix_ChangeMeshRenderer.RenroRix_MeshChaneData { _prefab = prefab, _material = new Material(Shader.Find("Standard")) });
            }
            // A character stand: the wanderer with a pistol, in pose A.
            var stand = At<A_PR_CharAnimSet>("CharacterStand", -8f, 8f);
            stand._animator = stand.gameObject.AddComponent<Animator>();
            foreach (A_PR_CharAnimSet.Character c in new[] { A_PR_CharAnimSet.Character.FemalePunk, A_PR_CharAnimSet.Character.MaleWanderer })
                stand._models.Add(new A_PR_CharAnimSet.CharactersModels { _character = c, _prefabs = { Add<Transform>(c.ToString(), stand.transform).gameObject } });
            foreach (A_PR_CharAnimSet.Weapon w in new[] { A_PR_CharAnimSet.Weapon.Pistol, A_PR_CharAnimSet.Weapon.Crossbow })
                stand._weapons.Add(new A_PR_CharAnimSet.CharactersWeapons { _weapon = w, _prefabs = { Add<Transform>("Stand" + w, stand.transform).gameObject } });
            stand._character = A_PR_CharAnimSet.Character.MaleWanderer;
            stand._weapon = A_PR_CharAnimSet.Weapon.Pistol;

            // Props: a fan that turns, a rock turned at random, a spawn point and a pick of two, a locked axis.
            At<MeshRenderer>("Fan", 6f, 6f).gameObject.AddComponent<RenroRix_Rotate>().rotation = new Vector3(0f, 90f, 0f);
            At<RenroRix_RandomRotate>("Rock", 10f, 6f);
            var spawn = At<RenroRix_SpawnPrefab>("PropSpawn", 10f, 8f);
            spawn._objects = new List<GameObject> { SceneFill.Prefab("Barrel"), SceneFill.Prefab("Crate") };
            var pick = At<RenroRix_SelectRandomObject>("PropPick", 10f, 10f);
            pick._objects = new List<GameObject> { Add<Transform>("PropA", pick.transform).gameObject, Add<Transform>("PropB", pick.transform).gameObject };
            At<LockAxis>("LockAxis", 6f, 10f);
            Add<RenroRix_SceneEvent>("SceneEvent");

            // The bow, the camera's bow weapon: it loads one of the arrows and shoots the shot that drops its arrow
            // where it lands; its reload and fire clips show its arrow to reload and then to fire, and take it away.
            Transform bow = core.PLAYER_CAMERA.transform.Find("Bow");
            var bank = (vp_UnitBankType)bow.GetComponent<vp_ItemIdentifier>().Type;
            GameData.Bow.MAT_Bonus._vpItemType = bank;
            bank.Unit = (vp_ItemType)GameData.Arrows.MAT_Bonus._vpItemType;
            var arrows = bow.gameObject.AddComponent<A_ArrowReloadAndFire>();
            arrows.ArrowReload = Add<Transform>("ArrowReload", bow).gameObject;
            arrows.ArrowFire = Add<Transform>("ArrowFire", bow).gameObject;
            var shooter = bow.GetComponent<vp_FPWeaponShooter>();
            shooter.ProjectilePrefab = GameData.ArrowShot;
            var clips = bow.gameObject.AddComponent<Animation>();
            shooter.AnimationFire = Clip(clips, "BowFire", "Call_Fire");
            bow.gameObject.AddComponent<vp_FPWeaponReloader>().AnimationReload = Clip(clips, "BowReload", "Call_Reload");

            // The player and its camera: the player's parts (with its controller, above its camera), the depth
            // texture, and the 720p/900p downscale with its two toggles in the UI.
            core.PlayerController.gameObject.AddComponent<Player>();
            core.PLAYER_CAMERA.gameObject.AddComponent<EnableCameraDepthInForward>();
            var downscale = core.PLAYER_CAMERA.gameObject.AddComponent<RenroRix_720pDownscalling>();
            downscale.MAIN_CAMERA = core.PLAYER_CAMERA;
            downscale.FAKE_CAMERA = Add<Camera>("DownscaleCamera", core.PLAYER_CAMERA.transform);
            downscale.FAKE_CAMERA.gameObject.SetActive(false);
            downscale.RT720p = new RenderTexture(1280, 720, 0);
            downscale.RT900p = new RenderTexture(1600, 900, 0);
            downscale.DownScaleCanvas720p = SceneFill.Prefab("DownScaleCanvas720p");
            downscale.DownScaleCanvas900p = SceneFill.Prefab("DownScaleCanvas900p");
            downscale.Show_UI = true;
            Add<Toggle>("Toggle (DownScale UI 720p)", core.UI.transform);
            Add<Toggle>("Toggle (DownScale UI 900p)", core.UI.transform);
            // The cut scene camera is off until a cut scene plays; it letterboxes to 2.40 with its black bars.
            GameObject cutSceneCamera = core.CUT_SCENE.cutSceneCamera.gameObject;
            cutSceneCamera.SetActive(false);
            var bars = Add<Image>("CinemaBars", cutSceneCamera.transform);
            bars.color = Color.black;
            cutSceneCamera.AddComponent<RenroRix_aspectCamera>().UI_Bars = bars.gameObject;
        }

        // The dev zone's tools: the rolls of the wood spawn and of the supply drop's content, ticked to run
        // once (each logs its counts), the liquid test that logs a bottle that holds another liquid than
        // it expects, and the damage tool aimed at the player.
        static void DevTools(A_GameCore core)
        {
            var resources = Add<A_Dev_RandomResourcesSpawn>("DevRandomResources");
            resources.GAME_SETUP = GameData.GameSetup;
            resources.SOURCE = GameData.WoodSpawn;
            resources._run = true;
            var storage = Add<A_Dev_RandomSpawnStorageItems>("DevRandomStorage");
            storage.GAME_SETUP = GameData.GameSetup;
            storage.SOURCE = GameData.SupplyDrop._randomStorageData;
            storage._run = true;
            var liquid = Add<A_Dev_TestLiquid>("DevTestLiquid");
            liquid.ITEM = Add<A_Item>("DevBottle", liquid.transform);
            liquid.ITEM.ITEM_DATA = GameData.EmptyBottle;
            liquid._liquid = _liquidType.Water;
            var damage = Add<A_Dev_UFPS_dmg>("DevDamage");
            damage.Target = core.PLAYER.transform;
            damage.DMG_value = 1f;
        }

        // The zone's cut scene: the camera flies a path of two points over 3 s, then the player is back.
        // The zone's script is host/Vehicles.cs's.
        static partial void ZoneEnemies()
        {
            var zone = Object.FindObjectOfType<A_ZoneSpecificScript>();
            var path = Add<A_CutScenePathSetting>("CutScenePath");
            path.PATH = path.gameObject.AddComponent<CPC_CameraPath>();
            path.PATH.points.Add(At<Transform>("CutScenePoint0", 0f, -20f, path.transform));
            path.PATH.points.Add(At<Transform>("CutScenePoint1", 0f, 20f, path.transform));
            path._PathTime = 3f;
            path.WaitSecAfterEnded = 1f;
            zone.SpecialCutScenes.Add(new A_ZSS_CutScenes { Path = path, BeforeStart = new A_Game_UIEvent(), AfterEnd = new A_Game_UIEvent() });
        }
    }
}
