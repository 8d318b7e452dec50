// The game's own half of RCC_AICarController (the stock half stands in stubs/RCC/): whether the AI
// car chases its target or drives a path, whether a driver sits in it, whether the player drives
// it, and stopping it (A_VehicleAI, when its driver gets out to fight).
using UnityEngine;

public partial class RCC_AICarController
{
    public enum AIType { Path, ChaseTarget }

    public AIType _AIType = AIType.Path;
    public bool _haveDriver = true;
    public bool _drivePlayer;

    public void Stop()
    {
        RCC_CarControllerV3 car = carController;
        if (car == null) return;
        car.throttleInput = car.steerInput = 0f;
        car.brakeInput = 1f;
    }
}
