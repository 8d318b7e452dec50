// Stand-in for the Aura 2 volumetric lighting asset (third-party, not in this repository): its
// camera, light and volume components are switched on and off and render nothing.
using UnityEngine;

namespace Aura2API
{
    public class AuraCamera : MonoBehaviour { }

    public class AuraLight : MonoBehaviour { }

    public class AuraVolume : MonoBehaviour { }
}
