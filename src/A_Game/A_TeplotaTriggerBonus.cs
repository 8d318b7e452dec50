/*
 * Keeps this object in the weather system's TEPLOTA_Bonus_Objects list while the player is inside
 * its trigger. It is removed again on exit, disable or destroy. Each list change is wrapped
 * between setting TEPLOTA_Bonus_ObjectsPause to true and back to false. The Enter and Exit
 * UnityEvents fire after the list has been updated.
 */
using UnityEngine;
using UnityEngine.Events;

namespace A_Game
{
    public class A_TeplotaTriggerBonus : MonoBehaviour
    {
        /// <summary>
        /// These values travel with the instance that sits in the weather list. TEPLOTA_Bonus is
        /// limited to -100..100 in the inspector.
        /// </summary>
        public bool _warmZone;
        public bool _insideInterier;

        [Range(-100f, 100f)]
        public float TEPLOTA_Bonus;

        [Header("Events")]
        public UnityEvent Enter;

        public UnityEvent Exit;

        // -------------------------------------------------------- UNITY
        private void OnDisable()
        {
            RemoveBonus();
        }
        private void OnDestroy()
        {
            RemoveBonus();
        }
        private void OnTriggerEnter(Collider other)
        {
            // Only colliders carrying the player tag count, for both enter and exit.
            if (other.CompareTag(RenroRix_tool_vars.TAG_Player) == false)
            {
                return;
            }

            AddBonus();

            if (Enter != null)
            {
                Enter.Invoke();
            }
        }
        private void OnTriggerExit(Collider other)
        {
            if (other.CompareTag(RenroRix_tool_vars.TAG_Player) == false)
            {
                return;
            }

            RemoveBonus();
            if (Exit != null)
            {
                Exit.Invoke();
            }
        }

        // -------------------------------------------------------- FUNCTIONS
        private void AddBonus()
        {
            RenroRix_tool_vars.GetCore().WEATHER.TEPLOTA_Bonus_ObjectsPause = true;
            // The Contains check keeps this object in the list at most once, even after repeated
            // enters.
            if (RenroRix_tool_vars.GetCore().WEATHER.TEPLOTA_Bonus_Objects.Contains(this) == false)
            {
                RenroRix_tool_vars.GetCore().WEATHER.TEPLOTA_Bonus_Objects.Add(this);
            }
            RenroRix_tool_vars.GetCore().WEATHER.TEPLOTA_Bonus_ObjectsPause = false;
        }
        private void RemoveBonus()
        {
            // Returns without touching the list when there is no core or no WEATHER, so the calls
            // from OnDisable and OnDestroy do nothing in that case.
            if (RenroRix_tool_vars.GetCore() == null)
            {
                return;
            }

            if (RenroRix_tool_vars.GetCore().WEATHER == null)
            {
                return;
            }

            RenroRix_tool_vars.GetCore().WEATHER.TEPLOTA_Bonus_ObjectsPause = true;
            if (RenroRix_tool_vars.GetCore().WEATHER.TEPLOTA_Bonus_Objects.Contains(this))
            {
                RenroRix_tool_vars.GetCore().WEATHER.TEPLOTA_Bonus_Objects.Remove(this);
            }
            RenroRix_tool_vars.GetCore().WEATHER.TEPLOTA_Bonus_ObjectsPause = false;
        }
    }
}
