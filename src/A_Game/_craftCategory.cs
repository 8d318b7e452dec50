/*
 * Lists crafting categories with implicit values, Survive at 0 through SpecialCraft at 12, so
 * Survive is the default.
 */
using UnityEngine;
using A_Core;

namespace A_Game
{
    public enum _craftCategory
    {
        Survive, Food, 
        WorkBench,Weapons,  
        Ammo,TanningRack, 
        MeltingFurnace, WorkBenchBlueprints,
        WorkBenchWoodworking, StonecutterTable, 
        CarMechanic, RewardSpecial, 
        SpecialCraft
    }
}
