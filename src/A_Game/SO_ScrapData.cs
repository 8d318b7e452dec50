/*
 * Scrap yield asset holding a random storage table and, under the "OR" header, a fixed list of
 * scrap items as the alternative.
 */
using UnityEngine;
using System.Collections.Generic;
namespace A_Game
{
    [CreateAssetMenu (fileName = "SCRAP_", menuName = "GAME Scriptable Objects/Scrap Data", order = 1)]
    public class SO_ScrapData : ScriptableObject
    {
        public SO_RandomStorage _randomStorageData;

        [Header("OR")]
        public List<_wo_interact_required_item> _scrapItems = new List<_wo_interact_required_item>();
    }
}
