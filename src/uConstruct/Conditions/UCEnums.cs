/*
 * Detection shapes for conditions, raycast or sphere, and terrain changes, either clearing details
 * or flattening height.
 */
using UnityEngine;
using uConstruct.Core;
using uConstruct.Core.Conditions;

namespace uConstruct.Conditions
{
    public enum DetectionType
    {
        Raycast,
        Sphere
    }

    public enum TerrainModificationType
    {
        ClearDetails,
        FlattenHeight
    }
}
