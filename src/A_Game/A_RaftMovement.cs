/*
 * Drives the raft by moving a lead transform, Waypoint, from input, wind and fuel, then easing the
 * raft's own transform toward it on each physics step. Update reads the controls: it picks the
 * power mode, burns fuel, reads steering and climb input, and copies position, rotation and fuel
 * into the player's skills record. FixedUpdate turns the wind, translates Waypoint in Move or
 * FollowPlayer, takes Waypoint as the target, and interpolates position and rotation toward it.
 * Nothing runs until _ready is set, either by SetPositionFromNewGame or by Update once it finds
 * the root piece restored from a save.
 */
namespace A_Game
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using uConstruct;

	public class A_RaftMovement : MonoBehaviour
	{
		[Header( "Setup" )] public A_GameCore CORE;
		public Transform _root;

		public enum PathMoveType
		{
			PingPong,
			Loop,
			Target,
		}

		public enum Direction
		{
			Forward,
			Backwards,
			Direct,
		}

		public enum MovementInterpolationMode
		{
			EaseInOut,
			EaseIn,
			EaseOut,
			EaseOut2,
			Slerp,
			Lerp,
		}

		public enum RotateInterpolationMode
		{
			SyncToMovement,
			EaseOut,
			CustomEaseOut,
			CustomRotate,
		}

		[Header( " - Raft Controll" ), Range( 0f, 1000f )] public float MaxFlyHeight = 120f;
		[Range( 0f, 10f )] public float MaxSpeedWind = 2.5f;
		[Range( 0f, 10f )] public float MaxSpeedSail = 5f;
		[Range( 0f, 20f )] public float MaxSpeedEngine = 20f;

		[Range( 0f, 10f )] public float speedCoef = 3f;
		[Range( 0f, 250f )] public float fuelMaxCapacity = 50f;
		[Range( 0f, 1f )]   public float fuelConsumeRate = 0.1f;
		public float CurSpeed = 3f;
		[Range( 0f, 10f )] public float _followPlayerRange = 5f;
		/// <summary>
		/// Lead transform that input translates and rotates; the raft body is eased toward it on
		/// each physics step, so it must never be null once _ready is set.
		/// </summary>
		public Transform Waypoint;

		[Header( " - Next" )] public A_Item FUEL;
		[HideInInspector] public Transform DRIVE_pos;

		public List<A_RaftSail> SAILs = new List<A_RaftSail>();

		[Header( "Runtime - Dynamic" )] public bool EngineRun;
		public bool SailActive;
		public A_RaftEnginePowerType MOVEMENT;
		public bool canGoUnderwater;
		public float fuel;
		public float TraveledInVehicle;
		public Transform RAFT_Root_BuildingPiece;
		/// <summary>
		/// Set by the collider trigger on terrain contact; it blocks descent and forward drive
		/// until CheckHitFromTerrain clears it about one second later.
		/// </summary>
		public bool getHitFromTerrain;
		bool waitForFinalizeTerrainHit;
		public bool _followPlayer;
		[HideInInspector] public Quaternion WindFlagRotation;

		[Header( " - movement" )] public bool frontBack;
		public bool ascent;
		public bool descent;

		[Header( "Audio" )] public AudioSource AS_EngineStart;
		public AudioSource AS_EngineRunning;
		public AudioSource AS_Sails;
		public List<AudioClip> AC_SailSteer = new List<AudioClip>();
		public Vector2 AudioPitch = new Vector2( 1f, 1.5f );

		[Header( "New Game Setup" )] public GameObject RAFT_root_prefab;
		public GameObject RAFT_start_prefab;
		bool _ready;
		bool itsFromSave;
		BaseBuildingGroup BuildingGroupRoot;

		/// <summary>
		/// Lowest height for Waypoint unless canGoUnderwater is set; computed in Start as 1.25
		/// below the current weather water level.
		/// </summary>
		[HideInInspector] public float RaftWaterLv;

		/// <summary>
		/// Rebuilt on every physics step by Move, then applied with Transform.Translate in
		/// Waypoint's local space, or in world space while following the player.
		/// </summary>
		public Vector3 direction = RenroRix_tool_vars.Vector3zero;

		[Header( " - runtime" )] public Vector3 WindDirection = RenroRix_tool_vars.Vector3zero;

		Vector3 newDirectionFromWind;

		void OnEnable()
		{
			m_Transform = transform;
		}

		void Start()
		{
			RaftWaterLv = RenroRix_tool_vars.GetCore().GAME_SETUP.GetActualWeather_waterLv() - 1.25f;
		}

		void Update()
		{
			// A save restore polls each frame until a root piece clone exists. It then parents
			// that piece's building group under _root at the local origin and cancels the piece's
			// own local rotation before enabling control.
			if( itsFromSave && BuildingGroupRoot == null )
			{
				if( GameObject.Find( RAFT_root_prefab.name + "(Clone)" ) )
				{
					RAFT_Root_BuildingPiece = GameObject.Find( RAFT_root_prefab.name + "(Clone)" ).transform;

					if( RAFT_Root_BuildingPiece != null )
					{
						BuildingGroupRoot = RAFT_Root_BuildingPiece.gameObject.GetComponent<BaseBuilding>().buildingGroup;
						if( BuildingGroupRoot != null )
						{
							BuildingGroupRoot.transform.SetParent( _root );
							BuildingGroupRoot.transform.localPosition = RenroRix_tool_vars.Vector3zero;
							if( RaftBuildingPropsFromSave() )
							{
								BuildingGroupRoot.transform.localRotation = Quaternion.Inverse( RAFT_Root_BuildingPiece.localRotation );
								_ready = true;
							}
						}
					}
				}

				return;
			}

			if( !_ready )
				return;

			EngineTypeInput();
			AudioLoopInput();

			FuelInput();
			PlayerInput();
			SteringWhellInput();

			// Reflects only this frame's move vector and overrides the true that GoToNextWaypoint
			// sets; SyncToMovement rotation relies on it.
			m_Moving = direction != Vector3.zero;

			// Holding F11 while on foot calls the raft; FollowPlayer clears the flag on arrival or
			// on terrain contact.
			if( !CORE.PlayerStats.inRaft && Input.GetKey( KeyCode.F11 ) )
				_followPlayer = true;

			CORE.PlayerStats.SKILLS.RaftPosition = transform.position;
			CORE.PlayerStats.SKILLS.RaftRotation = transform.rotation;
			CORE.PlayerStats.SKILLS.RaftFuel = fuel;
		}

		void FixedUpdate()
		{
			if( !_ready )
				return;

			// The order matters: Waypoint is moved first, then taken as the target, then the body
			// is eased toward it and m_MoveTime advances.
			WindInput();
			Move();
			GoToNextWaypoint();
			UpdateMovement( m_Transform, m_CurrentTargetPosition );
			UpdateRotation();
			UpdateVelocity();

			if( CORE.PlayerStats.inRaft )
			{
				if( DRIVE_pos == null )
					return;
				CORE.PlayerController.vpPlayer.Position.Set( DRIVE_pos.position );
			}
		}

		void AudioLoopInput()
		{
			// Starts the running loop once the start clip has finished while the engine runs.
			if( ( EngineRun && !AS_EngineStart.isPlaying ) && EngineRun && !AS_EngineRunning.isPlaying )
				AS_EngineRunning.Play();

			if( !EngineRun && AS_EngineRunning.isPlaying )
				AS_EngineRunning.Stop();
		}

		void EngineTypeInput()
		{
			// Engine outranks sails, and sails outrank wind, when more than one is on.
			MOVEMENT = EngineRun ? A_RaftEnginePowerType.Engine : SailActive ? A_RaftEnginePowerType.Sail : A_RaftEnginePowerType.None;
		}

		public void StartEngine()
		{
			if( !EngineRun )
				StartCoroutine( StartEngineDelayed() );
		}

		/// <summary>
		/// Plays the start sound and waits one second. The engine then runs only if fuel remains;
		/// with an empty tank it shuts down without ending the drive.
		/// </summary>
		public IEnumerator StartEngineDelayed()
		{
			if( !EngineRun )
			{
				if( !AS_EngineStart.isPlaying )
					AS_EngineStart.Play();
				yield return RenroRix_tool_vars.WAIT_1_SEC;
				EngineRun = fuel > 0;

				if( !EngineRun )
					KillEngine( false );
			}


			yield return RenroRix_tool_vars.WAIT_1_SEC;
		}

		public void KillEngine( bool _fromPlayer )
		{
			AS_EngineRunning.Stop();
			EngineRun = false;

			// Only a stop started by the player, with the sails down, ends the driving session.
			if( _fromPlayer && !SailActive )
				CORE.PLAYER_INTERACT.StopDriveRaft();
		}

		void WindInput()
		{
			// The flag rotation is the inverse of the world wind rotation, and the wind direction
			// is that rotation's forward axis.
			WindFlagRotation = Quaternion.Inverse( CORE.WORLD_WIND.WorldWind.rotation );
			WindDirection = WindFlagRotation * Vector3.forward;
		}

		[Header( "Sterring Whell" ), HideInInspector] public Transform SteeringWheel;

		void SteringWhellInput()
		{
			if( !CORE.PlayerStats.inRaft )
				return;

			if( SteeringWheel == null )
				return;

			// Caches the wheel's rest rotation the first time it is used.
			if( orgSteeringWheelRot.eulerAngles == Vector3.zero )
				orgSteeringWheelRot = SteeringWheel.transform.localRotation;

			// The wheel's roll follows Waypoint's heading: with a yaw of 30 degrees and a
			// multiplier of 3, the wheel turns -90 degrees about its forward axis.
			SteeringWheel.transform.localRotation = orgSteeringWheelRot * Quaternion.AngleAxis( Waypoint.rotation.eulerAngles.y * -steeringWheelAngleMultiplier, Vector3.forward );

			// Turning under sail or wind plays a random steering sound, but only when no sound is
			// already playing.
			if( MOVEMENT != A_RaftEnginePowerType.Engine && SteeringWheelRotationBefore != SteeringWheel.transform.localRotation )
			{
				SteeringWheelRotationBefore = SteeringWheel.transform.localRotation;
				if( !AS_Sails.isPlaying )
					vp_AudioUtility.PlayRandomSound( AS_Sails, AC_SailSteer, AudioPitch );
			}
		}

		public float steeringWheelAngleMultiplier = 3f;
		Quaternion orgSteeringWheelRot;
		Quaternion SteeringWheelRotationBefore;

		void FuelInput()
		{
			FUEL.CurCapacity = fuel;

			// An empty tank under engine power stops the engine and all movement.
			if( fuel <= 0 && MOVEMENT == A_RaftEnginePowerType.Engine )
			{
				EngineRun = false;
				StopMovement();
				return;
			}

			if( !frontBack && !ascent && !descent )
				return;

			if( MOVEMENT != A_RaftEnginePowerType.Engine )
				return;

			// Fuel burns only while moving under the engine. At CurSpeed 20, rate 0.1 and a 0.02 s
			// frame, one call removes 0.0004, then the tank is clamped to its range.
			fuel -= ( Mathf.Abs( CurSpeed ) / 100 ) * fuelConsumeRate * Time.deltaTime;
			fuel = Mathf.Clamp( fuel, 0f, fuelMaxCapacity );
		}

		public void StopMovement()
		{
			switch( MOVEMENT )
			{
				default:
					frontBack = ascent = descent = false;

					CurSpeed = 0;
					break;
			}
		}

		void PlayerInput()
		{
			if( !CORE.PlayerStats.inRaft )
				return;

			// The first frame after a terrain hit starts the clearing timer;
			// waitForFinalizeTerrainHit stops it from restarting every frame.
			if( getHitFromTerrain && !waitForFinalizeTerrainHit )
			{
				waitForFinalizeTerrainHit = true;
				StopCoroutine( CheckHitFromTerrain() );
				StartCoroutine( CheckHitFromTerrain() );
			}

			// Terrain never blocks ascent, only descent. Climbing or sinking with no move input
			// builds speed to just over 2.
			ascent = vp_Input.GetButton( "ShipUp" );
			if( getHitFromTerrain )
				descent = false;
			else
				descent = vp_Input.GetButton( "ShipDown" );

			//Player Up/Down
			if( ascent || descent )
				if( CORE.PlayerController.vpPlayer.InputMoveVector.Get() == RenroRix_tool_vars.Vector2zero )
					if( CurSpeed <= 2 )
						CurSpeed += speedCoef * Time.deltaTime;

			//Player Left/Right
			if( MOVEMENT != A_RaftEnginePowerType.None )
			{
				// Steering is off under wind. Otherwise Waypoint turns |CurSpeed| degrees per
				// second, so a stopped raft cannot turn.
				if( CORE.PlayerController.vpPlayer.InputMoveVector.Get().x > 0 )
					Waypoint.Rotate( Vector3.up * Mathf.Abs( CurSpeed ) * Time.deltaTime );
				if( CORE.PlayerController.vpPlayer.InputMoveVector.Get().x < 0 )
					Waypoint.Rotate( Vector3.down * Mathf.Abs( CurSpeed ) * Time.deltaTime );
			}

			//Player Move Front/Back
			if( MOVEMENT != A_RaftEnginePowerType.Engine )
			{
				// Under wind or sail, speed rises by itself at speedCoef per second up to the
				// mode's cap: at 3 per second from 0, the sail cap of 5 is reached in about 1.7 s.
				CurSpeed += speedCoef * Time.deltaTime;
				CurSpeed = Mathf.Min( CurSpeed, MOVEMENT == A_RaftEnginePowerType.Sail ? MaxSpeedSail : MaxSpeedWind );
				frontBack = getHitFromTerrain ? false : true;
			}
			else
			{
				// Under the engine, forward and back input push speed toward plus or minus
				// MaxSpeedEngine; a negative speed drives the raft backwards.
				if( CORE.PlayerController.vpPlayer.InputMoveVector.Get().y > 0 )
				{
					CurSpeed += speedCoef * Time.deltaTime;
					CurSpeed = Mathf.Min( CurSpeed, MaxSpeedEngine );
					frontBack = getHitFromTerrain ? false : true;
				}

				if( CORE.PlayerController.vpPlayer.InputMoveVector.Get().y < 0 )
				{
					CurSpeed -= speedCoef * Time.deltaTime;
					CurSpeed = Mathf.Max( CurSpeed, -MaxSpeedEngine );
					frontBack = getHitFromTerrain ? false : true;
				}
			}

			// ShipStop zeroes the speed but leaves the movement flags set.
			CurSpeed = vp_Input.GetButton( "ShipStop" ) ? 0 : CurSpeed;
		}

		void Move()
		{
			direction = RenroRix_tool_vars.Vector3zero;

			if( _followPlayer )
			{
				FollowPlayer();
				return;
			}

			//If engine and fuel EMPTY => DO NOTHING
			if( EngineRun && fuel <= 0 )
				return;
			// Manual driving needs the player aboard, and an engine that has run dry freezes the
			// raft.
			if( !CORE.PlayerStats.inRaft )
				return;

			//UP/DOWN
			if( ascent )
				direction = Vector3.up;
			// Reaching MaxFlyHeight clears ascent, but the upward direction already set still
			// applies on this step.
			if( Waypoint.transform.position.y >= MaxFlyHeight )
				ascent = false;

			if( descent )
				direction = Vector3.down;

			// The floor is RaftWaterLv, or -100 when diving is allowed. Reaching it stops descent
			// and snaps Waypoint back to RaftWaterLv.
			if( Waypoint.transform.position.y <= ( canGoUnderwater ? -100 : RaftWaterLv ) )
			{
				descent = false;
				var p = Waypoint.transform.position;
				p.y = RaftWaterLv;
				Waypoint.transform.position = p;
			}

			if( !ascent && !descent )
				direction = Vector3.zero;

			//FORWARD/BACKWARD
			if( MOVEMENT != A_RaftEnginePowerType.Engine )
			{
				// Waypoint swings toward the wind at 0.1 radians per second. The world wind vector
				// is converted into Waypoint's local space because Translate moves in local space.
				if( MOVEMENT == A_RaftEnginePowerType.None )
				{
					//Rafting by wind
					newDirectionFromWind = Vector3.RotateTowards( Waypoint.forward, WindDirection, 0.1f * Time.deltaTime, 0.0f );
					Waypoint.rotation = Quaternion.LookRotation( newDirectionFromWind );
					if( frontBack )
						direction += Quaternion.Inverse( Waypoint.rotation ) * WindDirection;
				}
				else
				{
					if( frontBack )
						direction += CurSpeed > 0 ? Vector3.forward : Vector3.back;
				}
			}
			else
			{
				//Engine moving
				if( frontBack )
					direction += CurSpeed > 0 ? Vector3.forward : Vector3.back;
			}

			if( direction == RenroRix_tool_vars.Vector3zero )
				return;

			// Each step moves direction times |CurSpeed| times the frame time, so climbing and
			// driving together travels about 1.41 times as fast as either alone.
			Waypoint.Translate( direction * Time.deltaTime * Mathf.Abs( CurSpeed ) );
		}

		void FollowPlayer()
		{
			// Terrain contact cancels following and starts the clearing timer once.
			if( getHitFromTerrain )
			{
				if( !waitForFinalizeTerrainHit )
				{
					waitForFinalizeTerrainHit = true;
					StopCoroutine( CheckHitFromTerrain() );
					StartCoroutine( CheckHitFromTerrain() );
				}

				_followPlayer = false;
				CurSpeed = 0;
				return;
			}

			// Waypoint eases toward a world +Z heading while it travels toward the player.
			Waypoint.rotation = Quaternion.LookRotation( Vector3.RotateTowards( Waypoint.forward, Quaternion.Euler( RenroRix_tool_vars.Vector3zero ) * Vector3.forward, 0.1f * Time.deltaTime, 0.0f ) );
			var offset = CORE.PLAYER.transform.position - Waypoint.position;
			var sqrLen = offset.magnitude;
			direction = offset / sqrLen;
			// Arrival is tested on squared length: with a range of 5, following stops once the
			// squared distance drops under 25.
			if( offset.sqrMagnitude < ( _followPlayerRange * _followPlayerRange ) )
			{
				_followPlayer = false;
				CurSpeed = 0;
				return;
			}

			// Following always uses a speed of 5 and the same water floor as Move.
			CurSpeed = 5;
			if( Waypoint.transform.position.y <= ( canGoUnderwater ? -100 : RaftWaterLv ) )
			{
				var p = Waypoint.transform.position;
				p.y = RaftWaterLv;
				Waypoint.transform.position = p;
			}

			Waypoint.Translate( direction * Time.deltaTime * Mathf.Abs( CurSpeed ), Space.World );
		}

		IEnumerator CheckHitFromTerrain()
		{
			// After one second a new hit may start another timer; 0.01 s later the hit flag
			// clears, so the trigger can stop the raft again.
			yield return RenroRix_tool_vars.WAIT_1_SEC;
			waitForFinalizeTerrainHit = false;
			yield return RenroRix_tool_vars.WAIT_0_01_SEC;
			getHitFromTerrain = false;
		}

		#region MOVE PATH

		protected Vector3 m_CurrentTargetPosition = Vector3.zero;
		protected Vector3 m_CurrentTargetAngle = Vector3.zero;
		protected Vector3 m_OriginalAngle = Vector3.zero;
		protected Vector3 m_PrevPos = Vector3.zero;
		protected Transform m_Transform;

		protected float m_TravelDistance;

		[Header( "Moving Specific" )] public MovementInterpolationMode MoveInterpolationMode = MovementInterpolationMode.EaseInOut;
		protected bool m_Moving;
		/// <summary>
		/// Interpolation clock grown by UpdateVelocity and never reset in this class; the curve
		/// modes use it as their blend factor.
		/// </summary>
		protected float m_MoveTime = 0f;
		protected AnimationCurve m_EaseInOutCurve = AnimationCurve.EaseInOut( 0, 0, 1, 1 );
		protected AnimationCurve m_LinearCurve = AnimationCurve.Linear( 0, 0, 1, 1 );

		public RotateInterpolationMode RotationInterpolationMode = RotateInterpolationMode.SyncToMovement;
		public float RotationEaseAmount = .1f;

		public Vector3 RotationSpeed = Vector3.zero;
		protected Vector3 m_PrevAngle = Vector3.zero;

		protected void OnStop()
		{
			m_Transform.position = m_CurrentTargetPosition;
			m_Transform.eulerAngles = m_CurrentTargetAngle;

			m_Moving = false;
		}

		protected void UpdateMovement( Transform _tr, Vector3 _pos )
		{
			switch( MoveInterpolationMode )
			{
				case MovementInterpolationMode.EaseInOut:
					// The blend is the eased value of m_MoveTime, so once m_MoveTime reaches 1 the
					// body lands on the target on every step.
					_tr.position = vp_MathUtility.NaNSafeVector3( Vector3.Lerp( _tr.position, _pos, m_EaseInOutCurve.Evaluate( m_MoveTime ) ) );
					break;
				case MovementInterpolationMode.EaseIn:
					// The step is limited to m_MoveTime units, a limit that keeps growing.
					_tr.position = vp_MathUtility.NaNSafeVector3( Vector3.MoveTowards( _tr.position, _pos, m_MoveTime ) );
					break;
				case MovementInterpolationMode.EaseOut:
					_tr.position = vp_MathUtility.NaNSafeVector3( Vector3.Lerp( _tr.position, _pos, m_LinearCurve.Evaluate( m_MoveTime ) ) );
					break;
				case MovementInterpolationMode.EaseOut2:
					// Lerp clamps its factor: a CurSpeed of 2 closes half the gap each step, 4 or
					// more jumps straight to the target, and 0 or below stays still.
					_tr.position = vp_MathUtility.NaNSafeVector3( Vector3.Lerp( _tr.position, _pos, CurSpeed * .25f ) );
					break;
				case MovementInterpolationMode.Lerp:
					_tr.position = vp_MathUtility.NaNSafeVector3( Vector3.MoveTowards( _tr.position, _pos, CurSpeed ) );
					break;
				case MovementInterpolationMode.Slerp:
					_tr.position = vp_MathUtility.NaNSafeVector3( Vector3.Slerp( _tr.position, _pos, m_LinearCurve.Evaluate( m_MoveTime ) ) );
					break;
			}
		}

		protected void UpdateRotation()
		{
			switch( RotationInterpolationMode )
			{
				case RotateInterpolationMode.SyncToMovement:
					if( m_Moving )
					{
						// Blends by the share of this step's gap already closed: if the gap was 2
						// and 0.5 remains, the rotation is 0.75 of the way from the previous
						// target angle.
						var blend = m_TravelDistance > 0f ? 1f - GetDistanceLeft() / m_TravelDistance : 1f;
						m_Transform.eulerAngles = vp_MathUtility.NaNSafeVector3( new Vector3( Mathf.LerpAngle( m_OriginalAngle.x, m_CurrentTargetAngle.x, blend ), Mathf.LerpAngle( m_OriginalAngle.y, m_CurrentTargetAngle.y, blend ), Mathf.LerpAngle( m_OriginalAngle.z, m_CurrentTargetAngle.z, blend ) ) );
					}

					break;
				case RotateInterpolationMode.EaseOut:
					m_Transform.eulerAngles = vp_MathUtility.NaNSafeVector3( new Vector3( Mathf.LerpAngle( m_Transform.eulerAngles.x, m_CurrentTargetAngle.x, m_LinearCurve.Evaluate( m_MoveTime ) ), Mathf.LerpAngle( m_Transform.eulerAngles.y, m_CurrentTargetAngle.y, m_LinearCurve.Evaluate( m_MoveTime ) ), Mathf.LerpAngle( m_Transform.eulerAngles.z, m_CurrentTargetAngle.z, m_LinearCurve.Evaluate( m_MoveTime ) ) ) );
					break;
				case RotateInterpolationMode.CustomEaseOut:
					// With the default of 0.1, each step covers a tenth of the remaining angle on
					// each axis.
					m_Transform.eulerAngles = vp_MathUtility.NaNSafeVector3( new Vector3( Mathf.LerpAngle( m_Transform.eulerAngles.x, m_CurrentTargetAngle.x, RotationEaseAmount ), Mathf.LerpAngle( m_Transform.eulerAngles.y, m_CurrentTargetAngle.y, RotationEaseAmount ), Mathf.LerpAngle( m_Transform.eulerAngles.z, m_CurrentTargetAngle.z, RotationEaseAmount ) ) );
					break;
				case RotateInterpolationMode.CustomRotate:
					m_Transform.Rotate( RotationSpeed );
					break;
			}
		}

		protected void UpdateVelocity()
		{
			// Adds CurSpeed/100 per step at normal time scale: at CurSpeed 5 the clock reaches 1
			// after 20 steps.
			m_MoveTime += CurSpeed * .01f * vp_TimeUtility.AdjustedTimeScale;
			m_PrevPos = m_Transform.position;
			m_PrevAngle = m_Transform.eulerAngles;
		}

		protected float GetDistanceLeft()
		{
			return Vector3.Distance( m_Transform.position, Waypoint.position );
		}

		protected void GoToNextWaypoint()
		{
			m_OriginalAngle = m_CurrentTargetAngle;

			m_CurrentTargetPosition = Waypoint.position;
			m_CurrentTargetAngle = Waypoint.eulerAngles;

			// Measured before the body moves, this distance is the denominator that SyncToMovement
			// uses.
			m_TravelDistance = GetDistanceLeft();

			m_Moving = true;
		}

		#endregion

		#region TWEAKS

		public BaseBuildingGroup BuildStartRaft( GameObject _prefab, Vector3 _startPos )
		{
			BaseBuildingGroup buildingRaft = null;
			// Places a 3 by 3 grid of pieces 2.5 units apart, at x and z offsets of 0, 2.5 and 5
			// from the start.
			for( var ix = 0; ix < 3; ix++ )
			{
				for( var iz = 0; iz < 3; iz++ )
				{
					GameObject _build = Instantiate( _prefab );
					var _tr = _build.transform;
					_tr.position = new Vector3( _startPos.x + ( ix * 2.5f ), _startPos.y, _startPos.z + ( iz * 2.5f ) );

					_build.name = _prefab.gameObject.name;
					var _baseBuild = _tr.GetComponent<BaseBuilding>();
					_baseBuild.isBeingPlaced = true;

					// The first placed piece supplies the building group; later pieces get that
					// group before placement, so all of them join it.
					if( buildingRaft != null )
						_baseBuild.buildingGroup = buildingRaft;

					_baseBuild.PlaceBuilding( false );
					if( buildingRaft == null )
						buildingRaft = _baseBuild.buildingGroup;
				}
			}

			//Placing RootPiece
			var _rootPiece = Instantiate( RAFT_root_prefab );
			// The root piece sits at the grid's first corner, takes the piece prefab's name and
			// joins the same group.
			_rootPiece.transform.position = new Vector3( _startPos.x, _startPos.y, _startPos.z );

			_rootPiece.name = _prefab.gameObject.name;
			var _rootBaseBuild = _rootPiece.transform.GetComponent<BaseBuilding>();
			_rootBaseBuild.isBeingPlaced = true;
			_rootBaseBuild.buildingGroup = buildingRaft;

			_rootBaseBuild.PlaceBuilding( false );
			RAFT_Root_BuildingPiece = _rootPiece.transform;

			return buildingRaft;
		}

		public bool RaftBuildingPropsFromSave()
		{
			return true;
		}

		public void SetPositionFromSave( Vector3 _vec, Quaternion _rot, float _fuel )
		{
			// The body and Waypoint get the same pose, so easing starts with no gap; itsFromSave
			// makes Update wait for the root piece.
			transform.position = Waypoint.position = _vec;
			transform.rotation = Waypoint.rotation = _rot;
			fuel = _fuel;

			itsFromSave = true;
		}

		public void SetPositionFromNewGame()
		{
			// Builds the starter raft at the raft's current position and hangs its group,
			// unrotated, under _root at the local origin.
			BuildingGroupRoot = BuildStartRaft( RAFT_start_prefab, transform.position );

			BuildingGroupRoot.transform.SetParent( _root );
			BuildingGroupRoot.transform.localPosition = RenroRix_tool_vars.Vector3zero;
			BuildingGroupRoot.transform.rotation = Quaternion.identity;
			_ready = true;
		}

		public void SailsUpDown( A_RaftSail _fromSail, bool _show )
		{
			// One flag covers all sails: each toggle registers the calling sail, then shows or
			// hides every known sail together.
			SailActive = _show;

			vp_AudioUtility.PlayRandomSound( AS_Sails, AC_SailSteer, AudioPitch );

			if( !SAILs.Contains( _fromSail ) )
				SAILs.Add( _fromSail );

			foreach( var item in SAILs )
			{
				item.SailOn.SetActive( _show );
				item.SailOff.SetActive( !_show );
			}
		}

		#endregion
	}
}
