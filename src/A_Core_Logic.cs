/*
 * Shared static helpers and enums for the game. They set or move the mouse cursor while caching
 * the current texture in the options, map a controller and action to an input name, detect a
 * connected controller from joystick names, compute weekly leaderboard rank bonuses and check
 * positions for NaN. The cursor and controller methods write into the A_Core_Options they receive,
 * so later calls depend on that shared state.
 */
using System;
using UnityEngine;

public class A_Core_Logic : MonoBehaviour
{

	//--Consts----------------------------------------------
	public static float TIME_DAY_START = 06f;
	public static float TIME_NIGHT_START = 18.5f;

	/// <summary>
	/// Input names used by the UI input module; the PS and LH variants are separate entries.
	/// </summary>
	public static string INPUT_MODULE_SUBMIT = "Action";
	public static string INPUT_MODULE_CANCEL = "Cancel";
	public static string INPUT_MODULE_SUBMIT_PS = "Action PS";
	public static string INPUT_MODULE_CANCEL_PS = "Cancel PS";
	public static string INPUT_MODULE_HORIZONTAL = "Horizontal";
	public static string INPUT_MODULE_VERTICAL = "Vertical";
	public static string INPUT_MODULE_HORIZONTAL_LEFT_HANDED = "Horizontal LH";
	public static string INPUT_MODULE_VERTICAL_LEFT_HANDED = "Vertical LH";
	public static string INPUT_MODULE_HORIZONTAL_LEFT_HANDED_PS = "Horizontal LH PS";
	public static string INPUT_MODULE_VERTICAL_LEFT_HANDED_PS = "Vertical LH PS";

	/// <summary>
	/// The button parent.
	/// </summary>
	public enum UI_SelectBTN_From
	{
		MAIN_MENU,
		SECTION_1,
		SECTION_2,
		OPTIONS,
		LEADERBOARDS
	}
	/// <summary>
	/// The type of the weather.
	/// </summary>
	public enum WeatherType
	{
		Hezky,
		Skarede,
		Hnusne,
		Boure
	}
	/// <summary>
	/// The audio_type.
	/// </summary>
	public enum audio_type
	{
		NONE,
		FOREST,
		WINTER,
		DIE,
		GRASSLAND,
		BEACH,
		DESERT,
		DUNGEON,
		JUNGLE,
		UNDERWATER,
		POSTAPO,
		MAP,
		ANCIENT
	}
	/// <summary>
	/// The biome.
	/// </summary>
	public enum Biome
	{
		NONE,
		FOREST,
		GRASSLAND,
		BEACH,
		DESERT,
		DUNGEON,
		JUNGLE,
		SNOW,
		UNDERWATER,
		POSTAPO
	}
	/// <summary>
	/// The type of the seanson.
	/// </summary>
	public enum SeansonType
	{
		Jaro,
		Leto,
		Podzim,
		Zima
	}
	/// <summary>
	/// The controllersInput.
	/// </summary>
	public enum ControllersInput
	{
		SPRINT,
		ACTION,
		CLICK_TARGET,
		ZOOM_OUT,
		ZOOM_IN,
		CANCEL,
		PAUSE,
		NEXT,
		PREV,
		HORIZONTAL,
		VERTICAL,
		DESTROY,
		CAMERA_MOVE,
		INVENTORY
	}
	/// <summary>
	/// The controllers.
	/// </summary>
	public enum Controllers
	{
		KEYBOARD,
		GAMEPAD,
		DUALSHOCK_CONTROLLER,
		XBOX_ONE,
		STEAM_CONTROLLER,
		SWITCH_PRO,
		NumberOfTypes
	}
	/// <summary>
	/// The controllersIcons.
	/// </summary>
	public enum ControllersIcons
	{
		NONE,
		ACTION,
		CANCEL,
		SPRINT,
		ZOOM_IN,
		ZOOM_OUT,
		NEXT,
		PREV,
		PRIMARY,
		SECONDARY,
		SECONDARY2,
		SECONDARY3
	}
	/// <summary>
	/// Set the cursor and save it's in the Options.
	/// </summary>
	/// <param name="cursor">Cursor.</param>
	/// <param name="OPTIONS">Options.</param>
	public static void SetCursor (Texture2D cursor, A_Core.A_Core_Options OPTIONS)
	{
		// With a hardware cursor the texture argument is ignored: a stored custom texture is
		// cleared and the default cursor restored once, then later calls do nothing.
		if (OPTIONS.HW_CURSOR) {
			if (OPTIONS.curentCursor != null) {
				OPTIONS.curentCursor = null;
				Cursor.SetCursor (null, RenroRix_tool_vars.Vector2zero, CursorMode.Auto);
			}
		} else {
			// Cursor.SetCursor is called only when the texture changes, so repeated calls with the
			// same texture cost nothing.
			if (OPTIONS.curentCursor != cursor) {
				OPTIONS.curentCursor = cursor;
				Cursor.SetCursor (cursor, RenroRix_tool_vars.Vector2zero, CursorMode.Auto);
			}
		}
	}

