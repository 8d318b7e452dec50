/*
 * Logs an error on every frame in which the _liquid chosen in the inspector differs from the
 * assigned ITEM's _liquid.
 */
using UnityEngine;

namespace A_Game
{
    public class A_Dev_TestLiquid : MonoBehaviour
    {
        public A_Item ITEM;
        public _liquidType _liquid;

        void Start()
        {
            
        }

        void Update()
        {
            if(_liquid != ITEM._liquid)
            {
                Debug.LogError("?");
            }
        }
    }
}
