/*
 * Option sets for sky, clouds, moon, stars, fog, reflections and color output. Values are
 * implicit, so each enum's first member is 0 and is the default for an unset field.
 */
using UnityEngine;
using A_Core;
using A_Game;

public enum TOD_AmbientType
{
    None, Color, Gradient, Spherical
}

public enum TOD_CloudQualityType
{
    Low, Medium, High
}

public enum TOD_MoonPositionType
{
    OppositeToSun, Realistic
}

public enum TOD_ReflectionType
{
    None, Cubemap
}

public enum TOD_SkyQualityType
{
    PerVertex, PerPixel
}

public enum TOD_StarQualityType
{
    Low, Medium, High
}

public enum TOD_StarsPositionType
{
    Static, Rotating
}

public enum TOD_FogType
{
    None, Atmosphere, Directional, Gradient
}

public enum TOD_MeshQualityType
{
    Low, Medium, High
}

public enum TOD_ColorOutputType
{
    Raw, Dithered
}

/// <summary>
/// Auto leads both color enums, so unset fields of either choose Auto.
/// </summary>
public enum TOD_ColorRangeType
{
    Auto, HDR, LDR
}

public enum TOD_ColorSpaceType
{
    Auto, Linear, Gamma
}
