/*
 * Holds crafting recipe item assets grouped by the station that crafts them. The headers only lay
 * out the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu(fileName = "A_GAME_BLUEPRINTS", menuName = "GAME Scriptable Objects/GameBlueprints", order = 1)]
    public class SO_Blueprints : ScriptableObject
    {
        /// <summary>
        /// Two stacked headers: a section title followed by the label of the first station.
        /// </summary>
        [Header("Crafting Recipes")]
        [Header("- Survive")]
        public List<SO_Item_Data> Blueprints_Survive;


        [Header("- WorkBench")]
        public List<SO_Item_Data> Blueprints_WorkBench;
        public List<SO_Item_Data> Blueprints_WorkBenchBlueprints;
        public List<SO_Item_Data> Blueprints_WorkBenchWoodworking;

        /// <summary>
        /// Cooking recipes are split into three lists, one per meal size.
        /// </summary>
        [Header("-- Cooking")]
        public List<SO_Item_Data> Blueprints_Food_Small;
        public List<SO_Item_Data> Blueprints_Food_Normal;
        public List<SO_Item_Data> Blueprints_Food_Big;

        [Header("- Tanning Rack")]
        public List<SO_Item_Data> Blueprints_TanningRack;

        [Header("- MeltingFurnace")]
        public List<SO_Item_Data> Blueprints_MeltingFurnace;

        [Header("- StonnecuterTable")]
        public List<SO_Item_Data> Blueprints_StonecutterTable;

        [Header("- Car Mechanic")]
        public List<SO_Item_Data> Blueprints_CarMechanic;

    }
}
