/*
 * Drives the enemy side of an AI car: it decides when its drivers leave as enemies, and it removes
 * the car once it is far from the player. Update sets _canSpawnEnemy and the enemy trigger zone
 * from the tag of the chase target. LateUpdate reads those results, plus fuel and distance, to
 * call SpawnEnemy. SpawnEnemy halts the car, clears the AI's driver flag and calls Spawn on the
 * spawner. OnEnable and OnDestroy keep the car in the core's ENEMY_CAR_AI list. Both update
 * methods do nothing until the core reports GameREADY.
 */
using UnityEngine;

namespace A_Game
{
    public class A_VehicleAI : MonoBehaviour
    {
        [Header("Runtime")]
        public bool _canSpawnEnemy = true;
        /// <summary>
        /// Separate from _ai._haveDriver. This flag picks the removal distance and whether RADIO is
        /// shown.
        /// </summary>
        public bool _haveDrivers = true;

        [Header("Setup")]
        public A_VehicleMain _vehicle;
        public RCC_AICarController _ai;
        public GameObject TriggerZoneEnemy;
        public A_SpawnEnemy _spawnEnemy;
        public GameObject RADIO;
        public GameObject CAR_AI_TAG;
        public GameObject DRIVERS_MODEL;
        /// <summary>
        /// Distance to the player interact transform, refreshed only while driverless or on a Path
        /// AI type.
        /// </summary>
        public float _distance;
        public A_SpawnResourcesTrigger _meSpawnTrigger;

        void Start()
        {
            // The enter interaction stays hidden; SpawnEnemy and RestartDriver also keep it off.
            _vehicle.EnterVehicleInteractGO.SetActive(false);

            RenroRix_tool_vars.ActiveObject(DRIVERS_MODEL, false);
            RADIO.SetActive(false);
        }

