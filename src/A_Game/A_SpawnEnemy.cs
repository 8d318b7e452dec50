/*
 * Spawns enemies for a zone when enabled and removes the living ones when disabled. On the first
 * spawn, DefineCreatures rolls each entry of _enemy into a cached A_spawnedAnimal with a count.
 * Later enables reuse that cache and start one Spawning coroutine per entry, which places one
 * creature at a random waypoint every 0.1 second until the entry's remaining count is reached.
 * KillAny lowers those counts as creatures die, so killed creatures stay gone on respawn, and in
 * driver mode it frees the linked vehicle once no driver is alive.
 */
using A_Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_SpawnEnemy:MonoBehaviour
    {
        [Header("Setup")]
        public GameObject _root;
        public A_ZoneTrigger _trigger;
        /// <summary>
        /// When no entry passed its roll, StartSpawning rolls again while this is set.
        /// </summary>
        public bool _alwaysSpawn = false;

        // Vehicle
        public bool _drivers;
        public A_VehicleAI AI;
        /// <summary>
        /// When true, zombie counts are multiplied by three at night.
        /// </summary>
        public bool NasobitZombieProNoc = true;

        public SO_SpawnAnimal _enemy;
        public Transform[] _AnimalWP;
        public Transform[] _ZombieWP;
        public Transform[] _HumanoidWP; 

        [Header("Runtime")]
        public List<vp_DamageHandler> _spawned = new List<vp_DamageHandler>();
        public List<A_spawnedAnimal> _spawned_cache = new List<A_spawnedAnimal>();

        /// <summary>
        /// Shared by OnDisable and KillAny, and reset before each scan of _spawned.
        /// </summary>
        private bool _findAnySpawnedDrivers = false;

        private void OnEnable()
        {
            // Before the game is ready, the coroutine checks once a second and calls Spawn when
            // ready; on that path drivers spawn too, unlike the direct path below.
            if (!RenroRix_tool_vars.GetCore().GameREADY)
            {
                StartCoroutine(WaitForGameIsReady());
                return;
            }

            if(!_drivers)
                Spawn();
        }

        IEnumerator WaitForGameIsReady()
        {
            yield return RenroRix_tool_vars.WAIT_1_SEC;

            if (!RenroRix_tool_vars.GetCore().GameREADY) StartCoroutine(WaitForGameIsReady());
            else Spawn();
        }

        private void OnDisable()
        {
            _findAnySpawnedDrivers = false;
            // Only living creatures are destroyed and counted as drivers.
            foreach (A_AI_DmgHandler s in _spawned)
            {
                if(s != null && s.CurrentHealth > 0f)
                {
                    _findAnySpawnedDrivers = true;
                    vp_Utility.Destroy(s.gameObject);
                }
            }
            // If a driver was still alive, the vehicle's driver is restarted. If none was, the
            // vehicle becomes enterable and leaves the environment's enemy car list.
            if(_drivers && _findAnySpawnedDrivers) AI.RestartDriver();
            if(_drivers && !_findAnySpawnedDrivers)
            {
                AI._vehicle.EnterVehicleInteractGO.SetActive(true);
                AI._haveDrivers = false;
                AI.CAR_AI_TAG.SetActive(false);
                if (RenroRix_tool_vars.GetCore().ENV.ENEMY_CAR_AI.Contains(AI)) RenroRix_tool_vars.GetCore().ENV.ENEMY_CAR_AI.Remove(AI);
            }
            _spawned.Clear();

        }

        public void Spawn()
        {
            // The cache lasts through disables, so kill counts from earlier enables carry over.
            _spawned.Clear();

            // First time, Define creatures and count
            if (_spawned_cache.Count <= 0)
            {
                if(DefineCreatures())
                    StartSpawning();
            }
            // Spawn
            else StartSpawning();
        }

        private void StartSpawning()
        {
            if (_spawned_cache.Count > 0)
            {
                foreach (var s in _spawned_cache)
                {
                    s._curSpawnedCache = 0;
                    StartCoroutine(Spawning(s));
                }
            }
            else if(_alwaysSpawn)
            {
                StartCoroutine(DefineCreaturesNextFrame());
            }
        }

        private IEnumerator DefineCreaturesNextFrame()
        {
            yield return null;
            if (DefineCreatures())
                StartSpawning();
        }

        private bool DefineCreatures()
        {          
            // DEFINE CREATURES / COUNT
            foreach (var animal in _enemy.DATA)
            {
                // Each entry is rolled on its own, so one call can add several entries or none;
                // for example, a roll of 42.5 passes a _chance of 50.
                float rand = UnityEngine.Random.Range(0f, 100f);

                // auto succes in night
                if(animal.TYPE == A_EnemyAiType.Zombie || animal.TYPE == A_EnemyAiType.ZombieBoss)
                    if (!RenroRix_tool_vars.GetCore().A_CORE.ItsDay) rand = 100f;

                if (rand <= animal._chance)
                {
                    // Integer Range leaves out _max, so _min 2 and _max 5 gives 2, 3 or 4. The
                    // night count is three times that when NasobitZombieProNoc is set, so 3
                    // becomes 9.
                    int count = UnityEngine.Random.Range(animal._min, animal._max);

                    var a = new A_spawnedAnimal();
                    a.TYPE = animal.TYPE;
                    a._prefab = animal._prefabs;
                    a._spawnedUnits = count;
                    a._spawnedUnitsNight = (count* (NasobitZombieProNoc ? 3 : 1) );
                    a._killedUnits = 0;
                    a._curSpawnedCache = 0;
                    a._c = count;

                    _spawned_cache.Add(a);
                }
            }

            // This always returns true, so callers always go on to StartSpawning even when nothing
            // was added.
            return true;
        }

        private IEnumerator Spawning(A_spawnedAnimal _s)
        {
            // At night, zombie entries take the night count as their target, overwriting
            // _spawnedUnits.
            if (_s.TYPE == A_EnemyAiType.Zombie || _s.TYPE == A_EnemyAiType.ZombieBoss)
                if (!RenroRix_tool_vars.GetCore().A_CORE.ItsDay) { _s._spawnedUnits = _s._c = _s._spawnedUnitsNight; }

            // The remaining target is total minus killed: 9 units with 4 killed leaves 5 to spawn,
            // and at 0 or below nothing spawns.
            _s._c = (_s._spawnedUnits - _s._killedUnits);
            if (_s._c >= 1)
            {
                Transform pos = this.gameObject.transform;
                GameObject goNext = null;
                A_AI_Base ai;

                // ANIMAL
                if (_s.TYPE == A_EnemyAiType.Animal)
                {
                    int r = UnityEngine.Random.Range(0, _AnimalWP.Length);
                    pos = _AnimalWP[r];
                    // The next waypoint in the array becomes the first target, wrapping to the
                    // start; with 3 waypoints, a pick of index 2 targets index 0.
                    goNext = _AnimalWP[(r + 1) % _AnimalWP.Length].gameObject;
                }

                // ZOMBIE
                if (_s.TYPE == A_EnemyAiType.Zombie || _s.TYPE == A_EnemyAiType.ZombieBoss)
                {
                    int r = UnityEngine.Random.Range(0, _ZombieWP.Length);
                    pos = _ZombieWP[r];
                    goNext = _ZombieWP[(r + 1) % _ZombieWP.Length].gameObject;
                }

                // HUMANOID
                if (_s.TYPE == A_EnemyAiType.Humanoid)
                {
                    int r = UnityEngine.Random.Range(0, _HumanoidWP.Length);
                    pos = _HumanoidWP[r];
                    goNext = _HumanoidWP[(r + 1) % _HumanoidWP.Length].gameObject;
                }

                // SPAWN
                var go = Instantiate(_s._prefab, pos.position, Quaternion.identity);
                ai = go.GetComponentInChildren<A_AI_Base>();
                ai._targetPlayer = RenroRix_tool_vars.GetCore().PLAYER_INTERACT.gameObject;
                ai._meSpawner = this;
                ai.ANIMAL_AI.A_gameSetTarget(goNext.transform);

                

                // Creatures in driver mode get no main waypoint.
                if (_drivers) ai.ANIMAL_BRAIN.haveMainWP = false;
                go.SetActive(true);
                ai._startingWP = pos;
                ai.WakeUp();

                _spawned.Add(ai._dmgHandler);
                _s._curSpawnedCache++;


                // Each pass spawns one creature and, after 0.1 second, starts a new pass until
                // _curSpawnedCache reaches _c. Each pass works out _c again first, so kills made
                // in between shorten the run.
                yield return RenroRix_tool_vars.WAIT_0_1_SEC;

                if (_s._curSpawnedCache < _s._c)
                {
                    StartCoroutine(Spawning(_s));
                }
            }
        }

        /// <summary>
        /// Counts the kill against the first cache entry of the given type only. Then, in driver
        /// mode, it checks whether any spawned creature is still alive.
        /// </summary>
        public void KillAny(A_EnemyAiType _type)
        {
            if (_spawned_cache.Count > 0)
            {
                foreach (var s in _spawned_cache)
                {
                    if (s.TYPE == _type)
                    {
                        s._killedUnits++;
                        break;
                    }
                }
            }

            if (!_drivers) return;
            _findAnySpawnedDrivers = false;
            foreach (A_AI_DmgHandler s in _spawned)
            {
                if(s != null && s.CurrentHealth > 0f)
                {
                    _findAnySpawnedDrivers = true;
                }
            }        
            // When the last driver is dead, the vehicle becomes enterable, is marked as having no
            // drivers, leaves the enemy car list, and has its enemy trigger zone turned off.
            if(_drivers && !_findAnySpawnedDrivers)
            {
                if (AI._vehicle != null) AI._vehicle.EnterVehicleInteractGO.SetActive(true);
                AI._haveDrivers = false;
                AI.CAR_AI_TAG.SetActive(false);
                if (RenroRix_tool_vars.GetCore().ENV.ENEMY_CAR_AI.Contains(AI)) RenroRix_tool_vars.GetCore().ENV.ENEMY_CAR_AI.Remove(AI);
                AI.TriggerZoneEnemy.SetActive(false);
            }
        }

        [Serializable]
        public class A_spawnedAnimal
        {
            public A_EnemyAiType TYPE;
            public GameObject _prefab;
            /// <summary>
            /// The daytime target count; at night it holds the night count once Spawning has run.
            /// </summary>
            public int _spawnedUnits;
            public int _spawnedUnitsNight;

            [Header("Dynamic")]
            public int _killedUnits;  
            public int _curSpawnedCache;
            /// <summary>
            /// The number still to spawn in the current pass, worked out again by Spawning.
            /// </summary>
            public int _c; // system cache
        }
    }

    [Serializable]
    public class _spawnResourcesList
    {
        public GameObject go;
        public bool its_enemy;
        public Vector3 specialVector;

        /// <summary>
        /// Sets the object, the enemy flag and the extra vector together.
        /// </summary>
        public _spawnResourcesList(GameObject _go, bool _itsEnemy, Vector3 _specialVector)
        {
            this.go = _go;
            its_enemy = _itsEnemy;
            specialVector = _specialVector;
        }
    }
}
