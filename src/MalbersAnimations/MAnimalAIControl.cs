// The game's own half of MAnimalAIControl (the stock half stands in stubs/MalbersAnimations/): the
// game's way to hand a spawned creature its first target (A_SpawnEnemy, A_SpawnResourcesTrigger).
using UnityEngine;

namespace MalbersAnimations.Controller.AI
{
    public partial class MAnimalAIControl
    {
        public void A_gameSetTarget(Transform target)
        {
            SetTarget(target);
        }
    }
}
