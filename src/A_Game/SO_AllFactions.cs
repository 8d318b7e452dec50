/*
 * Asset that holds the game's list of factions, created from the editor's asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game 
{
    [CreateAssetMenu(fileName = "A_GAME_FACTION_LIST", menuName = "GAME Scriptable Objects/Game FactionsList", order = 1)]
    public class SO_AllFactions : ScriptableObject
    {
        public List<SO_Faction> FactionList;

    }

}
