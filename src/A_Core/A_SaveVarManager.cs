/*
 * Lists variants for saved values. The first two enums share names and order, so a cast between
 * them keeps Type_A as Type_A.
 */
using UnityEngine;
using A_Core;
using A_Game;

namespace A_Core
{
    public enum A_SavedVarsNextTypes
    {
        None, Type_A, Type_B,
    }
}

namespace A_Game
{
    public enum A_ItemSavedNextValuesTypes
    {
        None, Type_A, Type_B,
    }

    public enum A_PlayerNextValuesTypes
    {
        None, ScenarioSeed, ScenarioTakeItem, DynamicMMWorldSeed,
    }
}
