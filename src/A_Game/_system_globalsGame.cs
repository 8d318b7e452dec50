/*
 * Groups enemy AI categories, enemy weapons, confirmation prompts and factions, all with implicit
 * values starting at 0.
 */
using System;
using UnityEngine;
using A_Core;

namespace A_Game
{
    [System.Serializable]
    public enum A_EnemyAiType
    {
        Humanoid, Zombie, Animal, ZombieBoss
    }

    [System.Serializable]
    public enum A_EnemyAiSpecificType
    {
        None, Wolf, Bear
    }

    [System.Serializable]
    public enum A_EnemyAiWeaponType
    {
        Melle, Pistol, Rifle
    }
    
    /// <summary>
    /// Same names in the same order as A_ZoneTriggerMessageType, so a cast between the two maps
    /// SellCar to SellCar.
    /// </summary>
    [System.Serializable]
    public enum A_ConfirmNotifyType
    {
        None, SellCar, StoreCar, ScrapCar, DeliveryCarTruck
    }

    public enum _faction
    {
        None, Home, 
        Forest, Snow, Desert, 
        Forest_RewardFaction
    }
}
