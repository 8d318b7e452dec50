// Stand-in for the TileWorldCreator asset (third-party, not in this repository): the two types that
// the interfaces in src/TileWorld/TileWorldEnums.cs take as parameters; nothing generates maps.
using UnityEngine;

namespace TileWorld
{
    public class TileWorldConfiguration : ScriptableObject { }

    public class TileWorldCreator : MonoBehaviour { }
}
