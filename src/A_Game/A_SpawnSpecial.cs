/*
 * Instantiates a configured list of prefabs or spawn-trigger prefabs around a root, either at once
 * or after DelaySpawn seconds. SpawnFinal first turns each TO_SPAWN entry into one placement per
 * unit according to its pattern. It then optionally drops each placement onto the ground,
 * instantiates it under the given root or this object, and registers it with an optional event
 * root. Trigger prefabs can be fired at once through TriggerEnterRealy, which receives the event
 * root and the self-destroy flag.
 */
using Malee;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using A_Core;
using static RenroRix_tool_vars;

namespace A_Game
{
	public class A_SpawnSpecial : MonoBehaviour
	{
		[System.Serializable]
		public class A_SpawnSpecialPrefabs
		{
			public GameObject _prefab;
			/// <summary>
			/// When set, this trigger prefab is spawned instead of _prefab.
			/// </summary>
			public A_SpawnResourcesTrigger _OR_prefabTrigger;
			public bool ActiveSpawnTrigger;
			/// <summary>
			/// Number of placements; zero or less spawns nothing for this entry.
			/// </summary>
			public int units = 1;
			public A_SpawnSpecialSpawnType _TYPE = A_SpawnSpecialSpawnType.Circle;
			public bool fixOnGround = true;
			public bool AlingToSnap = true;
			public bool DestroySpawnTriggerAfterSpawn = true;
		}
		[System.Serializable]
		public enum A_SpawnSpecialSpawnType
		{
			Default = 0, Circle = 1, Line = 2
		}
		public List<A_SpawnSpecialPrefabs> TO_SPAWN = new List<A_SpawnSpecialPrefabs>();

		/// <summary>
		/// One resolved placement; ground snapping changes its position and rotation in place.
		/// </summary>
		class A_SpawnSpecialSpawnPrefabs
		{
			public GameObject prefab;
			public A_SpawnResourcesTrigger OR_prefabTrigger;
			public Vector3 position;
			public Quaternion rotation;
			public bool fixOnGround;
			public bool AlingToSnap;
			public bool ActiveSpawnTrigger;
			public bool DestroySpawnTriggerAfterSpawn;
			public A_SpawnSpecialSpawnPrefabs(GameObject _p, A_SpawnResourcesTrigger _pt, Vector3 _pos, Quaternion _rot, bool _fog, bool _ats, bool _ast, bool _dstas)
			{
				prefab = _p; OR_prefabTrigger = _pt; position = _pos; rotation = _rot; fixOnGround = _fog; AlingToSnap = _ats; ActiveSpawnTrigger = _ast; DestroySpawnTriggerAfterSpawn = _dstas;
			}
		}
		List<A_SpawnSpecialSpawnPrefabs> _toSpawn = new List<A_SpawnSpecialSpawnPrefabs>();


		/// <summary>
		/// Seconds to wait before placing; zero or less spawns at once, and each delayed call runs
		/// its own timer.
		/// </summary>
		[Header("Setup")]
		public float DelaySpawn;

		[Header("Events")]
        public A_Game_UIEvent On_Start;
        public A_Game_UIEvent On_Enable;
        #region event processing

        private void Start()
		{
            On_Start.Invoke();
		}
		private void OnEnable()
		{
            On_Enable.Invoke();
        }
		#endregion

