/*
 * Gives a reflection probe the core's shared baked texture, registers it in the core's option list
 * and shows or hides it from the water quality options. Update polls every frame until the core is
 * found, after which _ok stops further work. OnDestroy takes the probe out of the same list, so
 * the options never keep a destroyed probe.
 */
using System.Collections.Generic;
using UnityEngine;
using A_Core;

namespace A_Game
{
    public class A_ReflectionProbe : MonoBehaviour
    {
        public ReflectionProbe _probe;

        /// <summary>
        /// Set once the core is found, so the probe is set up only once.
        /// </summary>
        private bool _ok = false;
        private A_GameCore CORE;

        private void OnDestroy()
        {
            if (CORE == null) return;
            if(CORE.A_CORE.OPTIONS.GAME_ReflectionProbes.Contains(this)) CORE.A_CORE.OPTIONS.GAME_ReflectionProbes.Remove(this);
        }

        void Update()
        {
            if (_ok) return;
            if (CORE == null) { GetCore(); return; }
        }

        private void GetCore()
        {
            CORE = RenroRix_tool_vars.GetCore();
            if (CORE != null)
            {
                _probe.customBakedTexture = (Texture)CORE._PROBES_render;
                _ok = true;
                if (!CORE.A_CORE.OPTIONS.GAME_ReflectionProbes.Contains(this)) CORE.A_CORE.OPTIONS.GAME_ReflectionProbes.Add(this);
                // The above-water setting decides while the player is dry and the underwater
                // setting decides while the player is submerged; either one set to OFF hides the
                // probe's object.
                if (!CORE.PlayerStats._underWater) _probe.gameObject.SetActive(CORE.A_CORE.OPTIONS.WATER == A_Core.A_UI_EmumWater.DISABLED ? false : true);
                if (CORE.PlayerStats._underWater) _probe.gameObject.SetActive(CORE.A_CORE.OPTIONS.UNDERWATER == A_Core.A_UI_EmumWater.DISABLED ? false : true);
            }
        }
    }
}
