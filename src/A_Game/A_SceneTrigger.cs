/*
 * Raises EnterEvent or ExitEvent a tenth of a second after the player enters or leaves this
 * trigger.
 */
using A_Core;
using A_Core.Extension.PlayMaker;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

namespace A_Game
{
    public class A_SceneTrigger : MonoBehaviour
    {    
        public A_Core.A_Game_UIEvent EnterEvent;
        public A_Core.A_Game_UIEvent ExitEvent;

        private void OnTriggerEnter(Collider other)
        {
            if (!other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player)) return;

            // Stopping pending coroutines first means that a quick enter then exit fires only the
            // exit event, because the enter's delay is cancelled.
            StopAllCoroutines();
            StartCoroutine(Enter());
        }
        private void OnTriggerExit(Collider other)
        {
            if (!other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player)) return;

            // The same happens the other way: a leave followed quickly by a new entry fires only
            // the enter event.
            StopAllCoroutines();
            StartCoroutine(Exit());
        }

        IEnumerator Enter()
        {
            yield return RenroRix_tool_vars.WAIT_0_1_SEC;

            EnterEvent.Invoke();
        }
        IEnumerator Exit()
        {
            yield return RenroRix_tool_vars.WAIT_0_1_SEC;

            ExitEvent.Invoke();
        }
    }
}
