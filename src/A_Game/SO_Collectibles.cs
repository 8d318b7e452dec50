/*
 * Defines an editor-creatable asset describing one collectible: its enum kind, id, display text,
 * icon, linked item data and a reference to another collectible asset.
 */
using UnityEngine;

namespace A_Game {
	[CreateAssetMenu(fileName = "A_COLLECTIBLE - 001 - ", menuName = "GAME Scriptable Objects/GAME Collectibles", order = 1)]
	public class SO_Collectibles : ScriptableObject {

		// -- base data
		public _collectiblesTypes TYPE;
		public _collectibles COLLECTIBLES;
		public int COLLECTIBLES_ID;
		public string COLLECTIBLES_Name;
		[TextArea] public string COLLECTIBLES_Description;
		public Sprite COLLECTIBLES_Icon;

		// -- Item Data
		public SO_Item_Data COLLECTIBLE_ITEM;

		// -- self
		public SO_Collectibles ME_PARENT;

		public string GetName() {
			// Only an empty string triggers the enum-name fallback; a null name is returned
			// unchanged.
			if (COLLECTIBLES_Name == "") {
				return COLLECTIBLES.ToString();
			} else {
				return COLLECTIBLES_Name;
			}
		}

		public bool ExistIco() {
			if (COLLECTIBLES_Icon != null) {
				return true;
			} else {
				return false;
			}
		}

		public Sprite GetIco() {
			return COLLECTIBLES_Icon;
		}

		/// <summary>
		/// The Range attributes clamp these only in the Inspector; scripts can still assign values
		/// outside 1 to 10000 and 1 to 100.
		/// </summary>
		[Range(1f, 10000f)] public float CollectiblesNeed = 1f;
		[Range(1f, 100f)] public int PerkPointsReward = 1;
	}
}
