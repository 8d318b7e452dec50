/*
 * Two enums label the game's languages and the groups its text is split into. Both set every value
 * explicitly, so stored numbers keep their meaning even if members are reordered.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public enum A_Core_LNG
{
    EN = 0,  //English
    FR = 1,  //French
    IT = 2,  //Italiano
    DE = 3,  //Deutsch
    RU = 4,  //Pyccunu
    CS = 5,  //Čeština
    SK = 6,  //Slovenčina
    ES = 7,  //Español
    JA = 8,  //日本
    ZH = 9,  //简体中文
    DA = 10, //Dansk
    HU = 11, //Magyar
    NN = 12, //Norsk
    UK = 13, //Українська
    TR = 14, //Türkçe
    KO = 15, //한국어
    PT = 16, //Português
    PL = 17, //Polskie
    NONE = 18,

    /// <summary>
    /// One past NONE: it counts all 19 members, EN at 0 through NONE at 18.
    /// </summary>
    NumberOfTypes = 19,
}

public enum A_Core_LNG_TYPE
{
    MAIN_MENU = 0,
    PLAYER_SELECT = 1,
    ISLAND_SELECT = 2,
    SETTINGS = 3,
    ISLAND_EDITOR = 4,
    MAIN_GAME = 5,
    TUTORIAL = 6,
    ACTION_UI = 7,
    ACTION_UI_DESCRIPTION = 8,
    ENUMS = 9,
    GLOBALS = 10,
    LOADING = 11,
    PLAYER_SELECT_ENUMS = 12,
    KEYS = 13,
    LEADERBOARDS = 14,
}
