// The world scene (every world ID and the dev zone) and the zone scenes it adds.
using System.Collections.Generic;
using A_Core;
using A_Game;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class GameScenes
    {
        static void BuildWorld()
        {
            SceneFill.CanCreate = null;
            var core = Add<A_GameCore>("A_GameCore");
            core.GAME_SETUP = GameData.GameSetup;
            core.ZONE_SETUP = GameData.ZoneSetup;
            var logic = Add<A_Core_GameBaseLogic>("A_Core_GameBaseLogic");
            logic.GAME_CORE = core;
        }

        static void BuildZone()
        {
            SceneFill.CanCreate = null;
        }
    }
}
