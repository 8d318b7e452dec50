// The game's own half of CompassProPOI (the stock half stands in stubs/CompassNavigatorPro/): the
// game core it reports to, whether it marks an enemy (SO_Waypoints), and Hide, which A_VehicleMain
// sets while the car's point should stay off the compass (garage slot inactive, player driving).
using A_Game;

namespace CompassNavigatorPro
{
    public partial class CompassProPOI
    {
        public A_GameCore CORE;
        public bool itsEnemy;
        public bool Hide;
    }
}
