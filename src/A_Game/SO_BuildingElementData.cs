/*
 * Holds one building element's list of required items, which starts empty when the asset is
 * created.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu(fileName = "BUILD_", menuName = "GAME Scriptable Objects/Building Element Resources", order = 1)]
    public class SO_BuildingElementData : ScriptableObject
    {
        public List<_wo_interact_required_item> _resource = new List<_wo_interact_required_item>();
    }
}
