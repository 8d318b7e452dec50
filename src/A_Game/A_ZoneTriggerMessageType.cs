/*
 * Names the messages a zone trigger can carry; None is 0, the default for unset fields.
 */
using UnityEngine;

namespace A_Game
{
    [System.Serializable]
    public enum A_ZoneTriggerMessageType
    {
        None, SellCar, StoreCar, ScrapCar, DeliveryCarTruck
    }
}
