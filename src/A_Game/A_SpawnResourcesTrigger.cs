/*
 * Spawns one randomly chosen prefab when a collider tagged TAG_BigTrigger enters, keeping separate
 * day and night results. Entry runs through TriggerEnterRealyFinalize, which either starts Spawn
 * for the current phase or re-runs Show on the object already stored for it. Spawn instantiates
 * and places the object, then hands it to Show, which stores it in the day or night slot and
 * activates it, waking enemies through ActiveEnemy. Exit hides objects that are neither enemies
 * nor car AI through Hide. DeActiveEnemy and DeActiveCar clear the slots so the next entry spawns
 * afresh.
 */
using Malee;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static RenroRix_tool_vars;

namespace A_Game
{
    public class A_SpawnResourcesTrigger : MonoBehaviour
    {
        /// <summary>
        /// Day pool passed to CreateRandomSpawnResources; while it is null Spawn instantiates
        /// nothing, even at night.
        /// </summary>
        public SO_RandomStorage RESOURCES_NEW;
        /// <summary>
        /// Optional night pool; when null, night entries use the day slot and the day pool.
        /// </summary>
        public SO_RandomStorage RESOURCES_NEW_NIGHT;
        public bool CAR_AI;
        public bool _spawnToRoot;
        public bool _itsCarForPlayer;
        public bool disableSnowPrefab;
        public SO_Quest _ForQuest;
        public bool AI_AutoSearchWP = false;
		[Header("Setup")]
		private List<A_ItemData> _resourcesList = new List<A_ItemData>();
		/// <summary>
		/// Scratch list refilled by each Spawn; only its last entry is instantiated.
		/// </summary>
		private List<_spawnResourcesList> _resourcesListNew = new List<_spawnResourcesList>();

		/// <summary>
		/// A set _spawned flag means that phase has already rolled its spawn, so entry re-shows the
		/// stored object instead of rolling again; only DeActiveEnemy and DeActiveCar clear these
		/// flags.
		/// </summary>
		[Header("Runtime")]
		public bool _spawnedDay;
        public bool _enemyDay;
		public GameObject _activeGoDay;

        public bool _spawnedNight;
        public bool _enemyNight;
        public GameObject _activeGoNight;

		public Collider _meCollider;
		public GameObject _curActiveGo;
		public A_AI_Base _curActiveAI;
		public bool _curSpawned;
		public bool _destroyAfterSpawn;
		public A_WorldSectorPOIEventsSpawn _spawnSpecial;
		public A_VehicleMain _vehicleData;
		/// <summary>
		/// World position of the spawned object after all placement steps; Show moves vehicles the
		/// player is not driving back here.
		/// </summary>
		public Vector3 _originPos;

		private GameObject _activeGo;
		/// <summary>
		/// True between a tagged enter and exit; the delayed ready check uses it to drop entries
		/// whose collider has already left.
		/// </summary>
		private bool _bigTriggerInside;





