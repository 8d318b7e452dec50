/*
 * Groups every quest asset by category for the Unity inspector and flattens them into a single
 * list on request.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu(fileName = "A_GAME_QUEST_LIST", menuName = "GAME Scriptable Objects/GameQuestsList", order = 1)]
    public class SO_AllQuests : ScriptableObject
    {

        /// <summary>
        /// Header attributes only group the fields visually in the inspector.
        /// </summary>
        [Header("Tutorial")]
        public List<SO_Quest> TutorialQuests;

        /// <summary>
        /// One daily quest pool per zone, matching the zone-specific lists below.
        /// </summary>
        [Header("Daily")]
        public List<SO_Quest> HomeDailyQuests;
        public List<SO_Quest> ForestDailyQuests;
        public List<SO_Quest> MainWorldDailyQuests;
        public List<SO_Quest> LongTripSnowDailyQuests;

        [Header("Base Game")]
        public List<SO_Quest> BaseQuests;
        [Header("Zones Specific")]
        public List<SO_Quest> HomeQuests;
        public List<SO_Quest> ForestQuests;
        public List<SO_Quest> MainWorldQuests;
        public List<SO_Quest> LongTripSnowQuests;
        /// <summary>
        /// Seasonal event quests, kept separate from the zone lists but still included in the
        /// flattened result.
        /// </summary>
        [Header("Events")]
        public List<SO_Quest> VelikonoceQuests;
        public List<SO_Quest> SvatyPatrikQuests;
        public List<SO_Quest> HalloweenQuests;
        public List<SO_Quest> ChristmassQuests;
        [Header("Next")]
        public List<SO_Quest> NextQuests;

        /// <summary>
        /// Concatenates all fifteen lists in a fixed order: tutorial, the daily pools, base,
        /// zone-specific, events, then next. Nothing is filtered or removed, so a quest placed in
        /// two lists appears twice and list order carries through to the result.
        /// </summary>
        public List<SO_Quest> CompileAllQuest()
        {
            List<SO_Quest> quests = new List<SO_Quest>();

            foreach (SO_Quest q in TutorialQuests)
            {
                quests.Add(q);
            }

            foreach (SO_Quest q in HomeDailyQuests)
            {
                quests.Add(q);
            }

            foreach (SO_Quest q in ForestDailyQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in MainWorldDailyQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in LongTripSnowDailyQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in BaseQuests)
            {
                quests.Add(q);
            }

            foreach (SO_Quest q in HomeQuests)
            {
                quests.Add(q);
            }

            foreach (SO_Quest q in ForestQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in MainWorldQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in LongTripSnowQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in VelikonoceQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in SvatyPatrikQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in HalloweenQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in ChristmassQuests)
            {

                quests.Add(q);
            }

            foreach (SO_Quest q in NextQuests)
            {
                quests.Add(q);
            }

            return quests;
        }
    }
}
