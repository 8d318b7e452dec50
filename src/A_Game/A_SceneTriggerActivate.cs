/*
 * Switches which of three zone triggers is active, fires that zone's enter event at once, and
 * stores the zone number in the player's skills: 0 for forest, 1 for winter, 2 for desert.
 * ActiveZoneFromSave maps a saved number back to the same call, and any other number changes
 * nothing.
 */
using A_Core;
using A_Core.Extension.PlayMaker;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.Playables;

namespace A_Game
{
    public class A_SceneTriggerActivate : MonoBehaviour
    {
        public A_GameCore CORE;
        public A_SceneTrigger FOREST_trigger;
        public A_SceneTrigger WINTER_trigger;
        public A_SceneTrigger DESERT_trigger;

        public void ActiveZoneFromSave(int _zone)
        {
            if (_zone == 0) ActiveForest();
            if (_zone == 1) ActiveWinter();
            if (_zone == 2) ActiveDesert();
        }
        public void ActiveForest()
        {
            // DisableAll always returns true, so the chosen trigger is always turned back on after
            // all three are turned off.
            if (DisableAll())
            {
                FOREST_trigger.gameObject.SetActive(true);
                // Calling the event directly skips the trigger's 0.1 second delay and does not
                // need the player to be inside its collider.
                FOREST_trigger.EnterEvent.Invoke();
                CORE.PlayerStats.SKILLS.activeZone = 0;
            }
        }

        public void ActiveWinter()
        {
            if (DisableAll())
            {
                WINTER_trigger.gameObject.SetActive(true);
                WINTER_trigger.EnterEvent.Invoke();
                CORE.PlayerStats.SKILLS.activeZone = 1;
            }
        }

        public void ActiveDesert()
        {
            if (DisableAll())
            {
                DESERT_trigger.gameObject.SetActive(true);
                DESERT_trigger.EnterEvent.Invoke();
                CORE.PlayerStats.SKILLS.activeZone = 2;
            }
        }

        public bool DisableAll()
        {
            FOREST_trigger.gameObject.SetActive(false);
            WINTER_trigger.gameObject.SetActive(false);
            DESERT_trigger.gameObject.SetActive(false);
            return true;
        }
    }
}
