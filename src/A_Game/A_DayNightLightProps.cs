/*
 * Switches a prop's light object on at night and off by day, checking every frame but only while
 * the prop's renderer is visible to some camera.
 */
using UnityEngine;

namespace A_Game
{
    public class A_DayNightLightProps : MonoBehaviour
    {
        public Renderer _renderer;
        public GameObject _lightGO;
        void Update()
        {
            if (_renderer.isVisible == false) { return; } // CHECK FOR PERFORMANCE BOOST
            if (RenroRix_tool_vars.GetCore() == null) { return; }

            if (RenroRix_tool_vars.GetCore().A_CORE.ItsDay == false)
            {
                RenroRix_tool_vars.ActiveObject(_lightGO, true);
            }
            else
            {
                RenroRix_tool_vars.ActiveObject(_lightGO, false);
            }

        }
    }
}
