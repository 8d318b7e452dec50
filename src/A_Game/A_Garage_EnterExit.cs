/*
 * Enter passes this component to the garage of the core from RenroRix_tool_vars.GetCore(), not the
 * CORE field.
 */
using UnityEngine;
using UnityEngine.Events;
namespace A_Game
{
    public class A_Garage_EnterExit : MonoBehaviour
    {
        [Header("Setup")]
        public A_GameCore CORE;
        public Transform ExitPoint;
        public Transform ExitCarPoint;
        public void Enter()
        {
            RenroRix_tool_vars.GetCore().GARAGE.EnterGarage(this);
        }
    }
}
