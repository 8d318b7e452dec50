/*
 * Defines the per-entry translation record, which holds one string per supported language plus a
 * Name. Also defines the ScriptableObject that groups these records into one list per text
 * category. GetVars indexes a list by ID and picks the field for the language. It returns that
 * text, or an error text naming language, category and ID when the field is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;
using A_Game;



/// <summary>
/// Each language field holds this entry's text in one language. The CSV tool exports Name as the
/// fourth column and overwrites it only on an English import.
/// </summary>
[System.Serializable]
public class SO_TWA_TranslateValues
{
	//TEXT
	public string Name;

	//LANGUAGES
	[Header("Languages")]
	public string EN;		//EN
	public string DE;		//DE
	public string RU;		//RU
	public string ZH;		//ZH
	public string FR;		//FR
	public string CS;		//CS
	public string IT;		//IT
	public string JA;		//JA
	public string ES;		//ES
	public string SK;		//SK
	public string DA;       //DANISH
	public string HU;       //HUNGARIAN
	public string NN;       //NORWEGIAN NYNORSK
	public string UK;       //UKRAINIAN
	public string TR;       //TURKISH
	public string KO;       //KOREAN
	public string PT;       //PORTUGUESE
	public string PL;       //POLISH
}







/// <summary>
/// Created from Unity's asset menu. Each entry's position in its list is the ID that GetTranslate
/// takes and the index in the CSV keys, so inserting or removing an entry in the middle shifts the
/// IDs of every later entry.
/// </summary>
[CreateAssetMenu(fileName = "TWA_Language_", menuName = "TWA Scriptable Objects/Language Data", order = 1)]
public class SO_TranslateData : ScriptableObject
{

	[Header("Main Menu")]
	public List<SO_TWA_TranslateValues> MAIN_MENU = new List<SO_TWA_TranslateValues>();

	[Header("Player Select")]
	public List<SO_TWA_TranslateValues> PLAYER_SELECT = new List<SO_TWA_TranslateValues>();

	[Header("Player Select Enums")]
	public List<SO_TWA_TranslateValues> PLAYER_SELECT_ENUMS = new List<SO_TWA_TranslateValues>();

	[Header("Island Select")]
	public List<SO_TWA_TranslateValues> ISLAND_SELECT = new List<SO_TWA_TranslateValues>();
	
	[Header("Pause / Settings")]
	public List<SO_TWA_TranslateValues> SETTINGS = new List<SO_TWA_TranslateValues>();

	[Header("Leaderboards")]
	public List<SO_TWA_TranslateValues> LEADERBOARDS = new List<SO_TWA_TranslateValues>();

	[Header("Keys")]
	public List<SO_TWA_TranslateValues> KEYS = new List<SO_TWA_TranslateValues>();
	
	[Header("Island Editor")]
	public List<SO_TWA_TranslateValues> ISLAND_EDITOR = new List<SO_TWA_TranslateValues>();
	
	[Header("Main Game")]
	public List<SO_TWA_TranslateValues> MAIN_GAME = new List<SO_TWA_TranslateValues>();
	
	[Header("Tutorial")]
	public List<SO_TWA_TranslateValues> TUTORIAL = new List<SO_TWA_TranslateValues>();

	[Header("Action UI")]
	public List<SO_TWA_TranslateValues> ACTION_UI = new List<SO_TWA_TranslateValues>();

	[Header("Action UI Description")]
	public List<SO_TWA_TranslateValues> ACTION_UI_DESCRIPTION = new List<SO_TWA_TranslateValues>();
	
	[Header("Enums")]
	public List<SO_TWA_TranslateValues> ENUMS = new List<SO_TWA_TranslateValues>();
	
	[Header("Globals")]
	public List<SO_TWA_TranslateValues> GLOBALS = new List<SO_TWA_TranslateValues>();

	[Header("Loading")]
	public List<SO_TWA_TranslateValues> LOADING = new List<SO_TWA_TranslateValues>();







	/// <summary>
	/// Kept on the asset and rebuilt on each GetVars call.
	/// </summary>
	private string ERROR;
	/// <summary>
	/// ID must be within WHERE, or the list indexer throws ArgumentOutOfRangeException. A language
	/// without a branch, such as NONE, returns the error text. For example, DE, SETTINGS, ID 3 with
	/// an empty DE field returns "DE SETTINGS 3". Unlike the item fallback, there is no English
	/// fallback here.
	/// </summary>
	public string GetVars(List<SO_TWA_TranslateValues> WHERE, int ID, A_Core_LNG LNG, A_Core_LNG_TYPE TYPE)
	{
		ERROR = LNG.ToString() + " " + TYPE.ToString() + " " + ID;

		if (LNG == A_Core_LNG.EN) return GetStringValue(WHERE[ID].EN, ERROR);
		if (LNG == A_Core_LNG.DE) return GetStringValue(WHERE[ID].DE, ERROR);
		if (LNG == A_Core_LNG.RU) return GetStringValue(WHERE[ID].RU, ERROR);
		if (LNG == A_Core_LNG.ZH) return GetStringValue(WHERE[ID].ZH, ERROR);
		if (LNG == A_Core_LNG.FR) return GetStringValue(WHERE[ID].FR, ERROR);
		if (LNG == A_Core_LNG.CS) return GetStringValue(WHERE[ID].CS, ERROR);
		if (LNG == A_Core_LNG.IT) return GetStringValue(WHERE[ID].IT, ERROR);
		if (LNG == A_Core_LNG.JA) return GetStringValue(WHERE[ID].JA, ERROR);
		if (LNG == A_Core_LNG.ES) return GetStringValue(WHERE[ID].ES, ERROR);
		if (LNG == A_Core_LNG.SK) return GetStringValue(WHERE[ID].SK, ERROR);
		if (LNG == A_Core_LNG.DA) return GetStringValue(WHERE[ID].DA, ERROR);
		if (LNG == A_Core_LNG.HU) return GetStringValue(WHERE[ID].HU, ERROR);
		if (LNG == A_Core_LNG.NN) return GetStringValue(WHERE[ID].NN, ERROR);
		if (LNG == A_Core_LNG.UK) return GetStringValue(WHERE[ID].UK, ERROR);
		if (LNG == A_Core_LNG.TR) return GetStringValue(WHERE[ID].TR, ERROR);
		if (LNG == A_Core_LNG.KO) return GetStringValue(WHERE[ID].KO, ERROR);
		if (LNG == A_Core_LNG.PT) return GetStringValue(WHERE[ID].PT, ERROR);
		if (LNG == A_Core_LNG.PL) return GetStringValue(WHERE[ID].PL, ERROR);
		return ERROR;
	}


	/// <summary>
	/// Only the length check decides: the text is returned when it has at least one character,
	/// otherwise the error text. A null field throws on .Length.
	/// </summary>
	private string GetStringValue(string WHAT, string ERROR)
	{
		if(WHAT.Length > 0) return WHAT; else return ERROR;
	}

}
