/*
 * Names the main menu's shown part and its main buttons; MAIN_MENU and START_GAME are 0 and so the
 * defaults.
 */
using UnityEngine;
namespace A_Core
{
    [System.Serializable]
    public enum A_Core_MainMenu_ActivePart
    {
        MAIN_MENU, SECTION_1, SECTION_2
    }

    [System.Serializable]
    public enum A_Core_MainMenu_MainButton
    {
        START_GAME, GOTO_SECTION_1, GOTO_SECTION_2
    }
}
