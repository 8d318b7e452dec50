/*
 * A_MiniGame_Trigger turns trigger entries into a SendMessage call on a target object.
 * A_MiniGame_Basketball uses two such triggers: hitting trigger A opens a 3-second window, and
 * hitting B within it counts as a win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game
{
	public class A_MiniGame_Trigger : MonoBehaviour
	{
		public GameObject OnEnterTarget;
		public string OnEnterTargetMessage="";

		private void OnTriggerEnter(Collider other)
		{
			// Colliders on layer 10 are ignored, so they never send the message.
			if (other.gameObject.layer == 10) {
                return;
            }
			if ( OnEnterTarget != null ) { OnEnterTarget.SendMessage(OnEnterTargetMessage, SendMessageOptions.DontRequireReceiver ); }
		}
	}

	public class A_MiniGame_Basketball : MonoBehaviour
	{
		[Header("Setup")]
		public GameObject FX;

		[Header("Runtime")]
		public bool _waiting;
		public bool _triggerA;


		private void Start()
		{
			FX.gameObject.SetActive(false);
		}

        public void TriggerAHit()
		{
			// While the window is open, further A hits neither restart it nor extend it.
			if ( !_waiting )
			{
				_triggerA = true;
				_waiting = true;
				StartCoroutine( WaitTrigger() );
			}
		}

		public void TriggerBHit()
		{
			// B scores only while _triggerA is still set. Either way Done clears the window, so a
			// B hit without A just resets state.
			if ( _triggerA ) { Done(true); } else { Done(false); }
		}

		IEnumerator WaitTrigger()
		{
			yield return RenroRix_tool_vars.WAIT_3_SEC;
			_waiting = false;
			_triggerA = false;
		}

		private void Done( bool _win )
		{
			if ( _win )
			{
				RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO._lvUp.Play();
				FX.gameObject.SetActive( true );
				RenroRix_tool_vars.GetCore().A_CORE.STEAM.STATandACHI.SteamStaticAchiActive(SteamAchi.ACHI_GAME_TRIPLE);
			}
			// Stopping WaitTrigger keeps the old timer from clearing flags for a later shot.
			StopAllCoroutines();
			_triggerA = false;
			_waiting = false;
		}



	}
}
