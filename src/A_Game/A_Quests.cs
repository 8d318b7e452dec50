/*
 * Runs the quest list for a zone: it turns quest definitions from a compiled list into runtime
 * records, tracks their progress, completes them and lays out their UI slots. ActiveNewQuest and
 * LoadSavedQuestData fill ACTIVE_QUESTS. Progress events go to CheckPosibleQuestProgres, which
 * updates per-slot counters and then sends finished quests to CompleteQuest. CompleteQuest pays
 * rewards, activates follow-up quests and sets _pause. A coroutine later clears _pause, removes
 * the finished quest and calls RebuilQuestUI, which sorts, positions and refreshes the slots and
 * then re-scans item quests. Update waits for the core to be ready, then seeds a first quest and
 * shows or hides the panel.
 */
using A_Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace A_Game
{
    public class A_Quests : MonoBehaviour
    {
        [Header("Runtime")]
        public bool                         QUEST_SYSTEM_READY;
        public SO_Item_Data                 Q_STATES_AllowedItem;
        [Header("Quest Data List")]
        public SO_AllQuests                 ALL_QUESTS;
        List<SO_Quest>                      ALL_QUESTS_RUNTIME       = new List<SO_Quest>();
        /// <summary>
        /// Cleared on the first frame that passes the zone checks in Update, so FirstStartRebuild
        /// runs once per component lifetime.
        /// </summary>
        private bool                        _firstStart              = true;
        public List<_questSystemStates>     Q_STATES                 = new List<_questSystemStates>();
        [Header("UI")]
        public CanvasGroup                  UI_CANVAS_GROUP;
        public RectTransform                UI_ROOT;
        [Header("Runtime")]
        public Vector2                      ContainerBasePos         = new Vector2(20, -70);
        public Vector2                      ContainerSpecificPos     = new Vector2(20, -180);
        public List<A_QuestData>            ACTIVE_QUESTS            = new List<A_QuestData>();
        public RectTransform                UI_QUESTs_PARENT;
        public GameObject                   UI_Q_SLOT_TEMPLATE;
        public GameObject                   UI_DEV_SLOT_forHIDE;
        public GameObject                   QUEST_WP_PREFAB;
        /// <summary>
        /// BeforeActivate events of quests restored from a save are queued here rather than invoked
        /// during loading; FirstStartRebuild invokes them all and then empties the list.
        /// </summary>
        public List<A_Core.A_Game_UIEvent>  QuestEventsBeforeActivateAfterGameLoaded = new List<A_Core.A_Game_UIEvent>();
        /// <summary>
        /// Reused buffer for finished quests; CompleteQuest can add to ACTIVE_QUESTS, so finished
        /// quests are collected first and completed after the scan.
        /// </summary>
        private List<A_QuestData>           _questsToComplete        = new List<A_QuestData>();
        [Header("DEV")]
        public bool                         DEV_run;
        public bool                         DEV_OnlyRebuildUI;
        public int                          DEV_AddQuestID;
        public bool                         DEV_CompleteCurQuest;
        //
        public A_GameCore                   CORE;
        /// <summary>
        /// Set by CompleteQuest and cleared by WaitRebuildQuestUI; while set, progress checks
        /// return true at once unless they pass _ignorePause.
        /// </summary>
        private bool                        _pause;

        private void Awake()
        {
            // Built before any Start or Update so that lookups by ID in ActiveNewQuest and
            // LoadSavedQuestData have definitions to search.
            ALL_QUESTS_RUNTIME = ALL_QUESTS.CompileAllQuest();
        }
        
        private void Start()
        {
            UI_DEV_SLOT_forHIDE.SetActive(false);
        }

        private void Update()
        {            
            // Nothing below runs until the core reports the game is ready, including the panel
            // visibility and the DEV commands.
            if (!CORE.GameREADY)
            {
                return;
            }

            // Quest seeding and the one-time first-start work are skipped in dev and long-trip
            // zones, but panel visibility below still applies.
            if (!CORE.ZONE_SETUP.itsDevZone && !CORE.ZONE_SETUP.itsLongTrip)
            {
                if (CORE.SCENARIO_ZONE)
                {
                    // In a scenario zone with no active quests, the saved scenario quest ID is
                    // activated; an ID of 0 means there is no scenario quest.
                    if (ACTIVE_QUESTS.Count <= 0 && CORE.A_CORE.OPTIONS.SAVED_VARS._scenarioQuest != 0)
                    {
                        if (ActiveNewQuest(CORE.A_CORE.OPTIONS.SAVED_VARS._scenarioQuest))
                        {
                            RebuilQuestUI();
                        }
                    }
                    else
                    {
                        // This branch is taken on every frame in which a scenario zone has active
                        // quests or no scenario quest, so the layout is rebuilt each frame there.
                        RebuilQuestUI();
                    }
                }
                else
                {
                    if (ACTIVE_QUESTS.Count <= 0)
                    {
                        // Outside scenario zones, quest ID 1 is activated whenever the list is
                        // empty; a failed lookup is retried, and logged, on each frame.
                        if (ActiveNewQuest(1)) // Intro Quest
                        {
                            RebuilQuestUI();
                        }
                    }
                }

                // Runs after the seeding above, so the queued load events and the first UI refresh
                // see the seeded quest as well.
                if (_firstStart)
                {
                    _firstStart = false;
                    FirstStartRebuild();
                }
            }
                        
            // The panel is hidden during non-survive building, during cut scenes and while another
            // UI is shown; otherwise it is shown and positioned. Alpha is written only when it
            // differs.
            if (CORE.BUILDING_SYSTEM._run && CORE.BUILDING_SYSTEM.BUILDING_MODE != _item_subFamily.btSurvive)
            {
                if (UI_CANVAS_GROUP.alpha != 0)
                {
                    UI_CANVAS_GROUP.alpha = 0;
                }
            }
            else
            {
                if (CORE.CUT_SCENE._run)
                {
                    if (UI_CANVAS_GROUP.alpha != 0)
                    {
                        UI_CANVAS_GROUP.alpha = 0;
                    }
                }
                else
                {
                    if (CORE.UI._uiShowed)
                    {
                        if (UI_CANVAS_GROUP.alpha != 0)
                        {
                            UI_CANVAS_GROUP.alpha = 0;
                        }
                    }
                    else
                    {
                        if (UI_CANVAS_GROUP.alpha != 1)
                        {
                            UI_CANVAS_GROUP.alpha = 1;
                        }

                        // When survive building mode is running, control reaches here with _run
                        // true, so the panel moves to ContainerSpecificPos.
                        if (!CORE.BUILDING_SYSTEM._run)
                        {
                            if (UI_ROOT.anchoredPosition != ContainerBasePos)
                            {
                                UI_ROOT.anchoredPosition = ContainerBasePos;
                            }
                        }
                        else
                        {
                            if (UI_ROOT.anchoredPosition != ContainerSpecificPos)
                            {
                                UI_ROOT.anchoredPosition = ContainerSpecificPos;
                            }
                        }
                    }

                }
            }

            //////////////////////////////////////////////////// ->
            // DEV CMD
            //////////////////////////////////////////////////// ->
            if (DEV_run)
            {
                // Reset first so the command runs once even if it returns early.
                DEV_run = false;

                if (DEV_AddQuestID != 0)
                {
                    if (ActiveNewQuest(DEV_AddQuestID))
                    {
                        RebuilQuestUI();
                    }
                    DEV_AddQuestID = 0;
                    return;
                }
                else
                if (DEV_CompleteCurQuest)
                {
                    DEV_CompleteCurQuest = false;

                    // Completes only the first quest in list order; after the last rebuild that is
                    // the quest with the lowest ID.
                    foreach (A_QuestData Q in ACTIVE_QUESTS)
                    {
                        CompleteQuest(Q);
                        break;
                    }
                    return;
                }
                else
                if (DEV_OnlyRebuildUI)
                {
                    DEV_OnlyRebuildUI = false;
                    RebuilQuestUI();
                    return;
                }
            }
        }

        /// <summary>
        /// One-time setup after the game has loaded: replays the deferred BeforeActivate events,
        /// scans Get and Kill quests while ignoring _pause, and marks the system ready.
        /// </summary>
        public void FirstStartRebuild()
        {
            foreach (A_Core.A_Game_UIEvent E in QuestEventsBeforeActivateAfterGameLoaded)
            {
                E.Invoke();
            }

            // Just refresh UI
            if (
                CheckPosibleQuestProgres(_questType.Get, null, 0, null, true) && 
                CheckPosibleQuestProgres(_questType.Kill, null, 0, null, true) )
            {
                // Both scans return true on every path, so this refresh always runs. The Kill scan
                // adds 0 units, which can still mark a slot done when its needed count is 0 or
                // less.
                RefreshAllQuestUI();
            }

            // Cleared so that the events are not invoked again if this method is called a second
            // time.
            QuestEventsBeforeActivateAfterGameLoaded.Clear();
            QUEST_SYSTEM_READY = true;
        }

        /// <summary>
        /// Public entry for activating a quest from outside; the UI is rebuilt only when activation
        /// succeeds or the quest is already active.
        /// </summary>
        public bool ActiveNewQuestFromWo(int _newQ_ID)
        {
            if (ActiveNewQuest(_newQ_ID))
            {
                RebuilQuestUI();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when the quest is already active or was activated, and false only when no
        /// definition has the ID. A random root quest is replaced by one of its children chosen at
        /// random, which is then activated through the same checks.
        /// </summary>
        private bool ActiveNewQuest(int _newQ_ID)
        {
            // Matches on the ID of the definition, so activating the same ID twice adds no
            // duplicate record.
            foreach (A_QuestData Q in ACTIVE_QUESTS)
            {
                if (Q.Q_OBJECT.Q_ID == _newQ_ID)
                {
                    return true; // this Q alredy ACTIVE
                }
            }

            foreach (SO_Quest Q in ALL_QUESTS_RUNTIME)
            {
                if (Q.Q_ID == _newQ_ID)
                {
                    // Found RANDOM QUEST

                    if (Q.itsRandomRootQuest)
                    {
                        // The int overload of Random.Range excludes the upper bound, so for three
                        // children the index is 0, 1 or 2. The recursion allows the chosen child
                        // to be a random root itself.
                        return ActiveNewQuest(Q._randomQuests[UnityEngine.Random.Range(0, Q._randomQuests.Count)].Q_ID);
                    }

                    // The runtime record gets one empty progress entry per definition entry, so
                    // progress and definition lists share indices; CheckPosibleQuestProgres relies
                    // on this pairing.
                    A_QuestData N_Q = new A_QuestData();

                    N_Q.Name            = Q.name;
                    N_Q.Q_ID            = Q.Q_ID;
                    
                    // Stored as the activation day; LoadSavedQuestData compares it with the
                    // current day to expire non-repeating daily wait quests.
                    N_Q.Q_TIMESTAMP     = RenroRix_tool_vars.GetCurrentSystemDayAsString();

                    foreach (A_SO_QuestDataList D in Q.Q_DATA)
                    {
                        N_Q.Q_DATA.Add(new A_QuestDataList());
                    }

                    N_Q.Q_OBJECT = Q;
                    // Invoked at activation here, while quests restored from a save defer this
                    // event to FirstStartRebuild.
                    N_Q.Q_OBJECT.BeforeActivate.Invoke();

                    if (Q.HaveMapIcon)
                    {
                        // The waypoint name gets an " ID#" suffix with the quest ID; CompleteQuest
                        // destroys the waypoint.
                        N_Q.Q_ME_WORLD_WP = Instantiate(QUEST_WP_PREFAB, Q.Q_WorldMapIcoPos, Quaternion.identity);
                        N_Q.Q_ME_WORLD_WP.name = N_Q.Q_ME_WORLD_WP.name + " ID#" + N_Q.Q_ID;
                    }

                    ACTIVE_QUESTS.Add(N_Q);

                    return true;
                }
            }
            
                // Reached only when no definition has the ID.
                Debug.Log("QUEST: " + _newQ_ID + " Není v - ALL_QUESTS_RUNTIME");
            return false;
        }

        /// <summary>
        /// Sorts active quests by ID ascending and stacks a UI slot for each quest that is not a
        /// wait quest and is allowed in the current zone, creating slots when missing and moving
        /// existing ones. It hides the parent when no slot is shown and finally re-checks
        /// item-gathering quests against inventories.
        /// </summary>
        private void RebuilQuestUI()
        {
            // SORT
            ACTIVE_QUESTS.Sort(delegate (A_QuestData p1, A_QuestData p2) { return p1.Q_ID.CompareTo(p2.Q_ID); });
            // SORT

            int         _actviveSlots   = 0;
            // Running vertical offset; it starts at 0 and becomes more negative for each shown
            // slot.
            float       _QslotsPos      = 0;
            
            foreach (A_QuestData AQ in ACTIVE_QUESTS)
            {
                // Runs for every active quest, including wait quests and quests hidden in this
                // zone.
                QuestAchiReverseComplete(AQ.Q_OBJECT);

                // Get Zone
                if (AQ.Q_OBJECT.Q_TYPE != _questType.WaitQuest)
                {
                    // Quests failing the zone check keep any existing slot where it was and take
                    // no space in the stack.
                    if (AQ.Q_OBJECT.CompareZone(AQ.Q_OBJECT.ShowIn))
                    {
                        // A new slot is wired to this system and to its record before its first
                        // refresh, and the record keeps a reference to it so later rebuilds
                        // reposition it.
                        if (AQ.Q_UI_SLOT == null)
                        {
                            GameObject _SLOT = Instantiate(UI_Q_SLOT_TEMPLATE, UI_QUESTs_PARENT);

                            _SLOT.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, _QslotsPos);

                            A_QuestUISlot _A_QuestUISlot = _SLOT.GetComponent<A_QuestUISlot>();
                            _A_QuestUISlot.Q_SYSTEM = this;
                            _A_QuestUISlot.QUEST    = AQ;
                            AQ.Q_UI_SLOT    = _A_QuestUISlot;
                            _A_QuestUISlot.RefreshQuestUI();
                        }
                        else
                        {
                            AQ.Q_UI_SLOT.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, _QslotsPos);
                            AQ.Q_UI_SLOT.RefreshQuestUI();
                        }

                        // Each slot takes 40 plus 20 per progress entry plus 10 of spacing; with 3
                        // entries the next slot starts 110 lower, so it goes from 0 to -110.
                        _QslotsPos -= 40 + (AQ.Q_DATA.Count * 20) + 10;

                        // A follow-up description adds 20 per configured line. With 2 lines the
                        // stack drops a further 40, and the slot's handler moves to -(40 + 40) =
                        // -80.
                        if (AQ.Q_OBJECT.Q_DESCRIPTION_NEXT != "")
                        {
                            float _linesOffset  = AQ.Q_OBJECT.Q_des_next_lines * 20;
                            _QslotsPos          = _QslotsPos - _linesOffset;

                            float _myOffset     = 40 + _linesOffset;
                            AQ.Q_UI_SLOT.UI_SlotHandler.anchoredPosition = new Vector2(0, -(_myOffset));
                        }

                        _actviveSlots++;
                    }
                }
            }

            // The parent is hidden when no quest produced a slot, including when ACTIVE_QUESTS is
            // empty.
            if (_actviveSlots <= 0)
            {
                RenroRix_tool_vars.ActiveObject(UI_QUESTs_PARENT.gameObject, false);
            }
            else
            {
                RenroRix_tool_vars.ActiveObject(UI_QUESTs_PARENT.gameObject, true);
            }

            // Called last, so item quests pick up inventory counts after every layout change; it
            // is skipped while _pause is set.
            CheckPosibleQuestProgresHaveItem();
        }

        /// <summary>
        /// Refreshes the slots of non-wait quests that have one, without moving or creating any.
        /// </summary>
        private void RefreshAllQuestUI()
        {
            foreach (A_QuestData AQ in ACTIVE_QUESTS)
            {
                if (AQ.Q_OBJECT.Q_TYPE != _questType.WaitQuest)
                if (AQ.Q_UI_SLOT)
                {
                    AQ.Q_UI_SLOT.RefreshQuestUI();
                }
            }
        }

        //

        public bool CheckPosibleQuestProgresHaveItem()
        {
            // Returns true without scanning while a completion is pending.
            if (_pause) { return true; } // Skip when PAUSE

            return CheckPosibleQuestProgres(_questType.Get, null, 0, null, false);
        }

        /// <summary>
        /// Applies one progress event of type _qType to the active quests of that type allowed to
        /// complete in this zone. Get quests ignore _item and _units and read inventories; Take
        /// quests match _item; InteractBuild, GoToPlace, DoneMainPOI and KillSpecific match
        /// _toQuest by reference; Kill and StoreAnyCarToGarage match any quest of their type. If
        /// any slot was touched, every quest whose slots are all done is completed. All paths
        /// return true.
        /// </summary>
        public bool CheckPosibleQuestProgres(_questType _qType, SO_Item_Data _item, int _units, SO_Quest _toQuest = null, bool _ignorePause = false)
        {
            if (_pause && !_ignorePause) { return true; } // Skip when PAUSE

            // Becomes true when any slot was updated; only then does the completion pass run.
            bool _free = false;

            foreach (A_QuestData AQ in ACTIVE_QUESTS)
            {
                if (AQ.Q_OBJECT.Q_TYPE == _qType)
                if (AQ.Q_OBJECT.CompareZone(AQ.Q_OBJECT.CompleteIn))
                {
                    // Index into the definition's entries, kept in step with the runtime entry Q;
                    // it advances only when no branch breaks out of the loop.
                    int _PosibleDataSlot = 0;

                    foreach (A_QuestDataList Q in AQ.Q_DATA)
                    {
                        #region Check Get Quest

                        if (_qType == _questType.Get)
                        if (AQ.Q_OBJECT.Q_TYPE == _qType)
                        {
                            // The search list follows the family of the needed item: global
                            // resources, weapon list for weapons and ammo, armor list, and the
                            // backpack otherwise.
                            List<A_ItemData> _searchOnItems = CORE.UI.PlayerBackpack.DATA;

                            if (AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_item._itemFamily ==  _item_Family.globalResource)
                            {
                                _searchOnItems = CORE.UI.GlobalResources.DATA;
                            }

                            if (AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_item._itemFamily == _item_Family.weapon)
                            {
                                _searchOnItems = CORE.UI.WeaponList.DATA;
                            }

                            if (AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_item._itemFamily == _item_Family.ammo)
                            {
                                _searchOnItems = CORE.UI.WeaponList.DATA;
                            }

                            if (AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_item._itemFamily == _item_Family.armor)
                            {
                                _searchOnItems = CORE.UI.ArmorList.DATA;
                            }

                            // GET Quest for Item in backpack

                            foreach (A_ItemData I in _searchOnItems)
                            {
                                // The first item matching the needed item or one of its
                                // alternatives sets the count, capped at the scaled need. For
                                // example, with a need of 10 and 14 held, the count becomes 10 and
                                // the entry is done; with 6 held it becomes 6 and is not done.
                                if (I.AID_ITEM_DATA == AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_item || AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_alternativeItems.Contains(I.AID_ITEM_DATA))
                                {
                                    if (I.AID_Units >= CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT))
                                    {
                                        Q.Q_HAVE_units   = CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT);
                                        Q.Q_PART_DONE    = true;
                                    }
                                    else
                                    {
                                        Q.Q_HAVE_units   = I.AID_Units;
                                        Q.Q_PART_DONE    = false;
                                    }

                                    _free = true;
                                    break;
                                }
                            }

                            // GET Quest for Item in Mailbox too

                            if (AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_AlsoCheckMailbox)
                            {
                                // The mailbox is searched after the list above, so a match found
                                // here replaces the count taken from that list.
                                foreach (A_ItemData I in CORE.UI.MailBox.DATA)
                                {
                                    if (I.AID_ITEM_DATA == AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_item || AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_alternativeItems.Contains(I.AID_ITEM_DATA))
                                    {
                                        if (I.AID_Units >= CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT))
                                        {
                                            Q.Q_HAVE_units   = CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT);
                                            Q.Q_PART_DONE    = true;
                                        }
                                        else
                                        {
                                            Q.Q_HAVE_units   = I.AID_Units;
                                            Q.Q_PART_DONE    = false;
                                        }

                                        _free = true;
                                        break;
                                    }
                                }
                            }
                        } //......................... END GET QUEST

                        #endregion

                        #region Check Delivery Quest

                        if (_qType == _questType.Take)
                        if (AQ.Q_OBJECT.Q_TYPE == _qType)
                        {
                            // Progress is added once per event until the entry is done, and the
                            // count is then capped at the scaled need. For example, a need of 5, a
                            // count of 3 and an event of 4 give 7, which is capped to 5 and marked
                            // done.
                            if (_item == AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_item)
                            {
                                if (!Q.Q_PART_DONE)
                                {
                                    Q.Q_HAVE_units   += _units;

                                    if (Q.Q_HAVE_units >= CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT))
                                    {
                                        Q.Q_HAVE_units   = CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT);
                                        Q.Q_PART_DONE    = true;
                                    }
                                }

                                _free = true;
                                // This break leaves the loop over entries, so one event advances
                                // at most one entry of this quest, the first whose item matches.
                                break;
                            }

                            // Any item;

                            if (AQ.Q_OBJECT.Q_SUBTYPE == _questSubType.TakeAny)
                            if (AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_item == null)
                            {
                                // TakeAny entries with no needed item accept any delivered item.
                                if (!Q.Q_PART_DONE)
                                {
                                    Q.Q_HAVE_units   += _units;

                                    if (Q.Q_HAVE_units >= CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT))
                                    {
                                        Q.Q_HAVE_units   = CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT);
                                        Q.Q_PART_DONE    = true;
                                    }
                                }

                                _free = true;
                                break;
                            }
                        } //......................... END DELIVERY QUEST

                        #endregion

                        #region Check Build Quest

                        // Build, GoToPlace and DoneMainPOI compare against the raw needed units,
                        // without the daily scaling of CorrectValue.
                        if (_qType == _questType.InteractBuild)
                        if (AQ.Q_OBJECT.Q_TYPE == _qType)
                        {
                            if (AQ.Q_OBJECT == _toQuest)
                            {
                                if (!Q.Q_PART_DONE)
                                {
                                    Q.Q_HAVE_units += _units;

                                    if (Q.Q_HAVE_units >= AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units)
                                    {
                                        Q.Q_HAVE_units = AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units;
                                        Q.Q_PART_DONE = true;
                                    }
                                }

                                _free = true;
                                break;
                            }
                        } //......................... END BUILD QUEST

                        #endregion

                        #region Check GoToPlace Quest

                        if (_qType == _questType.GoToPlace)
                        if (AQ.Q_OBJECT.Q_TYPE == _qType)
                        {
                            if (AQ.Q_OBJECT == _toQuest)
                            {
                                if (!Q.Q_PART_DONE)
                                {
                                    Q.Q_HAVE_units += _units;

                                    if (Q.Q_HAVE_units >= AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units)
                                    {
                                        Q.Q_HAVE_units = AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units;
                                        Q.Q_PART_DONE = true;
                                    }
                                }

                                _free = true;
                                break;
                            }
                        } //......................... END GoPlace QUEST

                        #endregion

                        #region Check DonePOI Quest

                        if (_qType == _questType.DoneMainPOI)
                        if (AQ.Q_OBJECT.Q_TYPE == _qType)
                        {
                            if (AQ.Q_OBJECT == _toQuest)
                            {
                                if (!Q.Q_PART_DONE)
                                {
                                    Q.Q_HAVE_units += _units;

                                    if (Q.Q_HAVE_units >= AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units)
                                    {
                                        Q.Q_HAVE_units = AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units;
                                        Q.Q_PART_DONE = true;
                                    }
                                }

                                _free = true;
                                break;
                            }
                        } //......................... END DonePOI QUEST

                        #endregion

                        #region Check StoreAnyCarToGarage Quest

                        if (_qType == _questType.StoreAnyCarToGarage)
                        if (AQ.Q_OBJECT.Q_TYPE == _qType)
                        {
                                // No _toQuest filter here, so each active quest of this type
                                // advances its first entry by _units.
                                if (!Q.Q_PART_DONE)
                                {
                                    Q.Q_HAVE_units += _units;

                                    if (Q.Q_HAVE_units >= AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units)
                                    {
                                        Q.Q_HAVE_units = AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units;
                                        Q.Q_PART_DONE = true;
                                    }
                                }

                                _free = true;
                                break;
                        } //......................... END StoreAnyCarToGarage QUEST

                        #endregion

                        #region Check Kill Quest

                        // The break below always fires on the first entry, so Kill progress only
                        // ever goes to a quest's first entry.
                        if (_qType == _questType.Kill)
                        if (AQ.Q_OBJECT.Q_TYPE == _qType)
                        {
                            if (!Q.Q_PART_DONE)
                            {
                                Q.Q_HAVE_units += _units;

                                if (Q.Q_HAVE_units >= CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT))
                                {
                                    Q.Q_HAVE_units = CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT);
                                    Q.Q_PART_DONE = true;
                                }
                            }

                            _free = true;
                            break;
                        } //......................... END Kill QUEST

                        if (_qType == _questType.KillSpecific)
                        if (AQ.Q_OBJECT.Q_TYPE == _qType)
                        {
                            if (AQ.Q_OBJECT == _toQuest)
                            {
                                if (!Q.Q_PART_DONE)
                                {
                                    Q.Q_HAVE_units += _units;

                                    if (Q.Q_HAVE_units >= CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT))
                                    {
                                        Q.Q_HAVE_units = CorrectValue(AQ.Q_OBJECT, AQ.Q_OBJECT.Q_DATA[_PosibleDataSlot].Q_NEED_units, AQ.Q_OBJECT.Q_CAT);
                                        Q.Q_PART_DONE = true;
                                    }
                                }

                                _free = true;
                                break;
                            }
                        } //......................... END Kill Quest

                        #endregion

                        _PosibleDataSlot++;
                    }
                }
            } // Get to DATA SIslc

            // Compleate Quest
            if (_free)
            {
                // Set to false when any non-wait quest still has an unfinished entry; that case
                // triggers a UI refresh below.
                bool have_Waiter = true;

                // Cleared before use in case an earlier pass left entries in the buffer.
                _questsToComplete.Clear();

                foreach (A_QuestData AQ in ACTIVE_QUESTS)
                {
                    if(AQ.Q_OBJECT.Q_TYPE != _questType.WaitQuest)
                    {
                        bool _sum = true;

                        // A quest is finished when every entry is done; a quest with no entries
                        // counts as finished.
                        foreach (A_QuestDataList Q in AQ.Q_DATA)
                        {
                            if (!Q.Q_PART_DONE)
                            {
                                _sum         = false;
                                have_Waiter  = false;
                                break;
                            }
                        }

                        if (_sum)
                        {
                            _questsToComplete.Add(AQ);
                        }
                    }
                }

                // Completing after the scan avoids changing ACTIVE_QUESTS while it is being
                // enumerated, since CompleteQuest can add follow-up quests.
                foreach(A_QuestData Q in _questsToComplete)
                {
                    CompleteQuest(Q);
                }
                
                _questsToComplete.Clear();

                // When every quest was finished, each completion schedules its own rebuild, so no
                // refresh is needed here.
                if(!have_Waiter)
                {
                    RefreshAllQuestUI();
                }
            }

             return true;
        }

        /// <summary>
        /// Pays rewards and activates follow-up quests at once, but leaves the record in
        /// ACTIVE_QUESTS until WaitRebuildQuestUI removes it. A follow-up quest with the same ID is
        /// treated as already active in the meantime.
        /// </summary>
        public void CompleteQuest(A_QuestData _q)
        {
            // Pauses progress checks so that events arriving before the removal do not complete
            // this quest again.
            _pause = true;

            CORE.A_CORE.MASTER_AUDIO._anyOK.Play();

            QuestAchi(_q.Q_OBJECT);

            // Add Reward
            RenroRix_tool_vars.GetCore().GAME_SETUP.DistributeRewards(_q.Q_OBJECT.Q_REWARDS, _q.Q_OBJECT.Q_RewardToMailbox);
            // Experience is the quest's own value when positive, otherwise the game's base value,
            // then scaled. For example, for a daily quest with value 0, base 10 and a level value
            // of 3, the result is 30.
            CORE.PlayerStats.UpdateSkill(null, _skills.PlayerLV, CorrectValue(_q.Q_OBJECT, _q.Q_OBJECT.Q_RewardPlayerExp > 0 ? _q.Q_OBJECT.Q_RewardPlayerExp : CORE.GAME_SETUP.Skill_PlayerLVBaseEXPForCommonAction, _q.Q_OBJECT.Q_CAT), 1, true);

            if (_q.Q_OBJECT.Q_RewardForFaction != _faction.None)
            {
                            CORE.PlayerStats.SetReputationValue(
                                _q.Q_OBJECT.Q_RewardForFaction, 
                                CorrectValue(
                                    _q.Q_OBJECT, 
                                    _q.Q_OBJECT.Q_RewardFactionValue > 0 ? _q.Q_OBJECT.Q_RewardFactionValue : CORE.GAME_SETUP.Reputation_BaseEXPForCommonAction, 
                                    _q.Q_OBJECT.Q_CAT), 
                                false, 
                                0);
            }

            // Every completion also adds the base reputation to the world faction, whatever
            // faction reward the quest has.
            CORE.PlayerStats.SetReputationValue(CORE.PlayerStats.GetWorldFaction(), CORE.GAME_SETUP.Reputation_BaseEXPForCommonAction, false, 0);

            // Add next if exist

            _q.Q_OBJECT.BeforeComplete.Invoke();

            // Follow-ups that are already active are skipped by ActiveNewQuest's check.
            foreach (SO_Quest Q in _q.Q_OBJECT.Q_NEXTs)
            {
                ActiveNewQuest(Q.Q_ID);
            }

            // Rebuild UI + Save data to file for repeatetive
            if (!CORE.A_CORE.OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA_DONE.Contains(_q.Q_OBJECT.Q_ID))
            {
                // Each ID is recorded once, so completing a repeatable quest again does not
                // duplicate it.
                CORE.A_CORE.OPTIONS.SAVED_VARS.SAVE_QUESTS_DATA_DONE.Add(_q.Q_OBJECT.Q_ID);
            }

            if (_q.Q_ME_WORLD_WP != null)
            {
                Destroy(_q.Q_ME_WORLD_WP);
            }

            // Removal and rebuild are delayed by one wait, during which _pause stays set.
            StartCoroutine(WaitRebuildQuestUI(_q));
        }

        /// <summary>
        /// Waits, lifts the pause, destroys the quest's slot, removes the record and rebuilds the
        /// layout.
        /// </summary>
        IEnumerator WaitRebuildQuestUI(A_QuestData _toRemove)
        {
            yield return RenroRix_tool_vars.WAIT_0_2_SEC;

            // Cleared before the rebuild so that the item re-check at the end of RebuilQuestUI is
            // not skipped.
            _pause = false;

            // remove

            if (_toRemove.Q_UI_SLOT)
            {
                Destroy(_toRemove.Q_UI_SLOT.gameObject);
            }

            // Removal shifts the layout, so the rebuild below restacks the remaining slots.
            ACTIVE_QUESTS.Remove(_toRemove);

            // Rebuild UI
            RebuilQuestUI();
        }

        /// <summary>
        /// Rebuilds runtime records from saved ones by matching definition IDs. It restores
        /// progress and the timestamp, defers BeforeActivate events to FirstStartRebuild, spawns
        /// waypoints and rebuilds the UI once at the end. Saved IDs with no definition are dropped.
        /// </summary>
        public void LoadSavedQuestData(List<A_QuestData> SAVED_QUESTS)
        {
            foreach (A_QuestData Q_DATA in SAVED_QUESTS)
            {
                foreach (SO_Quest Q in ALL_QUESTS_RUNTIME)
                {
                    if (Q.Q_ID == Q_DATA.Q_ID)
                    {
                        bool _isOK = true;

                        // Quest is time limited - next run on other day
                        if (Q.Q_CAT == _questCategory.Daily && Q.Q_TYPE == _questType.WaitQuest && !Q.repeatEveryIngameDay)
                        if (Q_DATA.Q_TIMESTAMP != RenroRix_tool_vars.GetCurrentSystemDayAsString())
                        {
                            // A non-repeating daily wait quest saved on another day is dropped; on
                            // the same day it is kept.
                            _isOK       = false;
                        }

                        // Quest is time limited - repeat on every day
                        if (Q.Q_CAT == _questCategory.Daily && Q.Q_TYPE == _questType.WaitQuest && Q.repeatEveryIngameDay)
                        {
                            // A daily wait quest that repeats every in-game day is never restored
                            // from the save.
                            _isOK   = false;
                        }

                        if (!_isOK)
                        {
                            // Leaves only the definition search, so this saved quest is skipped
                            // and loading continues with the next one.
                            break; // when the same ID of Waiter in Save File
                        }

                        A_QuestData N_Q = new A_QuestData();

                        N_Q.Name            = Q.name;
                        N_Q.Q_ID            = Q.Q_ID;

                        // The saved timestamp is kept rather than the load time, so the day check
                        // above keeps working on later loads.
                        N_Q.Q_TIMESTAMP     = Q_DATA.Q_TIMESTAMP;

                        foreach (A_SO_QuestDataList D in Q.Q_DATA)
                        {
                            N_Q.Q_DATA.Add(new A_QuestDataList());
                        }

                        N_Q.Q_OBJECT = Q;

                        // Update Quest Progress
                        if (Q_DATA.Q_DATA.Count > 0)
                        {
                            // Copies progress by index and expects the saved entry list to be at
                            // least as long as the definition's list. An empty saved list leaves
                            // fresh entries at zero.
                            int _mmm = 0;

                            foreach (A_QuestDataList QP_Data in N_Q.Q_DATA)
                            {
                                QP_Data.Q_HAVE_units = Q_DATA.Q_DATA[_mmm].Q_HAVE_units;
                                QP_Data.Q_PART_DONE = Q_DATA.Q_DATA[_mmm].Q_PART_DONE;
                                _mmm++;
                            }
                        }

                        // Applay "BeforeActivate Event"
                        if (N_Q.Q_OBJECT.Q_TYPE != _questType.WaitQuest)
                            if (N_Q.Q_OBJECT.CompareZone(N_Q.Q_OBJECT.ShowIn))
                        {
                            // Only non-wait quests shown in the current zone get their
                            // BeforeActivate event queued.
                            QuestEventsBeforeActivateAfterGameLoaded.Add(N_Q.Q_OBJECT.BeforeActivate);
                        }

                        if (Q.HaveMapIcon)
                        {
                            N_Q.Q_ME_WORLD_WP = Instantiate(QUEST_WP_PREFAB, Q.Q_WorldMapIcoPos, Quaternion.identity);
                            N_Q.Q_ME_WORLD_WP.name = N_Q.Q_ME_WORLD_WP.name + " ID#" + N_Q.Q_ID;
                        }

                        ACTIVE_QUESTS.Add(N_Q);
                        break;
                    }
                }
            }

            // A single rebuild after all records are added sorts and stacks them together.
            RebuilQuestUI();
        }

        /// <summary>
        /// Compares definitions by reference, not by ID.
        /// </summary>
        public bool ExistActiveQuest(SO_Quest _eq)
        {
            foreach (A_QuestData AQ in ACTIVE_QUESTS)
            {
                if (_eq == AQ.Q_OBJECT)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Also true when any active quest lists the given quest among its previous quests.
        /// </summary>
        public bool ExistActiveQuestOrAsPrev(SO_Quest _eq)
        {            
            if (ExistActiveQuest(_eq))
            {
                return true;
            }
            else
            {
                foreach (A_QuestData AQ in ACTIVE_QUESTS)
                {
                    if (AQ.Q_OBJECT.Q_PREVs.Contains(_eq))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Scales quest amounts by the player level skill value for daily quests. For example, a
        /// need of 5 at level value 4 gives 20, and other categories use a factor of 1. The quest's
        /// disable flag or _disable returns the value unchanged.
        /// </summary>
        public float CorrectValue(SO_Quest _Q, float _value, _questCategory _cat, bool _disable = false)
        {
            if (_Q.Q_DisableDailyRateValue)
            {
                return _value;
            }

            if (_disable)
            {
                return _value;
            }

            return _value * (_cat == _questCategory.Daily ? CORE.PlayerStats.GetSkillValue(_item_subFamily.skillPlayerLV, _skills.None) : 1);
        }

        private void QuestAchi(SO_Quest _eq)
        {
            // Only quest ID 2000 unlocks this achievement on completion.
            if (_eq.Q_ID == 2000)
            {
                RenroRix_tool_vars.GetCore().A_CORE.STEAM.STATandACHI.SteamStaticAchiActive(SteamAchi.ACHI_UNFAIR_TRADE_FOREST);
            }
        }

        private void QuestAchiReverseComplete(SO_Quest _eq)
        {
            // The range test passes only for ID 2001, and it runs on every rebuild while that
            // quest is active.
            if (_eq.Q_ID > 2000 && _eq.Q_ID <= 2001)
            {
                RenroRix_tool_vars.GetCore().A_CORE.STEAM.STATandACHI.SteamStaticAchiActive(SteamAchi.ACHI_UNFAIR_TRADE_FOREST);
            }
        }
    }
}
