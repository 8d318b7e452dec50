/*
 * Options for graphics, clock format, water and antialiasing, each closed by NumberOfTypes, which
 * equals the count of real options.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using A_Core;
using A_Game;

namespace A_Core
{
    /// <summary>
    /// Here NumberOfTypes is 4, one past ULTRA at 3.
    /// </summary>
    public enum A_UI_EmumGraphic
    {
        LOW, NORMAL, HIGHT, ULTRA,
        NumberOfTypes,
    }

    public enum A_UI_EmumHoursFormat
    {
        Hours_24,
        Hours_12,
        NumberOfTypes,
    }

    public enum A_UI_EmumWater
    {
        DISABLED = -1,
        NORMAL, HIGHT,
        NumberOfTypes,
    }

    public enum A_UI_EmumAA
    {
        OFF, NORMAL, HIGHT,
        NumberOfTypes,
    }
}
