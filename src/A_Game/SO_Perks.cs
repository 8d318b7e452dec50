/*
 * Inspector-created asset describing one perk: the item tied to it, its perk identifier, its
 * repeat limit and cost, and parent and child links that chain perks.
 */
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu (fileName = "A_PERKS_", menuName = "GAME Scriptable Objects/GAME Perks", order = 1)]
    public class SO_Perks : ScriptableObject
    {
        public SO_Item_Data PERK_ITEM;

        public _perks PERKS;
        public int PERKS_ID; 

        [Range(1, 100)]
        public int MaxRepeat = 1;
        public bool CanRepeat;

        [Range(1, 100)]
        public int Cost = 1;

        public SO_Perks Parent;
        public SO_Perks Child;
    }
}
