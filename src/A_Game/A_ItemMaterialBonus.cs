/*
 * Stores the designer-set stat bonuses of an item material: food effects, armor and climate
 * resistance, weapon handling and melee swing timing. SO_Item_Data points to one through MAT_Bonus
 * and through its salt-water and gas variants. The Range attributes limit values only in the
 * inspector, not when code assigns them.
 */
using System.Collections.Generic;
using UnityEngine;


namespace A_Game
{
    [CreateAssetMenu(fileName = "ItemMaterialBonus", menuName = "GAME Scriptable Objects/New Item Material Bonus", order = 1)]
    public class SO_ItemMaterialBonus : ScriptableObject
    {

        // Food Data
        [Header("Food Data")]
        public float HP;
        public float HP_OverTime;
        public float Unava;
        public float Hlad;
        public float Zizen;
        public float Poison;

        // Armor
        [Header("Armor")]
        public float Armor;
        // Climate
        public float ZimaResist;
        public float HorkoResist;

        [Header("Weapons")]
        public Object _vpItemType;

        public SO_Item_Data Ammo;

        // Weapons General Data
        [Range(0f, 50f)]
        [Header("Weapons Data")]
        public float Damage;
        [Range(0f, 10f)]
        public float RateOfFire;
        [Range(0f, 10f)]
        public float Accuracy;
        [Range(0f, 10f)]
        public float Handling;
        /// <summary>
        /// Declared int with float Range bounds, so the inspector shows an integer slider from 0 to
        /// 20.
        /// </summary>
        [Range(0f, 20f)]
        public int PocetKulet;
        [Range(0f, 100f)]
        public int AmmoCapacity;

        [Range(0f, 10f)]
        [Header("Weapons & Armors")]
        public float DurabilityCoef = 0.1f;
        [Range(0f, 10f)]
        public float Range = 5f;
        /// <summary>
        /// Each entry pairs a WepoanStates value with the pivot, offset and recoil vectors used for
        /// that state.
        /// </summary>
        public List<SO_WepoanStates> WeaponStates = new List<SO_WepoanStates>();

        [Range(0f, 2f)]
        [Header("- Melle")]
        public float SwingDelay = 0.4f;
        [Range(0f, 2f)]
        public float SwingDuration = 0.2f;
        [Range(0f, 2f)]
        public float SwingRate = 0.8f;

    }

    [System.Serializable]
    public class SO_WepoanStates
    {
        public string Name;
        public WepoanStates State;
        public Vector3 PositionPivot;
        public Vector3 PositionOffset;
        public Vector3 RotationOffset;
        public Vector3 MotionPositionRecoil;
        public Vector3 MotionRotationRecoil;
    }
}
