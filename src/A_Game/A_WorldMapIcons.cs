/*
 * Marks fixed map landmarks as explored when a tagged trigger reaches them. Each landmark is
 * recorded once in the saved world map icon list, keyed by its horizontal position. OnTriggerEnter
 * filters the collider by tag. TrySetExplored reports quest progress and sets the flag.
 * TrySaveMeData appends a save record and also registers revive points with the environment. Only
 * a first-time save reached from the player updates exploration collectibles and queues a
 * notification, while GetCorrectBaseMapIcoName supplies the display names the map icon UI uses for
 * non-POI icons.
 */
using UnityEngine;

namespace A_Game
{
    [System.Serializable]
    public class A_WorldMapIconsSaveData
    {
        /// <summary>
        /// Overwritten with the current zone's world ID whenever TrySaveMeData creates a record.
        /// </summary>
        public int WorldID = 1;
        /// <summary>
        /// Holds X and Z of the world position. This is the key compared for duplicates, so height
        /// is ignored; V3POS keeps the full position.
        /// </summary>
        public Vector2 POS;
        public _worldMapIconType TYPE;
        public Vector3 V3POS;
    }
    public class A_WorldMapIcons : MonoBehaviour
    {
        public bool EXPLORED;
        public _worldMapIconType TYPE;
        /// <summary>
        /// When true, only the player tag counts; when false, only the big trigger tag does. The
        /// two tags never both apply.
        /// </summary>
        public bool OnlyToSmallPlayerTrigger;
        public SO_Quest ExploreAffectQuest;
        //----------------------------------------
        //------------- TriggerEnter -------------
        private void OnTriggerEnter(Collider other)
        {
            if (OnlyToSmallPlayerTrigger)
            {
                if (!other.CompareTag(RenroRix_tool_vars.TAG_Player)) return;
            }
            else if (!other.CompareTag(RenroRix_tool_vars.TAG_BigTrigger)) return;
            TrySetExplored(true);
        }
        public void TrySetExplored(bool fromPlayer)
        {
            // Quest progress is reported on every qualifying entry, before the quest-only and
            // explored checks. It can therefore repeat for an icon that is already explored or
            // never saved.
            if (ExploreAffectQuest != null)
            {
                RenroRix_tool_vars.GetCore().QUESTS.CheckPosibleQuestProgres(_questType.GoToPlace, null, 1, ExploreAffectQuest);
            }
            // Quest-only icons never become explored or saved.
            if (TYPE == _worldMapIconType.ForQuest_NotSAVE) return;
            if (EXPLORED) return;

            EXPLORED = true;
            // The effects below run only when a new record was appended. A match on the saved
            // position returns false and skips them, even on this session's first explore.
            if (TrySaveMeData())
            {
                if (fromPlayer)
                {
                    if (TYPE == _worldMapIconType.Kostel)
                    {
                        RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.Explore_FindKostels, 1);
                    }
                    if (TYPE == _worldMapIconType.Junkyard)
                    {
                        RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.Explore_Junkyards, 1);
                    }
                    if (TYPE == _worldMapIconType.Garage)
                    {
                        RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.Explore_Garage, 1);
                    }
                    // Default and RevivePoint icons get no explore notification.
                    if (TYPE != _worldMapIconType.Default && TYPE != _worldMapIconType.RevivePoint)
                    {
                        RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify(A_notifyType.Explore, null, null, null, 0f, true, null,null, TYPE);
                    }
                }
            }

        }

        private bool TrySaveMeData()
        {
            bool PosExist = false;
            Vector2 myPos = new Vector2(transform.position.x, transform.position.z);
            foreach (A_WorldMapIconsSaveData SAVE in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_MAP_ICONS)
            {
                // Uses exact Vector2 equality, so two icons sharing X and Z count as one saved
                // entry.
                if (SAVE.POS == myPos)
                {
                    PosExist = true;
                    return false;
                }
            }
            if (!PosExist)
            {
                A_WorldMapIconsSaveData DATA = new A_WorldMapIconsSaveData();
                DATA.WorldID = RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID;
                DATA.POS = myPos;
                DATA.TYPE = TYPE;
                DATA.V3POS = transform.position;
                RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_MAP_ICONS.Add(DATA);

                // Revive points are also added to the live revive list straight away, not only to
                // the save.
                if(TYPE == _worldMapIconType.RevivePoint)
                    RenroRix_tool_vars.GetCore().ENV.REVIVE_POINTS.Add(DATA.V3POS);
            }
            return true;
        }

        public static string GetCorrectBaseMapIcoName(_worldMapIconType TYPE = _worldMapIconType.Default)
        {
            if (TYPE == _worldMapIconType.Default) return "";
            if (TYPE == _worldMapIconType.RevivePoint) return "";
            if (TYPE == _worldMapIconType.Garage) return "Garage";
            if (TYPE == _worldMapIconType.Kostel) return "Chapel";
            if (TYPE == _worldMapIconType.BuildingArea) return "Building Area";
            if (TYPE == _worldMapIconType.BuildingArea_Home103) return "HOME 103 - Building Area";
            if (TYPE == _worldMapIconType.GasStation) return "Gas Station";
            if (TYPE == _worldMapIconType.Junkyard) return "Junkyard";
            if (TYPE == _worldMapIconType.MCPO_Point) return "MCPO Point";
            if (TYPE == _worldMapIconType.Watchtower) return "Watchtower";
            // Types with no explicit case fall back to their enum name.
            return TYPE.ToString();
        }
    }

}
