/*
 * Runs a set of child A_SpawnResourcesTrigger components as one encounter by switching their
 * colliders on and off by player distance, under a cap on how many are live. Once GameREADY holds
 * (polled each second), the triggers are collected and counted as targets. Update then counts
 * deaths, culls far spawns and arms near idle triggers. When the target count reaches zero
 * OnAllEnemyDeath fires once; Restart, also run on disable, tears everything down, relocks doors
 * and restores the counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using static RenroRix_tool_vars;

namespace A_Game
{
	public class A_SpawnResourcesTriggerGroup : MonoBehaviour
	{
		/// <summary>
		/// Caps the number of triggers whose collider is enabled, tracked by _activeTriggers.
		/// </summary>
		[Range(1, 100)]
		public float MaxInOneTime = 8f;
		/// <summary>
		/// Spawn distance is measured from the trigger and disable distance from the spawned
		/// object; with 20 and 25, a trigger arms within 20 units and its object is culled past 25,
		/// and the gap stops toggling at the edge.
		/// </summary>
		[Range(1, 100)]
		public float SpawnDistanceFromPlayer = 20f;
		[Range(1, 100)]
		public float DisableDistanceFromPlayer = 25f;
		public List<A_SpawnResourcesTrigger> _triggers = new List<A_SpawnResourcesTrigger>();

		[Header("Setup")]
		public bool _itsOutpost;
		public bool _leaveCorpses;
		public UnityEvent OnAllEnemyDeath;

		[Header("Runtime")]
		public bool _ready;
		public int _activeTriggers;
		/// <summary>
		/// Target count taken when triggers are collected, restored by Restart.
		/// </summary>
		int _AllTargetsCountOrigin;
		public int _AllTargetsCount;
		bool OnAllEnemyDeathCall;

		[Header("Special Setup")]
		public List<A_SRTG_ActionToReaction> _actions = new List<A_SRTG_ActionToReaction>();
		public List<A_InteractOpenClose> _doors = new List<A_InteractOpenClose>();
		
		void Start()
		{
			if (!GetCore().GameREADY)
			{
				StartCoroutine(WaitForGameIsReady());
				return;
			}
			CompileTriggers();
		}
		private void OnDisable()
		{
			Restart();
		}
		void Update()
		{
			if (!_ready)
				return;
			// Outposts are frozen while the Tutorial quest state is active.
			if (_itsOutpost && GetCore().QUESTS.Q_STATES.Contains(_questSystemStates.Tutorial))
			{
				return;
			}
			foreach (var t in _triggers)
			{
				// Each death counts once because the collider is disabled at once; it also unlocks
				// doors linked to this trigger by an UnlockDoor action.
				if (t._curActiveAI != null && t._meCollider.enabled && t._curActiveAI._die)
				{
					t._meCollider.enabled = false;
					_activeTriggers--;
					_AllTargetsCount--;
					//after thisAI death, try find action to another Reaction
					foreach (var ac in _actions)
					{
						if(ac.FROM == t && ac.TO_TYPE == A_SRTG_ActionToReactionType.UnlockDoor)
						{
							ac.TO.Build(false);
							GetCore().UI.Warning_UnlockDoor();
						}
					}
				}
				if (t._meCollider.enabled && t._curActiveGo != null && t._curActiveGo.activeSelf)
				{
					// Disables the trigger, frees a slot and destroys the object through
					// DeActiveEnemy(false), which clears the flags so the trigger can spawn again
					// later.
					if (Vector3.Distance(t._curActiveGo.transform.position, GetCore().GetPlayerV3Position()) > DisableDistanceFromPlayer)
					{
						t._meCollider.enabled = false;
						_activeTriggers--;
						t.DeActiveEnemy(false);
					}
				}
				if (_activeTriggers < MaxInOneTime)
				{
					if (Vector3.Distance(t.transform.position, GetCore().GetPlayerV3Position()) <= SpawnDistanceFromPlayer)
					{
						// Enabling the collider lets the trigger receive its TAG_BigTrigger enter
						// and spawn; triggers still holding a spawned object are skipped.
						if (!t._meCollider.enabled)
						{
							if (!t._curSpawned)
							{
								t._meCollider.enabled = true;
								_activeTriggers++;
							}
						}
					}
				}
            }
			// Fires once per round; if no child triggers were found the count is zero, so the
			// event fires on the first ready Update.
			if (_AllTargetsCount <= 0)
			{
				if (OnAllEnemyDeathCall)
				{
					return;
				}
				OnAllEnemyDeathCall = true;
				OnAllEnemyDeath.Invoke();
			}
		}
		public void Restart()
		{
			if (!_ready)
				return;
			foreach (var t in _triggers)
			{
				t._meCollider.enabled = false;
				if(t._curActiveAI != null)
				{
					
					if (t._curActiveAI._die)
					{
						// Dead enemies keep their bodies when _leaveCorpses is set; every other
						// case destroys the spawned objects.
						t.DeActiveEnemy(_leaveCorpses);
					}
					else
					{
						t.DeActiveEnemy(false);
					}
				}
				else
				{
					t.DeActiveEnemy(false);
				}
			}
			foreach (var a in _actions)
			{
				if (a.TO_TYPE == A_SRTG_ActionToReactionType.UnlockDoor)
				{
					// Relocks doors that deaths unlocked; the listed doors are then closed.
					a.TO.ReactiveBuild();
				}
			}
			foreach (var d in _doors)
			{
				d.InstantClose();
			}
			_activeTriggers = 0;
			_AllTargetsCount = _AllTargetsCountOrigin;
			OnAllEnemyDeathCall = false;
		}

		void CompileTriggers()
		{
			// GetComponentsInChildren without arguments skips inactive objects, so only triggers
			// active at this point join the group.
			foreach (var t in GetComponentsInChildren<A_SpawnResourcesTrigger>())
			{
				t._meCollider = t.GetComponent<Collider>();
				_triggers.Add(t);
				_AllTargetsCount++;
			}
			_AllTargetsCountOrigin = _AllTargetsCount;
			_ready = true;
		}
		IEnumerator WaitForGameIsReady()
		{
			yield return WAIT_1_SEC;
			if (!GetCore().GameREADY)
			{
				StartCoroutine(WaitForGameIsReady());
				yield break;
			}
			CompileTriggers();
		}
		public void AddPerk(int _value)
		{
			GetCore().PlayerStats.SKILLS.PerkPoints += _value;
			GetCore().UI.UI_ItemNotify.AddToNotify(A_notifyType.AquirePerks, null, null, null, _value, true, null, null, _worldMapIconType.Default, A_notifyTypePerkType.fromCleanCave);
		}

		[System.Serializable]
		public class A_SRTG_ActionToReaction
		{
			public A_SRTG_ActionToReactionType FROM_TYPE;
			public A_SpawnResourcesTrigger FROM;
			public A_SRTG_ActionToReactionType TO_TYPE;
			public A_InteractBuild TO;
		}
		public enum A_SRTG_ActionToReactionType
		{
			None = 0, Kill = 1, UnlockDoor = 2
		}
	}
}
