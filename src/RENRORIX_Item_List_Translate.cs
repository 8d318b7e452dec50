/*
 * Holds per-item translation records in a ScriptableObject asset, each pairing an item asset with
 * a name record and a description record. GetVars returns the item's own _systemName when name is
 * true and its _systemDescription otherwise, whatever the language. FindItem and GetStringValue
 * share the FIND, ERROR and ENG_DEFAULT fields as per-asset scratch state.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// One entry of ITEMS: the item it belongs to, plus one SO_TWA_TranslateValues for its name and one
/// for its description.
/// </summary>
[System.Serializable]
public class SO_TWA_TranslateItemValues
{
	public A_Game.SO_Item_Data ITEM;

	public SO_TWA_TranslateValues ItemName;
	public SO_TWA_TranslateValues ItemDescription;

}


/// <summary>
/// Created from Unity's asset menu under Translate, Language ITEM Data.
/// </summary>
[CreateAssetMenu(fileName = "ITEMS_Language_", menuName = "Translate/Language ITEM Data", order = 1)]
public class SO_TranslateItems : ScriptableObject
{
	public List<SO_TWA_TranslateItemValues> ITEMS = new List<SO_TWA_TranslateItemValues>();
	/// <summary>
	/// ERROR and ENG_DEFAULT are stored on the asset rather than passed as arguments, so
	/// GetStringValue reads whatever the last caller left in ENG_DEFAULT.
	/// </summary>
	private string ERROR;
	private string ENG_DEFAULT;
	private string loremIpsum = "Lorem ipsum dolor sit amet, consectetuer adipiscing elit. Maecenas libero. Curabitur vitae diam non enim vestibulum interdum. Etiam bibendum elit eget erat. Fusce aliquam vestibulum ipsum. Cum sociis natoque penatibus et magnis dis parturient montes, nascetur ridiculus mus. Maecenas libero. Nullam feugiat, turpis at pulvinar vulputate, erat libero tristique tellus, nec bibendum odio risus sit amet ante. Mauris suscipit, ligula sit amet pharetra semper, nibh ante cursus purus, vel sagittis velit mauris vel metus. Suspendisse sagittis ultrices augue. In rutrum. Mauris metus. Cras elementum. Aenean id metus id velit ullamcorper pulvinar. Phasellus enim erat, vestibulum vel, aliquam a, posuere eu, velit. Duis viverra diam non justo...";

	SO_TWA_TranslateItemValues FIND;
	/// <summary>
	/// Linear search that compares each entry's ITEM with ==. The first match wins, so a second
	/// entry for the same item is never returned, and null means the item has no entry.
	/// </summary>
	private SO_TWA_TranslateItemValues FindItem(A_Game.SO_Item_Data ITEM)
	{
		foreach (SO_TWA_TranslateItemValues ITEMX in ITEMS)
		{
			if (ITEMX.ITEM == ITEM)
			{
				return ITEMX;
			}
		}
		return null;
	}


	/// <summary>
	/// The name flag alone picks the result: true returns ITEM._systemName and false returns
	/// ITEM._systemDescription. LNG does not change the text, and ITEM must not be null.
	/// </summary>
	public string GetVars(A_Game.SO_Item_Data ITEM, bool name, A_Core_LNG LNG)
	{
		if (name) return ITEM._systemName;


		if (!name) return ITEM._systemDescription;


		//ITEM missing DESCRIPTION!!! BIG ERROR
		ERROR = LNG.ToString() + " " + name.ToString() + " " + ITEM._systemName;


		FIND = FindItem(ITEM);


		//ITEM could not be found in PACK DATA!!! BIG ERROR!
		if (FIND == null)
		{
			if (name) return "#SN#" + ITEM._systemName;
			if (!name) return loremIpsum;
		}


		ENG_DEFAULT = GetStringValue(name ? FIND.ItemName.EN : FIND.ItemDescription.EN, ERROR);


		if (LNG == A_Core_LNG.EN) return GetStringValue(name ? FIND.ItemName.EN : FIND.ItemDescription.EN, ERROR);
		if (LNG == A_Core_LNG.DE) return GetStringValue(name ? FIND.ItemName.DE : FIND.ItemDescription.DE, ERROR);
		if (LNG == A_Core_LNG.RU) return GetStringValue(name ? FIND.ItemName.RU : FIND.ItemDescription.RU, ERROR);
		if (LNG == A_Core_LNG.ZH) return GetStringValue(name ? FIND.ItemName.ZH : FIND.ItemDescription.ZH, ERROR);
		if (LNG == A_Core_LNG.FR) return GetStringValue(name ? FIND.ItemName.FR : FIND.ItemDescription.FR, ERROR);
		if (LNG == A_Core_LNG.CS) return GetStringValue(name ? FIND.ItemName.CS : FIND.ItemDescription.CS, ERROR);
		if (LNG == A_Core_LNG.IT) return GetStringValue(name ? FIND.ItemName.IT : FIND.ItemDescription.IT, ERROR);
		if (LNG == A_Core_LNG.JA) return GetStringValue(name ? FIND.ItemName.JA : FIND.ItemDescription.JA, ERROR);
		if (LNG == A_Core_LNG.ES) return GetStringValue(name ? FIND.ItemName.ES : FIND.ItemDescription.ES, ERROR);
		if (LNG == A_Core_LNG.SK) return GetStringValue(name ? FIND.ItemName.SK : FIND.ItemDescription.SK, ERROR);
		if (LNG == A_Core_LNG.DA) return GetStringValue(name ? FIND.ItemName.DA : FIND.ItemDescription.DA, ERROR);
		if (LNG == A_Core_LNG.HU) return GetStringValue(name ? FIND.ItemName.HU : FIND.ItemDescription.HU, ERROR);
		if (LNG == A_Core_LNG.NN) return GetStringValue(name ? FIND.ItemName.NN : FIND.ItemDescription.NN, ERROR);
		if (LNG == A_Core_LNG.UK) return GetStringValue(name ? FIND.ItemName.UK : FIND.ItemDescription.UK, ERROR);
		if (LNG == A_Core_LNG.TR) return GetStringValue(name ? FIND.ItemName.TR : FIND.ItemDescription.TR, ERROR);
		if (LNG == A_Core_LNG.KO) return GetStringValue(name ? FIND.ItemName.KO : FIND.ItemDescription.KO, ERROR);
		if (LNG == A_Core_LNG.PT) return GetStringValue(name ? FIND.ItemName.PT : FIND.ItemDescription.PT, ERROR);
		if (LNG == A_Core_LNG.PL) return GetStringValue(name ? FIND.ItemName.PL : FIND.ItemDescription.PL, ERROR);
		return ERROR;
	}


	/// <summary>
	/// Falls back in three steps: WHAT if non-empty, else ENG_DEFAULT if non-empty, else ERROR. For
	/// example, an empty German name with English "Axe" returns "Axe". WHAT and ENG_DEFAULT must be
	/// non-null when reached, since .Length is read on them.
	/// </summary>
	private string GetStringValue(string WHAT, string ERROR)
	{
		if (WHAT.Length > 0) return WHAT;
		if (ENG_DEFAULT.Length > 0) return ENG_DEFAULT;
		return ERROR;

	}

}
