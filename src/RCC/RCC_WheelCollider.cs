// The game's own half of RCC_WheelCollider (the stock half stands in stubs/RCC/): the terrain the
// wheel drives on, handed over by A_GameCore, and whether it grips harder (off the streamed terrain).
using UnityEngine;
using A_Game;

public partial class RCC_WheelCollider
{
    public A_GameCore GAME_CORE;
    public Terrain GAME_Terrain;
    public bool GAME_ExtraFriction;

    public void SetTerrainData(A_GameCore core, Terrain terrain, bool extraFriction)
    {
        GAME_CORE = core;
        GAME_Terrain = terrain;
        GAME_ExtraFriction = extraFriction;
    }
}
