/*
 * Names input keys and the kinds of inventory screen or container. Values are implicit, so none
 * and NotSet sit at 0 and are the defaults of unset fields.
 */
using UnityEngine;
using A_Core;

namespace A_Game
{
    public enum _input_key
    {
        none,
        primary, secondary, 
        attack, mouse_click,
        secondary2, secondary3,
    }

    public enum _inventoryType
    {
        NotSet,
        BackPack, StorageBox,
        Trader, GlobalResource,
        Bank, WeaponsList,
        Garage, Craft,
        MailBox, BuyBack,
        PlayerStats, ArmorsList,
        TravelMap, SurviveGuide,
        CraftRewards, WorldMap,
        PlayerCollectibles, PlayerPerks,
    }
}
