/*
 * Flags the player as safely underwater while the player's collider is inside this trigger, and
 * clears the flag when the player leaves. Entering also switches the core's biome to DUNGEON, and
 * leaving does not switch it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using A_Core;
using A_Core.Extension.PlayMaker;

namespace A_Game
{
    public class A_SafeUnderwaterLocation : MonoBehaviour
    {
        private bool _working = false;
        
        private void OnTriggerStay(Collider other)
        {
            // The flag is set on every stay, not only on enter, so if it is cleared elsewhere
            // while the player is still inside, it is set again on the next physics step.
            if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player))
            {
                RenroRix_tool_vars.GetCore().PlayerStats._SafeUnderWater = true;
            }
        }
        private void OnTriggerEnter(Collider other)
	    {
	        if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player))
	        {
                RenroRix_tool_vars.GetCore().PlayerStats._SafeUnderWater = true;
                RenroRix_tool_vars.GetCore().BIOME = A_Core_Logic.Biome.DUNGEON;
            }
        }
        private void OnTriggerExit(Collider other)
        {
	        // Only the player's collider clears the flag; other objects leaving the trigger change
	        // nothing.
	        if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player))
	        {
                RenroRix_tool_vars.GetCore().PlayerStats._SafeUnderWater = false;
            }
        }

	    IEnumerator ExitTrigger()
	    {
	        yield return RenroRix_tool_vars.WAIT_0_5_SEC;
            if (RenroRix_tool_vars.GetCore().PlayerStats._SafeUnderWater) RenroRix_tool_vars.GetCore().PlayerStats._SafeUnderWater = false;
	        _working = false;
	    }
    }
}
