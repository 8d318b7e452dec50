/*
 * Reports whether a vehicle exit point is blocked. hitAny is set while any collider other than an
 * EnemyCarAiDetector touches the trigger, and hitTerrain is set when that collider is tagged
 * Terrain. The object's layer is forced to IgnoreBullets at Start and again on contact if it has
 * changed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace A_Game
{
    public class A_VehicleExitPointTrigger : MonoBehaviour
    {
        public bool hitAny;
        public bool hitTerrain;
        public List<Collider> hitters = new List<Collider>();
        void Start()
        {
            FixLayer();
        }

        void OnTriggerStay(Collider other)
        {
            // Once a hit is recorded, Stay does nothing; it only sets the flags again after an
            // exit has cleared them.
            if (hitAny)
            {
                return;
            }

            if (gameObject.layer != RenroRix_tool_vars.LAYER_IgnoreBullets)
            {
                FixLayer();
            }

            if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_EnemyCarAiDetector))
            {
                return;
            }

            hitAny = true;

            if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Terrain))
            {
                hitTerrain = true;
            }
        }
        void OnTriggerEnter(Collider other)
        {
            if (gameObject.layer != RenroRix_tool_vars.LAYER_IgnoreBullets)
            {
                FixLayer();
            }

            if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_EnemyCarAiDetector))
            {
                return;
            }

            hitAny = true;

            if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Terrain))
            {
                hitTerrain = true;
            }
        }
        void OnTriggerExit(Collider other)
        {
            if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_EnemyCarAiDetector))
            {
                return;
            }

            // Any non-detector exit clears hitAny, even if other colliders still overlap. The next
            // OnTriggerStay from one of those colliders sets it again.
            hitAny = false;

            if (other.gameObject.CompareTag(RenroRix_tool_vars.TAG_Terrain))
            {
                hitTerrain = false;
            }
        }
        void FixLayer()
        {
            gameObject.SetLayer(RenroRix_tool_vars.LAYER_IgnoreBullets, true);
        }
    }
}
