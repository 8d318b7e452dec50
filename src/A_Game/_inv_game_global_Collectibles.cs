/*
 * Lists collectible and challenge goals and the two goal kinds. All values are implicit, so each
 * member's number is its position in the list.
 */
using UnityEngine;
using A_Core;
using A_Game;

namespace A_Game
{
    /// <summary>
    /// Tiers of one goal are not adjacent: Kill_Any_T1 is 2 but Kill_Any_T2 is 30, and
    /// Kill_AssaultRifle_T1 is 62. A tier therefore cannot be found by adding to its T1 value.
    /// </summary>
    public enum _collectibles
    {
        None, Headshot_T1, Kill_Any_T1,
        Kill_Pistol_T1, Kill_Shotgun_T1, Kill_Rifle_T1,
        Kill_Crossbow_T1, Kill_WithCar, Animal_Kill_Any,
        Animal_Kill_Wolf, Animal_Kill_Bear, Animal_Kill_Zombie,
        Animal_Kill_Humanoid, ScrapItems, ScrapVehicles,
        CraftAny, GetAny, GetHemp,
        RepairCar, Explore_FindKostels, LootSuplyDrops_MCPO,
        Loot_AnyAnimal, Loot_AnyHumanoid, Loot_AnyZombie,
        Loot_Raider, Loot_Survivor, Loot_Wolf,
        Loot_Bear, Loot_Zombie, Loot_ZombieBoss,
        Kill_Any_T2, Kill_Any_T3, Kill_Any_T4,
        Animal_Kill_ZombieBoss, Explore_FindGastations, Liberate_AnyOutpost_T1,
        Liberate_RaiderOutpost_T1, Liberate_ZombieOutpost_T1, DeliveryCarsTruck,
        Kill_Pistol_T2,  Kill_Pistol_T3,  Kill_Pistol_T4,
        Kill_Shotgun_T2, Kill_Shotgun_T3, Kill_Shotgun_T4,
        Kill_Rifle_T2,   Kill_Rifle_T3,   Kill_Rifle_T4,
        Kill_Crossbow_T2,Kill_Crossbow_T3,Kill_Crossbow_T4,
        Headshot_T2,     Headshot_T3,     Headshot_T4,
        Explore_Garage, Explore_Watchtowers, Explore_Junkyards,
        Get_Mushrooms, Get_DuckTape, 
        Liberate_AnyOutpost_T2, Liberate_RaiderOutpost_T2, Liberate_ZombieOutpost_T2,
        /// <summary>
        /// Kill_AssaultRifle_T4 is 65. Earlier numbers stay put only if new members go after it; an
        /// insertion higher up shifts every later value, so any saved integer would then name
        /// another goal.
        /// </summary>
        Kill_AssaultRifle_T1,Kill_AssaultRifle_T2,Kill_AssaultRifle_T3,Kill_AssaultRifle_T4,
    }

    public enum _collectiblesTypes 
    {
        Challenge, Collectible
    }
}