		/// <summary>
		/// Only this method can call via event system
		/// </summary>
		public void Spawn()
		{
			SpawnPre(null, null);
		}
		public void Spawn(Transform _NewRoot)
		{
			SpawnPre(_NewRoot, null);
		}
		public void Spawn(Transform _NewRoot, A_WorldSectorPOIEventsSpawn _NewEventRoot)
		{
			SpawnPre(_NewRoot, _NewEventRoot);
		}
		//if we have delay
		void SpawnPre(Transform _NewRoot, A_WorldSectorPOIEventsSpawn _NewEventRoot)
		{
			if (DelaySpawn > 0)
			{
				StartCoroutine(SpawnWait(_NewRoot, _NewEventRoot));
				return;
			}
			SpawnFinal(_NewRoot, _NewEventRoot);
		}
		IEnumerator SpawnWait(Transform _NewRoot, A_WorldSectorPOIEventsSpawn _NewEventRoot)
		{
			yield return new WaitForSeconds(DelaySpawn);
			SpawnFinal(_NewRoot, _NewEventRoot);
		}
        void SpawnFinal(Transform _NewRoot, A_WorldSectorPOIEventsSpawn _NewEventRoot)
        {
			// The placement list is reused, so each spawn clears it first.
			_toSpawn.Clear();
			foreach (var s in TO_SPAWN)
			{
				if (s._TYPE == A_SpawnSpecialSpawnType.Default)
				{
					// Default stacks every unit at the root position with the identity rotation.
					for (int i = 0; i < s.units; i++)
					{
						Vector3 TargetSpawn = (_NewRoot ? _NewRoot.position : transform.position);
						_toSpawn.Add(new A_SpawnSpecialSpawnPrefabs(s._prefab, s._OR_prefabTrigger, TargetSpawn, Quaternion.identity, s.fixOnGround, s.AlingToSnap, s.ActiveSpawnTrigger, s.DestroySpawnTriggerAfterSpawn));
					}
				}
				if (s._TYPE == A_SpawnSpecialSpawnType.Circle)
				{
					// Units are spread evenly around the up axis, each at a random 10 to 25
					// distance and rotated to face outward; 4 units, for example, give 90-degree
					// steps at 0, 90, 180 and 270 degrees.
					float step = 360f / s.units;
					for (int i = 0; i < s.units; i++)
					{
						float distance = Random.Range(10f, 25f);
						Quaternion rot = Quaternion.AngleAxis(step * i, Vector3.up);
						Vector3 TargetRot = rot * Vector3.forward;
						Vector3 TargetSpawn = (_NewRoot ? _NewRoot.position : transform.position) + TargetRot * distance;
						_toSpawn.Add(new A_SpawnSpecialSpawnPrefabs(s._prefab, s._OR_prefabTrigger, TargetSpawn, rot, s.fixOnGround, s.AlingToSnap, s.ActiveSpawnTrigger, s.DestroySpawnTriggerAfterSpawn));
					}
				}
				if (s._TYPE == A_SpawnSpecialSpawnType.Line)
				{
					for (int i = 0; i < s.units; i++)
					{
						// Line places units one unit apart along world forward, the first at the
						// root.
						Vector3 TargetRot = Vector3.forward;
						Vector3 TargetSpawn = (_NewRoot ? _NewRoot.position : transform.position) + TargetRot * ((float)i);
						_toSpawn.Add(new A_SpawnSpecialSpawnPrefabs(s._prefab, s._OR_prefabTrigger, TargetSpawn, Quaternion.identity, s.fixOnGround, s.AlingToSnap, s.ActiveSpawnTrigger, s.DestroySpawnTriggerAfterSpawn));
					}
				}
			}
			foreach (var ts in _toSpawn)
			{
				if (ts.fixOnGround)
				{
					RaycastHit hit = new RaycastHit();
					// Casts from 5 units above straight down against the snap layer mask; on a
					// miss the placement keeps its original position.
					if (Physics.Raycast(ts.position + (Vector3.up * 5f), -Vector3.up, out hit, Mathf.Infinity, (int)GetCore().GAME_SETUP.snapToGroundLayerMask))
					{
						ts.position = hit.point;
						if (ts.AlingToSnap)
						{
							// The tilt from up to the surface normal is applied on top of the
							// existing yaw, so circle units keep their facing on slopes.
							Quaternion newR = Quaternion.FromToRotation(Vector3.up, hit.normal);
							ts.rotation = newR * ts.rotation;
						}
					}
				}
				if (ts.OR_prefabTrigger != null)
				{
					// Trigger prefabs take priority over plain prefabs; both are parented to the
					// new root or to this object.
					A_SpawnResourcesTrigger newGo = Instantiate(ts.OR_prefabTrigger, ts.position, ts.rotation, (_NewRoot ? _NewRoot : transform));
					if (ts.ActiveSpawnTrigger)
					{
						// Spawns at once, without any TAG_BigTrigger collider entering.
						newGo.TriggerEnterRealy(_NewEventRoot, ts.DestroySpawnTriggerAfterSpawn);
					}
					if (_NewEventRoot != null)
					{
						_NewEventRoot.ACTIVE_REST_TRIGGERS.Add(newGo.gameObject);
					}
				}
				else if (ts.prefab != null)
				{
					GameObject newGo = Instantiate(ts.prefab, ts.position, ts.rotation, (_NewRoot ? _NewRoot : transform));
					if (_NewEventRoot != null)
					{
						_NewEventRoot.ACTIVE_PREFABS.Add(newGo);
					}
				}
			}
		}
    }
}
