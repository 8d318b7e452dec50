/*
 * Ticking Attack with a Target set starts a damage loop. Each cycle applies DMG_value through the
 * vp_DamageHandler on Target or one of its parents. It then waits one frame and, if Target is
 * still set, starts the next cycle after RenroRix_tool_vars.WAIT_0_01_SEC. Only clearing Target
 * ends the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_Dev_UFPS_dmg : MonoBehaviour
    {
        public bool Attack;
        public Transform Target;
        public float DMG_value = 15;

        void Start ()
        {
            
        }
        
        void Update ()
        {
            if(Attack)
            {
                Attack = false;

                if(Target != null)
                {
                    RangedAttack();
                }
            }
        }

        #region Attacks
        public void RangedAttack()
        {
            StartCoroutine(RangedAttackWait(false, true));
        }

        IEnumerator RangedAttackWait(bool _toPlayer, bool _toVehicle = false)
        {
            if(Target != null)
            {
                // Needs a vp_DamageHandler on Target or an ancestor of it. GetComponentInParent
                // also searches Target itself.
                Target.GetComponentInParent<vp_DamageHandler>().Damage(DMG_value);

                // Yielding any non-wait value suspends the coroutine for one frame.
                yield return true;

                if(Target != null)
                {
                    StartCoroutine(RepeatAttack());
                }
            }
        }

        IEnumerator RepeatAttack()
        {
            yield return RenroRix_tool_vars.WAIT_0_01_SEC;
            RangedAttack();
        }
        #endregion
    }
}