	/// <summary>
	/// Set cursor away
	/// </summary>
	/// <param name="cursor">Cursor.</param>
	/// <param name="OPTIONS">Options.</param>
	public static void DisableCursor (Texture2D cursor, A_Core.A_Core_Options OPTIONS)
	{
		// Same caching as SetCursor, but the hotspot is RenroRix_tool_vars.Vector2Away.
		if (OPTIONS.HW_CURSOR) {
			if (OPTIONS.curentCursor != null) {
				OPTIONS.curentCursor = null;
				Cursor.SetCursor (null, RenroRix_tool_vars.Vector2Away, CursorMode.Auto);
			}
		} else {
			// A texture is always reapplied here with the other hotspot, and the cache is cleared so
			// that SetCursor applies it again with the normal hotspot.
			if (OPTIONS.curentCursor != null || cursor != null) {
				OPTIONS.curentCursor = null;
				Cursor.SetCursor (cursor, RenroRix_tool_vars.Vector2Away, CursorMode.Auto);
			}
		}
	}
	/// <summary>
	/// Get the controller input.
	/// </summary>
	/// <returns>The controller input.</returns>
	/// <param name="CONTROLLER">Controller.</param>
	/// <param name="ACTION">Action.</param>
	/// <param name="LEFT_HANDED">If set to <c>true</c> left handed.</param>
	public static string GetControllerInput (Controllers CONTROLLER, ControllersInput ACTION, bool LEFT_HANDED = false)
	{
		// CLICK_TARGET, ZOOM_OUT, ZOOM_IN, DESTROY, CAMERA_MOVE and INVENTORY match no branch and
		// return an empty string; LEFT_HANDED is not read.
		String SelectABT = "";
		if (ACTION == ControllersInput.ACTION) {
			SelectABT = "Action";
		}
		if (ACTION == ControllersInput.CANCEL) {
			SelectABT = "Cancel";
		}
		if (ACTION == ControllersInput.SPRINT) {
			SelectABT = "Sprint";
		}
		if (ACTION == ControllersInput.PAUSE) {
			SelectABT = "Pause";
		}
		if (ACTION == ControllersInput.NEXT) {
			SelectABT = "Next";
		}
		if (ACTION == ControllersInput.PREV) {
			SelectABT = "Prev";
		}
		if (ACTION == ControllersInput.HORIZONTAL) {
			SelectABT = "Horizontal";
		}
		if (ACTION == ControllersInput.VERTICAL) {
			SelectABT = "Vertical";
		}
		// For DUALSHOCK_CONTROLLER only PAUSE differs ("Pause PS"); the other reassignments repeat
		// the general names.
		if (CONTROLLER == Controllers.DUALSHOCK_CONTROLLER) {
			if (ACTION == ControllersInput.ACTION) {
				SelectABT = "Action";
			}
			if (ACTION == ControllersInput.CANCEL) {
				SelectABT = "Cancel";
			}
			if (ACTION == ControllersInput.SPRINT) {
				SelectABT = "Sprint";
			}
			if (ACTION == ControllersInput.PAUSE) {
				SelectABT = "Pause PS";
			}
			if (ACTION == ControllersInput.HORIZONTAL) {
				SelectABT = "Horizontal";
			}
			if (ACTION == ControllersInput.VERTICAL) {
				SelectABT = "Vertical";
			}
		}

		return SelectABT;
	}
	/// <summary>
	/// Gets the controller.
	/// </summary>
	/// <returns>The controller.</returns>
	/// <param name="OPTIONS">Options.</param>
	public static Controllers GetController (A_Core.A_Core_Options OPTIONS)
	{
		// Returns KEYBOARD when no joystick name is present or all names are empty.
		Controllers Selected = Controllers.KEYBOARD;
		string[] getJoystickN = Input.GetJoystickNames ();
		// Every non-empty name overwrites the result, so the last connected controller in the
		// array wins, and its name is stored in OPTIONS.GamepadNamespaces.
		if (getJoystickN.Length != 0) {
			for (int i = 0; i < getJoystickN.Length; i++) {
				if (getJoystickN [i].Length > 0) {

					// A name exactly 19 characters long selects DUALSHOCK_CONTROLLER; any other
					// non-empty name selects GAMEPAD.
					if (getJoystickN [i].Length == 19) {
						OPTIONS.GamepadNamespaces = getJoystickN [i];
						Selected = Controllers.DUALSHOCK_CONTROLLER;
					} else {
						OPTIONS.GamepadNamespaces = getJoystickN [i];
						Selected = Controllers.GAMEPAD;
					}
				}
			}
		}

		return Selected;
	}
	/// <summary>
	/// Gets the weekly leaderboard bonus.
	/// </summary>
	/// <returns>The week bonus.</returns>
	/// <param name="LB_TYPE">Leaderboard type.</param>
	/// <param name="UserPos">User position.</param>
	public static float LB_WeekBonus (SteamLeaderBoard LB_TYPE, int UserPos)
	{
		float Bonus = 0;

		// Rank 0 or below means unranked and gets no bonus; Fill passes 0 when the player is not
		// listed.
		if (UserPos <= 0) {
			return 0;
		}

		if (LB_TYPE == SteamLeaderBoard.STAT_WEEK_SURVIVE_DAYS) {
			// Rounded up to a whole number: rank 1 gives ceil(26/1.3) = 20, and rank 2 gives
			// ceil(13.5/1.3 = 10.38) = 11.
			Bonus = Mathf.Ceil (((25f / UserPos) + 1f) / 1.3f);
		}
		if (LB_TYPE == SteamLeaderBoard.STAT_WEEK_GET_COINS) {
			// Rounded to two decimals: rank 1 gives 26/6.5 = 4, and rank 10 gives 3.5/6.5 =
			// 0.538…, which rounds to 0.54.
			Bonus = Mathf.Round (((25f / UserPos) + 1f) / 6.5f * 100f) / 100f;
		}
		if (LB_TYPE == SteamLeaderBoard.STAT_WEEK_KILL_ANIMALS) {
			// Rank 1 gives 26/17.3 = 1.5029, which rounds to 1.5.
			Bonus = Mathf.Round (((25f / UserPos) + 1f) / 17.3f * 100f) / 100f;
		}
		if (LB_TYPE == SteamLeaderBoard.STAT_WEEK_CUT_TREES) {
			// Rank 1 gives 26/5.2 = 5; leaderboard types not handled here return 0.
			Bonus = Mathf.Round (((25f / UserPos) + 1f) / 5.2f * 100f) / 100f;
		}

		return Bonus;
	}
	/// <summary>
	/// Gets the weekly leaderboard bonus as string.
	/// </summary>
	/// <returns>The week bonus as string.</returns>
	/// <param name="LB_TYPE">Leaderboard type.</param>
	/// <param name="UserPos">User position.</param>
	public static string LB_WeekBonusGetAsString (SteamLeaderBoard LB_TYPE, int UserPos)
	{
		// The coin and tree bonuses get a "%" suffix, the other two are bare numbers, and any
		// other leaderboard type gives an empty string.
		string Bonus = "";

		if (LB_TYPE == SteamLeaderBoard.STAT_WEEK_SURVIVE_DAYS) {
			Bonus = LB_WeekBonus (LB_TYPE, UserPos).ToString ();
		}
		if (LB_TYPE == SteamLeaderBoard.STAT_WEEK_GET_COINS) {
			// float.ToString uses the current culture, so a value like 0.54 may be shown with a
			// comma.
			Bonus = LB_WeekBonus (LB_TYPE, UserPos).ToString () + "%";
		}
		if (LB_TYPE == SteamLeaderBoard.STAT_WEEK_KILL_ANIMALS) {
			Bonus = LB_WeekBonus (LB_TYPE, UserPos).ToString ();
		}
		if (LB_TYPE == SteamLeaderBoard.STAT_WEEK_CUT_TREES) {
			Bonus = LB_WeekBonus (LB_TYPE, UserPos).ToString () + "%";
		}

		return Bonus;
	}
	/// <summary>
	/// Checks whether any component of the position is NaN.
	/// </summary>
	/// <returns><c>true</c>, if any component is NaN, <c>false</c> otherwise.</returns>
	/// <param name="pos">Position.</param>
	public static bool PosIsNaN (Vector3 pos)
	{

		// Any of the three components being NaN makes the result true.
		bool itsNAN = false;
		if (float.IsNaN (pos.x)) {
			itsNAN = true;
		}
		if (float.IsNaN (pos.y)) {
			itsNAN = true;
		}
		if (float.IsNaN (pos.z)) {
			itsNAN = true;
		}

		return itsNAN;
	}
}
