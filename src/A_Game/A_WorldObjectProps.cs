/*
 * Serializable data holders with no behaviour. One is a record of an object to respawn, with its
 * interactable and timing. Another is the saved state of a world object: its IDs, pose, building,
 * dropped and raft flags, contents, durability and liquid capacity. The last holds the world ID
 * and position of a cut tree. Because they are serializable, Unity can show them in the inspector
 * and nest them in other serialized data.
 */
using _Functions;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [System.Serializable]
    public class A_RespawnWorldObject
    {
        public GameObject Root;
        public vp_Interactable INTERACT;

        public float StartTime;
        public float WaitTime;
    }

    [System.Serializable]
    public class A_WorldObjectProps
    {
        #region SAVE base
        [Header("Saved Base")]
        public int SAVE_WORLD_ID = 0;
        public string SAVE_ID = "0";
        public string SAVE_World_PosID;

        public Vector3 SAVE_pos;
        public Quaternion SAVE_rot;

        public bool SAVE_itsBuildingProps;
        public bool SAVE_itsDropedProps;
        public bool SAVE_itsRaftProps;
        #endregion
        #region SAVE World Objects
        [Header("Saved World Props")]
        public bool SAVE_done;

        public List<A_ItemData> SAVE_data = new List<A_ItemData>();
        public int SAVE_Units;

        public float SAVE_Durability;

        public float SAVE_CurCapacity;
        public float SAVE_MaxCapacity;
        public _liquidType SAVE_liquid;
        #endregion

        [Header("Static")]
        public GameObject _root;
    }

    [System.Serializable]
    public class A_WorldCutTrees
    {
        public int TREE_WorldID = 1;
        public Vector3 TREE_POS;
    }
}
