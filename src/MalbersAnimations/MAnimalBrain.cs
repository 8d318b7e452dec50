// The game's own half of MAnimalBrain (the stock half stands in stubs/MalbersAnimations/): whether
// the creature keeps to a main waypoint; creatures spawned as drivers get none (A_SpawnEnemy).
namespace MalbersAnimations.Controller.AI
{
    public partial class MAnimalBrain
    {
        public bool haveMainWP = true;
    }
}
