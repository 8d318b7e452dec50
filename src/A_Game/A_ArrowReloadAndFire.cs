/*
 * Shows and hides two bow indicator objects. Half a second after the component is enabled, the
 * fire indicator appears if the current weapon holds ammo. Call_Reload shows the reload indicator
 * and swaps it for the fire indicator 0.75 seconds later, and Call_Fire hides the fire indicator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_ArrowReloadAndFire : MonoBehaviour
    {
        public GameObject ArrowReload;
        public GameObject ArrowFire;

        private vp_FPPlayerEventHandler m_Player;

        private void Awake()
        {
            // Both indicators start hidden until CheckAmmo or a call decides what to show.
            ArrowShow(ArrowReload, false);
            ArrowShow(ArrowFire, false);

            m_Player = GetComponentInParent<vp_FPPlayerEventHandler>();
        }

        private void OnEnable()
        {
            if (m_Player != null)
                m_Player.Register(this);

            // CheckAmmo runs once per enable, not in a loop, so later ammo changes show only
            // through Call_Fire and Call_Reload.
            StartCoroutine(CheckAmmo());
        }

        private void OnDisable()
        {
            if (m_Player != null)
                m_Player.Unregister(this);

            // This also cancels a pending Reload swap if the component is disabled during its 0.75
            // second wait.
            StopAllCoroutines();
        }

        private void ArrowShow(GameObject GO, bool _show)
        {
            GO.SetActive(_show);
        }

        public void Call_Fire()
        {
            ArrowShow(ArrowFire, false);
        }

        public void Call_Reload()
        {
            ArrowShow(ArrowReload, true);
            StartCoroutine(Reload());
        }

        private IEnumerator Reload()
        {
            yield return RenroRix_tool_vars.WAIT_0_75_SEC;

            ArrowShow(ArrowReload, false);
            ArrowShow(ArrowFire, true);
        }
        private IEnumerator CheckAmmo()
        {
            yield return RenroRix_tool_vars.WAIT_0_5_SEC;

            if (RenroRix_tool_vars.GetCore().PlayerController.vpInventory.GetAmmoInCurrentWeapon() > 0)
            {
                ArrowShow(ArrowFire, true);
            }
            else
            {
                ArrowShow(ArrowFire, false);
            }
        }
    }
}
