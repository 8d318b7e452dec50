/*
 * Maps a language and a text category to a display string. GetTranslate picks the list of the
 * SO_TranslateData asset that matches the category and passes it, with the index and language, to
 * that asset's GetVars. Item names and descriptions go to SO_TranslateItems instead, and
 * difficulty levels become fixed ENUMS indices.
 */
using UnityEngine;



/// <summary>
/// Declaration order gives EN the value 0 through PL at 17. NONE (18) and NumberOfTypes (19) follow
/// the real languages, and the import tool refuses both.
/// </summary>
public enum A_Core_LNG : int
{
    EN ,
    DE ,
    RU ,
    ZH ,
    FR ,
    CS,
    IT,
    JA,
    ES,
    SK,
	DA,
	HU,
	NN,
	UK,
	TR,
	KO,
	PT,
	PL,
	NONE,
    NumberOfTypes
}




/// <summary>
/// Each value except NONE names one list of SO_TranslateData. The CSV tool writes and matches these
/// names as text, so renaming a value stops keys in older exported files from matching on import.
/// </summary>
public enum A_Core_LNG_TYPE
{
    MAIN_MENU,
    PLAYER_SELECT,
    ISLAND_SELECT,
    SETTINGS,
    LEADERBOARDS,
    KEYS,
    ISLAND_EDITOR,
    MAIN_GAME, // player hud
    TUTORIAL,
    ACTION_UI,
    ACTION_UI_DESCRIPTION,
    ENUMS,
    GLOBALS,
	LOADING,
	PLAYER_SELECT_ENUMS,
	NONE
}


public class A_Core_Language : MonoBehaviour
{


    [Header("Languages")]
    public SO_TranslateData DATA;
	public SO_TranslateItems DATA_ITEMS;




	/// <summary>
	/// NONE, or any category without a branch, returns the error text built first. For example,
	/// TYPE NONE, ID 5 and the default language give "EN NONE 5".
	/// </summary>
	public string GetTranslate(A_Core_LNG_TYPE TYPE, int ID, A_Core_LNG LNG = A_Core_LNG.EN)
    {
        string ERROR = LNG.ToString() + " " + TYPE.ToString() + " " + ID;

        if (TYPE == A_Core_LNG_TYPE.MAIN_MENU)
            return DATA.GetVars(DATA.MAIN_MENU, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.PLAYER_SELECT)
            return DATA.GetVars(DATA.PLAYER_SELECT, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.ISLAND_SELECT)
            return DATA.GetVars(DATA.ISLAND_SELECT, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.SETTINGS)
            return DATA.GetVars(DATA.SETTINGS, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.LEADERBOARDS)
            return DATA.GetVars(DATA.LEADERBOARDS, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.KEYS)
            return DATA.GetVars(DATA.KEYS, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.ISLAND_EDITOR)
            return DATA.GetVars(DATA.ISLAND_EDITOR, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.MAIN_GAME)
            return DATA.GetVars(DATA.MAIN_GAME, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.TUTORIAL)
            return DATA.GetVars(DATA.TUTORIAL, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.ACTION_UI)
            return DATA.GetVars(DATA.ACTION_UI, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.ACTION_UI_DESCRIPTION)
            return DATA.GetVars(DATA.ACTION_UI_DESCRIPTION, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.ENUMS)
            return DATA.GetVars(DATA.ENUMS, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.GLOBALS)
            return DATA.GetVars(DATA.GLOBALS, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.LOADING)
            return DATA.GetVars(DATA.LOADING, ID, LNG, TYPE);

        if (TYPE == A_Core_LNG_TYPE.PLAYER_SELECT_ENUMS)
            return DATA.GetVars(DATA.PLAYER_SELECT_ENUMS, ID, LNG, TYPE);

        return ERROR;
	}



	public string GetItemTranslate(A_Game.SO_Item_Data ITEM, bool name, A_Core_LNG LNG = A_Core_LNG.EN)
	{
		return DATA_ITEMS.GetVars(ITEM, name, LNG);
	}

	/// <summary>
	/// 0, 1 and 2 read ENUMS entries 17, 18 and 19, and any other value returns an empty string.
	/// For example, DIF 1 gives ENUMS entry 18 in the chosen language.
	/// </summary>
	public string TranslateDificulty(int DIF = 0, A_Core_LNG LNG = A_Core_LNG.EN)
	{
		string TEXT = "";

		if (DIF == 0)
		{
			TEXT = GetTranslate(A_Core_LNG_TYPE.ENUMS, 17, LNG);
		}

		if (DIF == 1)
		{
			TEXT = GetTranslate(A_Core_LNG_TYPE.ENUMS, 18, LNG);
		}

		if (DIF == 2)
		{
			TEXT = GetTranslate(A_Core_LNG_TYPE.ENUMS, 19, LNG);
		}
		return TEXT;
	}
}
