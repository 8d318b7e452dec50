/*
 * Per-zone configuration asset: world ID, gameplay toggles, water levels, kill-drop tag items for
 * the zone and for each biome, and the scene indices to load asynchronously. The two lookup
 * methods map an enemy AI type to one of the drop fields. ZombieBoss shares the zombie slot, and
 * any other AI type yields null. The biome lookup swaps DUNGEON for the biome the core recorded
 * before the dungeon. It returns null for biomes without their own fields and does not fall back
 * to the zone-wide tags.
 */
using UnityEngine;
using System.Collections.Generic;
using A_Core;

namespace A_Game
{
    [CreateAssetMenu (fileName = "ZoneSetup_", menuName = "GAME Scriptable Objects/Zone Setup", order = 1)]
    public class SO_ZoneSetting : ScriptableObject
    {
        public int WORLD_ID;

        [Header ("Base")]
        public bool DisableStats;
        public bool canDriveHere;
        public bool canBuildHere;
        public bool itsLongTrip;
        public bool itsDevZone;
        public bool DisableFuel;
        public bool PermaDeath;
        public bool DisableLevelSystem;

        [Header ("Building")]
        public bool itsFreeBuildZone;
        public bool Disable_BuildingToolDurability;

        [Header ("Water")]
        [Range (-100, 300)]
        public float Weather_waterLv;

        [Range (-100, 300)]
        public float Weather_deepWaterLv;


        [Header("World")]
        public bool NewGameSetWorldNewMMRandomSeed;


        [Header("Special Drop")]
        public SO_Item_Data Kill_Zombie_ZoneStripeTag;
        public SO_Item_Data Kill_Humanoid_ZoneStripeTag;
        public SO_Item_Data Kill_Animal_ZoneStripeTag;


        [Header ("Special Biome Kill Drop")]

        [Header (" - Forest")]
        public SO_Item_Data Kill_Zombie_ZoneStripeTag_FOREST;
        public SO_Item_Data Kill_Humanoid_ZoneStripeTag_FOREST;
        public SO_Item_Data Kill_Animal_ZoneStripeTag_FOREST;

        [Header (" - Desert")]
        public SO_Item_Data Kill_Zombie_ZoneStripeTag_DESERT;
        public SO_Item_Data Kill_Humanoid_ZoneStripeTag_DESERT;
        public SO_Item_Data Kill_Animal_ZoneStripeTag_DESERT;

        [Header (" - Snow")]
        public SO_Item_Data Kill_Zombie_ZoneStripeTag_SNOW;
        public SO_Item_Data Kill_Humanoid_ZoneStripeTag_SNOW;
        public SO_Item_Data Kill_Animal_ZoneStripeTag_SNOW;

        /// <summary>
        /// For example, Humanoid returns Kill_Humanoid_ZoneStripeTag. A field left unassigned in
        /// the inspector also returns null, so callers must treat null as "no drop".
        /// </summary>
        public SO_Item_Data GetNormalKillReward(A_EnemyAiType AI)
        {
            if (AI == A_EnemyAiType.Animal)
            {
                return Kill_Animal_ZoneStripeTag;
            }
            else if (AI == A_EnemyAiType.Humanoid)
            {
                return Kill_Humanoid_ZoneStripeTag;
            }
            else if (AI == A_EnemyAiType.Zombie)
            {
                return Kill_Zombie_ZoneStripeTag;
            }
            else if (AI == A_EnemyAiType.ZombieBoss)
            {
                return Kill_Zombie_ZoneStripeTag;
            }
            else
            {
                return null;
            }
        }

        public SO_Item_Data GetBiomeKillReward(A_Core_Logic.Biome BIOME, A_EnemyAiType AI)
        {
            if (BIOME == A_Core_Logic.Biome.DUNGEON)
            {
                // The swap is made once; if the stored biome is itself DUNGEON, the switch falls
                // through to default and returns null.
                BIOME = RenroRix_tool_vars.GetCore().BIOME_BEFORE_DUNGEON;
            }

            switch (BIOME)
            {
                // For example, FOREST with ZombieBoss returns Kill_Zombie_ZoneStripeTag_FOREST.
                case A_Core_Logic.Biome.FOREST:
                    if (AI == A_EnemyAiType.Animal)
                    {
                        return Kill_Animal_ZoneStripeTag_FOREST;
                    }
                    else if (AI == A_EnemyAiType.Humanoid)
                    {
                        return Kill_Humanoid_ZoneStripeTag_FOREST;
                    }
                    else if (AI == A_EnemyAiType.Zombie)
                    {
                        return Kill_Zombie_ZoneStripeTag_FOREST;
                    }
                    else if (AI == A_EnemyAiType.ZombieBoss)
                    {
                        return Kill_Zombie_ZoneStripeTag_FOREST;
                    }
                    else
                    {
                        return null;
                    }

                case A_Core_Logic.Biome.DESERT:
                    if (AI == A_EnemyAiType.Animal)
                    {
                        return Kill_Animal_ZoneStripeTag_DESERT;
                    }
                    else if (AI == A_EnemyAiType.Humanoid)
                    {
                        return Kill_Humanoid_ZoneStripeTag_DESERT;
                    }
                    else if (AI == A_EnemyAiType.Zombie)
                    {
                        return Kill_Zombie_ZoneStripeTag_DESERT;
                    }
                    else if (AI == A_EnemyAiType.ZombieBoss)
                    {
                        return Kill_Zombie_ZoneStripeTag_DESERT;
                    }
                    else
                    {
                        return null;
                    }

                case A_Core_Logic.Biome.SNOW:
                    if (AI == A_EnemyAiType.Animal)
                    {
                        return Kill_Animal_ZoneStripeTag_SNOW;
                    }
                    else if (AI == A_EnemyAiType.Humanoid)
                    {
                        return Kill_Humanoid_ZoneStripeTag_SNOW;
                    }
                    else if (AI == A_EnemyAiType.Zombie)
                    {
                        return Kill_Zombie_ZoneStripeTag_SNOW;
                    }
                    else if (AI == A_EnemyAiType.ZombieBoss)
                    {
                        return Kill_Zombie_ZoneStripeTag_SNOW;
                    }
                    else
                    {
                        return null;
                    }

                // Any biome other than forest, desert or snow gives null here, even when a
                // zone-wide tag is set.
                default:
                    return null;
            }
        }


        /// <summary>
        /// Integer scene identifiers listed for asynchronous loading in this zone.
        /// </summary>
        [Header("Asynch Scenes Loading")]
        public List<int> ZONE_SCENES_ASYNCH_LOADING = new List<int>();
    }
}
