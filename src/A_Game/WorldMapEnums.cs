/*
 * Enumerations for the world map: reputation levels, map icon kinds, and point-of-interest main
 * types and subtypes. In each one, the first member has value 0 and is the default for its type.
 */
using UnityEngine;

namespace A_Game
{
    /// <summary>
    /// Values follow declaration order, from Exalted at 0 to Hated at 7, so comparing them as
    /// integers orders them as listed.
    /// </summary>
    public enum _reputation
    {
        Exalted,
        Revered,
        Honored,
        Friendly,
        Neutral,
        Unfriendly,
        Hostile,
        Hated
    }

    public enum _worldMapIconType
    {
        Default,
        POI,
        Garage,
        Kostel,
        Cave,
        Mine,
        RevivePoint,
        BuildingArea,
        BuildingArea_Home103,
        Watchtower,
        MCPO_Point,
        GasStation,
        Quest,
        Outpost,
        Junkyard,
        ForQuest_NotSAVE,
        WaterSource,
        EnergySource,
        FoodSource,
        FuelSource,
        MaterialsSource,
        AmmoSource,
        MedsSource,
        BedsSource
    }

    public enum _worldPOIMainType
    {
        None,
        Base,
        Outpost_Raiders,
        MCPO_Point,
        Watchtower,
        GasStation,
        Outpost_Zombie,
        Resources
    }

    public enum _worldPOIType
    {
        None,
        Home103,
        Next_Build,
        Next_Hide
    }
}
