/*
 * When a player-tagged collider enters, this trigger saves a biome to restore later and writes its
 * own biome into the core. It can also mark the player underground, switch the weather to
 * underground and set the overlay text, and leaving undoes these. A dungeon zone stores the biome
 * that was current before it, and any exit resets that stored biome to NONE. A base-world trigger
 * registers itself as the core's active biome trigger while the player is inside.
 */
using UnityEngine;

namespace A_Game
{
    public class A_BiomeChangeTrigger : MonoBehaviour
    {
        public A_Core_Logic.Biome ENTERED_BIOME = A_Core_Logic.Biome.FOREST;

        public bool _itsGlobalWorldBiome;
        public bool _itsBaseWorldsBiome;
        public A_Core_Logic.Biome _befBiome;
        public bool itsToUndeground;

        public bool _specialText;
        public string _specialTextValue = "";

        void OnTriggerEnter(Collider other)
        {
            if (!other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player)) return;

            // _befBiome is the value restored on exit. A global-world trigger saves
            // GLOBAL_WORLD_BIOME, but its exit never restores it.
            _befBiome = _itsGlobalWorldBiome ? RenroRix_tool_vars.GetCore().GLOBAL_WORLD_BIOME : RenroRix_tool_vars.GetCore().BIOME;


            if (ENTERED_BIOME == A_Core_Logic.Biome.DUNGEON)
            {
                // This runs before BIOME is overwritten below, or it would capture DUNGEON itself.
                RenroRix_tool_vars.GetCore().BIOME_BEFORE_DUNGEON = RenroRix_tool_vars.GetCore().BIOME;
            }

            RenroRix_tool_vars.GetCore().BIOME = ENTERED_BIOME;

            if (_itsBaseWorldsBiome)
            {
                // This replaces the value saved above, so leaving a base-world zone returns to the
                // global world biome, not to whatever biome was current on entry.
                _befBiome = RenroRix_tool_vars.GetCore().GLOBAL_WORLD_BIOME;
                RenroRix_tool_vars.GetCore().ACTIVE_BIOME_TRIGGER = this;
            }

            if (itsToUndeground)
            {
                RenroRix_tool_vars.GetCore()._PlayerInUndeground = true;
                RenroRix_tool_vars.GetCore().WEATHER.EnterUndeground();
            }

            if (_specialText)
            {
                RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY_Info.text = _specialTextValue;
                RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY.gameObject.SetActive(true);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (!other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Player)) return;

            if (!_itsGlobalWorldBiome)
            {
                RenroRix_tool_vars.GetCore().BIOME = _befBiome;
            }

            if (_itsBaseWorldsBiome)
            {
                RenroRix_tool_vars.GetCore().ACTIVE_BIOME_TRIGGER = null;
            }

            if (itsToUndeground)
            {
                RenroRix_tool_vars.GetCore()._PlayerInUndeground = false;
                RenroRix_tool_vars.GetCore().WEATHER.ExitUndeground();
            }

            if (_specialText)
            {
                RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY_Info.text = "";
                RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY.gameObject.SetActive(false);
            }


            // This runs on every player exit, even from non-dungeon zones, so leaving any trigger
            // clears the saved pre-dungeon biome.
            RenroRix_tool_vars.GetCore().BIOME_BEFORE_DUNGEON = A_Core_Logic.Biome.NONE;
        }

        /// <summary>
        /// Repeats OnTriggerExit's restoring steps without any collider, but leaves
        /// ACTIVE_BIOME_TRIGGER and BIOME_BEFORE_DUNGEON untouched. It always returns true.
        /// </summary>
        public bool ExitFromTrigger()
        {
            if (!_itsGlobalWorldBiome)
            {
                RenroRix_tool_vars.GetCore().BIOME = _befBiome;
            }

            if (itsToUndeground)
            {
                RenroRix_tool_vars.GetCore()._PlayerInUndeground = false;
                RenroRix_tool_vars.GetCore().WEATHER.ExitUndeground();
            }

            if (_specialText)
            {
                RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY_Info.text = "";
                RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY.gameObject.SetActive(false);
            }

            return true;
        }
    }
}
