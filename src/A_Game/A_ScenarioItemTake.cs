/*
 * Keeps a scenario item taken across loads. Once the game is ready, it looks in the player's saved
 * next-data for a ScenarioTakeItem entry with this object's position text and the current world
 * ID, and destroys itself if it finds one. Otherwise, destroying the object during play adds such
 * an entry.
 */
using UnityEngine;

namespace A_Game
{
    public class A_ScenarioItemTake : MonoBehaviour
    {
        public bool _checked = false;
        public bool _existInNextData = false;

        void Update()
        {
            if (!RenroRix_tool_vars.GetCore().GameREADY) return;

            // The check runs once, on the first ready frame.
            if (!_checked)
            {
                _checked = true;
                foreach (var n in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.SAVE_NextData)
                {
                    if (n.SAVE_Type == A_PlayerNextValuesTypes.ScenarioTakeItem)
                    {
                        // An item is known by its position text plus the world ID, so moving the
                        // object in the scene changes which saved entry it matches.
                        if (n.SAVE_Values.Trim() == this.gameObject.transform.position.ToString().Trim() && n.SAVE_ID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                        {
                            _existInNextData = true;
                            Destroy(this.gameObject);
                            return;
                        }
                    }
                }
            }
        }

     
        void OnDestroy()
        {
            // Only record the take while the scene is still loaded
            if (this.gameObject.scene.isLoaded)
            {
                // An item destroyed because it was already recorded adds no second entry.
                if (_existInNextData) return;
                RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.SAVE_NextData.Add(RenroRix_tool_vars.GetCore().PlayerStats.CreateNextValue(A_PlayerNextValuesTypes.ScenarioTakeItem, RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID, this.gameObject.transform.position.ToString().Trim()));
            }

            
        }

    }
}
