/*
 * Stores a building stamp asset: an offset, a size, a file name and a raw byte payload.
 */
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu(fileName = "BuildingStamp", menuName = "GAME Scriptable Objects/ New BS ", order = 1)]
    public class SO_BS_PresetData : ScriptableObject
    {
        public Vector3 Offset;
        public Vector3 Size;
        public string FileName;
        public byte[] byteArray;
    }
}
