/*
 * Fills an online leaderboard panel of up to ten rows, plus a separate row for the local player,
 * from a list of entries. Weekly boards also show a rank bonus from
 * A_Core_Logic.LB_WeekBonusGetAsString; on other boards the bonus column is hidden. Awake hides
 * that column and, without Steam, empties the panel. Fill rebuilds all text each time it is
 * called, and Translate sets the header labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One on-screen leaderboard row: the text fields for name, score and bonus.
/// </summary>
[Serializable]
public class A_Core_LB_Vars
{
	/// <summary>
	/// The player name text.
	/// </summary>
	public Text UI_Player;

	/// <summary>
	/// The score text.
	/// </summary>
	public Text UI_Score;

	/// <summary>
	/// The bonus text.
	/// </summary>
	public Text UI_Bonus;
}

public class A_Core_LB_Data : MonoBehaviour
{
	/// <summary>
	/// The weekly leaderboard type.
	/// </summary>
	public SteamLeaderBoard LB_WEEK_TYPE = SteamLeaderBoard.NONE;

	/// <summary>
	/// The itsWeekTOP.
	/// </summary>
	public bool itsWeekTOP;

	/// <summary>
	/// The VALUES.
	/// </summary>
	public List<A_Core_LB_Vars> VALUES = new List<A_Core_LB_Vars> ();

	/// <summary>
	/// The NORMAL.
	/// </summary>
	public Color32 NORMAL;

	/// <summary>
	/// The HIGHLIGHT.
	/// </summary>
	public Color32 HIGHLIGHT;

	/// <summary>
	/// The PlayerContainer.
	/// </summary>
	public GameObject PlayerContainer;

	/// <summary>
	/// The PlayerN.
	/// </summary>
	public Text PlayerN;

	/// <summary>
	/// The PlayerName.
	/// </summary>
	public Text PlayerName;

	/// <summary>
	/// The PlayerScore.
	/// </summary>
	public Text PlayerScore;

	/// <summary>
	/// The PlayerBonus.
	/// </summary>
	public Text PlayerBonus;

	/// <summary>
	/// The LNG_Rank.
	/// </summary>
	public Text LNG_Rank;

	/// <summary>
	/// The LNG_Player.
	/// </summary>
	public Text LNG_Player;

	/// <summary>
	/// The LNG_Score.
	/// </summary>
	public Text LNG_Score;

	/// <summary>
	/// The LNG_Bonus.
	/// </summary>
	public Text LNG_Bonus;

	/// <summary>
	/// Runs before any Fill, so the bonus header and the player's bonus cell start hidden on
	/// all-time boards.
	/// </summary>
	public void Awake ()
	{
		if (!itsWeekTOP) {
			LNG_Bonus.gameObject.SetActive (false);
			PlayerBonus.gameObject.SetActive (false);
		}

		// Without Steam there is no data to show, so the rows are blanked and the separate player
		// row stays hidden.
		if (!SteamManager.Initialized) {
			Clear ();
			PlayerContainer.SetActive (false);
		}

	}

	/// <summary>
	/// Fill the specified SLB.
	/// </summary>
	/// <param name="SLB">SLB.</param>
	/// <param name="SteamID">Steam identifier.</param>
	public void Fill (System.Collections.Generic.List<A_Core_LeaderBoard> SLB, Steamworks.CSteamID SteamID, bool OnlyMeFriends)
	{
		//set all empty
		foreach (A_Core_LB_Vars item in VALUES) {
			// Every row is blanked first, so rows past the end of a short list stay empty.
			item.UI_Player.text = "";
			item.UI_Score.text = "";
			item.UI_Bonus.text = "";
			if (!itsWeekTOP)
				item.UI_Bonus.gameObject.SetActive (false);
		}

		int pos = 0;
		bool findMe = false;
		int lastScore = 0;

		// The separate player row starts hidden and is shown only if the player is ranked below
		// the top ten or is not in the list at all.
		PlayerContainer.SetActive (false);
		foreach (A_Core_LeaderBoard item in SLB) {

			// VALUES must hold at least ten rows, because the first ten entries are written by
			// index.
			if (pos < 10) {
				VALUES [pos].UI_Player.text = item.Player;
				VALUES [pos].UI_Score.text = RenroRix_tool_vars.ConvertIntToCultireInfo (item.Score).ToString();

				if (itsWeekTOP) {
					// Ranks are 1-based; for example, the first entry (pos 0) gets the rank-1
					// bonus.
					VALUES [pos].UI_Bonus.text = A_Core_Logic.LB_WeekBonusGetAsString (LB_WEEK_TYPE, pos + 1);
					// When only the player and friends are listed, ranks are not global, so no
					// bonus is shown.
					if(OnlyMeFriends) {
						VALUES [pos].UI_Bonus.text = "";
					}
				}

				// A match inside the top ten sets findMe here, so the block below is skipped and
				// the separate row stays hidden.
				if (SteamID == item.SteamID) {
					findMe = true;
					VALUES [pos].UI_Player.color = HIGHLIGHT;
				} else {
					VALUES [pos].UI_Player.color = NORMAL;
				}
			}

			// Reached only for entries past the top ten before the player has been found; the
			// player's own rank, name and score go into the separate row.
			if (!findMe) {
				if (SteamID == item.SteamID) {
					findMe = true;
					PlayerN.text = (pos + 1) + ".";
					PlayerName.text = item.Player;
					PlayerScore.text = RenroRix_tool_vars.ConvertIntToCultireInfo (item.Score).ToString();

					if (itsWeekTOP) {
						PlayerBonus.text = A_Core_Logic.LB_WeekBonusGetAsString (LB_WEEK_TYPE, pos + 1);
						if(OnlyMeFriends) {
							PlayerBonus.text = "";
						}
					}

					PlayerContainer.SetActive (true);
				}
			}

			// After the loop this holds the last, lowest-listed score. An empty list leaves it at
			// 0.
			lastScore = item.Score;
			pos++;
		}

		// The player is not in the list, so the row shows "-", the Steam persona name and "<
		// lastScore".
		if (!findMe) {
			PlayerN.text = "-";
			PlayerName.text = Steamworks.SteamFriends.GetFriendPersonaName (SteamID);
			PlayerScore.text = "< " + System.Convert.ToString(RenroRix_tool_vars.ConvertIntToCultireInfo (lastScore));

			if (itsWeekTOP) {
				// Rank 0 makes LB_WeekBonus return 0, so the cell reads "0" or "0%".
				PlayerBonus.text = A_Core_Logic.LB_WeekBonusGetAsString (LB_WEEK_TYPE, 0);
				if(OnlyMeFriends) {
					PlayerBonus.text = "";
				}
			}

			PlayerContainer.SetActive (true);
		}

	}

	/// <summary>
	/// Clear this instance.
	/// </summary>
	public void Clear ()
	{
		// Only clears text; it does not reset colours or hide the bonus cells as Fill does.
		foreach (A_Core_LB_Vars item in VALUES) {
			item.UI_Player.text = "";
			item.UI_Score.text = "";
			item.UI_Bonus.text = "";
		}
	}

	public void Translate (A_Core.A_Core_Options OPTIONS)
	{
		LNG_Rank.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.GLOBALS, 1, OPTIONS.LNG);
		LNG_Player.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.GLOBALS, 2, OPTIONS.LNG);
		LNG_Score.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.GLOBALS, 3, OPTIONS.LNG);

		if (itsWeekTOP) {
			// Only the four weekly types have a bonus header (GLOBALS keys 57–60); any other type
			// leaves LNG_Bonus unchanged.
			if (LB_WEEK_TYPE == SteamLeaderBoard.STAT_WEEK_SURVIVE_DAYS) {
				LNG_Bonus.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.GLOBALS, 57, OPTIONS.LNG);
			}
			if (LB_WEEK_TYPE == SteamLeaderBoard.STAT_WEEK_GET_COINS) {
				LNG_Bonus.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.GLOBALS, 58, OPTIONS.LNG);
			}
			if (LB_WEEK_TYPE == SteamLeaderBoard.STAT_WEEK_KILL_ANIMALS) {
				LNG_Bonus.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.GLOBALS, 59, OPTIONS.LNG);
			}
			if (LB_WEEK_TYPE == SteamLeaderBoard.STAT_WEEK_CUT_TREES) {
				LNG_Bonus.text = OPTIONS.LANGUAGE.GetTranslate (A_Core_LNG_TYPE.GLOBALS, 60, OPTIONS.LNG);
			}
		}
	}

}
