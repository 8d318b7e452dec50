/*
 * Shows one quest's title, descriptions and per-objective progress in a UI slot, and, for quests
 * of the Special type, checks game state every frame to complete them. RefreshQuestUI reads the
 * quest definition (QUEST.Q_OBJECT) and its live progress (QUEST.Q_DATA) side by side by index,
 * and writes rich-text lines into reusable slot rows. Update does nothing until both the core game
 * and Q_SYSTEM report ready. For Special quests it then waits for the condition of the quest's
 * subtype, marks the first objective done and passes the quest to Q_SYSTEM.CompleteQuest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


namespace A_Game
{
    public class A_QuestUISlot : MonoBehaviour
    {
        public A_Quests Q_SYSTEM;
        public A_QuestData QUEST;

        [Header("UI")]
        public Text UI_Q_Name;
        public Text UI_Q_Description, UI_Q_DescriptionLong;

        /// <summary>
        /// Rows are reused by index, so RefreshQuestUI needs at least as many rows as the quest has
        /// progress entries, or the indexing throws.
        /// </summary>
        public List<A_UI_QuestDataList> UI_Q_List = new List<A_UI_QuestDataList>();
        public RectTransform UI_SlotHandler;

        public void RefreshQuestUI()
        {
            // When a category is set, it is put before the title in a smaller rich-text size; with
            // None the title is just the quest name.
            string _catPlus = (QUEST.Q_OBJECT.Q_CAT != _questCategory.None) ? "<size=12>" + QUEST.Q_OBJECT.Q_CAT + "</size> " : "";
            UI_Q_Name.text = _catPlus;
            UI_Q_Name.text += QUEST.Q_OBJECT.Q_NAME;
            UI_Q_Description.text = QUEST.Q_OBJECT.Q_DESCRIPTION;
            UI_Q_DescriptionLong.text = QUEST.Q_OBJECT.Q_DESCRIPTION_NEXT;



            int atN = 0;
            // Every row is hidden first, so rows left over from a quest with more objectives stay
            // hidden.
            foreach (A_UI_QuestDataList xO in UI_Q_List)
            {
                RenroRix_tool_vars.ActiveObject(xO.Q_Slot, false);
            }
            atN = 0;
            // atN walks QUEST.Q_DATA, QUEST.Q_OBJECT.Q_DATA and UI_Q_List in step, so progress
            // entries must line up by position with the definition's objectives.
            foreach (A_QuestDataList dataQ in QUEST.Q_DATA)
            {
                UI_Q_List[atN].Q_Text.text = "";

                // Item objectives add the compiled item name after the need text; the two trailing
                // spaces separate it from the counter.
                if(this.QUEST.Q_OBJECT.Q_DATA[atN].Q_NEED_item != null)
                {
                    UI_Q_List[atN].Q_Text.text += QUEST.Q_OBJECT.Q_DATA[atN].Q_NEED_text + " " + A_Item.NameCompile(RenroRix_tool_vars.GetCore(), null, null, QUEST.Q_OBJECT.Q_DATA[atN].Q_NEED_item) + "  ";
                } else
                {
                    UI_Q_List[atN].Q_Text.text += QUEST.Q_OBJECT.Q_DATA[atN].Q_NEED_text + "  ";
                }

                // The counter reads "have / need", where need is what Q_SYSTEM.CorrectValue
                // returns for this quest, its category and the InteractBuild flag; e.g. have 3
                // against a corrected need of 5 shows 3 in red, and have 5 or more shows it in
                // green.
                UI_Q_List[atN].Q_Text.text +=
                    (dataQ.Q_HAVE_units >= Q_SYSTEM.CorrectValue(QUEST.Q_OBJECT, QUEST.Q_OBJECT.Q_DATA[atN].Q_NEED_units, QUEST.Q_OBJECT.Q_CAT,
                    (QUEST.Q_OBJECT.Q_TYPE == _questType.InteractBuild))) ? (
                    "<color=#" + RenroRix_tool_vars.StringColorGREEN + ">"

                    + dataQ.Q_HAVE_units + "</color> / "

                    + Q_SYSTEM.CorrectValue(QUEST.Q_OBJECT, QUEST.Q_OBJECT.Q_DATA[atN].Q_NEED_units, QUEST.Q_OBJECT.Q_CAT,
                    (QUEST.Q_OBJECT.Q_TYPE == _questType.InteractBuild))
                    ) : (
                    "<color=#" + RenroRix_tool_vars.StringColorRED + ">"

                    + dataQ.Q_HAVE_units + "</color> / "

                    + Q_SYSTEM.CorrectValue(QUEST.Q_OBJECT, QUEST.Q_OBJECT.Q_DATA[atN].Q_NEED_units, QUEST.Q_OBJECT.Q_CAT,
                    (QUEST.Q_OBJECT.Q_TYPE == _questType.InteractBuild))
                    );
                RenroRix_tool_vars.ActiveObject(UI_Q_List[atN].Q_Slot, true);
                atN += 1;
            }
            
        }
        /// <summary>
        /// Result of the last zone check, used only by GoToZone quests.
        /// </summary>
        bool _ok = true;
        /// <summary>
        /// Set once this slot completes its Special quest, so later frames return early and
        /// CompleteQuest is called only once from here.
        /// </summary>
        bool _specialDone = false;
        int _specialInt = 0;
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Only Special quests are completed from this loop.
            if (QUEST.Q_OBJECT.Q_TYPE != _questType.Special) { return; }

            if (_specialDone) { return; }
            // Nothing is checked until both the core game and the quest system are ready.
            if (!RenroRix_tool_vars.GetCore().GameREADY) { return; }
            if (!Q_SYSTEM.QUEST_SYSTEM_READY) { return; }


            // Whichever branch's condition holds sets the first progress entry to 1 before
            // completing, so Q_DATA must have at least one entry.
            if (QUEST.Q_OBJECT.Q_SUBTYPE == _questSubType.AutoComplete)
            {
                // AutoComplete completes on the first frame that passes the ready checks.
                _specialDone = true;
                QUEST.Q_DATA[0].Q_HAVE_units = 1;
                Q_SYSTEM.CompleteQuest(QUEST);
            } else if(QUEST.Q_OBJECT.Q_SUBTYPE == _questSubType.GoToZone) {
                _ok = QUEST.Q_OBJECT.CompareZone(QUEST.Q_OBJECT.CompleteIn);
                if (_ok)
                {
                    _specialDone = true;
                    QUEST.Q_DATA[0].Q_HAVE_units = 1; 
                    Q_SYSTEM.CompleteQuest(QUEST);
                }
            }
            else if (QUEST.Q_OBJECT.Q_SUBTYPE == _questSubType.LearnBlueprint)
            {
                if (RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.learnedBP.Contains(QUEST.Q_OBJECT.Blueprint.name))
                {
                    _specialDone = true;
                    QUEST.Q_DATA[0].Q_HAVE_units = 1;
                    Q_SYSTEM.CompleteQuest(QUEST);
                }
            } else if (QUEST.Q_OBJECT.Q_SUBTYPE == _questSubType.EnterYourCar)
            {
                // The player must be in a vehicle whose item is flagged itsMeCar; being in any
                // other car does not count.
                if (RenroRix_tool_vars.GetCore().PlayerStats.inVehicle)
                {
                    if (RenroRix_tool_vars.GetCore().CurVehicle.CAR_ITEM.itsMeCar)
                    {
                        _specialDone = true;
                        QUEST.Q_DATA[0].Q_HAVE_units = 1;
                        Q_SYSTEM.CompleteQuest(QUEST);
                    }
                }
            }
            else if (QUEST.Q_OBJECT.Q_SUBTYPE == _questSubType.EnterAnyCar)
            {
                if (RenroRix_tool_vars.GetCore().PlayerStats.inVehicle)
                {
                    _specialDone = true;
                    QUEST.Q_DATA[0].Q_HAVE_units = 1;
                    Q_SYSTEM.CompleteQuest(QUEST);
                }
            }
            else if (QUEST.Q_OBJECT.Q_SUBTYPE == _questSubType.ExitCar)
            {
                if (!RenroRix_tool_vars.GetCore().PlayerStats.inVehicle)
                {
                    _specialDone = true;
                    QUEST.Q_DATA[0].Q_HAVE_units = 1;
                    Q_SYSTEM.CompleteQuest(QUEST);
                }
            } else if (QUEST.Q_OBJECT.Q_SUBTYPE == _questSubType.Tutorial_RepairPlayerCar)
            {
                // Checks the car in the garage's active slot, not the one being driven; damage at
                // or below zero counts as repaired.
                if(RenroRix_tool_vars.GetCore().GARAGE._activeSlotCar.VehicleScript.curDamage <= 0)
                {
                    _specialDone = true;
                    QUEST.Q_DATA[0].Q_HAVE_units = 1;
                    Q_SYSTEM.CompleteQuest(QUEST);
                }
            } else if (QUEST.Q_OBJECT.Q_SUBTYPE == _questSubType.Tutorial_RefillCarTank)
            {
                // Any fuel above zero counts as refilled.
                if (RenroRix_tool_vars.GetCore().GARAGE._activeSlotCar.VehicleScript.FUEL.CurCapacity > 0)
                {
                    _specialDone = true;
                    QUEST.Q_DATA[0].Q_HAVE_units = 1;
                    Q_SYSTEM.CompleteQuest(QUEST);
                }
            } else if (QUEST.Q_OBJECT.Q_SUBTYPE == _questSubType.Tutorial_OpenMailbox)
            {
                // Completes once the mailbox holds no entries.
                if (RenroRix_tool_vars.GetCore().UI.MailBox.DATA.Count <= 0)
                {
                    _specialDone = true;
                    QUEST.Q_DATA[0].Q_HAVE_units = 1;
                    Q_SYSTEM.CompleteQuest(QUEST);
                }
            }
        }
    }
}
