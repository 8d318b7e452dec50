/*
 * Kinds of settings slider; NumberOfTypes is 14, counting NOT_SET at 0 through FOV at 13.
 */
using UnityEngine;
using UnityEngine.UI;
using A_Core;

namespace A_Core
{ 
    public enum A_UI_SliderType 
    {   NOT_SET, 
        GRAPHIC, LANGUAGE, 
        SHADOWS, WATER,
        MASTER_VOLUME, MUSIC_VOLUME,
        AMBIENT_VOLUME, CONTROL_METHOD,
        HOURS_FORMAT , ANTIALIAING,
        MOUSE_SENSITIVITY, FOG_DISTANCE,
        FOV,
        NumberOfTypes
    }
}
