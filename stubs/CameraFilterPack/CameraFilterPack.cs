// Stand-in for the Camera Filter Pack asset (third-party, not in this repository): the two camera
// filters the game switches on and off under water; they render nothing.
using UnityEngine;

public class CameraFilterPack_AAA_WaterDrop : MonoBehaviour { }

public class CameraFilterPack_Distortion_Wave_Horizontal : MonoBehaviour { }
