/*
 * Drives the title screen: at startup it applies the logos from the game setup, shows a loading
 * overlay for a fixed wait and switches to the main-menu part. Invoke_BackToMainMenuBtnClick is
 * where the main menu, section 1 and section 2 are switched: it toggles their UI panels and scene
 * objects together and then picks a button to select through the delayed SelectCorrectBtn
 * coroutine. Update polls the pause and cancel inputs. The _run and BackBtnClicked flags, which
 * coroutines clear after a short wait, stop one press from being handled on several frames.
 * New-game, continue and dev-zone starts first go through the save data in OPTIONS.SAVED_VARS and
 * then hand off to OPTIONS.LOADING.FinalyStartNewGame.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using A_Game;

namespace A_Core
{
	public class A_Core_MainMenu : MonoBehaviour
	{
		// ADMIN VARIABLS


		// admin references ( call once - at the start )
		[Header("Setup")]
		public A_Core_MainMenu_MainButton MAIN_MENU_MAIN_BUTTON;
		/// <summary>
		/// Together with the field above, each part has its own setting for what the shared main
		/// button does; BTN_MainBtnClick reads the one that matches ACTIVE_PART.
		/// </summary>
		public A_Core_MainMenu_MainButton SECTION_1_MAIN_BUTTON;
		public A_Core_MainMenu_MainButton SECTION_2_MAIN_BUTTON;

		// admin values ( call whenever MainMenu button is cklicked )
		[Header("Runtime")]
		public A_Core_MainMenu_ActivePart ACTIVE_PART;
		/// <summary>
		/// Set when cancel triggers the back button and cleared by BackBtnFinale; while it is true,
		/// Update ignores both the pause and cancel inputs.
		/// </summary>
		public bool BackBtnClicked;
		/// <summary>
		/// When true, Update returns at once; it is set when cancel closes the save popup and
		/// cleared by ActiveRun after its wait.
		/// </summary>
		public bool _run;

		[Header("Runtime - Scenario")]
		public bool itsScenario;
		/// <summary>
		/// Passed on to loading; a nonzero value switches the overwrite popup to scenario wording,
		/// and BTN_BackGlobalBtnClick resets it to 0.
		/// </summary>
		public int ScenarioID;
		
		[Header("Core")]
		public A_Core_Client STEAM;
		public A_Core_Options OPTIONS;
		public A_Core_MainMenu_UI UI;

		// Scenes ref.
		[Header("Scenes")]
		public GameObject SCENE_MAIN_MENU;
		public GameObject SCENE_SECTION_1;
		public GameObject SCENE_SECTION_2;

		[Header("Next")]
		public StandaloneInputModule InputModule;
		
		[Header("Any Save Game Exist")]
		public GameObject AnySaveExist_GO;

		[Header("UI Events")]
		public A_Game_UIEvent ClickStartGameButtonWhenAnySaveGameExist;

		// UI references ( these ones can be linked manually or using Inspector )

		[Header("DEV")]
		public GameObject DEVZONE_BTN;

		public bool DEBUG_run;
		public GameObject DEBUG;
		public Text DEBUG_TEXT;

		private Camera CAMERA;
		/// <summary>
		/// Set only by BTN_DevZoneBtnClick; when true, StartNewGame skips the overwrite popup and
		/// the deletion of save data.
		/// </summary>
		private bool loadDevZone;


		// UNITY EVENTS

		void Awake()
        {
			// setup core vars
			CAMERA = Camera.main;

			// Falls back to the UI component on the same object when none is assigned in the
			// Inspector.
			if (UI == null)
				UI = GetComponent<A_Core_MainMenu_UI>();

			// Mutes the global audio volume and marks the game as not started.
			AudioListener.volume = 0;
			OPTIONS.GameStarted = false;

			// switch graphics ( logos, list, background, etc )
			UI.LOGO_MainLogo.sprite =  OPTIONS.GAME_SETUP.GameLogo_Color;
			// The chained assignment gives both black-and-white loading images the same sprite;
			// the next line does the same for both loading icons.
			UI.LOGO_Loading_BW.sprite = UI.LOGO_Loading_BW_02.sprite = OPTIONS.GAME_SETUP.GameLogo_BW;
			UI.LOGO_Picto_LoadingIcon.sprite = UI.LOGO_Picto_LoadingIcon_02.sprite = OPTIONS.GAME_SETUP.GameLogo_Picto;
			// The first loading art becomes the default loading screen, so GameLoadingArts needs
			// at least one entry or this index throws.
			OPTIONS.LOADING.LOADING_SCREENS.Default = OPTIONS.GAME_SETUP.GameLoadingArts[0];

			DEVZONE_BTN.SetActive(false);

			RenroRix_tool_vars.UCS_DeleteOldBackupData();
		}

		void Start()
		{
			// The version label is read from saved vars before StartLoadData runs a few lines
			// below.
			UI.UI_GameVersion.text = "Version: " + OPTIONS.SAVED_VARS.GameVersion;
			// The overlay is hidden only by DisableOverlayBG after its fixed wait, whatever the
			// state of loading by then.
			UI.UI_OVERLAY_LOADING.SetActive(true);

			// Switches to the main-menu part first, then starts loading saved data, then loads the
			// options setup.
			StartGameInicialize();
			OPTIONS.SAVED_VARS.StartLoadData();

			StartCoroutine(DisableOverlayBG());

			OPTIONS.LoadSetUp();
		}

		// Update is called once per frame
		void Update()
        {
			// Blocks all input handling while ActiveRun's wait is pending.
			if (_run)
				return;

			// itsScenario is derived from ACTIVE_PART every frame: MAIN_MENU gives false, and
			// either section gives true.
			if (ACTIVE_PART == A_Core_MainMenu_ActivePart.MAIN_MENU)
            {
				itsScenario = false;
			}
			else if( ACTIVE_PART == A_Core_MainMenu_ActivePart.SECTION_1)
            {
				itsScenario = true;
			}
			else if (ACTIVE_PART == A_Core_MainMenu_ActivePart.SECTION_2)
			{
				itsScenario = true;
			}



			// The gamepad label shows for any controller other than the keyboard; the activeSelf
			// checks avoid calling SetActive on every frame.
			if (OPTIONS.CONTROLLER == A_Core_Logic.Controllers.KEYBOARD)
            {
				if (UI.LNG_GAMEPAD_DETECTED.gameObject.activeSelf)
					UI.LNG_GAMEPAD_DETECTED.gameObject.SetActive(false);
            }
			else
            {
				if (!UI.LNG_GAMEPAD_DETECTED.gameObject.activeSelf)
					UI.LNG_GAMEPAD_DETECTED.gameObject.SetActive(true);
			}

			// BUTTONs ONLY
			if (!OPTIONS.SettingsShow && !OPTIONS.LB_CONTAINER.activeSelf && OPTIONS.CanClosePause && !BackBtnClicked && Input.GetButton(A_Core_Logic.GetControllerInput(OPTIONS.CONTROLLER, A_Core_Logic.ControllersInput.PAUSE)))
			{
				// Pause opens options only while settings and leaderboards are hidden and no back
				// press is pending; clearing CanClosePause first stops a held button from
				// reopening them on the next frames.
				OPTIONS.CanClosePause = false;
				BTN_OptionsBtnClick();
			}
			// Cancel either closes the overwrite popup, when it is showing, or clicks the back
			// button.
			if (!OPTIONS.SettingsShow && !BackBtnClicked && Input.GetButton(A_Core_Logic.GetControllerInput(OPTIONS.CONTROLLER, A_Core_Logic.ControllersInput.CANCEL, OPTIONS.LEFT_HANDED)) )
            {
                if (AnySaveExist_GO.activeSelf)
                {
					AnySaveExist_GO.SetActive(false);
					UI.MM_MAIN_BTN.Select();
					// The guard plus ActiveRun keep the same held cancel press from also firing
					// the back button on the following frames.
					_run = true;
					StartCoroutine(ActiveRun());
				}
				else
                {
					// The flag is set before the click so this branch and pause stay blocked until
					// BackBtnFinale clears it; the return also skips the debug output for this
					// frame.
					BackBtnClicked = true;
					UI.BACK_BTN.onClick.Invoke();
					StartCoroutine(BackBtnFinale());
					return;
				}
			}

			// When enabled, the controller debug panel is refreshed every frame.
			if (DEBUG_run)
				ControllerDebug();
		}

		private IEnumerator ActiveRun()
		{
			yield return RenroRix_tool_vars.WAIT_0_5_SEC;
			_run = false;
		}

		private IEnumerator DisableOverlayBG()
		{
			yield return RenroRix_tool_vars.WAIT_5_SEC;
			UI.UI_OVERLAY_LOADING.SetActive(false);
		}


		// INICIALIZE
		public void StartGameInicialize()
        {
			// Enters the main-menu part, which also turns off both section panels and scenes.
			Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.MAIN_MENU);


		}


        // BUTTONS ACTION
        private void StartNewGame()
        {
			if (OPTIONS.SAVED_VARS.Debuging) Debug.Log("-------------- START GAME click ----------------");

			// if contain any saved data then show popup message - ohterwise do not
			if (OPTIONS.SAVED_VARS.SaveContainsGameData)
            {
				// With existing save data, a dev-zone start continues that save instead of asking
				// to overwrite it.
				if(loadDevZone)
                {
					StartContinueGame();
					return;
                }


				// The default text names the main game; a nonzero ScenarioID replaces it, and the
				// UI event then runs its Inspector listeners for the confirmation.
				UI.LNG_ANY_SAVE_EXIST_DES.text = "All your past progress in the main game will be lost.";

				// its scenario
				if (ScenarioID != 0)
					UI.LNG_ANY_SAVE_EXIST_DES.text = "All your past progress in this scenario will be lost.";


				ClickStartGameButtonWhenAnySaveGameExist.Invoke();
            }
            else
            {
				// With no save data, a dev-zone start goes straight to loading, without setting
				// SAVE_NewGame or deleting data.
				if (loadDevZone)
				{
					OPTIONS.LOADING.FinalyStartNewGame(itsScenario, ScenarioID, loadDevZone);
					return;
				}


				RealyStartNewGame();
            }
            
			
		}
		/// <summary>
		/// Flags a new game, then deletes the in-game data; loading starts only if DeleteIngameData
		/// returns true.
		/// </summary>
		public void RealyStartNewGame()
        {

			OPTIONS.SAVED_VARS.SAVE_NewGame = true; // for scenario to track the new game


			// no save found or canceled popup, start the game
			if (OPTIONS.SAVED_VARS.DeleteIngameData(5))
			{
				OPTIONS.LOADING.FinalyStartNewGame(itsScenario, ScenarioID, loadDevZone);
			}
		}

		/// <summary>
		/// Continue refreshes the core save data and clears SAVE_NewGame, then uses the same
		/// loading call as a new game, so that flag is what tells the two apart.
		/// </summary>
		private void StartContinueGame()
        {
			if (OPTIONS.SAVED_VARS.Debuging) Debug.Log("-------------- CONTINUE click ----------------");

			// refresh core data ( but not scenario )
			if (OPTIONS.SAVED_VARS.UpdateCoreSaveData())
            {
				OPTIONS.SAVED_VARS.SAVE_NewGame = false;
				OPTIONS.LOADING.FinalyStartNewGame(itsScenario, ScenarioID, loadDevZone);
			}
		}


		// UI EVENTS

		public void BTN_MainBtnClick()
        {
			if (OPTIONS.SAVED_VARS.Debuging) Debug.Log("-------------- MAIN BTN click ----------------");

			// Actualy INGAME clicked on MAIN BUTTON
			if (ACTIVE_PART == A_Core_MainMenu_ActivePart.MAIN_MENU)
			{
				if (MAIN_MENU_MAIN_BUTTON == A_Core_MainMenu_MainButton.START_GAME)
					StartNewGame();
				else if (MAIN_MENU_MAIN_BUTTON == A_Core_MainMenu_MainButton.GOTO_SECTION_1)
					Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.SECTION_1);
				else if (MAIN_MENU_MAIN_BUTTON == A_Core_MainMenu_MainButton.GOTO_SECTION_2)
					Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.SECTION_2);
			}
			else if (ACTIVE_PART == A_Core_MainMenu_ActivePart.SECTION_1)
			{
				if (SECTION_1_MAIN_BUTTON == A_Core_MainMenu_MainButton.START_GAME)
					StartNewGame();
				else if (SECTION_1_MAIN_BUTTON == A_Core_MainMenu_MainButton.GOTO_SECTION_1)
					Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.SECTION_1);
				else if (SECTION_1_MAIN_BUTTON == A_Core_MainMenu_MainButton.GOTO_SECTION_2)
					Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.SECTION_2);
			}
			else if (ACTIVE_PART == A_Core_MainMenu_ActivePart.SECTION_2)
			{
				if (SECTION_2_MAIN_BUTTON == A_Core_MainMenu_MainButton.START_GAME)
					StartNewGame();
				else if (SECTION_2_MAIN_BUTTON == A_Core_MainMenu_MainButton.GOTO_SECTION_1)
					Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.SECTION_1);
				else if (SECTION_2_MAIN_BUTTON == A_Core_MainMenu_MainButton.GOTO_SECTION_2)
					Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.SECTION_2);
			}
		}

		public void BTN_DevZoneBtnClick()
        {
			// Set before StartNewGame so that the branches in it take the dev-zone paths.
			loadDevZone = true;
			StartNewGame();

		}




			public void BTN_ContinueBtnClick()
        {
			StartContinueGame();
        }

		public void BTN_OptionsBtnClick()
        {
			OPTIONS.ShowOptions(false);
		}

		public void BTN_LeaderbosradsBtnClick()
		{
			OPTIONS.BTN_Leaderboards();
		}

		public void BTN_ExitGameBtnClick()
        {
			Application.Quit();
        }

		public void BTN_ScenarioSelect()
        {
			// Clearing SaveContainsGameData means a start from this section skips the overwrite
			// popup and goes to RealyStartNewGame.
			OPTIONS.SAVED_VARS.SaveContainsGameData = false;
			Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.SECTION_1);
		}

		public void BTN_CreativeModeSelect()
		{
			OPTIONS.SAVED_VARS.SaveContainsGameData = false;
			Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.SECTION_2);
		}

		public void BTN_BackGlobalBtnClick()
        {
			// ScenarioID is reset even if a later step fails; the swap, refresh and save must each
			// return true, otherwise the menu stays in its current part.
			ScenarioID = 0;


			// change save file from scenario back to main game
			if (OPTIONS.SAVED_VARS.SwapSaveFileToMainGame())
				if (OPTIONS.SAVED_VARS.UpdateCoreSaveData())
					if (OPTIONS.SAVED_VARS.SAVE(true, false))
					{

						// Only a section part returns to the main menu; in MAIN_MENU nothing
						// changes after the save.
						if (ACTIVE_PART == A_Core_MainMenu_ActivePart.SECTION_1)
							Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.MAIN_MENU);
						if (ACTIVE_PART == A_Core_MainMenu_ActivePart.SECTION_2)
							Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From.MAIN_MENU);
					}
		}



/// <summary>
/// Waits in real time, so the flag is cleared even when Time.timeScale is 0.
/// </summary>
public IEnumerator BackBtnFinale()
        {
			yield return new WaitForSecondsRealtime(0.25f);
			BackBtnClicked = false;
        }

		/// <summary>
		/// Leaderboards take priority over options when both flags are true; with neither set,
		/// focus goes directly to continue or the main button.
		/// </summary>
		public void OptionsBack(bool fromOptions, bool fromMainMenuLeaderboards)
        {
			if (fromMainMenuLeaderboards)
			{
				StartCoroutine(SelectCorrectBtn(ACTIVE_PART, A_Core_Logic.UI_SelectBTN_From.LEADERBOARDS));
			}
			else if (fromOptions)
			{
				StartCoroutine(SelectCorrectBtn(ACTIVE_PART, A_Core_Logic.UI_SelectBTN_From.OPTIONS));
			}
			else
            {
				// CONTINUE EXIST
				if(UI.MM_CONTINUE_BTN.interactable)
                {
					UI.MM_CONTINUE_BTN.gameObject.SetActive(true);
					UI.MM_CONTINUE_BTN.Select();
                }
				// CONTINUE NON EXIST
				else
                {
					UI.MM_CONTINUE_BTN.gameObject.SetActive(false);
					UI.MM_MAIN_BTN.Select();
                }
            }
				

		}



		/// <summary>
		/// The branches use separate ifs on FROM; a value such as OPTIONS or LEADERBOARDS matches
		/// none of them, so ACTIVE_PART and the panels stay as they are, but a button is still
		/// reselected.
		/// </summary>
		public void Invoke_BackToMainMenuBtnClick(A_Core_Logic.UI_SelectBTN_From FROM = A_Core_Logic.UI_SelectBTN_From.MAIN_MENU)
        {
			if (OPTIONS.SAVED_VARS.Debuging) Debug.Log("-------------- BACK TO MAIN MENU click FROM: " + FROM + " ----------------");

			// MAIN MENU
			if (FROM == A_Core_Logic.UI_SelectBTN_From.MAIN_MENU)
            {
				ACTIVE_PART = A_Core_MainMenu_ActivePart.MAIN_MENU;
				UI.UI_OVERLAY.SetActive(true);

				UI.UI_MAIN_MENU.SetActive(true);
				UI.UI_SECTION_1.SetActive(false);
				UI.UI_SECTION_2.SetActive(false);
				UI.BACK_BTN.gameObject.SetActive(false);

				SCENE_MAIN_MENU.SetActive(true);
				SCENE_SECTION_1.SetActive(false);
				SCENE_SECTION_2.SetActive(false);
			}
			// SECTION 1
			if (FROM == A_Core_Logic.UI_SelectBTN_From.SECTION_1)
			{
				ACTIVE_PART = A_Core_MainMenu_ActivePart.SECTION_1;
				UI.UI_OVERLAY.SetActive(false);

				UI.UI_MAIN_MENU.SetActive(false);
				UI.UI_SECTION_1.SetActive(true);
				UI.UI_SECTION_2.SetActive(false);
				UI.BACK_BTN.gameObject.SetActive(true);

				SCENE_MAIN_MENU.SetActive(false);
				SCENE_SECTION_1.SetActive(true);
				SCENE_SECTION_2.SetActive(false);
			}
			// SECTION 2
			if (FROM == A_Core_Logic.UI_SelectBTN_From.SECTION_2)
			{
				ACTIVE_PART = A_Core_MainMenu_ActivePart.SECTION_2;
				UI.UI_OVERLAY.SetActive(false);

				UI.UI_MAIN_MENU.SetActive(false);
				UI.UI_SECTION_1.SetActive(false);
				UI.UI_SECTION_2.SetActive(true);
				UI.BACK_BTN.gameObject.SetActive(true);

				SCENE_MAIN_MENU.SetActive(false);
				SCENE_SECTION_1.SetActive(false);
				SCENE_SECTION_2.SetActive(true);
			}

			// Selects a placeholder button now; after the coroutine's wait, the real button for
			// the active part is selected.
			UI.FAKE_HANDLER_BTN.Select();
			StartCoroutine(SelectCorrectBtn(ACTIVE_PART, FROM));
		}

		public void Translate()
		{
			// Indices point into the MAIN_MENU translation table; index 4 is not used here, and
			// both loading labels use LOADING entry 0.
			UI.LNG_CONTINUE.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 0, OPTIONS.LNG);
			UI.LNG_NEW_GAME.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 1, OPTIONS.LNG);
			UI.LNG_SETTINGS.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 2, OPTIONS.LNG);
			UI.LNG_LEADERBOARDS.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 3, OPTIONS.LNG);
			UI.LNG_QUIT.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 5, OPTIONS.LNG);

			UI.LNG_GAMEPAD_DETECTED.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 12, OPTIONS.LNG);


			UI.LNG_OVERLAY_LOADING.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LOADING, 0, OPTIONS.LNG);
			UI.LNG_LOADING.text = OPTIONS.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LOADING, 0, OPTIONS.LNG);
		}

		/// <summary>
		/// Waits first, then picks focus: on the main menu it returns to leaderboards or options
		/// when coming from there, otherwise to continue or the main button.
		/// </summary>
		public IEnumerator SelectCorrectBtn(A_Core_MainMenu_ActivePart WHERE, A_Core_Logic.UI_SelectBTN_From FROM)
        {
			if (OPTIONS.SAVED_VARS.Debuging) Debug.Log("START SelectCorrectBtn( " + WHERE + ", " + FROM + " ) wait 1sec");
			yield return RenroRix_tool_vars.WAIT_0_25_SEC;

			if (WHERE == A_Core_MainMenu_ActivePart.MAIN_MENU)
			{
				if (FROM == A_Core_Logic.UI_SelectBTN_From.LEADERBOARDS)
					UI.MM_LEADERBOARDS_BTN.Select();
				else if (FROM == A_Core_Logic.UI_SelectBTN_From.OPTIONS)
					UI.MM_OPTIONS_BTN.Select();
				// CONTINUE EXIST
				else if (UI.MM_CONTINUE_BTN.interactable)
				{
					UI.MM_CONTINUE_BTN.gameObject.SetActive(true);
					UI.MM_CONTINUE_BTN.Select();
				}
				// CONTINUE NON EXIST
				else
				{
					UI.MM_CONTINUE_BTN.gameObject.SetActive(false);
					UI.MM_MAIN_BTN.Select();
				}
			}

			// The sections always focus their own main button, whatever FROM is.
			if (WHERE == A_Core_MainMenu_ActivePart.SECTION_1)
				UI.S1_MAIN_BTN.Select();
			if (WHERE == A_Core_MainMenu_ActivePart.SECTION_2)
				UI.S2_MAIN_BTN.Select();
		}


		// steam overlay links

		public void ClickInstagram()
        {
			// Each social link opens in the Steam overlay only when Steam is initialized;
			// otherwise the click does nothing.
			if (SteamManager.Initialized)
				Steamworks.SteamFriends.ActivateGameOverlayToWebPage("https://www.instagram.com/examplestudio/");
		}
		public void ClickTwitter()
		{
			if (SteamManager.Initialized)
				Steamworks.SteamFriends.ActivateGameOverlayToWebPage("https://twitter.com/ExampleStudio");
		}
		public void ClickFacebook()
		{
			if (SteamManager.Initialized)
				Steamworks.SteamFriends.ActivateGameOverlayToWebPage("https://www.facebook.com/examplestudio/");
		}



		// optional - debugging tolls

		private void ControllerDebug()
        {
            // Rebuilds the whole text on each call: the controller type, then every joystick name
            // with its length, so an empty entry shows as '' Length:0.
            if (!DEBUG.activeSelf)
				DEBUG.SetActive(true);
			
			string _p = "";
			DEBUG_TEXT.text = _p + "\n";
			DEBUG_TEXT.text += "----------------------\n";
			DEBUG_TEXT.text += "CONTROLLER is:" + OPTIONS.CONTROLLER + "\n";

			string[] joystickNames = Input.GetJoystickNames();
			DEBUG_TEXT.text += "JoystickNamesLength: " + joystickNames.Length + "\n";

			for (int i = 0; i < joystickNames.Length; i++)
			{
				DEBUG_TEXT.text += i + " : '" + joystickNames[i] + "' Length:" + joystickNames[i].Length + "\n";
			}

		}








	}
}
