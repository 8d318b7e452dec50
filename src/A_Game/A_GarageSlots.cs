using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [System.Serializable]
    public class A_GarageSlots
    {
        [Header("Saved data")]
        public bool SAVE_unlocked = false;                            // Car could be locked
        public bool SAVE_ActiveVehicle = false;                       // State if car is somebody useing
        public string SAVE_CAR_ID;                                    // empty = no car, CarId = has car
        public float SAVE_CurGas = 0;                                 // Current gas
        public float SAVE_CurDamage = 0;                              // Current damage
        public Vector3 SAVE_CarWorldPos;                             // Only for last car, when using car logout or loading
        public float SAVE_CarRotateY;                                // Only for last car, when using car logout or loading
        public List<A_ItemData> SAVE_STORAGE;                         // Inventory data variables
        public List<A_ItemData> SAVE_UPGRADES;                        // Inventory data variables

        [Header("Setup")]
        public Transform Slot;
        public GameObject GO_SignActiveVehicle;

        [Header("- Lock/Unlock")]
        public bool _unlocked;
        public bool _requireUnlock;
        public A_InteractBuild _requiredScript;

        [Header("Vehicle Data")]
        public bool Active;
        public GameObject VehicleGO;
        public A_VehicleMain VehicleScript;
    }
}
