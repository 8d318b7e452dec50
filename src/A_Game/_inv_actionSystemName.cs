/*
 * Names inventory actions; Scrap is 0, so an unset action field reads as Scrap.
 */
using UnityEngine;
using A_Core;

namespace A_Game
{
    public enum _inv_actionSystemName
    {
        Scrap, Pickup,
        Drop, Eat,
        Drink, Equip,
        PikcUpAmmunition, Craft,
        Use, UnEquip,
        Empty, Sleep,
        Acquire, Repair,
        FillWith,
    }
}
