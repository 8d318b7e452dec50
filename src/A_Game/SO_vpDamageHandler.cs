/*
 * Asset of damage-handler settings for an item family and liquid type. It holds max health, the
 * impact damage threshold and multiplier, objects spawned on death, a death delay range and a
 * death sound.
 */
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu (fileName = "A_vpDamageHandler", menuName = "GAME Scriptable Objects/VP Damage Handler", order = 1)]
    public class SO_vpDamageHandler : ScriptableObject
    {
        public _item_Family _family;
        public _liquidType _liquid;

        public float MaxHealth = 1f;
        public float ImpactDamageThreshold = 10f;
        public GameObject[] DeathSpawnObjects;
        /// <summary>
        /// Nothing in this asset requires MinDeathDelay to be at or below MaxDeathDelay.
        /// </summary>
        public float MinDeathDelay;
        public float MaxDeathDelay;
        public AudioClip DeathSound;
        public float ImpactDamageMultiplier;

    }
}
