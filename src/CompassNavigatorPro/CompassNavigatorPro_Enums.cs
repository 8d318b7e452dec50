/*
 * Options for the compass bar: when a point's title shows, how world angles map onto the bar's
 * width, and the visual style.
 */
using UnityEngine;

namespace CompassNavigatorPro
{
    /// <summary>
    /// The explicit values 0 and 1 keep each option's integer fixed even if the members are
    /// reordered, and OnlyWhenVisited is the default.
    /// </summary>
    public enum TITLE_VISIBILITY
    {
        OnlyWhenVisited = 0,
        Always = 1
    }

    /// <summary>
    /// How the target markers are wrapped around the compass bar.
    /// </summary>
    public enum WORLD_MAPPING_MODE
    {
        /// <summary>
        /// The width of the compass translates directly into degrees, where every pixel represents 1 degree
        /// </summary>
        LimitedToBarWidth = 0, 

        /// <summary>
        /// The width of the compass is based off on a calculation of the camera viw angle combined with the cross screen split.
        /// The degree range is derived from the actual value of the fustum angle.
        /// </summary>
        CameraFustrum = 1,

        /// <summary>
        /// The full 180 in degrees of the compass size the target is mapped to its angle on the compass.
        /// </summary>
        Full180Degrees = 2
    }

    /// <summary>
    /// Holds a single member, DalleRex, which is therefore also the zero default.
    /// </summary>
    public enum COMPASS_STYLE
    {
        DalleRex = 0
    }
}
