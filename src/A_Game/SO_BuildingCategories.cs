/*
 * The building categories of each building mode: houses, survival pieces, flora and the raft.
 * A_BuildingSystem picks one array by the mode and lists its categories.
 */
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu(fileName = "A_GAME_BUILDING_CATEGORIES", menuName = "GAME Scriptable Objects/Game Building Categories", order = 1)]
    public class SO_BuildingCategories : ScriptableObject
    {
        public BuildingSlot[] buildingsCategories = new BuildingSlot[0];
        public BuildingSlot[] buildingsCategoriesSurvive = new BuildingSlot[0];
        public BuildingSlot[] buildingsCategoriesFlora = new BuildingSlot[0];
        public BuildingSlot[] buildingsCategoriesRaft = new BuildingSlot[0];
    }
}
