/*
 * Curve shapes and what follows a loop; EaseInAndOut and Continue are 0, the defaults.
 */
using UnityEngine;
using Tayx.Graphy.Audio;
using A_Core;

namespace A_Game
{
    public enum CPC_ECurveType
    {
        EaseInAndOut,
        Linear,
        Custom
    }

    public enum CPC_EAfterLoop
    {
        Continue,
        Stop
    }
}
