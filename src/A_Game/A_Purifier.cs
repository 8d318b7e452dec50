/*
 * Moves liquid from an input container to an output container at a fixed rate per second and
 * mirrors both amounts into save data. When a save component is set, Update waits until it is
 * ready and loads the saved amounts once before any work. An outside change to either container,
 * meaning the input rising or the output falling, pauses work for one second.
 */
using MyCoolCodes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
	public class A_Purifier : MonoBehaviour
	{
		[Header("SetUp")]
		public A_Item MAIN;
		public A_Item IN;
		public A_Item OUT;
		public GameObject OUT_Vizual;
		public A_SaveBuildingWorldProps SAVE_B;
		public GameObject WORK_GO;

		public bool _requireAny;
		public GameObject _requireGO;

		[Header("Logic")] //***
		[Range(0, 100)] public float MaxCapacity = 1f;
		[Range(0, 10)] public float PurifyPerSec = 0.1f;

		[Header("Runtime")]
		public bool _paused;
		public bool _loaded;
		public bool _working;
		public float _CapacityIn;
		public float _CapacityOut;
		private float _CapacityInBefore;
		private float _CapacityOutBefore;
		private bool _realyCanRun;

		//***
		private void Update()
		{
			if (SAVE_B != null)
			{
				if (SAVE_B._readyForGame == false) return;
				if (_loaded == false)
				{
					_paused = true;
					if (CompileLoadData() == true) _loaded = true;
					return;
				}
			}
			if (_paused == true) return;
			Work();
		}

		//***
		private void Work()
		{
			if (_paused == true) return;
			_CapacityIn = IN.CurCapacity;
			_CapacityOut = OUT.CurCapacity;
			// Comparing with the previous frame's readings catches a player adding to the input or
			// taking from the output; for example, input 0.5 last frame and 0.7 now triggers the
			// pause.
			if (_CapacityIn > _CapacityInBefore || _CapacityOut < _CapacityOutBefore)
			{
				_paused = true;
				StartCoroutine(PausedWorking());
				return;
			}
			if (_CapacityIn > 0 && _CapacityOut < MaxCapacity)
			{
				_realyCanRun = true;
				if (_requireAny == true)
				{
					_realyCanRun = _requireGO.activeSelf;
				}

				if (_realyCanRun == true)
				{
					_working = true;
					// Spend is capped by what the input holds; at PurifyPerSec 0.1 and a 0.02 s
					// frame, 0.002 units move.
					float SpendUnits = Mathf.Min(PurifyPerSec * Time.deltaTime, IN.CurCapacity);
					IN.CurCapacity -= Mathf.Max(0, SpendUnits);
					OUT.CurCapacity += Mathf.Min(MaxCapacity, SpendUnits);
				}
				else
					_working = false;
			}
			else
				_working = false;
			// Stores the amounts read before this frame's transfer; the transfer only lowers input
			// and raises output, so it never trips the pause check.
			FixCapacity();

			if (OUT_Vizual != null) OUT_Vizual.SetActive(OUT.CurCapacity > 0 ? true : false);
			WORK_GO.SetActive(_working);
			if (SAVE_B != null)
			{
				SAVE_B._meSavedata.SAVE_data[0].AID_CurCapacity = MAIN.DATA[0].AID_CurCapacity = Mathf.Max(0, IN.CurCapacity);
				SAVE_B._meSavedata.SAVE_data[1].AID_CurCapacity = MAIN.DATA[1].AID_CurCapacity = Mathf.Min(MaxCapacity, OUT.CurCapacity);
			}
		}

		//***
		private bool CompileLoadData()
		{
			IN.CurCapacity = MAIN.DATA[0].AID_CurCapacity = SAVE_B._meSavedata.SAVE_data[0].AID_CurCapacity;
			IN.MaxCapacity = MaxCapacity;
			IN._liquid = _liquidType.SaltWater;

			OUT.CurCapacity = MAIN.DATA[1].AID_CurCapacity = SAVE_B._meSavedata.SAVE_data[1].AID_CurCapacity;
			OUT.MaxCapacity = MaxCapacity;
			OUT._liquid = _liquidType.Water;

			_paused = false;
			return true;
		}

		//***
		private IEnumerator PausedWorking()
		{
			yield return RenroRix_tool_vars.WAIT_1_SEC;
			// Takes the amounts read when the pause began as the new baseline, so that change is
			// accepted instead of pausing again.
			FixCapacity();
			_paused = false;
		}

		//***
		private void FixCapacity()
		{
			_CapacityInBefore = _CapacityIn;
			_CapacityOutBefore = _CapacityOut;
		}
	}
}
