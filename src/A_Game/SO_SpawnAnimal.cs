/*
 * Asset holding a list of animal spawn entries, each with an AI type, a prefab, a spawn chance and
 * a count range.
 */
using UnityEngine;
using System.Collections.Generic;

namespace A_Game
{
    [System.Serializable]
    public class A_spawnAnimal
    {
        public string name;
        public A_EnemyAiType TYPE;
        public GameObject _prefabs;
        [Range(0, 100)]
        public float _chance = 25;
        /// <summary>
        /// _min and _max default to 1 and 10; each Range bounds only its own slider, so nothing
        /// here keeps _min at or below _max.
        /// </summary>
        [Range(0, 100)]
        public int _min = 1;
        [Range(0, 100)]
        public int _max = 10;
    }

    [CreateAssetMenu (fileName = "SPAWN_ANIMALS_", menuName = "GAME Scriptable Objects/Spawn Animals", order = 1)]
    public class SO_SpawnAnimal : ScriptableObject
    {
        public List<A_spawnAnimal> DATA = new List<A_spawnAnimal>();
    }
}
