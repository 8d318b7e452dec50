// Stand-in for the FlatKit asset's fog image effect (third-party, not in this repository): a
// component that is switched on and off and renders nothing.
using UnityEngine;

namespace FlatKit
{
    public class FogImageEffect : MonoBehaviour { }
}