        void Update()
        {
            if (!RenroRix_tool_vars.GetCore().GameREADY)
            {
                return;
            }

            // If the target is the player on foot, spawning is allowed only under ChaseTarget. If
            // the player is in a vehicle, spawning is blocked. A target with neither player tag
            // allows spawning. A VehiclePlayer target matches no branch, so the flags keep last
            // frame's values. With no target, spawning is blocked.
            if (_ai.targetChase != null)
            {
                if (_ai.targetChase.CompareTag(RenroRix_tool_vars.TAG_Player))
                {
                    if (RenroRix_tool_vars.GetCore().PlayerStats.inVehicle)
                    {
                        _canSpawnEnemy = false;
                        RenroRix_tool_vars.ActiveObject(TriggerZoneEnemy, false);
                    }
                    else
                    {
                        _canSpawnEnemy = _ai._AIType == RCC_AICarController.AIType.ChaseTarget ? true : false;
                        RenroRix_tool_vars.ActiveObject(TriggerZoneEnemy, _ai._AIType == RCC_AICarController.AIType.ChaseTarget ? true : false);
                    }
                }

                if (!_ai.targetChase.CompareTag(RenroRix_tool_vars.TAG_Player) && !_ai.targetChase.CompareTag(RenroRix_tool_vars.TAG_VehiclePlayer))
                {
                    _canSpawnEnemy = true;
                    RenroRix_tool_vars.ActiveObject(TriggerZoneEnemy, true);
                }
            }
            else
            {
                _canSpawnEnemy = false;
                RenroRix_tool_vars.ActiveObject(TriggerZoneEnemy, false);
            }

            // A car with drivers is checked for removal only on a Path AI type. For example, a
            // driverless car farther than CarAI_DistanceToRemove_AloneCar calls DeActiveCar(true).
            // A car with drivers on Path past CarAI_DistanceToRemove_CarWithEnemy calls
            // DeActiveCar(false).
            if (!_haveDrivers || _ai._AIType == RCC_AICarController.AIType.Path)
            {
                _distance = Vector3.Distance(transform.position, RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position);
                if (_distance > RenroRix_tool_vars.GetCore().GAME_SETUP.CarAI_DistanceToRemove_AloneCar && !_haveDrivers)
                {
                    if (_meSpawnTrigger != null)
                    {
                        _meSpawnTrigger.DeActiveCar(true);
                    }

                    // The two removal branches exclude each other through _haveDrivers, so Destroy
                    // runs at most once per frame. The rest of Update still runs this frame.
                    vp_Utility.Destroy(gameObject);
                }
                if (_distance > RenroRix_tool_vars.GetCore().GAME_SETUP.CarAI_DistanceToRemove_CarWithEnemy && _haveDrivers)
                {
                    if (_meSpawnTrigger != null)
                    {
                        _meSpawnTrigger.DeActiveCar(false);
                    }

                    vp_Utility.Destroy(gameObject);
                }
            }

            if (!_haveDrivers)
            {
                // RADIO is only ever switched on here, never off.
                RenroRix_tool_vars.ActiveObject(RADIO, true);
            }

            // The driver model mirrors _anyDriveThisCar every frame.
            RenroRix_tool_vars.ActiveObject(DRIVERS_MODEL, _vehicle._anyDriveThisCar);
        }
        /// <summary>
        /// Registers once in the core list, skipping duplicates; nothing is registered if no core
        /// is found.
        /// </summary>
        void OnEnable()
        {
            if (RenroRix_tool_vars.GetCore() != null)
            {
                if (!RenroRix_tool_vars.GetCore().ENV.ENEMY_CAR_AI.Contains(this))
                {
                    RenroRix_tool_vars.GetCore().ENV.ENEMY_CAR_AI.Add(this);
                }
            }
        }
        /// <summary>
        /// Removes this car from the core list; it returns early when no core exists.
        /// </summary>
        void OnDestroy()
        {
            if (RenroRix_tool_vars.GetCore() == null)
            {
                return;
            }

            if (RenroRix_tool_vars.GetCore().ENV.ENEMY_CAR_AI.Contains(this))
            {
                RenroRix_tool_vars.GetCore().ENV.ENEMY_CAR_AI.Remove(this);
            }
        }
        void LateUpdate()
        {
            if (!RenroRix_tool_vars.GetCore().GameREADY)
            {
                return;
            }

            // After SpawnEnemy clears the AI's driver flag, this whole method stops acting.
            if (!_ai._haveDriver)
            {
                return;
            }

            // An empty tank requests a non-instant spawn, so it still respects _canSpawnEnemy.
            if (_vehicle._controller.fuelTank <= 0f && _ai._haveDriver)
            {
                if (_spawnEnemy.gameObject.activeSelf)
                {
                    SpawnEnemy(false);
                }
            }

            if (_ai.targetChase != null)
            {
                if (_ai.targetChase.CompareTag(RenroRix_tool_vars.TAG_Player))
                {
                    // The player on foot within 10 units triggers a spawn only while spawning is
                    // allowed.
                    if (_canSpawnEnemy == true && Vector3.Distance(gameObject.transform.position, _ai.targetChase.position) <= 10f)
                    {
                        if (_ai._haveDriver)
                        {
                            if (_spawnEnemy.gameObject.activeSelf)
                            {
                                SpawnEnemy(false);
                            }
                        }
                    }
                }

                // For any target that is not the player, within 30 units the spawner is activated.
                // An instant spawn follows when the trigger zone is active, bypassing
                // _canSpawnEnemy.
                if (!_ai.targetChase.CompareTag(RenroRix_tool_vars.TAG_Player) && !_ai.targetChase.CompareTag(RenroRix_tool_vars.TAG_VehiclePlayer))
                {
                    if (Vector3.Distance(gameObject.transform.position, _ai.targetChase.position) <= 30f)
                    {
                        _spawnEnemy.gameObject.SetActive(true);

                        if (_ai._haveDriver)
                        {
                            if (_spawnEnemy.gameObject.activeSelf && TriggerZoneEnemy.activeSelf)
                            {
                                SpawnEnemy(true);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Non-instant calls return here while spawning is blocked, so none of the car state below
        /// changes.
        /// </summary>
        void SpawnEnemy(bool instant = false)
        {
            if (!_canSpawnEnemy && !instant)
            {
                return;
            }

            // Halts the car: the driver flag is cleared, control goes to the external controller,
            // the AI stops and the engine is killed.
            _ai._haveDriver = false;
            _vehicle._controller.externalController = true;
            _vehicle._controller.canControl = true;
            _ai.Stop();
            _vehicle._controller.KillEngine();
            _vehicle.EnterVehicleInteractGO.SetActive(false);

            // Spawn belongs to the spawner's component, so its object is activated first if
            // needed.
            if (!_spawnEnemy.gameObject.activeSelf)
            {
                _spawnEnemy.gameObject.SetActive(true);
            }

            if (!_canSpawnEnemy && !instant)
            {
                RestartDriver();
                return;
            }

            _spawnEnemy.Spawn();
        }
        /// <summary>
        /// Does nothing while _ai._drivePlayer is set. Otherwise it restarts the engine, restores
        /// the AI driver flag and shows CAR_AI_TAG.
        /// </summary>
        public void RestartDriver()
        {
            if (_ai._drivePlayer)
            {
                return;
            }

            _vehicle._controller.StartEngine(true);
            _vehicle._controller.externalController = true;
            _vehicle._controller.canControl = true;
            _ai._haveDriver = true;
            _vehicle.EnterVehicleInteractGO.SetActive(false);
            CAR_AI_TAG.SetActive(true);
        }
    }
}
