/*
 * Names the games a configuration can target, with None at 0 as the default.
 */
using UnityEngine;
using A_Core;

namespace A_Game
{
    public enum SO_GameName
    {
        None, Drive4Survive, AmongWalls, Aquage, Island, Snow
    }
}
