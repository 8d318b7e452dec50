/*
 * Each frame, reads player state from the FP controller's event handler into simple flags and
 * moves the AI target tag to suit crouching, vehicle or standing. It then decides whether the
 * cursor is shown and applies that to cursor lock and mouse-look sensitivity. Keyboard and other
 * controller modes are handled separately.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace A_Game
{
	public class A_PlayerController : MonoBehaviour
	{
		public A_GameCore CORE;

		[HideInInspector]
		public A_PlayerInput _input;

		[HideInInspector]
		public vp_FPController vpController;
		[HideInInspector]
		public vp_FPInput vpInput;
		[HideInInspector]
		public vp_FPCamera vpCamera;
		[HideInInspector]
		public vp_FPPlayerEventHandler vpPlayer;
		[HideInInspector]
		public vp_PlayerInventory vpInventory;

		public bool isMoving;
		public bool cameraLook;
		public bool isCrouched;
		public bool weaponZoom;
		public bool canAction = true;

		Vector2 _cacheMouseSenstitivity;

		float _timeScaleBefore;

		[Header("AI Target")]
		public Vector3 AI_TargetDefault = new Vector3( 0,1.5f,0 );
		public Vector3 AI_TargetCrouched = new Vector3( 0, 0.75f, 0 );
		public Vector3 AI_TargetInVehicle = new Vector3( 0, 4, 0 );

		int GPMxPos;
		int GPMyPos;

		/// <summary>
		/// Win32 call used only in the non-keyboard branch to place the OS cursor.
		/// </summary>
		[DllImport( "user32.dll" )]
		private static extern bool SetCursorPos( int X, int Y );

		private void Awake()
		{
			_input = GetComponent<A_PlayerInput>();
			vpController = CORE.PLAYER.GetComponent<vp_FPController>();
			vpInput = CORE.PLAYER.GetComponent<vp_FPInput>();
			vpCamera = CORE.PLAYER_CAMERA.GetComponent<vp_FPCamera>();
			vpPlayer = CORE.PLAYER.GetComponent<vp_FPPlayerEventHandler>();
			vpInventory = CORE.PLAYER.GetComponent<vp_PlayerInventory>();
			// The original sensitivity is cached so it can be restored after the non-keyboard
			// branch zeroes it.
			_cacheMouseSenstitivity = vpInput.MouseLookSensitivity;
		}

		private void Update()
		{

			if ( vpPlayer.InputMoveVector.Get() != Vector2.zero ) { isMoving = true; } else { isMoving = false; }
			if ( vpPlayer.Zoom.Active ) { weaponZoom = true; } else { weaponZoom = false; }
			if ( vpPlayer.Crouch.Active ) { isCrouched = true; } else { isCrouched = false; }
			// Crouching takes priority over being in a vehicle; the position is written only when
			// it differs.
			if ( isCrouched ) { if ( CORE.PlayerAI_TAG.gameObject.transform.localPosition != AI_TargetCrouched ) { CORE.PlayerAI_TAG.gameObject.transform.localPosition = AI_TargetCrouched; } } else
			{
				if ( CORE.PlayerStats.inVehicle ) { if ( CORE.PlayerAI_TAG.gameObject.transform.localPosition != AI_TargetInVehicle ) { CORE.PlayerAI_TAG.gameObject.transform.localPosition = AI_TargetInVehicle; } } else { if ( CORE.PlayerAI_TAG.gameObject.transform.localPosition != AI_TargetDefault ) { CORE.PlayerAI_TAG.gameObject.transform.localPosition = AI_TargetDefault; } }
			}



			cameraLook = true;
			if ( Time.timeScale == 0 ) { cameraLook = false; }
			if ( CORE.UI._uiShowed ) { cameraLook = false; }
			// In a vehicle, orbit camera modes are off while paused or while UI is shown.
			if ( CORE.PlayerStats.inVehicle )
			{
				CORE.RCC_Camera.useOrbitInHoodCameraMode = cameraLook;
                CORE.RCC_Camera.useOrbitInTPSCameraMode = cameraLook;
			}
			else
			{
				// On foot, cameraLook is overwritten by raw look input, so the pause and UI checks
				// above affect only the vehicle camera.
				if ( vpPlayer.InputRawLook.Get() != Vector2.zero ) { cameraLook = true; } else { cameraLook = false; }
			}

			// Order matters, since later assignments win: UI shown or time paused always forces
			// the cursor visible.
			if ( isMoving && !CORE.UI._uiShowed ) { _input._showCursor = false; }
			// _timeScaleBefore records 0 while paused, so this hides the cursor once, on the first
			// unpaused frame.
			if ( Time.timeScale != 0 && _timeScaleBefore == 0 ) { _input._showCursor = false; _timeScaleBefore = Time.timeScale; }

			if ( CORE.UI._uiShowed ) { _input._showCursor = true; }
			if ( Time.timeScale == 0 ) { _timeScaleBefore = Time.timeScale; _input._showCursor = true; }

			if ( CORE.A_CORE.OPTIONS.CONTROLLER == A_Core_Logic.Controllers.KEYBOARD )
			{
				vpInput.MouseCursorForced = _input._showCursor;
				vp_Utility.LockCursor = !_input._showCursor;
				if ( vpInput.MouseLookSensitivity != _cacheMouseSenstitivity ) { vpInput.MouseLookSensitivity = _cacheMouseSenstitivity; }
				// A software cursor is applied only when the hardware cursor option is off.
				if (!CORE.A_CORE.OPTIONS.HW_CURSOR) {
					if ( _input._showCursor ) {
						A_Core_Logic.SetCursor(CORE.A_CORE.OPTIONS.cursor , CORE.A_CORE.OPTIONS);
					}
				}
			}
			if ( CORE.A_CORE.OPTIONS.CONTROLLER != A_Core_Logic.Controllers.KEYBOARD )
			{
				// With another controller, showing the cursor unlocks it, moves it to
				// GPMxPos/GPMyPos and hides the OS cursor. Hiding it sets the lock instead.
				if ( _input._showCursor ) { if ( vp_Utility.LockCursor ) { vp_Utility.LockCursor = false; } SetCursorPos( GPMxPos, GPMyPos ); if ( Cursor.visible ) { Cursor.visible = false; } }
				else { vpInput.MouseCursorForced = false; if ( !vp_Utility.LockCursor ) { vp_Utility.LockCursor = true; } }
				// Sensitivity is zeroed while the cursor is shown, so look input does not turn the
				// camera.
				if ( _input._showCursor ) { vpInput.MouseLookSensitivity = RenroRix_tool_vars.Vector2zero; } else { if ( vpInput.MouseLookSensitivity != _cacheMouseSenstitivity ) { vpInput.MouseLookSensitivity = _cacheMouseSenstitivity; } }
			}



		}
	}
}
