// The worlds of the menu's cards and the dev zone, each its own world as its code reads it: the dev
// zone's setup (scene 3) and its world's start, the scenario's (card 7) and the two creative worlds'
// (cards 4 and 5, free building), and in the card worlds the zone script with the helipad that a new
// game starts at.
using System.Collections.Generic;
using A_Game;
using UnityEngine;

namespace GameHost
{
    public static partial class GameData
    {
        public static SO_ZoneSetting DevZoneSetup;
        public static readonly Dictionary<int, SO_ZoneSetting> CardSetups = new Dictionary<int, SO_ZoneSetting>();

        static partial void RegisterScenarios()
        {
            // The dev zone keeps the main game's world (WORLD_ID 0) and the player's saved place.
            DevZoneSetup = ScriptableObject.CreateInstance<SO_ZoneSetting>();
            DevZoneSetup.itsDevZone = true;
            // Its world's start on the land, where a revive there puts the player.
            GameSetup.GAME_WORLDS.Add(new SO_GameWorlds { DEV_name = "DevZone", WORLD_ID = DevZoneSetup.WORLD_ID, PLAYER_START_POS = new Vector3(0f, 50f, 0f) });
            CardSetups.Clear();
            foreach (int card in new[] { 4, 5, 7 })
            {
                var setup = ScriptableObject.CreateInstance<SO_ZoneSetting>();
                setup.WORLD_ID = card;
                setup.itsFreeBuildZone = card != 7;
                // The scenario is played with one life: its death is the game over.
                setup.PermaDeath = card == 7;
                CardSetups[card] = setup;
            }
        }
    }

    public static partial class GameScenes
    {
        static partial void WorldScenario(A_GameCore core, int scene)
        {
            if (scene == DevZoneScene) core.ZONE_SETUP = GameData.DevZoneSetup;
            if (!GameData.CardSetups.TryGetValue(scene, out SO_ZoneSetting setup)) return;
            core.ZONE_SETUP = setup;
            // The zone script hands the world's helipad to the core; the scenario's start (its seed) is one
            // object that the zone script shows.
            var zone = Add<A_ZoneSpecificScript>("ZoneScript");
            var exit = Add<Transform>("HelipadExit", zone.transform);
            exit.position = new Vector3(0f, 50f, 20f);
            zone.HELIPADs.Add(new A_Helipads { helipadExitPoint = exit });
            if (!setup.itsFreeBuildZone) zone.Scenario_GO_Seed.Add(Add<Transform>("ScenarioStart", zone.transform).gameObject);
        }
    }
}