		private void OnTriggerEnter(Collider other)
        {
            // The flag is set before the ready check so that the retry in WaitForGameIsReady can
            // tell whether the collider is still inside.
            if (!other.CompareTag(TAG_BigTrigger)) return;
			_bigTriggerInside = true;
			if (!GetCore().GameREADY)
			{
				StartCoroutine(WaitForGameIsReady());
				return;
			}
			// Car spawners stop once ENEMY_CAR_AI holds GAME_SETUP.MaxEnemyCarAI entries; for
			// example, with a cap of 3 and 3 cars listed, this entry does nothing and is not
			// retried.
			if (CAR_AI && GetCore().ENV.ENEMY_CAR_AI.Count >= GetCore().GAME_SETUP.MaxEnemyCarAI)
				return;
			TriggerEnterRealy();
        }
        public void TriggerEnterRealy()
        {
			TriggerEnterRealyFinalize();
        }
        /// <summary>
        /// Entry path for external spawners: stores the event root and whether this trigger should
        /// destroy itself once it has shown, or failed to produce, an object, then spawns without
        /// any collider check.
        /// </summary>
        public void TriggerEnterRealy(A_WorldSectorPOIEventsSpawn _NewEventRoot, bool _destAftSpaw)
		{
			_destroyAfterSpawn = _destAftSpaw;
			_spawnSpecial = _NewEventRoot;
			TriggerEnterRealyFinalize();
		}
		public void TriggerEnterRealyFinalize()
        {
			// The night slot is used only when it is not day and a night pool exists, otherwise
			// the day slot; Show repeats this same test, so the two must stay in step.
			if (!GetCore().itsDay && RESOURCES_NEW_NIGHT != null)
			{
				if (_spawnedNight)
				{
					// A set flag with a null object (nothing was rolled, or it was destroyed)
					// leaves entry doing nothing until a DeActive call clears the flag.
					if (_activeGoNight != null)
					{
						StartCoroutine(Show(_activeGoNight, _enemyNight));
					}
				}
				else
				{
					// The flag is set before the coroutine runs so that another entry cannot start
					// a second spawn for the same phase.
					_spawnedNight = true;
					StartCoroutine(Spawn());
				}
			}
			else
			{
				if (_spawnedDay)
				{
					if (_activeGoDay != null)
					{
						StartCoroutine(Show(_activeGoDay, _enemyDay));
					}
				}
				else
				{
					_spawnedDay = true;
					StartCoroutine(Spawn());
				}
			}
		}
		/// <summary>
		/// Polls once per second by starting a fresh copy of itself until the game is ready, then
		/// repeats the enter checks.
		/// </summary>
		private IEnumerator WaitForGameIsReady()
		{
			yield return WAIT_1_SEC;
			if (!GetCore().GameREADY)
			{
				StartCoroutine(WaitForGameIsReady());
				yield break;
			}
			if (!_bigTriggerInside) yield break;
			if (CAR_AI && GetCore().ENV.ENEMY_CAR_AI.Count >= GetCore().GAME_SETUP.MaxEnemyCarAI)
				yield break;
			TriggerEnterRealy();
		}
		private void OnTriggerExit(Collider other)
        {
            if (!other.CompareTag(TAG_BigTrigger)) return;
			_bigTriggerInside = false;
            // Enemies and car AI keep running after exit; only other objects are hidden.
            if (_spawnedDay && _activeGoDay != null && (!_enemyDay && !CAR_AI))
            {
                StartCoroutine(Hide(_activeGoDay));
            }
            if (RESOURCES_NEW_NIGHT != null && _spawnedNight && _activeGoNight != null && (!_enemyNight && !CAR_AI))
            {
                StartCoroutine(Hide(_activeGoNight));
            }
        }
        IEnumerator Spawn()
        {
            _activeGo = null;
			bool newEnemy = false;
			_resourcesListNew.Clear();

			if (RESOURCES_NEW != null)
            {
				// Uses the night pool only at night with a night pool set, matching the slot
				// choice in Show; a false result or an empty list leaves _activeGo null.
				if(GetCore().GAME_SETUP.CreateRandomSpawnResources(GetCore(), (GetCore().itsDay ? RESOURCES_NEW._data : (RESOURCES_NEW_NIGHT != null ? RESOURCES_NEW_NIGHT._data : RESOURCES_NEW._data)), _resourcesListNew, disableSnowPrefab))
				{
					if (_resourcesListNew.Count > 0)
					{
						int Main = _resourcesListNew.Count - 1;
						newEnemy = _resourcesListNew[Main].its_enemy;
						// Spawned under this trigger at local origin; a non-zero specialVector
						// then replaces that position. Enemies, car AI and _spawnToRoot objects
						// are afterwards unparented and keep their world position.
						_activeGo = Instantiate(_resourcesListNew[Main].go, transform);
						_activeGo.transform.localPosition = Vector3zero;
						if (CAR_AI && _spawnSpecial != null) _activeGo.transform.rotation = _spawnSpecial.transform.rotation;
						if (_resourcesListNew[Main].specialVector != Vector3zero) _activeGo.transform.localPosition = _resourcesListNew[Main].specialVector;
						if (newEnemy) _activeGo.transform.SetParent(null);
						if (CAR_AI)
						{
							// Car AI stays inactive until Show activates it, and it gets a
							// back-reference to this trigger.
							_activeGo.SetActive(false);
							_activeGo.transform.SetParent(null);
							_activeGo.GetComponent<A_VehicleAI>()._meSpawnTrigger = this;
						}
						if (_itsCarForPlayer)
						{
							_vehicleData = _activeGo.GetComponent<A_VehicleMain>();
							// The Contains check keeps FREE_CARS free of duplicates.
							if (!GetCore().ENV.FREE_CARS.Contains(_activeGo)) GetCore().ENV.FREE_CARS.Add(_activeGo);
						}
						if (_spawnToRoot) _activeGo.transform.SetParent(null);
						// Read after every parenting and offset step, so it holds the final world
						// position.
						_originPos = _activeGo.transform.position;


						if (newEnemy && _spawnSpecial != null)
						{
							_spawnSpecial.ACTIVE_NPC_AI.Add(_activeGo);
						}
					}
                }
            }
            if (_activeGo != null)
            {
                yield return Show(_activeGo, newEnemy);
            }
            else
            {
                // With nothing spawned, a one-shot trigger destroys itself here because Show never
                // runs.
                if (_destroyAfterSpawn)
                {
                    vp_Utility.Destroy(gameObject);
                }
            }
			yield return false;
        }
		IEnumerator Show(GameObject _go, bool _enemy)
		{
            // Uses the same day/night test as TriggerEnterRealyFinalize, so the object lands in
            // the slot that path checks on the next entry.
            if (!GetCore().itsDay && RESOURCES_NEW_NIGHT != null)
            {
                _activeGoNight = _go;
                _enemyNight = _enemy;
                if (_enemy)
                {
                    ActiveEnemy(_go.GetComponentInChildren<A_AI_Base>(), _go, false);
                }
            }
            else
            {
                _activeGoDay = _go;
                _enemyDay = _enemy;
                if (_enemy)
                {
                    ActiveEnemy(_go.GetComponentInChildren<A_AI_Base>(), _go, true);
                }
            }
            _curActiveGo = _go;
			_curSpawned = true;
			// Enemies are activated inside ActiveEnemy, so only non-enemies are switched on here.
			if (!_enemy)
				_go.SetActive(true);
            if (_destroyAfterSpawn)
            {
                // Detaching first keeps the spawned object alive when this trigger's GameObject is
                // destroyed, because Unity destroys children with their parent.
                if (_go.transform.IsChildOf(transform)) _go.transform.SetParent(null);
                vp_Utility.Destroy(gameObject);
            }
            // Vehicles other than the one the player currently drives snap back to their spawn
            // spot on each show; player cars take the trigger's rotation, others the identity
            // rotation.
            if (_vehicleData != null && _vehicleData != GetCore().CurVehicle)
            {// reset pos rot to origin
                _go.transform.position = _originPos;
                if (_itsCarForPlayer)
                {
                    _go.transform.rotation = gameObject.transform.rotation;
                }
                else
                {
                    _go.transform.rotation = Quaternion.identity;
                }
            }
            yield return true;
		}
		IEnumerator Hide(GameObject _go)
		{
			// Root-spawned objects stay in place unless they are a vehicle. A vehicle is destroyed
			// only when the player is not in it, its storage is empty and the player never entered
			// it; otherwise it is marked abandoned and linked back to this trigger.
			if (_spawnToRoot)
			{
				if (_vehicleData != null)
				{
					bool ok = false;
					if (_vehicleData != GetCore().CurVehicle)
					{
						ok = true;
					}
					if(_vehicleData.STORAGE_ITEM.DATA.Count > 0)
					{
						ok = false;
					}
                    if(_vehicleData._playerEnterToThisCar)
                    {
                        ok = false;
                    }
					if (ok)
					{
						DeActiveEnemy(false);
						yield return true;
					}
					else
					{
						_vehicleData._itsAbanondedCar = true;
						_vehicleData._AC_From = this;
						yield return true;
					}
				}
				yield return true;
			}
			else
			{
				// Deactivates without clearing the _spawned flags, so the next entry re-shows this
				// same object.
				_go.SetActive(false);
				_curActiveGo = null;
				_curActiveAI = null;
				_curSpawned = false;
				yield return true;
			}
		}
		A_AI_Base ActiveEnemy(A_AI_Base _ai, GameObject _go, bool _day)
		{
			if (_ForQuest != null)
			{
				_ai.DoneAffectQuest = _ForQuest;
			}
			// The enemy heads either to a waypoint from AutoSearchNextWaypoint or to this
			// trigger's transform, which is also stored as its starting waypoint.
			if (AI_AutoSearchWP)
			{
				Transform WPTr = GetCore().ENV.AutoSearchNextWaypoint(_go);
				_ai.ANIMAL_AI.A_gameSetTarget(WPTr);
				_ai.ANIMAL_BRAIN.Target = WPTr;
			}
			else
			{
				_ai.ANIMAL_AI.A_gameSetTarget(transform);
				_ai.ANIMAL_BRAIN.Target = transform;
			}
			_ai._s_resTrigger = this;
			_go.SetActive(true);
			_ai._startingWP = transform;
			_ai.WakeUp();
			_curActiveAI = _ai;
			// A second WakeUp runs half a second later through ActiveEnemyWait.
			StartCoroutine(ActiveEnemyWait(_ai, _go));
			return _ai;
		}
		IEnumerator ActiveEnemyWait(A_AI_Base _ai, GameObject _go)
        {
			yield return WAIT_0_5_SEC;
            // Unity's null check also covers an AI destroyed during the wait.
            if (_ai != null)
            {
                _ai.WakeUp();
            }
        }
		/// <summary>
		/// With _die true the objects are kept, for example as a corpse, and only references are
		/// dropped; with false they are destroyed. Either way every flag is cleared, so the next
		/// entry rolls a new spawn.
		/// </summary>
		public void DeActiveEnemy(bool _die)
		{
			if(!_die && _activeGoDay != null)
			{
				vp_Utility.Destroy(_activeGoDay);
			}
			_spawnedDay = false;
			_enemyDay = false;
			_activeGoDay = null;

			if (!_die && _activeGoNight != null)
			{
				vp_Utility.Destroy(_activeGoNight);
			}
			_spawnedNight = false;
			_enemyNight = false;
			_activeGoNight = null;

			_curActiveGo = null;
			_curActiveAI = null;
			_curSpawned = false;
		}
		/// <summary>
		/// With _die true and a day or night object present, destroys this whole trigger and
		/// returns before the remaining flags are reset; with _die false nothing is destroyed and
		/// only references and flags are cleared.
		/// </summary>
		public void DeActiveCar(bool _die)
		{
			if (_die && _activeGoDay != null)
			{
				vp_Utility.Destroy(gameObject);
				return;
			}
			_spawnedDay = false;
			_enemyDay = false;
			_activeGoDay = null;

			if (_die && _activeGoNight != null)
			{
				vp_Utility.Destroy(gameObject);
				return;
			}
			_spawnedNight = false;
			_enemyNight = false;
			_activeGoNight = null;

			_curActiveGo = null;
			_curActiveAI = null;
			_curSpawned = false;
		}
	}
}
