/*
 * In edit mode as well as play mode, ticking _run runs one batch that calls
 * GAME_SETUP.CreateRandomStorageContent _count times on SOURCE._data. This collects A_ItemData
 * entries in RESULT. Entries that share the same AID_ITEM_DATA are merged by summing their
 * AID_Units. Each merged item is logged by its system name, or by its prefab name when that name
 * is empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [ExecuteInEditMode]
    public class A_Dev_RandomSpawnStorageItems : MonoBehaviour
    {
        public SO_GameSetup GAME_SETUP;
        public SO_RandomStorage SOURCE;
        public bool _run;
        public int _count = 10;

        List<A_ItemData> RESULT = new List<A_ItemData>();
        List<A_ItemData> RESULT_FIX = new List<A_ItemData>();

        void Update()
        {
            if (_run)
            {
                _run = false;
                RESULT.Clear();
                RESULT_FIX.Clear();
                DoIt();
            }
        }

        void DoIt()
        {
            for (int i = 0; i < _count; i++)
            {
                GAME_SETUP.CreateRandomStorageContent(null, SOURCE._data, RESULT);
            }

            foreach (A_ItemData item in RESULT)
            {
                bool exist = false; 
                foreach (A_ItemData item2 in RESULT_FIX)
                {
                    // Matching compares AID_ITEM_DATA references. The first entry for each key is
                    // itself placed in RESULT_FIX.
                    if(item.AID_ITEM_DATA == item2.AID_ITEM_DATA)
                    {
                        exist = true;
                        // The later units are added onto that first RESULT entry, which changes
                        // it. For example, entries with 3 and 2 units leave the first one holding
                        // 5.
                        item2.AID_Units += item.AID_Units;
                        break; 
                    }
                }

                if (exist == false)
                {
                    RESULT_FIX.Add(item);
                }
            }

            Debug.Log("-- FIND IN " + _count + " " + SOURCE.name + " -----------");
            foreach (A_ItemData item in RESULT_FIX)
            {
                if(item.AID_sysName != "")
                {
                    Debug.Log(item.AID_sysName + " " + item.AID_Units);
                }

                // An empty system name falls back to the prefab name of the item data, so
                // AID_ITEM_DATA.Prefab must be set.
                if(item.AID_sysName == "")
                {
                    Debug.Log(item.AID_ITEM_DATA.Prefab.name + " " + item.AID_Units);
                }
            }
        }
    }
}
