// The game's own half of RCC_CarControllerV3 (the stock half stands in stubs/RCC/): its damage
// from 0 to 100, the gate that lets the player's car start only once the player sits in it, and
// leaving the car.
using UnityEngine;

public partial class RCC_CarControllerV3
{
    // 0 = sound, 100 = broken (A_Garage.SetStartCar: "BROKEN AND NO GAS"); a repair clears it.
    public float GAME_CurDamage;
    // Cleared when the player gets in (A_PlayerInteract.EnterVehicle), set again once seated.
    public bool GAME_CanStartEngine = true;

    partial void GAME_CanStart(ref bool canStart)
    {
        canStart = canStart && GAME_CanStartEngine && GAME_CurDamage < 100f;
    }

    partial void GAME_Repaired()
    {
        GAME_CurDamage = 0f;
    }

    public void ExitVehicle()
    {
        KillEngine();
        throttleInput = steerInput = brakeInput = 0f;
        handbrakeInput = 1f;
    }
}
