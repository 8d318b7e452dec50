/*
 * Wraps one quest-system state in an asset, the form SO_Quest.AddQuestStates accepts.
 */
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu (fileName = "QUEST_STATE_", menuName = "GAME Scriptable Objects/QUEST STATES", order = 1)]
    public class SO_QuestEnumStates : ScriptableObject
    {
        public _questSystemStates STATE;
    }
}
