/*
 * A separate asset type wrapping one quest-system state, the form SO_Quest.RemoveQuestStates
 * accepts.
 */
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu (fileName = "QUEST_STATE_(remove)", menuName = "GAME Scriptable Objects/QUEST STATES - remove", order = 1)]
    public class SO_QuestEnumStatesRemove : ScriptableObject
    {
        public _questSystemStates STATE;
    }
}
