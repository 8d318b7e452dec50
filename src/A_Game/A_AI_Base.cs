/*
 * Runs one enemy's game-side state on top of the animal AI. While the enemy is alive, each frame
 * copies health between the Stats component and the damage handler, treats any change in health as
 * a hit, and switches to death handling once health reaches zero. The instance adds itself to the
 * core's ANIMAL_AI list when enabled and leaves it on death or destruction. Ranged attacks roll
 * miss and hit chances against the player, other enemies or vehicles. Kills credited to the player
 * grant skill, quest progress and rewards, and death spawns drop items once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CompassNavigatorPro;
using MalbersAnimations.Scriptables;
using UnityEngine.Events;
using MalbersAnimations.Controller.AI;
using UnityEngine.AI;
using MalbersAnimations;
using MalbersAnimations.Controller;


namespace A_Game
{
	public class A_AI_Base : MonoBehaviour
	{
		[Header ( "Runtime" )]
		public bool             _die;
		/// <summary>
		/// When set, a dead enemy is removed once the player is more than 70 units away; when
		/// clear, DieUpdate does nothing.
		/// </summary>
		public bool             _dieCheckDistanceUpdate;
		/// <summary>
		/// Lower of the Stats health value and the damage handler health, recomputed every Update
		/// while alive.
		/// </summary>
		public float            HP;
		/// <summary>
		/// Health seen on the previous Update; zero means no reading yet, so the first value is
		/// stored without counting as a hit.
		/// </summary>
		private float          _lastHP;
		/// <summary>
		/// Blocks repeated ANIMAL.Damage reactions until the GetHitWait delay ends.
		/// </summary>
		private bool           _getHitWait;
		/// <summary>
		/// Respawn point for an enemy that fell below y -10; it is placed one unit above this.
		/// Without it the fallen enemy is destroyed instead.
		/// </summary>
		public Transform        _startingWP;

		[Header ( " - special" )]
		public A_SpawnResourcesTrigger _s_resTrigger;
		public CompassProPOI           _waypoint;

		[Header ( "Setup AI" )]
		public A_EnemyAiType        AI_TYPE;
		public A_EnemyAiSpecificType AI_SUBTYPE;
		public A_EnemyAiWeaponType   AI_WEAPON;
		public GameObject           WeaponGO;

		public SO_RandomStorage DROP_AFTER_KILL;
		/// <summary>
		/// Filled by CreateRandomStorageContent inside RewardDrop with the items to spawn at death.
		/// </summary>
		private List<A_ItemData> _afterKillList = new List<A_ItemData> ();

		[Header ( " - Audio" )]
		public Vector2               SoundsPitch = new Vector2 ( 1, 1.5f );
		public List<AudioClip>      AttackSounds = new List<AudioClip> ();
		public List<AudioClip>         DMGSounds = new List<AudioClip> ();
		public List<AudioClip>        IdleSounds = new List<AudioClip> ();

		[HideInInspector]
		public Tags                     AI_Tags;

		[Header ( " - Ranged Setup" )]
		public FloatReference           RangedDMGToPlayer;
		public StatModifier             RangedDMG;
		/// <summary>
		/// Delay in seconds before PlayShotFx activates FX_Shot.
		/// </summary>
		[Range(0,10)]
		public float                    FX_shotWait = 0.2f;

		/// <summary>
		/// WakeUp sets this to the player interaction object, but only when no spawner owns this
		/// enemy.
		/// </summary>
		[HideInInspector]
		public GameObject               _targetPlayer;
		/// <summary>
		/// Told through KillAny with this enemy's AI_TYPE when it dies.
		/// </summary>
		public A_SpawnEnemy              _meSpawner;

		[Header ( " - Need Assign" )]
		public vp_DamageHandler        _dmgHandler;
		public MAnimal                 ANIMAL;
		public MAnimalAIControl    ANIMAL_AI;
		public MAnimalBrain       ANIMAL_BRAIN;
		public NavMeshAgent             _agent;
		public Rigidbody                   _rb;
		public Stats                    _meStats;

		/// <summary>
		/// Makes the first ranged attack on the player miss: its roll is forced to 0, which is at
		/// or below any non-negative miss percent.
		/// </summary>
		private bool          _firtsAttackToPlayer = true;

		[Header ( " - Skill Up" )]
		public SO_SkillUp SkillUpHit;
		public SO_SkillUp SkillUpKill;

		[Header ( " - FX" )]
		public GameObject FX_Shot;

		[Header ( "QUEST - Special" )]
		public SO_Quest       DoneAffectQuest;

		/// <summary>
		/// Guards RewardDrop so that drops spawn at most once.
		/// </summary>
		private bool _killRewardDroped;

		/// <summary>
		/// Consumed and cleared by GetHit while the enemy is alive, granting hit skill and playing
		/// damage audio.
		/// </summary>
		[HideInInspector]
		public bool   _fromPlayerHit;
		/// <summary>
		/// When true at death, SetDie grants kill skill, quest progress and rewards.
		/// </summary>
		[HideInInspector]
		public bool  _fromPlayerKill;


		/// <summary>
		/// Registers in the core's ANIMAL_AI list on every enable, but only if a core exists.
		/// </summary>
		private void OnEnable ()
		{
			if ( RenroRix_tool_vars.GetCore () != null ) { RenroRix_tool_vars.GetCore ().ENV.ANIMAL_AI.Add ( this ); }
		}
		/// <summary>
		/// Removes the entry only if it is still present, because SetDie may already have removed
		/// it.
		/// </summary>
		private void OnDestroy ()
		{
			if ( RenroRix_tool_vars.GetCore () != null && RenroRix_tool_vars.GetCore ().ENV.ANIMAL_AI.Contains ( this ) ) { RenroRix_tool_vars.GetCore ().ENV.ANIMAL_AI.Remove ( this ); }
		}

		private void Start ()
		{
			WakeUp ();
		}

		/// <summary>
		/// Starts the idle audio loop only for an active object, because coroutines cannot start on
		/// an inactive GameObject. It shows the compass waypoint after a delay when the game setup
		/// allows enemies on the compass.
		/// </summary>
		public void WakeUp ()
		{
			if ( _meSpawner == null && RenroRix_tool_vars.GetCore () != null ) { _targetPlayer = RenroRix_tool_vars.GetCore ().PLAYER_INTERACT.gameObject; }

			if ( gameObject.activeSelf )
			{
				StartCoroutine ( PlayRandomIdleAudioWait () );
			}

			if ( _waypoint != null && RenroRix_tool_vars.GetCore () != null && RenroRix_tool_vars.GetCore ().GAME_SETUP.CanShowEnemyOnCompass () ) { StartCoroutine ( ActiveWaypoint () ); }
		}
		private IEnumerator ActiveWaypoint ()
		{
			yield return RenroRix_tool_vars.WAIT_1_SEC;
			RenroRix_tool_vars.ActiveObject ( _waypoint.gameObject, true );
		}

		/// <summary>
		/// Once dead, only the distance cleanup runs; the health sync and hit detection stop.
		/// </summary>
		private void Update ()
		{
			if ( _die )
			{
				DieUpdate ();
				return;
			}

			// A missing damage handler is treated as death.
			if ( _dmgHandler == null ) { SetDie (); return; }
			// Health is the lower of the two sources and is written back to both. Example: Stats
			// 80 and handler 65 give HP 65, and both then hold 65.
			HP = Mathf.Min ( _meStats.stats [ 0 ].Value, _dmgHandler.CurrentHealth );
			_meStats.stats [ 0 ].Value = HP;
			if ( _dmgHandler.CurrentHealth > HP ) { _dmgHandler.CurrentHealth = HP; }


			// A zero _lastHP means there is no earlier reading, so the current value is stored
			// without triggering a hit.
			if ( _lastHP == 0 ) { _lastHP = HP; }

			// A change in either direction calls GetHit.
			if ( _lastHP != HP )
			{
				GetHit ();
				_lastHP = HP;
			}

			UpdateAudioBlend ();
			FixBugPositions ();
		}

		private void DieUpdate ()
		{
			if ( !_dieCheckDistanceUpdate ) { return; }

			// Beyond 70 units from the player, the corpse is deactivated through the resource
			// trigger and then destroyed.
			if ( Vector3.Distance ( transform.position, RenroRix_tool_vars.GetCore ().GetPlayerV3Position () ) > 70 )
			{
				DestroyEnemy ();
				DestroyEnemyCorpse ();
			}
		}

		/// <summary>
		/// An enemy at or below y = -10 is moved one unit above _startingWP. If no start point is
		/// set, its coroutines are stopped and the animal object is destroyed.
		/// </summary>
		public void FixBugPositions ()
		{
			if ( _die ) { return; }

			// enemys are falling off the world
			if ( ANIMAL.gameObject.transform.position.y <= -10 )
			{
				if ( _startingWP == null )
				{
					StopAllCoroutines ();
					vp_Utility.Destroy ( ANIMAL.gameObject );
				}
				else
				{
					ANIMAL.gameObject.transform.position = _startingWP.position + ( Vector3.up );
				}

			}
		}

		/// <summary>
		/// Acts only when a resource trigger owns this enemy, and passes the current death flag to
		/// it.
		/// </summary>
		public void DestroyEnemy ()
		{
			if ( _s_resTrigger != null )
			{
				_s_resTrigger.DeActiveEnemy ( _die );
			}
		}

		/// <summary>
		/// Takes the corpse out of the core's CORPSES list before destroying the animal object.
		/// </summary>
		public void DestroyEnemyCorpse ()
		{
			if ( RenroRix_tool_vars.GetCore ().ENV.CORPSES.Contains ( gameObject ) ) { RenroRix_tool_vars.GetCore ().ENV.CORPSES.Remove ( gameObject ); }
			vp_Utility.Destroy ( ANIMAL.gameObject );
		}

		/// <summary>
		/// Picks the attack kind from the target's tag. Enemy or player tags start a character
		/// attack, with the player flag true only for the player tag. Vehicle-related tags start a
		/// vehicle attack, and any other tag does nothing.
		/// </summary>
		public void RangedAttack ()
		{
			if ( _die ) { return; }

			if ( ANIMAL_AI.Target != null )
			{
				if ( ANIMAL_AI.Target.gameObject.CompareTag ( RenroRix_tool_vars.TAG_Enemy ) || ANIMAL_AI.Target.gameObject.CompareTag ( RenroRix_tool_vars.TAG_Player ) )
				{
					if ( _die ) { return; }
					StartCoroutine ( RangedAttackWait ( ( ANIMAL_AI.Target.gameObject.CompareTag ( RenroRix_tool_vars.TAG_Player ) ) , false ) );
				}

				if ( ANIMAL_AI.Target.gameObject.CompareTag ( RenroRix_tool_vars.TAG_EnemyCarAiDetector ) || ANIMAL_AI.Target.gameObject.CompareTag ( RenroRix_tool_vars.TAG_VehiclePlayer ) || ANIMAL_AI.Target.gameObject.CompareTag ( RenroRix_tool_vars.TAG_VehicleNormal ) )
				{
					if ( _die ) { return; }
					StartCoroutine ( RangedAttackWait ( false, true ) );
				}
			}
		}

		private IEnumerator RangedAttackWait ( bool _toPlayer, bool _toVehicle = false )
		{
			if ( _die ) { yield return false; }
			if ( !_toVehicle )
			{
				if ( _toPlayer )
				{
					// Rolls 0 to 100; a roll at or below EnemyRangedAIMissPercent is a miss.
					// Example: with a percent of 25, a roll of 40 hits.
					float _chance = Random.Range ( 0f, 100f );
					if( _firtsAttackToPlayer ) { _chance = 0; }
					_firtsAttackToPlayer = false;

					if ( _chance <= RenroRix_tool_vars.GetCore ().GAME_SETUP.EnemyRangedAIMissPercent )
					{
						StartCoroutine ( PlayMissHitAudioDelayed ( RenroRix_tool_vars.GetCore ().A_CORE.MASTER_AUDIO._specialPlayerAS3, RenroRix_tool_vars.GetCore ().A_CORE.MASTER_AUDIO.RANGED_ENEMY_MISS_PLAYER ) );
						A_DamageIndicator_System.CreateIndicator ( transform, false );
					}
					else
					{
						// On a hit while the player is in a vehicle, a second roll of 50 or more
						// sends the damage to the vehicle, and the player takes none.
						bool _hitInCar = false;

						// percent
						if( RenroRix_tool_vars.GetCore().CurVehicle != null && Random.Range(0f,100f) >= 50)
						{
							_hitInCar = true;
							RenroRix_tool_vars.GetCore ().CurVehicle.DamageFromRCC ( RangedDMGToPlayer.Value );
							A_DamageIndicator_System.CreateIndicator ( transform, true );
						}

						if ( !_hitInCar )
						{
							StartCoroutine ( PlayMissHitAudioDelayed ( RenroRix_tool_vars.GetCore ().A_CORE.MASTER_AUDIO._specialPlayerAS3, RenroRix_tool_vars.GetCore ().A_CORE.MASTER_AUDIO.RANGED_ENEMY_HIT_PLAYER ) );
							RenroRix_tool_vars.GetCore ().PlayerStats.SetDamageToUFPS ( RangedDMGToPlayer.Value, true, transform );
						}
					}


				}
				else
				{
					// Vytvorenie comberu medzi enemakmi

					if ( Random.Range ( 0f, 100f ) > 30 )
					{
						// Against another enemy, only a roll above 30 lands. The hit direction
						// points from the target toward this enemy, and RangedDMG is applied to
						// the target's Stats.
						Vector3 hitDirection = ( ANIMAL.gameObject.transform.position - ANIMAL_AI.Target.position ).normalized;
						IMDamage _imd = ANIMAL_AI.Target.GetComponentInChildren<IMDamage> ();
						_imd.HitDirection = hitDirection;
						_imd.Damage ();
						RangedDMG.ModifyStat ( ANIMAL_AI.Target.GetComponentInChildren<Stats> () );
					}

				}

			}
			else
			{	// Vytvorenie comberu medzi enemakmi
				// Vehicle targets take double RangedDMGToPlayer, but only on a roll above 30.
				if ( Random.Range ( 0f, 100f ) > 30 )
				{
					ANIMAL_AI.Target.GetComponentInParent<A_VehicleMain>().DamageFromRCC ( RangedDMGToPlayer.Value * 2);
				}
			}
		}

		private IEnumerator PlayMissHitAudioDelayed ( AudioSource AS, List<AudioClip> CLIPS )
		{
			yield return RenroRix_tool_vars.WAIT_0_05_SEC;
			vp_AudioUtility.PlayRandomSound ( AS, CLIPS );
		}


		/// <summary>
		/// Forces the handler's audio source to fully 3D sound every frame.
		/// </summary>
		private void UpdateAudioBlend ()
		{
			_dmgHandler.m_Audio.spatialBlend = 1;
		}

		/// <summary>
		/// The flinch animation is rate-limited by _getHitWait, but the death and hit-skill checks
		/// run on every call.
		/// </summary>
		public void GetHit ()
		{
			if ( !_getHitWait )
			{
				ANIMAL.Damage ();
				_getHitWait = true;
				StartCoroutine ( GetHitWait () );
			}

			// At zero or below, SetDie zeroes the handler's health before DamageFinalToDie is
			// called.
			if ( HP <= 0 )
			{
				SetDie ();
				if( _dmgHandler != null ) { _dmgHandler.DamageFinalToDie(); }
			}
			else
			{
				if ( _fromPlayerHit )
				{
					SetSkillUpHit ();
					PlayAudio ( DMGSounds );
					_fromPlayerHit = false;
				}
			}




		}	// called by us

		private IEnumerator GetHitWait ()
		{
			yield return RenroRix_tool_vars.WAIT_0_2_SEC;
			_getHitWait = false;
		}

		/// <summary>
		/// Repeat calls return at once because of the _die check, so death effects run only once.
		/// </summary>
		public void SetDie ()
		{
			if ( _die ) { return; }
			_die         = true;
			_meStats.stats [ 0 ].Value = HP = 0;
			if ( _dmgHandler != null ) { _dmgHandler.CurrentHealth = 0; }

			// SetDie itself spawns drops and destroys the tags, waypoint and rigidbody only when
			// there is no damage handler.
			if ( _dmgHandler == null )
			{
				RewardDrop ();
				// destroys Waypoints
				if ( AI_Tags       != null ) { vp_Utility.Destroy ( AI_Tags ); }
				if ( _waypoint     != null && _waypoint.gameObject != null ) { vp_Utility.Destroy ( _waypoint.gameObject ); }
				if ( _rb != null ) { vp_Utility.Destroy( _rb ); }
			}

			if ( _meSpawner != null ) { _meSpawner.KillAny ( AI_TYPE ); }

			PlayAudio ( DMGSounds );

			if ( _fromPlayerKill )
			{
				SetSkillUpKill ();
			}
			
			// Stops the idle audio loop, the hit delay and any pending shot effects.
			StopAllCoroutines ();
			if ( RenroRix_tool_vars.GetCore () != null && RenroRix_tool_vars.GetCore ().ENV.ANIMAL_AI.Contains ( this ) ) { RenroRix_tool_vars.GetCore ().ENV.ANIMAL_AI.Remove ( this ); }
			if ( WeaponGO != null ) { vp_Utility.Destroy ( WeaponGO ); }
		}

		public void SetSkillUpHit ()
		{
			RenroRix_tool_vars.GetCore ().PlayerStats.UpdateSkill ( null, SkillUpHit._skill, SkillUpHit._skillUp, 1 );
		}
		/// <summary>
		/// Besides skill, this records quest progress: the specific quest if DoneAffectQuest is
		/// set, otherwise a generic kill. It also records kill collectibles keyed by the weapon
		/// family, using none when the player is in a vehicle or has no active weapon.
		/// </summary>
		public void SetSkillUpKill ()
		{
			// Skill up
			RenroRix_tool_vars.GetCore ().PlayerStats.UpdateSkill ( null, SkillUpKill._skill, SkillUpKill._skillUp, 1 );


			// Quest check
			if ( DoneAffectQuest != null )
			{
				RenroRix_tool_vars.GetCore ().QUESTS.CheckPosibleQuestProgres ( _questType.KillSpecific, null, 1, DoneAffectQuest );
			}
			else
			{
				RenroRix_tool_vars.GetCore ().QUESTS.CheckPosibleQuestProgres ( _questType.Kill, null, 1 );
			}

			// KILL COLLECTIBLES
			RenroRix_tool_vars.GetCore ().GAME_COLLECTIBLES_LIST.CompileKillCollectibles ( AI_TYPE, AI_SUBTYPE, (RenroRix_tool_vars.GetCore ().CurVehicle || RenroRix_tool_vars.GetCore ().AMMO._curActiveWeapon == null ? _item_subFamily.none : RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon._WeaponListData._data._itemSpecialFamily) );

			// REWARD 
			A_ItemData _reward = RenroRix_tool_vars.GetCore().GAME_SETUP.REWARD_TAG_Animal.CreateNewItemDataFromSO ( RenroRix_tool_vars.GetCore (), _liquidType.None );
			// Zombies and zombie bosses use the zombie reward, humanoids the humanoid reward, and
			// all other types the animal reward. Zombie bosses give 5 of each reward; every other
			// type gives 1.
			int _mult          = 1;

			if ( AI_TYPE == A_EnemyAiType.Zombie )
			{
				_reward = RenroRix_tool_vars.GetCore ().GAME_SETUP.REWARD_TAG_Zombie.CreateNewItemDataFromSO ( RenroRix_tool_vars.GetCore (), _liquidType.None );
			}

			if ( AI_TYPE == A_EnemyAiType.ZombieBoss )
			{
				_reward = RenroRix_tool_vars.GetCore ().GAME_SETUP.REWARD_TAG_Zombie.CreateNewItemDataFromSO ( RenroRix_tool_vars.GetCore (), _liquidType.None );
			}

			if ( AI_TYPE == A_EnemyAiType.Humanoid )
			{
				_reward = RenroRix_tool_vars.GetCore ().GAME_SETUP.REWARD_TAG_Humanoid.CreateNewItemDataFromSO ( RenroRix_tool_vars.GetCore (), _liquidType.None );
			}

			if ( AI_TYPE == A_EnemyAiType.ZombieBoss )
			{
				_mult = 5;
			}
			RenroRix_tool_vars.GetCore().UI.MailBox.AddToInventory(true, _reward, 0, _mult, true);



			// Zone and biome rewards are added only when the zone setup defines one for this type,
			// and they use the same multiplier.
			if( RenroRix_tool_vars.GetCore().ZONE_SETUP.GetNormalKillReward(AI_TYPE) != null)
			{
				RenroRix_tool_vars.GetCore().UI.GlobalResources.AddToInventory(true, RenroRix_tool_vars.GetCore().ZONE_SETUP.GetNormalKillReward(AI_TYPE).CreateNewItemDataFromSO(RenroRix_tool_vars.GetCore(), _liquidType.None), 0, _mult, true);
			}
			if( RenroRix_tool_vars.GetCore().ZONE_SETUP.GetBiomeKillReward(RenroRix_tool_vars.GetCore().BIOME, AI_TYPE) != null)
			{
				RenroRix_tool_vars.GetCore().UI.GlobalResources.AddToInventory(true, RenroRix_tool_vars.GetCore().ZONE_SETUP.GetBiomeKillReward(RenroRix_tool_vars.GetCore().BIOME, AI_TYPE).CreateNewItemDataFromSO(RenroRix_tool_vars.GetCore(), _liquidType.None), 0, _mult, true);
			}
		}

		/// <summary>
		/// Skips the sound when the handler's source is already playing, so damage, attack and idle
		/// sounds never overlap.
		/// </summary>
		public void PlayAudio ( List<AudioClip> clips )
		{
			if ( _dmgHandler != null && _dmgHandler.m_Audio != null && !_dmgHandler.m_Audio.isPlaying )
			{
				if ( AI_TYPE != A_EnemyAiType.Humanoid )
				{
					vp_AudioUtility.PlayRandomSound ( _dmgHandler.m_Audio, clips, SoundsPitch );
				}
				if ( AI_TYPE == A_EnemyAiType.Humanoid )
				{
					vp_AudioUtility.PlayRandomSound ( _dmgHandler.m_Audio, clips, RenroRix_tool_vars.Vector2one );
				}
			}
		}

		public void PlayAttackAudio ()
		{
			PlayAudio ( AttackSounds );
		}

		public void PlayGetDamageAudio ()
		{
			PlayAudio ( DMGSounds );
		}

		public void PlayIdleAudio ()
		{
			PlayAudio ( IdleSounds );
		}
		/// <summary>
		/// Loops by yielding to itself: waits 10 to 60 s (60 to 120 s for humanoids), plays an idle
		/// sound, then repeats. The loop ends when _die is set or when SetDie stops all coroutines.
		/// </summary>
		private IEnumerator PlayRandomIdleAudioWait ()
		{
			if ( !_die )
			{
				if ( AI_TYPE != A_EnemyAiType.Humanoid )
				{
					yield return new WaitForSeconds ( Random.Range ( 10f, 60f ) );
				}
				else
				{
					yield return new WaitForSeconds ( Random.Range ( 60f, 120f ) );
				}
				PlayIdleAudio ();
				yield return PlayRandomIdleAudioWait ();
			}
			else
			{
				yield return null;
			}
		}

		/// <summary>
		/// Returns true on every path. The first item spawns at the animal's position and each
		/// later one 1 unit up and 0.5 forward in world space. All items are parented to this
		/// object with their local rotation reset. Items without a prefab are logged and skipped,
		/// and a skipped item does not use up the first position.
		/// </summary>
		public bool RewardDrop ()
		{
			if ( _killRewardDroped ) { return true; }
			// The flag is set before the core check, so a missing core still blocks any later
			// drop.
			_killRewardDroped = true;

			if ( RenroRix_tool_vars.GetCore () == null ) { return true; }

			if ( DROP_AFTER_KILL != null && RenroRix_tool_vars.GetCore ().GAME_SETUP.CreateRandomStorageContent ( RenroRix_tool_vars.GetCore (), DROP_AFTER_KILL._data, _afterKillList ) )
			{
				if ( _afterKillList.Count > 0 )
				{
					bool _first = true;
					foreach ( var _res in _afterKillList )
					{
						if ( _res.AID_ITEM_DATA.Prefab == null )
						{
							Debug.Log ( "DROP FROM ENEMY " + _res.AID_ITEM_DATA._systemName + " not have a prefab" );
						}
						else
						{
							GameObject _go;
							if ( _first )
							{
								_go = Instantiate ( _res.AID_ITEM_DATA.Prefab, ANIMAL.transform.position, ANIMAL.transform.rotation, transform );
							}
							else
							{
								_go = Instantiate ( _res.AID_ITEM_DATA.Prefab, ANIMAL.transform.position + ( Vector3.up * 1 ) + ( Vector3.forward * 0.5f ), ANIMAL.transform.rotation, transform );
							}
							_go.transform.localRotation = Quaternion.identity;
							_first = false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Activates FX_Shot after FX_shotWait seconds, unless the enemy died in the meantime.
		/// </summary>
		public void PlayShotFx ()
		{
			if ( _die ) { return; }
			StartCoroutine ( PlayFxWait ( FX_Shot, FX_shotWait ) );
		}

		private IEnumerator PlayFxWait ( GameObject _fx, float _wait )
		{
			yield return new WaitForSeconds ( _wait );
			if ( !_die )
			{
				_fx.SetActive ( true );
			}
		}
	}
}
