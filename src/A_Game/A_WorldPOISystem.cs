/*
 * Tracks points of interest in the world and their optional sub-objectives. Their state is
 * mirrored into the saved-game list of POI records, keyed by POI ID plus world ID.
 * A_WorldPOIProgress loads or creates its record in Start. CompileProcessDone toggles the done and
 * not-done objects and sub-objectives, and CompileManagmentResult shows OK or not-OK visuals per
 * resource. Exploring, completing, finishing a sub-objective and resetting each change the runtime
 * fields first, then call TrySaveMeData, which copies them into the record before overall POI
 * progress is recompiled. A_WorldSectorData separately reports each sector's first visit to the
 * environment's sector store.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [System.Serializable]
    public class A_WorldPOIDataForSave
    {
        public int WorldID = 1;
        public int ID;
        public bool EXPLORED;
        public bool DONE;
        public int LV = 1;
        public float VALUE;
        public Vector2 POS;
        public _worldMapIconType TYPE;

        /// <summary>
        /// Links back to the scene component and its asset, refreshed on every load and save.
        /// </summary>
        public A_WorldPOIProgress ME_POI;
        public SO_POIs POI_DATA;
        /// <summary>
        /// Matches A_WorldPOIProgress.NEXT_DATA by index and is rebuilt entirely on each save.
        /// </summary>
        public List<A_WorldPOIDataNextForSave> NEXT_DATA = new List<A_WorldPOIDataNextForSave>();

        [Header("Managment")]
        public bool Managment_Run;
        public A_PlayerOutpostMaterials CUR_MATERIALS;
        /// <summary>
        /// When set, CompileProcessDone forces the not-done object visible and reverts undone
        /// sub-objectives. SetMainDone and SetPOIToNotDone clear it.
        /// </summary>
        public bool underAttack;
    }
    [System.Serializable]
    public class A_WorldPOIDataNextForSave
    {
        public bool EXPLORED;
        public bool DONE;
        public int LV = 1;
        public float VALUE;
    }
    [System.Serializable]
    public class A_WorldPOIData
    {
        [Header("Setup")]
        public string Name;
        public _worldPOIMainType MAIN;
        /// <summary>
        /// Only Next_Hide and Next_Build have an effect in CompileProcessDone.
        /// </summary>
        public _worldPOIType TYPE;
        public GameObject MAIN_GO;
        public GameObject DONE_GO;
        public GameObject NOTDONE_GO;

        [Header("Runtime")]
        public bool EXPLORED;
        public bool DONE;
        public int LV = 1;
        public float VALUE;
        
    }
    public class A_WorldPOIProgress : MonoBehaviour
    {
        [Header("Setup")]
        public SO_POIs POI;
        /// <summary>
        /// Order matters, because saved entries are matched to these by position in the list.
        /// </summary>
        public List<A_WorldPOIData> NEXT_DATA = new List<A_WorldPOIData>();
        public GameObject MAIN_GO;
        public GameObject DONE_GO;
        public GameObject NOTDONE_GO;
        public SO_Quest ExploreAffectQuest;
        public SO_Quest DoneAffectQuest;
        [Header("Managment Setup")]
        [Header("- Foods")]
        public List<GameObject> ManagmentFoodsOK = new List<GameObject>();
        public List<GameObject> ManagmentFoodsNotOK = new List<GameObject>();
        [Header("- Water")]
        public List<GameObject> ManagmentWaterOK = new List<GameObject>();
        public List<GameObject> ManagmentWaterNotOK = new List<GameObject>();
        [Header("- Meds")]
        public List<GameObject> ManagmentMedsOK = new List<GameObject>();
        public List<GameObject> ManagmentMedsNotOK = new List<GameObject>();
        [Header("- Ammo")]
        public List<GameObject> ManagmentAmmoOK = new List<GameObject>();
        public List<GameObject> ManagmentAmmoNotOK = new List<GameObject>();
        [Header("- Materials")]
        public List<GameObject> ManagmentMaterialsOK = new List<GameObject>();
        public List<GameObject> ManagmentMaterialsNotOK = new List<GameObject>();
        [Header("- Fuels")]
        public List<GameObject> ManagmentFuelsOK = new List<GameObject>();
        public List<GameObject> ManagmentFuelsNotOK = new List<GameObject>();

        [Header("Runtime")]
        public bool EXPLORED;
        public bool DONE;
        public int LV = 1;
        public float VALUE;
        
        /// <summary>
        /// The same object that sits in the saved list, so writes to it, such as underAttack,
        /// change the save directly.
        /// </summary>
        public A_WorldPOIDataForSave ME_SAVE_DATA;
        /// <summary>
        /// Keeps Start from running the load more than once.
        /// </summary>
        private bool DataLoaded;

        //----------------------------------------
        //--------------- Start ------------------
        private void Start()
        {
            // Start returns early only when the core is both not ready and waiting. A core that is
            // not ready but not waiting still loads.
            if (!RenroRix_tool_vars.GetCore().A_CORE.READY)
                if (RenroRix_tool_vars.GetCore().A_CORE.READY_Waiting) return;

            if(!DataLoaded)
            {
                DataLoaded = true;
                // CompileProcessDone always returns true, so the load always follows. This first
                // pass applies the DONE value set on the component, before any saved value is
                // read.
                if (CompileProcessDone())
                {
                    TryLoadSavedMeData();
                }
            }
        }
        public void CompileManagmentResult()
        {
            // Management visuals apply only to a completed POI whose saved record has material
            // counts.
            if (!DONE) return;
            if (ME_SAVE_DATA == null) return;
            if (ME_SAVE_DATA.CUR_MATERIALS == null) return;

            // For each resource, the asset's required amount is compared with the saved amount
            // held.
            ProcessMaqnagmentsGo(POI.AMMO, ME_SAVE_DATA.CUR_MATERIALS.AMMO, ManagmentAmmoOK, ManagmentAmmoNotOK);
            ProcessMaqnagmentsGo(POI.FOOD, ME_SAVE_DATA.CUR_MATERIALS.FOOD, ManagmentFoodsOK, ManagmentFoodsNotOK);
            ProcessMaqnagmentsGo(POI.WATER, ME_SAVE_DATA.CUR_MATERIALS.WATER, ManagmentWaterOK, ManagmentWaterNotOK);
            ProcessMaqnagmentsGo(POI.MEDS, ME_SAVE_DATA.CUR_MATERIALS.MEDS, ManagmentMedsOK, ManagmentMedsNotOK);
            ProcessMaqnagmentsGo(POI.MATERIALS, ME_SAVE_DATA.CUR_MATERIALS.MATERIALS, ManagmentMaterialsOK, ManagmentMaterialsNotOK);
            ProcessMaqnagmentsGo(POI.FUEL, ME_SAVE_DATA.CUR_MATERIALS.FUEL, ManagmentFuelsOK, ManagmentFuelsNotOK);
        }
        private void ProcessMaqnagmentsGo(int need, int have, List<GameObject> OK, List<GameObject> NotOK)
        {
            // An empty OK list leaves both lists untouched, even if NotOK has entries.
            if (OK.Count > 0)
            {
                // OK shows only when need is negative and have is positive. For example, need -5
                // with have 3 shows OK, while need 0 or have 0 shows NotOK.
                if (need < 0 && have > 0)
                {
                    foreach (GameObject g in OK)
                    {
                        g.SetActive(true);
                    }
                    foreach (GameObject g in NotOK)
                    {
                        g.SetActive(false);
                    }
                }
                else
                {
                    foreach (GameObject g in OK)
                    {
                        g.SetActive(false);
                    }
                    foreach (GameObject g in NotOK)
                    {
                        g.SetActive(true);
                    }
                }
            }

        }
        private bool CompileProcessDone()
        {
            // Reflects the runtime DONE flag. underAttack then shows the not-done object again, so
            // both objects can be visible at once.
            if (NOTDONE_GO != null) NOTDONE_GO.SetActive(!DONE);
            if (DONE_GO != null) DONE_GO.SetActive(DONE);
            if (ME_SAVE_DATA != null)
                if (ME_SAVE_DATA.underAttack)
                    if (NOTDONE_GO != null) NOTDONE_GO.SetActive(true);

            foreach (A_WorldPOIData D in NEXT_DATA)
            {
                // Done Next_Hide entries are hidden and done Next_Build entries are built through
                // their A_InteractBuild component, which MAIN_GO must carry.
                if (D.DONE)
                {
                    if (D.TYPE == _worldPOIType.Next_Hide) D.MAIN_GO.SetActive(false);
                    if (D.TYPE == _worldPOIType.Next_Build) D.MAIN_GO.GetComponent<A_InteractBuild>().Build(false);
                }
                // During an attack, undone entries are reverted: hidden ones reappear and built
                // ones are reactivated.
                if (ME_SAVE_DATA != null)
                    if (!D.DONE && ME_SAVE_DATA.underAttack)
                    {
                        if (D.TYPE == _worldPOIType.Next_Hide) D.MAIN_GO.SetActive(true);
                        if (D.TYPE == _worldPOIType.Next_Build) D.MAIN_GO.GetComponent<A_InteractBuild>().ReactiveBuild();
                    }
            }

            // Always returns true; callers use the result only as a gate.
            return true;
        }

        public void SetMainDone()
        {
            DONE = true;
            // Requires ME_SAVE_DATA, which Start's load or create step assigns.
            ME_SAVE_DATA.underAttack = false;

            if (DoneAffectQuest != null)
            {
                RenroRix_tool_vars.GetCore().QUESTS.CheckPosibleQuestProgres(_questType.DoneMainPOI, null, 1, DoneAffectQuest);
            }

            SetRewardAfterDone();
            if (NOTDONE_GO != null) NOTDONE_GO.SetActive(false);
            if (DONE_GO != null) DONE_GO.SetActive(true);

            // Liberating either outpost kind plays the victory banner and grants 3 perk points
            // with a matching notification. It also counts toward both the general and the
            // per-type collectibles. Any other POI only shows a "Cleared" banner when set to
            // notify.
            if (POI.MAIN == _worldPOIMainType.Outpost_Raiders || POI.MAIN == _worldPOIMainType.Outpost_Zombie)
            {

                RenroRix_tool_vars.GetCore().WORLD_MAP._anyOutpostDone = true;
                RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO._Victory.Play();
                RenroRix_tool_vars.GetCore().UI.OUTPOST_VICTORY_TEXT.text = POI.GetName();
                RenroRix_tool_vars.GetCore().UI.OUTPOST_VICTORY_TEXTnext.text = "Liberated";
                RenroRix_tool_vars.GetCore().UI.OUTPOST_VICTORY.Show(1f,true,0.5f,true);

                RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.PerkPoints += 3;
                RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify(A_notifyType.AquirePerks, null, null, null, 3, true, null, null, _worldMapIconType.Default, A_notifyTypePerkType.fromLiberateOutpost);

                RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.Liberate_AnyOutpost_T1, 1);
                if (POI.MAIN == _worldPOIMainType.Outpost_Raiders)
                {
                    RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.Liberate_RaiderOutpost_T1, 1);
                }
                if (POI.MAIN == _worldPOIMainType.Outpost_Zombie)
                {
                    RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.Liberate_ZombieOutpost_T1, 1);
                }
            } else
            {
                if (POI.SendNotifyExploreToPlayer)
                {
                    RenroRix_tool_vars.GetCore().UI.OUTPOST_VICTORY_TEXT.text = POI.GetName();
                    RenroRix_tool_vars.GetCore().UI.OUTPOST_VICTORY_TEXTnext.text = "Cleared";
                    RenroRix_tool_vars.GetCore().UI.OUTPOST_VICTORY.Show(1f, true, 0.5f, true);
                }
            }

            // Saving comes last, so the stored DONE is already true when overall progress is
            // recompiled.
            if (TrySaveMeData())
            {
                RenroRix_tool_vars.GetCore().GAME_ALL_POIS.CompileCurrentPOIsProgress();
            }
        }
        public void SetDoneNextData(int index)
        {
            // index must fall inside NEXT_DATA, or the list indexer throws.
            NEXT_DATA[index].DONE = true;
            if (TrySaveMeData())
            {
                RenroRix_tool_vars.GetCore().GAME_ALL_POIS.CompileCurrentPOIsProgress();
            }

        }
        /// <summary>
        /// Reverses completion: the POI and every sub-objective become undone, and management stops
        /// running.
        /// </summary>
        public void SetPOIToNotDone()
        {
            DONE = false;
            if(ME_SAVE_DATA != null)
            {
                ME_SAVE_DATA.Managment_Run = false;
            }
            
            if (NOTDONE_GO != null) NOTDONE_GO.SetActive(true);
            if (DONE_GO != null) DONE_GO.SetActive(false);

            foreach (A_WorldPOIData D in NEXT_DATA)
            {
                D.DONE = false;
            }

            // underAttack is cleared only after CompileProcessDone. That pass therefore still sees
            // the attack and restores the sub-objectives just marked undone.
            if (CompileProcessDone())
            {
                ME_SAVE_DATA.underAttack = false;
                if (TrySaveMeData())
                {
                    RenroRix_tool_vars.GetCore().GAME_ALL_POIS.CompileCurrentPOIsProgress();
                }
            }
        }
        //----------------------------------------
        //------------- TriggerEnter -------------
        private void OnTriggerEnter(Collider other)
        {
            // Ignored until the core reports the game ready. Only the big trigger tag counts here.
            if (!RenroRix_tool_vars.GetCore().GameREADY) return;
            if (!other.CompareTag(RenroRix_tool_vars.TAG_BigTrigger)) return;
            TrySetExplored(true);
        }
        public void TrySetExplored(bool fromPlayer)
        {
            // As with map icons, quest progress is sent on every entry, before the explored check.
            if(ExploreAffectQuest != null)
            {
                RenroRix_tool_vars.GetCore().QUESTS.CheckPosibleQuestProgres(_questType.GoToPlace, null, 1, ExploreAffectQuest);
            }

            if (EXPLORED) return;

            EXPLORED = true;
            // TrySaveMeData returns true whether it updates or creates the record, so a first
            // explore always reaches the collectible and notify steps.
            if (TrySaveMeData())
            {
                if (fromPlayer)
                {
                    if (POI.MAIN == _worldPOIMainType.GasStation)
                    {
                        RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.Explore_FindGastations, 1);
                    }
                    if (POI.MAIN == _worldPOIMainType.Watchtower)
                    {
                        RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(_collectibles.Explore_Watchtowers, 1);
                    }
                }
                if (fromPlayer && POI.SendNotifyExploreToPlayer)
                {
                    RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify(A_notifyType.Explore, null, null, null, 0f, true, null, this);
                }
            }

        }

        private void TryLoadSavedMeData()
        {
            // With no saved record, a new one is made from the current values. With a record, its
            // values are applied and the visuals recompiled.
            if(!LoadMeSavedData())
            {
                if (CreateNewSaveData())
                {
                    CompileManagmentResult();
                }
            } else
            {
                if (CompileProcessDone())
                {
                    CompileManagmentResult();
                }
            }
        }
        private bool LoadMeSavedData()
        {
            foreach(A_WorldPOIDataForSave SAVE in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {
                // A record matches on both POI ID and the current world ID, so the same ID in
                // another world is a separate record.
                if(SAVE.ID == POI.ID && SAVE.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    EXPLORED = SAVE.EXPLORED;
                    DONE = SAVE.DONE;
                    LV = SAVE.LV;
                    VALUE = SAVE.VALUE;

                    ME_SAVE_DATA = SAVE;

                    ME_SAVE_DATA.ME_POI = this;
                    ME_SAVE_DATA.POI_DATA = POI;

                    // Returns the sub-objective result, which is always true.
                    return CompileLoadedNextData(SAVE.NEXT_DATA);
                }
            }
            return false;
        }
        private bool CompileLoadedNextData(List<A_WorldPOIDataNextForSave> _saved_NEXT_DATA)
        {
            int i = 0;
            foreach(A_WorldPOIDataNextForSave NEXTSAVE in _saved_NEXT_DATA)
            {
                // Saved entries past the scene list are ignored, and scene entries with no saved
                // entry keep their values. For example, with 3 saved and 2 in the scene, only the
                // first 2 are applied.
                if (i >= NEXT_DATA.Count) break;
                NEXT_DATA[i].EXPLORED = NEXTSAVE.EXPLORED;
                NEXT_DATA[i].DONE = NEXTSAVE.DONE;
                NEXT_DATA[i].LV = NEXTSAVE.LV;
                NEXT_DATA[i].VALUE = NEXTSAVE.VALUE;

                i++;
            }
            return true;
        }

        
        private bool TrySaveMeData()
        {
            bool itsNew = false;

            foreach (A_WorldPOIDataForSave SAVE in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {
                if (SAVE.ID == POI.ID && SAVE.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    SAVE.EXPLORED = EXPLORED;
                    SAVE.DONE = DONE;
                    SAVE.LV = LV;
                    SAVE.VALUE = VALUE;
                    SAVE.ME_POI = this;
                    SAVE.POI_DATA = POI;

                    // Rebuilt from scratch, so after a save the stored list length equals
                    // NEXT_DATA.Count.
                    SAVE.NEXT_DATA.Clear();
                    foreach (A_WorldPOIData NEXT in NEXT_DATA)
                    {
                        A_WorldPOIDataNextForSave newNEXT = new A_WorldPOIDataNextForSave();
                        newNEXT.EXPLORED = NEXT.EXPLORED;
                        newNEXT.DONE = NEXT.DONE;
                        newNEXT.LV = NEXT.LV;
                        newNEXT.VALUE = NEXT.VALUE;

                        SAVE.NEXT_DATA.Add(newNEXT);
                    }

                    return true;
                }
            }

                // Reached only when no record matched, so a new record is appended.
                if (!itsNew)
                {
                    return CreateNewSaveData();
                }
            return false;
        }

        private bool CreateNewSaveData()
        {
            A_WorldPOIDataForSave New = new A_WorldPOIDataForSave();
            New.WorldID = RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID;
            New.ID = POI.ID;
            New.EXPLORED = EXPLORED;
            New.DONE = DONE;
            New.LV = LV;
            New.VALUE = VALUE;

            New.ME_POI = this;
            New.POI_DATA = POI;

            // POS and TYPE are written only on creation. Later updates in TrySaveMeData leave them
            // as first stored.
            New.POS = new Vector2(transform.position.x, transform.position.z);
            New.TYPE = POI.WORLD_MAP_ICO_TYPE;
            foreach (A_WorldPOIData NEXT in NEXT_DATA)
            {
                A_WorldPOIDataNextForSave newNEXT = new A_WorldPOIDataNextForSave();
                newNEXT.EXPLORED = NEXT.EXPLORED;
                newNEXT.DONE = NEXT.DONE;
                newNEXT.LV = NEXT.LV;
                newNEXT.VALUE = NEXT.VALUE;

                New.NEXT_DATA.Add(newNEXT);
            }


            RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA.Add(New);
            // Binding the new object means later changes, such as underAttack, go to the saved
            // list entry.
            ME_SAVE_DATA = New;
            return true;
        }
        public void SetRewardAfterDone()
        {
            // Rewards are given only for POIs that notify the player.
            if (POI == null) return;
            if (!POI.SendNotifyExploreToPlayer) return;

            // Experience and reputation follow only when DistributeRewards reports success. A zero
            // or negative configured amount falls back to the game's base common-action value.
            if (RenroRix_tool_vars.GetCore().GAME_SETUP.DistributeRewards(POI.Q_REWARDS,POI.Q_RewardToMailbox))
            {
                RenroRix_tool_vars.GetCore().PlayerStats.UpdateSkill(null, _skills.PlayerLV, POI.Q_RewardPlayerExp > 0 ? POI.Q_RewardPlayerExp : RenroRix_tool_vars.GetCore().GAME_SETUP.Skill_PlayerLVBaseEXPForCommonAction, 1, true);
                if(POI.Q_RewardForFaction != _faction.None)
                    RenroRix_tool_vars.GetCore().PlayerStats.SetReputationValue(POI.Q_RewardForFaction, POI.Q_RewardFactionValue > 0 ? POI.Q_RewardFactionValue : RenroRix_tool_vars.GetCore().GAME_SETUP.Reputation_BaseEXPForCommonAction);

                // Inside this branch, the player's world faction always gains the base reputation,
                // on top of any configured faction reward.
                RenroRix_tool_vars.GetCore().PlayerStats.SetReputationValue(RenroRix_tool_vars.GetCore().PlayerStats.GetWorldFaction(), RenroRix_tool_vars.GetCore().GAME_SETUP.Reputation_BaseEXPForCommonAction);
            }
        }
    }
    /// <summary>
    /// Records the first entry into a world sector.
    /// </summary>
    public class A_WorldSectorData : MonoBehaviour
    {
        [Header("Runtime")]
        public bool _visited; // Если игрок находится в секторе, то это значение становится true
        public bool _osvobozen;
        public bool _showed;
        public Vector3 coord; // координаты сектора
        public float _distance;

        private void OnTriggerEnter(Collider other)
        {
            // Requires a ready, non-waiting core, a player not underground, an unvisited sector
            // and the big trigger tag. _visited is set before saving, so each instance reports at
            // most once.
            if (!RenroRix_tool_vars.GetCore().A_CORE.READY) return;
            if (RenroRix_tool_vars.GetCore().A_CORE.READY_Waiting) return;
            if (RenroRix_tool_vars.GetCore()._PlayerInUndeground) return;
            if (_visited) return;
            if (!other.CompareTag(RenroRix_tool_vars.TAG_BigTrigger)) return;

            _visited = true;
            // The new record always stores _osvobozen as false, whatever the field holds.
            A_WorldSectorDataSAVE SAVE = new A_WorldSectorDataSAVE();
            SAVE.SAVE_coord = coord;
            SAVE.SAVE_visited = true;
            SAVE.SAVE_osvobozen = false;

            RenroRix_tool_vars.GetCore().ENV.SECTORS.SaveNewData(SAVE);
        } 
           
    }
}
