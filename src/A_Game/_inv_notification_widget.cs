/*
 * Lists what a notification reports and where a granted perk came from. none and Item are 0, so
 * they are the defaults for unset fields.
 */
using UnityEngine;
using UnityEngine.UI;
using A_Core;

namespace A_Game
{
    public enum A_notifyTypePerkType
    {
        none, fromPlayerLV, fromSupplyDrop, fromLiberateOutpost, fromCleanCave, fromDeliveryCar
    }

    public enum A_notifyType 
    {
        Item, Exp, Skill, Credits, AquirePerks, 
        Collectibles, Explore, Challenge, SupplyDrop, NotingLoot,
        POI_AttackStart, POI_AttackEnd
    }
}
