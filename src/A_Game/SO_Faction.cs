/*
 * Holds one faction's data as an editor-created asset and converts between reputation levels,
 * reputation states and hex colour strings. The level and state mappings are inverses for levels 1
 * to 6; levels below 1 map to Unfriendly and levels above 6 to Exalted.
 */
using UnityEngine;

namespace A_Game {
	[CreateAssetMenu(fileName = "A_FACTION_", menuName = "GAME Scriptable Objects/GAME Factions", order = 1)]
	public class SO_Faction : ScriptableObject {

		public _faction FACTION;

		public int FACTION_ID;
		public string FACTION_NAME;

		[Range(1f, 100f)]
		public int Reputation_MaxLevel = 20;
		[Range(1f, 100f)]
		public float Reputation_BaseEXP = 15f;

		[Header("-> Special Craft Reward (seanson)")]
		public bool _itsRewardCraftFactionData;

		public SO_RandomStorage ReputationsRewards;

		public string GetName() {
			if (FACTION_NAME == "") {
				return FACTION.ToString();
			} else {
				return FACTION_NAME;
			}
		}

		public _reputation GetFactionStateViaLv(int _LV) {
			if (_LV == 1) {
				return _reputation.Unfriendly;
			}
			if (_LV == 2) {
				return _reputation.Neutral;
			}
			if (_LV == 3) {
				return _reputation.Friendly;
			}
			if (_LV == 4) {
				return _reputation.Honored;
			}
			if (_LV == 5) {
				return _reputation.Revered;
			}
			// Any level from 6 upward, for example 9, returns Exalted; 0 or negative levels fall
			// through to Unfriendly below.
			if (_LV >= 6) {
				return _reputation.Exalted;
			}

			return _reputation.Unfriendly;
		}

		public int GetFactionLvViaState(_reputation _rep) {
			if (_rep == _reputation.Unfriendly) {
				return 1;
			}
			if (_rep == _reputation.Neutral) {
				return 2;
			}
			if (_rep == _reputation.Friendly) {
				return 3;
			}
			if (_rep == _reputation.Honored) {
				return 4;
			}
			if (_rep == _reputation.Revered) {
				return 5;
			}
			if (_rep == _reputation.Exalted) {
				return 6;
			}
			return 1;
		}

		/// <summary>
		/// Returns a six-digit RGB hex string with no leading '#'; a state matching no case gives
		/// white.
		/// </summary>
		public string GetFactionColorViaLv(_reputation _rep) {
			if (_rep == _reputation.Unfriendly) {
				return "EE6622";
			}
			if (_rep == _reputation.Neutral) {
				return "FFFF00";
			}
			if (_rep == _reputation.Friendly) {
				return "BFFF00";
			}
			if (_rep == _reputation.Honored) {
				return "00FF88";
			}
			if (_rep == _reputation.Revered) {
				return "00FFCC";
			}
			if (_rep == _reputation.Exalted) {
				return "00FFFF";
			}
			return "FFFFFF";
		}

		/// <summary>
		/// The level argument is ignored, so every level uses the same base amount, 15 by default.
		/// </summary>
		public float GetFactionSpecialLvExp(int _lv) {
			return Reputation_BaseEXP;
		}

		/// <summary>
		/// Scales linearly, so 2.5 points give 25 reputation.
		/// </summary>
		public float GetRewardReputationFromPoints(float _points) {
			return _points * 10f;
		}
	}
}
