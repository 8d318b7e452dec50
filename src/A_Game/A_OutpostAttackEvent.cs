/*
 * Runs random attacks on managed POIs in the current world. TicTac waits a random interval, checks
 * that no attack is running, the game is ready and no tutorial is active, then rolls against
 * POIAttackChance. On success, PrepareAttack marks a random eligible POI as under attack and shows
 * a start notification. Update times the attack and fills its map icon progress. Once
 * POIAttackTime passes, the POI is notified as lost and marked not done. When the attack ends or
 * its flag is cleared, Update restarts the TicTac cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
	public class A_OutpostAttackEvent : MonoBehaviour
	{
		[Header("Setup")]
		public bool useWaitTimeFromSetup = true;
		[Range( 1, 100 )]
		public float WaitFrom = 60;
		[Range( 1, 100 )]
		public float WaitTo = 120;

		[Header("Runtime")]
		public bool _anyUnderAttack;
		public A_WorldPOIDataForSave _poiUnderAttack;
		public float _attackTime;
		public float _attackKoef;
		public A_WorldMapIcon_UI _poiMapIconUI;

		[Header("Dev")]
		public bool _DEVattackNow;

		List<A_WorldPOIDataForSave> posibleTargets = new List<A_WorldPOIDataForSave>();

		private void Start()
		{
			_anyUnderAttack = false;
			StartTicTac();
		}

		private void Update()
		{
			// Dev shortcut: drops the pending wait and starts an attack at once.
			if ( _DEVattackNow ) { _DEVattackNow = false; StopAllCoroutines(); PrepareAttack(); }
			if ( !_anyUnderAttack ) { return; }

			if ( _poiUnderAttack!= null && _poiUnderAttack.underAttack ) {
				_attackTime += Time.deltaTime * 1;
				if ( _poiMapIconUI != null ) { CompileMapIconUI(); }
				// Loss path: the live POI object resets itself if present; otherwise the saved
				// data and every NEXT_DATA entry are marked not done directly.
				if ( _attackTime > RenroRix_tool_vars.GetCore().GAME_SETUP.POIAttackTime ) {
					RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify( A_notifyType.POI_AttackEnd, null, null, null, 0, true, null, null, _worldMapIconType.Default, A_notifyTypePerkType.none, _poiUnderAttack.POI_DATA );
					if ( _poiUnderAttack.ME_POI != null ) {
                        _poiUnderAttack.ME_POI.SetPOIToNotDone();
                    } else {
						_poiUnderAttack.DONE = false;
						foreach (A_WorldPOIDataNextForSave nextData in _poiUnderAttack.NEXT_DATA) {
							nextData.DONE = false;
						}
                    }
					_attackTime = 0;
					_poiUnderAttack = null;
					_poiMapIconUI = null;
				}
			}

			// Something else cleared underAttack, so the attack is treated as over without a loss.
			if ( _poiUnderAttack!=null && !_poiUnderAttack.underAttack ) { _poiUnderAttack = null; _poiMapIconUI = null; }
			// _anyUnderAttack is cleared by StartTicTac, so this restart runs once; later frames
			// return early at the guard above.
			if ( _poiUnderAttack == null) { StopAllCoroutines(); StartTicTac(); }

		}

		void CompileMapIconUI()
		{
			_poiMapIconUI.ATK_Container.SetActive(true);
			// Gives the percent elapsed. Example: with POIAttackTime 300 and _attackTime 150,
			// _real is 150 / 3 = 50, shown as "50 %" with a fill of 0.5.
			float _real = _attackTime / ( RenroRix_tool_vars.GetCore().GAME_SETUP.POIAttackTime / 100);
			_poiMapIconUI.ATK_Text.text = _real.ToString("F0")+" %";
			_poiMapIconUI.ATK_Fill.fillAmount = _real / 100;
		}

		void PrepareAttack()
		{
			_poiUnderAttack = null;
			posibleTargets.Clear();
			// A POI is a candidate only if it is in the current world, its management is done, it
			// has management and its map icon type is not Outpost.
			foreach (A_WorldPOIDataForSave POIdata in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA) {
				if (POIdata.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID) { 
					if (RenroRix_tool_vars.GetCore().GAME_ALL_POIS.POIManagmentDone(POIdata)) {
						if ( POIdata.POI_DATA.haveManagment ) {
								if ( POIdata.POI_DATA.WORLD_MAP_ICO_TYPE != _worldMapIconType.Outpost ) {
									posibleTargets.Add( POIdata );
								}
						}
					}
				}
			}

			if (posibleTargets.Count>0) {
				_poiUnderAttack = posibleTargets[ Random.Range( 0, posibleTargets.Count ) ];
			}

		 
			if ( _poiUnderAttack != null ) {
				_attackKoef = 0;
				RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify( A_notifyType.POI_AttackStart, null, null, null, 0, true, null, null, _worldMapIconType.Default, A_notifyTypePerkType.none, _poiUnderAttack.POI_DATA );
				_poiUnderAttack.underAttack = true;
				_attackTime = 0;
				if ( _poiUnderAttack.ME_POI != null ) {
					if ( _poiUnderAttack.ME_POI.NOTDONE_GO != null ) {
						_poiUnderAttack.ME_POI.NOTDONE_GO.SetActive(true);
						// Enumerating a Transform visits its direct children, so each direct child
						// of NOTDONE_GO that has A_SpawnResourcesTriggerGroup is restarted.
						foreach ( Transform _k in _poiUnderAttack.ME_POI.NOTDONE_GO.GetComponentInChildren<Transform>() ) {
							if ( _k.GetComponent<A_SpawnResourcesTriggerGroup>() != null ) { _k.GetComponent<A_SpawnResourcesTriggerGroup>().Restart(); }
						}
					}
				}
			}

			// This is set even when no target was found; Update then sees a null POI on its next
			// frame and restarts the timer.
			_anyUnderAttack = true;

		}

		public void StartTicTac()
		{
			_anyUnderAttack = false;
			StartCoroutine( TicTac() );
		}

		IEnumerator TicTac()
		{
			// The setup range is in minutes and is converted to seconds; the inspector range
			// WaitFrom–WaitTo is used in seconds as is.
			if ( useWaitTimeFromSetup ) { yield return new WaitForSeconds( Random.Range( RenroRix_tool_vars.GetCore().GAME_SETUP.POIAttackFromMinutes, RenroRix_tool_vars.GetCore().GAME_SETUP.POIAttackToMinutes ) * 60  ); } else { yield return new WaitForSeconds( Random.Range(  WaitFrom,  WaitTo ) ); }
			bool _go = true;
			if ( _anyUnderAttack ) { _go = false; }
			if ( !RenroRix_tool_vars.GetCore().A_CORE.READY ) { _go = false; }  // Not During Loading
			if ( RenroRix_tool_vars.GetCore().A_CORE.READY_Waiting ) { _go = false; }
			if ( RenroRix_tool_vars.GetCore().QUESTS.Q_STATES.Contains( _questSystemStates.Tutorial ) ) { _go = false; }
			// Example: with POIAttackChance 30 and _attackKoef 0, a roll of 45 exceeds 30 and
			// cancels this round.
			if ( _go && ( Random.Range( 0f, 100f ) > RenroRix_tool_vars.GetCore().GAME_SETUP.POIAttackChance+_attackKoef  )) { _go = false; _attackKoef = 0; }
			// A failed check nests a fresh TicTac, which waits a new random interval and tries
			// again, until an attack starts.
			if ( _go ) { PrepareAttack(); yield return true; } else { yield return TicTac(); }

		}
	}
}
