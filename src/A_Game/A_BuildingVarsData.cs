/*
 * Serializable building configuration: each BuildingSlot is a named category with an icon and an
 * array of BuildingVars. Each BuildingVars pairs a name and icon with a prefab and item data.
 */
using System;
using UnityEngine;
using static A_Core_Logic;

namespace A_Game
{
    // ---- CONFIGURATION DATA ----

    [Serializable]
    public class BuildingSlot
    {
        public string categoryName = "Unnamed";
        public Sprite categoryIcon;
        public BuildingVars[] buildings;
    }

    [Serializable]
    public class BuildingVars
    {
        public string _name;
        public Sprite _ico;
        public GameObject _prefab;
        public SO_Item_Data ITEM;
        public int _storedLastPreviewID = -1;
    }



}
