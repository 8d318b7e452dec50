/*
 * Playback states, with None, value 0, as the default of MStatus.
 */
using UnityEngine;

namespace MalbersAnimations
{
    public enum MStatus { None, Prepared, Playing, Completed, Interrupted}
}
