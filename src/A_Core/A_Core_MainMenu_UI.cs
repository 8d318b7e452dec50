/*
 * Holds the menu's Inspector-assigned images, panels, buttons and text labels, with no logic of
 * its own. A_Core_MainMenu sets the logo sprites at startup, toggles the part panels and back
 * button, selects buttons for keyboard or gamepad focus, and writes translated strings into the
 * LNG_ labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


namespace A_Core
{
	public class A_Core_MainMenu_UI : MonoBehaviour
	{



		// UI game logo
		[Header("UI Game Logos")]
		public Image LOGO_MainLogo;
		public Image LOGO_Loading_BW;
		public Image LOGO_Loading_BW_02;
		[Header(" - pictos")]
		public Image LOGO_Picto_LoadingIcon;
		public Image LOGO_Picto_LoadingIcon_02;

		// UI holders - containers
		[Header("UI Containers")]
		public GameObject UI_DEV_BG;
		public GameObject UI_OVERLAY_LOADING;
		public GameObject UI_OVERLAY;
		public Text UI_GameVersion;

		public GameObject UI_MAIN_MENU;
		public GameObject UI_SECTION_1;
		public GameObject UI_SECTION_2;

		// UI holders - everything else
		[Header("UI Holders")]
		public EventSystem EVENT_SYSTEM;
		/// <summary>
		/// Selected before the delayed selection of the real target button.
		/// </summary>
		public Button FAKE_HANDLER_BTN;

		// UI buttons
		[Header("-> Global")]
		public Button BACK_BTN;

		[Header("-> Main Menu")]
		public Button MM_MAIN_BTN;
		/// <summary>
		/// Its interactable state decides whether the menu shows it and gives it focus or hides it
		/// and focuses MM_MAIN_BTN.
		/// </summary>
		public Button MM_CONTINUE_BTN;
		public Button MM_OPTIONS_BTN;
		public Button MM_LEADERBOARDS_BTN;
		public Button MM_QUIT;

		[Header("-> Section 1")]
		public Button S1_MAIN_BTN;

		[Header("-> Section 2")]
		public Button S2_MAIN_BTN;


		// UI text elemements
		[Header("UI Text To Translate - Main Menu")]
		public Text LNG_CONTINUE;
		public Text LNG_NEW_GAME;
		public Text LNG_SETTINGS;
		public Text LNG_LEADERBOARDS;
		public Text LNG_QUIT;
		public Text LNG_OVERLAY_LOADING;
		public Text LNG_LOADING;
		public Text LNG_GAMEPAD_DETECTED;

		[Header("UI Text To Translate - Any Save Game Exist")]
		public Text LNG_ANY_SAVE_EXIST;
		/// <summary>
		/// Receives the overwrite warning text, which StartNewGame sets for either the main game or
		/// a scenario.
		/// </summary>
		public Text LNG_ANY_SAVE_EXIST_DES;







	}
}
