/*
 * Building piece kinds as bit flags, plus the point a build ray starts from.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using A_Core;

/// <summary>
/// Powers of two let kinds combine: Wall | Door is 68 and HasFlag finds either; no member names 0.
/// </summary>
[System.Flags]
public enum BuildingType
{
    Foundation = 1,
    Pillar = 2,
    Wall = 4,
    Ceiling = 8,
    Stairs = 16,
    Props = 32,
    Door = 64,
    WallProps = 128,
    Roof = 256,
    RoofDetails = 512,
    Window = 1024,
    Pole = 2048,
    FreePlaceProps = 4096,
    Raft_Core = 8192,
    Raft_Foundation = 16384,
    Raft_Props = 32768,
}

namespace A_Game
{
    public enum BuildingRayOrigin
    {
        MidScreen,
        MousePosition,
    }

}
