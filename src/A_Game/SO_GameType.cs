/*
 * Keeps the launch settings for several titles in one asset. There are five blocks, with the
 * prefixes AW, D4S, AQ, IS and SW. Each block has the same fields: version and save version, a
 * store app ID, name and company, scene names, a world list and a new-game spawn position. It also
 * holds water levels, spawn-rate multipliers, four feature toggles, and logo and loading art. The
 * type has no methods, and nothing links one block's values to another's. Adding a setting means
 * adding the same field under every prefix to keep the blocks aligned.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace A_Game
{
    [CreateAssetMenu(fileName = "A_GAME_TYPE", menuName = "GAME Scriptable Objects/GameType", order = 1)]
    public class SO_GameType : ScriptableObject
    {
        // GAME SETTINGS
        /////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        // Among Walls
        [Header("Among Walls")]
        [Header("----------------------------")]
        public string AW_Version;
        /// <summary>
        /// Integer kept separate from the AW_Version display string.
        /// </summary>
        public int AW_SaveVersion;
        /// <summary>
        /// Store app ID as text; the AW and D4S blocks start with a text value, while the AQ, IS
        /// and SW blocks start at "0".
        /// </summary>
        public string AW_SteamID = "STEAM_APP_ID";
        public string AW_Name;
        public string AW_Company;
        /// <summary>
        /// Scene names and world assets for this block; both are filled in the inspector.
        /// </summary>
        public string[] ScenesAmongWalls;
        public List<SO_GameWorlds> GameMainWorldsAmongWalls;
        /// <summary>
        /// New-game spawn position in world coordinates; AQ, IS and SW share this default, and D4S
        /// uses its own.
        /// </summary>
        public Vector3 AW_PL_POS_newGame = new Vector3(10,53,10);
        [Range(-100, 300)]
        public float AW_Weather_waterLv = 42;
        [Range(-100, 300)]
        public float AW_Weather_deepWaterLv = 22;
        [Range(0.01f, 3f)]
        public float AW_RandomSpawnLootRate = 1;
        [Range(0.01f, 3f)]
        public float AW_RandomSpawnResourcesRate = 1;
        /// <summary>
        /// Each block has its own copy of these four toggles, so switching a feature for one prefix
        /// leaves the others unchanged.
        /// </summary>
        public bool AW_usecars;
        public bool AW_useBodyWarm;
        public bool AW_useChladPostih;
        public bool AW_useHorkoPostih;
        [Header(" - Logos")]
        public Sprite AW_GameLogo_Color;
        public Sprite AW_GameLogo_BW;
        public Sprite AW_GameLogo_Picto;
        /// <summary>
        /// Loading-screen sprites; the number of entries is free for each block.
        /// </summary>
        public List<Sprite> AW_GameLoadingArts;
        public Sprite AW_GameCretisArt;
        // Among Walls

        [Header("----------------------------")]

        // Drive 4 Survive
        [Header("Drive 4 Survive")]
        public string D4S_Version;
        public int D4S_SaveVersion;
        public string D4S_SteamID = "STEAM_APP_ID";
        public string D4S_Name;
        public string D4S_Company;
        public string[] ScenesDrive4Survive;
        public List<SO_GameWorlds> GameMainWorldsDrive4Survive;
        /// <summary>
        /// Same layout as the AW block; its spawn default is (-1490, 129, 598) instead of (10, 53,
        /// 10).
        /// </summary>
        public Vector3 D4S_PL_POS_newGame = new Vector3(-1490, 129, 598);
        [Range(-100, 300)]
        public float D4S_Weather_waterLv = 42;
        [Range(-100, 300)]
        public float D4S_Weather_deepWaterLv = 22;
        [Range(0.01f, 3f)]
        public float D4S_RandomSpawnLootRate = 1;
        [Range(0.01f, 3f)]
        public float D4S_RandomSpawnResourcesRate = 1;
        public bool D4S_usecars;
        public bool D4S_useBodyWarm;
        public bool D4S_useChladPostih;
        public bool D4S_useHorkoPostih;
        [Header(" - Logos")]
        public Sprite D4S_GameLogo_Color;
        public Sprite D4S_GameLogo_BW;
        public Sprite D4S_GameLogo_Picto;
        public List<Sprite> D4S_GameLoadingArts;
        public Sprite D4S_GameCretisArt;
        // Drive 4 Survive

        
        // Aquage
        [Header("Aquage")]
        [Header("----------------------------")]
        public string AQ_Version;
        public int AQ_SaveVersion;
        public string AQ_SteamID = "0";
        public string AQ_Name;
        public string AQ_Company;
        public string[] ScenesAquage;
        public List<SO_GameWorlds> GameMainWorldsAquage;
        public Vector3 AQ_PL_POS_newGame = new Vector3(10,53,10);
        [Range(-100, 300)]
        public float AQ_Weather_waterLv = 142;
        [Range(-100, 300)]
        public float AQ_Weather_deepWaterLv = 61;
        [Range(0.01f, 3f)]
        public float AQ_RandomSpawnLootRate = 1;
        [Range(0.01f, 3f)]
        public float AQ_RandomSpawnResourcesRate = 1;
        public bool AQ_usecars;
        public bool AQ_useBodyWarm;
        public bool AQ_useChladPostih;
        public bool AQ_useHorkoPostih;
        [Header(" - Logos")]
        public Sprite AQ_GameLogo_Color;
        public Sprite AQ_GameLogo_BW;
        public Sprite AQ_GameLogo_Picto;
        public List<Sprite> AQ_GameLoadingArts;
        public Sprite AQ_GameCretisArt;

        // Island
        [Header("Island")]
        [Header("----------------------------")]
        public string IS_Version;
        /// <summary>
        /// Same fields and defaults as the AQ block under the IS prefix.
        /// </summary>
        public int IS_SaveVersion;
        public string IS_SteamID = "0";
        public string IS_Name;
        public string IS_Company;
        public string[] ScenesIsland;
        public List<SO_GameWorlds> GameMainWorldsIsland;
        public Vector3 IS_PL_POS_newGame = new Vector3(10,53,10);
        [Range(-100, 300)]
        public float IS_Weather_waterLv = 142;
        [Range(-100, 300)]
        public float IS_Weather_deepWaterLv = 61;
        [Range(0.01f, 3f)]
        public float IS_RandomSpawnLootRate = 1;
        [Range(0.01f, 3f)]
        public float IS_RandomSpawnResourcesRate = 1;
        public bool IS_usecars;
        public bool IS_useBodyWarm;
        public bool IS_useChladPostih;
        public bool IS_useHorkoPostih;
        [Header(" - Logos")]
        public Sprite IS_GameLogo_Color;
        public Sprite IS_GameLogo_BW;
        public Sprite IS_GameLogo_Picto;
        public List<Sprite> IS_GameLoadingArts;
        public Sprite IS_GameCretisArt;
        // Island

        // Snow
        [Header("Snow")]
        [Header("----------------------------")]
        public string SW_Version;
        /// <summary>
        /// Same fields and defaults as the AQ block under the SW prefix.
        /// </summary>
        public int SW_SaveVersion;
        public string SW_SteamID = "0";
        public string SW_Name;
        public string SW_Company;
        public string[] ScenesSnow;
        public List<SO_GameWorlds> GameMainWorldsSnow;
        public Vector3 SW_PL_POS_newGame = new Vector3(10,53,10);
        [Range(-100, 300)]
        public float SW_Weather_waterLv = 142;
        [Range(-100, 300)]
        public float SW_Weather_deepWaterLv = 61;
        [Range(0.01f, 3f)]
        public float SW_RandomSpawnLootRate = 1;
        [Range(0.01f, 3f)]
        public float SW_RandomSpawnResourcesRate = 1;
        public bool SW_usecars;
        public bool SW_useBodyWarm;
        public bool SW_useChladPostih;
        public bool SW_useHorkoPostih;
        [Header(" - Logos")]
        public Sprite SW_GameLogo_Color;
        public Sprite SW_GameLogo_BW;
        public Sprite SW_GameLogo_Picto;
        public List<Sprite> SW_GameLoadingArts;
        public Sprite SW_GameCretisArt;
        // Snow
        // GAME SETTINGS
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////// 
    }
}
