/*
 * Where a ray starts; the members match A_Game.BuildingRayOrigin, with MidScreen at 0 in both.
 */
using UnityEngine;
using UnityEngine.UI;
using A_Core;
using A_Game;
using static UnityEngine.GraphicsBuffer;

public enum RayOrigin
{
    MidScreen,
    MousePosition,
}
