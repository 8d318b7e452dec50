/*
 * Asset listing named groups, each pairing a spawn-resource set with an enemy flag and a chance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace A_Game
{
    [System.Serializable]
    public class _randomStorageData
    {
        public string groupName;
        public bool _itsEnemy;
        public SO_SpawnResources _resources;
        /// <summary>
        /// The Range of 0.1 to 100 limits only the inspector slider; code can still assign values
        /// outside it. The default is 10.
        /// </summary>
        [Range(0.1f, 100)]
        public float _chance = 10;
    }

    [CreateAssetMenu (fileName = "STORAGE_", menuName = "GAME Scriptable Objects/Random Storage Data", order = 1)]
    public class SO_RandomStorage : ScriptableObject
    {
        public List<_randomStorageData> _data = new List<_randomStorageData>();
    }
}
