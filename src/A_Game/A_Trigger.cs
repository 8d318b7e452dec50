/*
 * Forwards trigger enter and exit to UnityEvents, and offers small public actions those events can
 * call. OnlyToSmallPlayerTrigger picks which tag counts: the player tag when set, the big-trigger
 * tag otherwise. The actions set player or world state on the core. Among them are
 * IN_BUILDING_AREA and ONLY_SURVIVE_TOOL, which the supply drop timer checks before dropping.
 */
using UnityEngine;
using UnityEngine.Events;

namespace A_Game
{
    public class A_Trigger : MonoBehaviour
    {
        public bool OnlyToSmallPlayerTrigger;

        public UnityEvent OnAwake;
        public UnityEvent Enter;
        public UnityEvent Exit;

        private Vector3 _cachePosition;
        private Quaternion _cacheRotation;

        private void Awake()
        {
            // Invoked on Awake, before any trigger event.
            OnAwake.Invoke();
        }
        private void OnTriggerEnter(Collider other)
        {
            if (OnlyToSmallPlayerTrigger)
            {
                if (other.CompareTag(RenroRix_tool_vars.TAG_Player))
                {
                    Enter.Invoke();
                }
            }
            else
            {
                if (other.CompareTag(RenroRix_tool_vars.TAG_BigTrigger))
                {
                    Enter.Invoke();
                }
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (OnlyToSmallPlayerTrigger)
            {
                if (other.CompareTag(RenroRix_tool_vars.TAG_Player))
                {
                    Exit.Invoke();
                }
            }
            else
            {
                if (other.CompareTag(RenroRix_tool_vars.TAG_BigTrigger))
                {
                    Exit.Invoke();
                }
            }
        }

        // -------------------------------------------------- FUNCTIONS
        public void ResetPosition(Transform _transform)
        {
            // Resets the transform to the Vector3zero constant and identity rotation, relative to
            // its parent.
            _transform.localPosition = RenroRix_tool_vars.Vector3zero;
            _transform.localRotation = Quaternion.identity;
        }
        /// <summary>
        /// Caches one local pose. Each call overwrites it, and SetPosition restores the last one
        /// cached.
        /// </summary>
        public void GetPosition(Transform _transform)
        {
            _cachePosition = _transform.localPosition;
            _cacheRotation = _transform.localRotation;
        }
        /// <summary>
        /// Before any GetPosition call, the cache still holds default field values.
        /// </summary>
        public void SetPosition(Transform _transform)
        {
            _transform.localPosition = _cachePosition;
            _transform.localRotation = _cacheRotation;
        }
        public void OnlySurviveMode(bool _value)
        {
            RenroRix_tool_vars.GetCore().PlayerStats.ONLY_SURVIVE_TOOL = _value;
        }
        public void EnteredBuildingArea()
        {
            RenroRix_tool_vars.GetCore().PlayerStats.IN_BUILDING_AREA = true;
        }
        public void LeaveBuildingArea()
        {
            RenroRix_tool_vars.GetCore().PlayerStats.IN_BUILDING_AREA = false;
        }
        public void ModifyWaterLevel(Transform _from)
        {
            // Vycitani pro zvednuti hladiny 
            RenroRix_tool_vars.GetCore().WeatherWaterLvModifier = _from.position.y - RenroRix_tool_vars.GetCore().GAME_SETUP.GetActualWeather_waterLv();
        }
        public void ResetWaterLevel()
        {
            RenroRix_tool_vars.GetCore().WeatherWaterLvModifier = 0;
        }

        public void LeaveTutorialQuestLocations()
        {
            // pokud je v dungeonu - nedělej to
            if (RenroRix_tool_vars.GetCore()._PlayerInUndeground)
            {
                return;
            }

            RenroRix_tool_vars.GetCore().UI.Warning_YouLeaveQuestLocations(true);
        }
        public void ReturnPlayerToLadderSafePosition(Transform _transform)
        {
            // Acts only while the player is climbing. The player is then moved to this transform's
            // position via ReviveAfterFallBug.
            if (RenroRix_tool_vars.GetCore().PlayerStats._climbing == false)
            {
                return;
            }
            RenroRix_tool_vars.GetCore().PlayerStats.ReviveAfterFallBug(_transform.position);
        }
    }
}
