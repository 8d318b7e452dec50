/*
 * In edit mode as well as play mode, ticking _run runs one batch that calls
 * GAME_SETUP.CreateRandomSpawnResources _count times on SOURCE._data. Every generated entry is
 * collected in RESULT. The entries are then tallied by GameObject name and one log line is written
 * per name with its count. The flag resets itself, so each tick gives exactly one batch.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [ExecuteInEditMode]
    public class A_Dev_RandomResourcesSpawn : MonoBehaviour
    {
        public SO_GameSetup GAME_SETUP;
        public SO_RandomStorage SOURCE;
        public bool _run;
        public int _count = 10;

        /// <summary>
        /// Both lists are cleared before each batch, so counts from an earlier run never carry
        /// over.
        /// </summary>
        List<_spawnResourcesList> RESULT = new List<_spawnResourcesList>();
        List<A_Dev_RandomResourcesSpawnData> RESULT_FIX = new List<A_Dev_RandomResourcesSpawnData>(); 

        void Update()
        {
            if(_run)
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
                GAME_SETUP.CreateRandomSpawnResources(null, SOURCE._data, RESULT, false);
            }

            foreach (_spawnResourcesList item in RESULT)
            {
                bool exist = false; 
                foreach (A_Dev_RandomResourcesSpawnData item2 in RESULT_FIX)
                {
                    // Entries are grouped by GameObject name, not by reference. Two different
                    // objects with the same name share one count.
                    if(item.go.name == item2.GO.name)
                    {
                        exist = true;
                        item2.UNITS++;
                        break; 
                    }
                }

                if(exist == false)
                {
                    A_Dev_RandomResourcesSpawnData DATA = new A_Dev_RandomResourcesSpawnData(); 
                    DATA.GO = item.go;
                    // UNITS counts entries, not any amount stored in them. Five entries for one
                    // name log as 5.
                    DATA.UNITS = 1;
                    RESULT_FIX.Add(DATA);
                }
            }

            Debug.Log("-- FIND IN " + _count + " " + SOURCE.name + " -----------");
            foreach (A_Dev_RandomResourcesSpawnData item in RESULT_FIX)
            {
                Debug.Log(item.GO.name + " " + item.UNITS);
            }
        }

        /// <summary>
        /// Holds one tally row: the first GameObject seen for a name and how many entries had that
        /// name.
        /// </summary>
        class A_Dev_RandomResourcesSpawnData
        {
            public GameObject GO;
            public int UNITS;
        }
    }
}
