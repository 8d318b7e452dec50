/*
 * Quest definition asset holding setup text, quest type, rewards, zones, required items, events,
 * and lists of next and previous quests. Its methods do not read the asset's own fields. Instead,
 * they read or write shared state on the core object: the set of quest-system states, the single
 * allowed item, the zone script's special objects, the player's weapon and tutorials. A call
 * therefore has the same effect whichever quest asset it is made through. The parameters are asset
 * references or ints.
 */
using UnityEngine;
using System.Collections.Generic;
using A_Core;

namespace A_Game
{
    [CreateAssetMenu (fileName = "A_QUEST_", menuName = "GAME Scriptable Objects/GAME_QUEST", order = 1)]
    public class SO_Quest : ScriptableObject
    {

        //------- SETUP
        [Header ("Setup")]
        public _questCategory Q_CAT;
        public int Q_ID;
        public string Q_NAME;
        [TextArea]
        public string Q_DESCRIPTION;
        [TextArea]
        public string Q_DESCRIPTION_NEXT;
        public int Q_des_next_lines;
        public bool Q_FROM_NPC;

        public _questType Q_TYPE;
        public _questSubType Q_SUBTYPE;


        [Header (" - reward")]
        public bool Q_RewardToMailbox;
        public float Q_RewardPlayerExp;
        public _faction Q_RewardForFaction;
        public float Q_RewardFactionValue;

        [Header ("Special")]
        public _questZone ShowIn;
        public _questZone CompleteIn;

        public SO_Item_Data Item;
        public SO_Item_Data Blueprint;

        [Header (" - Events")]
        public A_Game_UIEvent BeforeActivate;
        public A_Game_UIEvent BeforeComplete;


        [Header (" - daily")]
        public bool Q_DisableDailyRateValue;

        [Header ("Random Q")]
        public bool repeatEveryIngameDay;
        public bool itsRandomRootQuest;

        [Header ("World")]
        public bool HaveMapIcon;
        public Vector3 Q_WorldMapIcoPos;

        //----------------------------------------------------
        public List<A_SO_QuestDataList> Q_DATA = new List<A_SO_QuestDataList> ();

        [Header (" - next q after complete")]
        public List<SO_Quest> Q_NEXTs = new List<SO_Quest> ();

        [Header (" - prev quest")]
        public List<SO_Quest> Q_PREVs = new List<SO_Quest> ();

        //------- END

        public List<_wo_interact_required_item> Q_REWARDS = new List<_wo_interact_required_item> ();

        public List<SO_Quest> _randomQuests = new List<SO_Quest> ();
        //------- END

        public void AddQuestStates (SO_QuestEnumStates _SOstate)
        {
            _questSystemStates _state = _SOstate.STATE;

            // The Contains check keeps the shared state list free of duplicates, so adding a state
            // that is already present does nothing.
            if (!RenroRix_tool_vars.GetCore ().QUESTS.Q_STATES.Contains (_state))
            {
                RenroRix_tool_vars.GetCore ().QUESTS.Q_STATES.Add (_state);
            }
        }

        public void RemoveQuestStates (SO_QuestEnumStatesRemove _SOstate)
        {
            _questSystemStates _state = _SOstate.STATE;

            // Removing AllowOnlyItem also clears the allowed item, even when the state is not in
            // the list, so an item set by AddAlloweItem does not linger.
            if (_state == _questSystemStates.AllowOnlyItem)
            {
                RenroRix_tool_vars.GetCore ().QUESTS.Q_STATES_AllowedItem = null;
            }
            

            if (RenroRix_tool_vars.GetCore ().QUESTS.Q_STATES.Contains (_state))
            {
                RenroRix_tool_vars.GetCore ().QUESTS.Q_STATES.Remove (_state);
            }
        }

        public void AddAlloweItem(SO_Item_Data _item)
        {
            // The core holds only one allowed item, so each call replaces the previous one, and
            // passing null clears it.
            RenroRix_tool_vars.GetCore().QUESTS.Q_STATES_AllowedItem = _item;
        }

        public void Zone_ActivateSpecialObject (int index)
        {
            // Each zone method does nothing when the core has no zone script, so it can be called
            // outside zones without failing.
            if (RenroRix_tool_vars.GetCore ().ZONE_SCRIPT != null)
            {
                RenroRix_tool_vars.GetCore ().ZONE_SCRIPT.ActivateSpecialGO (index);
            }
        }

        public void Zone_DeActivateSpecialObject (int index)
        {
            if (RenroRix_tool_vars.GetCore ().ZONE_SCRIPT != null)
            {
                RenroRix_tool_vars.GetCore ().ZONE_SCRIPT.DeactivateSpecialGO (index);
            }
        }

        public void Zone_DestroySpecialObject (int index)
        {
            if (RenroRix_tool_vars.GetCore ().ZONE_SCRIPT != null)
            {
                RenroRix_tool_vars.GetCore ().ZONE_SCRIPT.DestroySpecialGO (index);
            }
        }

        public void Zone_PlaySpecialCutScene (int index)
        {
            if (RenroRix_tool_vars.GetCore ().ZONE_SCRIPT != null)
            {
                RenroRix_tool_vars.GetCore ().ZONE_SCRIPT.StartSpecialZoneCutScene (index);
            }
        }

        //------- Changes

        public void SetWeapon (int ID)
        {
            // The weapon switch is requested first, and the building system's hands are cleared
            // only while that system is running.
            RenroRix_tool_vars.GetCore().PlayerController.vpPlayer.SetWeapon.TryStart<int>(ID);
            if (RenroRix_tool_vars.GetCore().BUILDING_SYSTEM._run)
            {
                RenroRix_tool_vars.GetCore().BUILDING_SYSTEM.ClearHands();
            }
        }

        public bool CompareZone(_questZone _zone)
        {
            // A zone value of 0 means "any zone" and matches everywhere.
            if (_zone == 0)
            {
                return true;
            }

            // MainWorld matches only when the current world ID equals the main world ID; every
            // other zone value returns false.
            if (RenroRix_tool_vars.GetCore ().ZONE_SETUP.WORLD_ID == RenroRix_tool_vars.WORLD_ID_MAIN && _zone == _questZone.MainWorld)
            {
                return true;
            }

            return false;
        }

        //------ FIXES

        public void ShowTutorial(SO_TutorialEnumStates _tutorial)
        {
            // Forwards to the options tutorial with the second argument fixed at false.
            RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.TUTORIAL.ShowTutorial(_tutorial, false);
        }
    }

    /// <summary>
    /// One quest requirement: a needed item or text, any alternative items, whether the mailbox is
    /// also checked, and a unit count.
    /// </summary>
    [System.Serializable]
    public class A_SO_QuestDataList
    {
        public SO_Item_Data Q_NEED_item;
        public string Q_NEED_text;
        public bool Q_AlsoCheckMailbox;
        public List<SO_Item_Data> Q_NEED_alternativeItems = new List<SO_Item_Data> ();
        /// <summary>
        /// Defaults to one unit when no count is set in the inspector.
        /// </summary>
        public float Q_NEED_units = 1f;
    }
}
