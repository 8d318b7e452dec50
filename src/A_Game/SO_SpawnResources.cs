/*
 * Asset holding the possible items list that SO_RandomStorage groups reference through their
 * resource field.
 */
using UnityEngine;
using System.Collections.Generic;

namespace A_Game
{
    [CreateAssetMenu (fileName = "SPAWN_RESOURCES_", menuName = "GAME Scriptable Objects/Spawn Resources", order = 1)]
    public class SO_SpawnResources : ScriptableObject
    {
        public List<_wo_interact_required_item> _posibleItems = new List<_wo_interact_required_item>();
    }
}
