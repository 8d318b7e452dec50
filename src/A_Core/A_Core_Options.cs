/*
 * Stores the player's options (audio, language, graphics, controls, resolution, difficulty) in
 * PlayerPrefs and drives the options UI: the pause panel, the settings sub-panels and the
 * leaderboard pages. Awake builds the resolution list and calls LoadSetUp, which fills the sliders
 * and toggles from PlayerPrefs and ends in SaveSetUp. UI callbacks copy a control into its field
 * and call SaveSetUp, which writes PlayerPrefs, recomputes the derived fields and applies them
 * through ApplySetUp. Update handles pause, cancel and paging input every frame, then
 * RealtimeUpdates pushes the current values to the audio listener, the cameras, post-processing
 * and quality settings. Short real-time coroutines reset guard flags so that one held button does
 * not open and close a panel in the same press.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Core of Options bridge between multiples of scripts
/// </summary>
namespace A_Core
{
    /// <summary>
    /// Kept across scene loads, this component behaves according to which of MAIN_MENU and GAME_UI
    /// is assigned. In main-menu mode it opens settings directly and drives the menu music. In-game
    /// mode adds the pause panel, freezing of Time.timeScale, per-frame quality updates and the
    /// save and quit buttons. Most options exist twice, as a UI control and as a field; SaveSetUp
    /// copies the control values into the fields and into PlayerPrefs.
    /// </summary>
    public class A_Core_Options : MonoBehaviour
    {
        [Header("GameSpecific")]
        public bool DEMO;
        /// <summary>
        /// Supplies the version strings and the logo sprite that DefineGameType copies in Awake.
        /// </summary>
        public A_Game.SO_GameSetup GAME_SETUP;
        /// <summary>
        /// When false, the in-game Update passes cursor visibility to DefineMouseCursor every
        /// frame; when true, the in-game path leaves the cursor alone. The main-menu path ignores
        /// this flag and always calls DefineMouseCursor.
        /// </summary>
        public bool _MouseCursorDefineGame = true;
        public A_Core_Loading LOADING;
        public A_KeyRebind KEY_REBIND;
        public A_Game.A_Tutorial TUTORIAL;
        public Camera CAMERA;
        public A_Core_SavedVars SAVED_VARS;

        [Header("Gore data")]
        public bool GameHaveFocus = true;
        public Texture2D cursor;
        [HideInInspector]
        public Texture2D curentCursor;

        [Header("Gamepads")]
        public bool ForceDisableGamepad;
        public A_Core_Logic.Controllers CONTROLLER;
        /// <summary>
        /// Controller found by the previous UpdateInputModule run. Comparing it with CONTROLLER
        /// detects a device switch, and during play a switch away from GAMEPAD or
        /// DUALSHOCK_CONTROLLER opens the pause panel.
        /// </summary>
        public A_Core_Logic.Controllers CONTROLLER_BEFFORE;
        public string GamepadNamespaces;

        [Header("Dificulty")]
        public int GAME_DIFICULTY;

        [Header("Setup")]
        public A_Core_Language LANGUAGE;
        [Header(" - Audio")]
        public AudioSource MAIN_MENU_MUSIC;
        /// <summary>
        /// Listener volume in the 0..1 range, derived as master slider / 100, so a slider at 50
        /// gives 0.5. In the main menu, AudioListener.volume fades up to this value.
        /// </summary>
        public float MasterAudio = 1f;
        /// <summary>
        /// Music and ambient levels are derived as slider / 4, not slider / 100. A music slider of
        /// 20 gives MusicAudio 5, and in the main menu the music source volume becomes 5 / 100 =
        /// 0.05. These initial values of 100 only last until LoadSetUp runs SaveSetUp in Awake.
        /// </summary>
        public float MusicAudio = 100;
        public float AmbientAudio = 100;
        public float SoundAudio = 100;
        /// <summary>
        /// SaveSetUp rounds both sensitivities to two decimals, so a slider at 1.237 is stored in
        /// the field as 1.24.
        /// </summary>
        public float MouseSensitivity = 1f;
        public float MouseSensitivityZOOM = 1f;
        public bool INVERT_MOUSE;
        public bool Mute;
        public bool Voice = true;
        [Header(" - Language")]
        public A_Core_LNG LNG;
        /// <summary>
        /// Starts at NONE so that the first RealtimeUpdates always sees a language change and
        /// schedules a translation.
        /// </summary>
        private A_Core_LNG LNG_BEFORE = A_Core_LNG.NONE;
        [Header(" - Gamaplay")]
        public bool ShowFPS;
        public bool HideUI;
        public bool MuteHeadBob;
        /// <summary>
        /// SaveSetUp sets this from UI_ModifyFOV, rounded to two decimals; the attribute only
        /// limits edits made in the Inspector.
        /// </summary>
        [Range(-25.0f, 25.0f)]
        public float ModifyFOV;
        [Header(" - Graphic")]
        public A_UI_EmumGraphic GRAPHIC;
        public ShadowQuality SHADOWS;
        public A_UI_EmumWater WATER;
        public A_UI_EmumWater UNDERWATER;
        public A_UI_EmumAA ANTIALISAING;
        public bool Vsync = true;
        public bool HDR = true;
        public bool BLOOM = true;
        public bool HW_CURSOR;
        public bool FULL_SCREEN = true;
        /// <summary>
        /// Index into RESOLUTION_DATA and also into the UI_RESOLUTION dropdown, because Awake adds
        /// the dropdown options in the list's sorted order.
        /// </summary>
        public int RESOLUTION;
        public float FogDistance = 0.01f;
        /// <summary>
        /// In game, ApplySetUp turns each probe's object on or off from WATER, or from UNDERWATER
        /// while the player is underwater.
        /// </summary>
        public List<A_Game.A_ReflectionProbe> GAME_ReflectionProbes = new List<A_Game.A_ReflectionProbe>();
        [Header(" - Controls")]
        public bool LEFT_HANDED;

        [Header("Script Handlers")]
        public A_Core_MainMenu MAIN_MENU;
        public A_Core_GameUI GAME_UI;

        [Header("UI")]
        public GameObject OPTIONS_UI;

        [Header(" - PAUSE")]
        public bool PauseShow;
        /// <summary>
        /// Stops one press from both opening and closing a panel. It is set false while pause is
        /// closed or when leaderboards close with cancel, and OpenOptionsFinaly sets it true again
        /// 0.5 s later.
        /// </summary>
        public bool CanClosePause;
        public GameObject PAUSE_CONTAINER;
        public Button PAUSE_DEFAULT_SELECTED;
        public Text DayInfo;
        public Text HoursInfo;
        public Text Dificulty;
        public Text UI_GameVersion;
        public Text UI_GamePlayerPOS;

        [Header(" - OPTIONS")]
        public bool SettingsShow;
        public GameObject SETTINGS_CONTAINER;
        public Slider SETTINGS_DEFAULT_SELECTED;
        /// <summary>
        /// Debounce for paging settings with a controller. Update sets it before calling
        /// BTN_NextSettings or BTN_PrevSettings, and ST_ChangingFinale clears it 0.25 s later, so a
        /// held button changes about four pages per second.
        /// </summary>
        private bool ST_Changing;
        [Header(" -- UI containers")]
        public GameObject LAST_SELECTED;
        public GameObject ST_GENERAL;
        public Slider ST_GENERAL_DEFAULT_SELECT;
        public GameObject ST_GENERAL2;
        public Slider ST_GENERAL2_DEFAULT_SELECT;
        public GameObject ST_GRAPHICS;
        public Slider ST_GRAPHICS_DEFAULT_SELECT;
        public GameObject ST_CONTROLS;
        public Slider ST_CONTROLS_DEFAULT_SELECT;
        public GameObject ST_CREDITS;
        public Button ST_CREDITS_DEFAULT_SELECT;

        [Header(" - LEADERBOARDS")]
        public GameObject LB_CONTAINER;
        public Toggle LB_ONLY_FRIEND;
        /// <summary>
        /// Caches a positive AdminOK result for the lifetime of this object.
        /// </summary>
        private bool AdminIsOK;
        public GameObject LB_LOADING;
        public Toggle LB_DEFAULT_SELECTED;
        /// <summary>
        /// Leaderboard counterpart of ST_Changing, cleared by LB_ChangingFinale 0.25 s after a page
        /// change.
        /// </summary>
        private bool LB_Changing;
        [Header(" -- UI containers")]
        public GameObject LB_PERSONAL;
        public GameObject LB_SURVIVE_WEEK;
        public GameObject LB_SURVIVE;
        public GameObject LB_COINS_WEEK;
        public GameObject LB_COINS;
        public GameObject LB_ANIMALS_WEEK;
        public GameObject LB_ANIMALS;
        public GameObject LB_TREE_WEEK;
        public GameObject LB_TREE;

        [Header(" -- Data")]
        public A_Core_LB_Data LB_SURVIVE_Data_Week;
        public A_Core_LB_Data LB_SURVIVE_Data;
        public A_Core_LB_Data LB_COINS_Data_Week;
        public A_Core_LB_Data LB_COINS_Data;
        public A_Core_LB_Data LB_ANIMALS_Data_Week;
        public A_Core_LB_Data LB_ANIMALS_Data;
        public A_Core_LB_Data LB_TREE_Data_Week;
        public A_Core_LB_Data LB_TREE_Data;

        [Header(" -- Personal Data")]
        public Text PD_Survive_all_days;
        public Text PD_Survive_days_on_one_island;
        public Text PD_Coins;
        public Text PD_Animals;
        public Text PD_Kralik;
        public Text PD_Srna;
        public Text PD_Enemy;
        public Text PD_Trees;
        public Text PD_HireNPC;
        public Text PD_LostNPC;

        [Header(" -- General")]
        [Header(" - UI Handlers")]
        public A_UI_Slider UI_MASTER_VOLUME;
        public A_UI_Slider UI_MUSIC_VOLUME;
        public A_UI_Slider UI_AMBIENT_VOLUME;
        public A_UI_Slider UI_MouseSensitivity;
        public A_UI_Slider UI_MouseSensitivityZOOM;
        public Toggle UI_INVERT_MOUSE;
        public Toggle UI_GENERAL_MUTE;
        public Toggle UI_PAUSE_MUTE;
        public Toggle UI_VOICE;
        public A_UI_Slider UI_LANGUAGE;
        public Toggle UI_SHOW_FPS;
        public Toggle UI_HIDE_UI;
        public Toggle UI_PAUSE_HIDE_UI;
        public Toggle UI_MuteHeadBob;
        public A_UI_Slider UI_HOURS_FORMAT;
        public A_UI_Slider UI_ModifyFOV;
        [Header(" -- Graphics")]
        public A_UI_Slider UI_GRAPHIC;
        public A_UI_Slider UI_SHADOWS;
        public A_UI_Slider UI_WATER;
        public A_UI_Slider UI_UNDERWATER;
        public A_UI_Slider UI_ANTIALIASING;
        public Toggle UI_VSYNC;
        public Toggle UI_HDR;
        public Toggle UI_BLOOM;
        public Toggle UI_HW_CURSOR;
        public A_UI_Slider UI_FogDistance;
        [Header(" --- Resolution")]
        public Dropdown UI_RESOLUTION;
        public Text UI_RESOLUTION_LABEL;
        public Toggle UI_FULL_SCREEN;
        /// <summary>
        /// Awake appends one entry per Screen.resolutions item to whatever the list already holds,
        /// then sorts the whole list ascending by Sum.
        /// </summary>
        public List<RenroRix_OptionsResolution> RESOLUTION_DATA;
        [Header(" -- Controls")]
        public A_UI_Slider UI_CONTROLS;
        /// <summary>
        /// Paired by index with UI_CONTROLS_CONTAINERS_NORMAL_HAND in LeftHandedCheckUIVizual;
        /// entry i of one list corresponds to entry i of the other.
        /// </summary>
        public List<GameObject> UI_CONTROLS_CONTAINERS;
        public List<GameObject> UI_CONTROLS_CONTAINERS_NORMAL_HAND;

        [Header(" - UI Buttons")]
        public Button BTN_RESUME;
        public Button BTN_SAVE_GAME;
        public Button BTN_QUIT_TO_MENU;
        public Button BTN_QUIT_TO_DESKTOP;


        [Header("Next locks")]
        public bool IngameChanges = false;

        /// <summary>
        /// True while an UpdateInputModuleWait coroutine is pending. This keeps Update from
        /// starting a second one, so in the main menu controller detection runs about every 2 s.
        /// </summary>
        private bool CheckJoystickNames;

        [Header("Save")]
        public bool SAVE_HiddingUI;
        public GameObject SAVE_UI;
        public Animation SAVE_Anim;

        [Header("UI Game Logos")]
        public Image LOGO_Picto_SaveIcon;
        public Image LOGO_Picto_pause;
        public Image LOGO_Picto_pauseSmall;
        public Image LOGO_Picto_Section;

        [Header("InGame Special")]
        public bool itsTravel;
        public int TargetHelipad;
        public int TravelToWorldID;
        /// <summary>
        /// Set once the main-menu fade-in reaches MasterAudio; after that, RealtimeUpdates follows
        /// the master and music sliders directly.
        /// </summary>
        public bool GameStarted;
        /// <summary>
        /// True while a FinalTranslate coroutine is waiting, so at most one translation is
        /// scheduled at a time.
        /// </summary>
        private bool TranslateCorountineRun;

        [Header(" - UI Translate Texts")]
        public Text LNG_SavingText;
        [Header(" -- Global")]
        public Text LNG_SETTINGS;
        public Text LNG_PREV;
        public Text LNG_NEXT;
        public Text LNG_BACK;
        [Header(" -- Pause")]
        public Text LNG_P_PAUSE;
        public Text LNG_P_RESUME;
        public Text LNG_P_SAVE_GAME;
        public Text LNG_P_SETTINGS;
        public Text LNG_P_LEADERBOARDS;
        public Text LNG_P_MUTE;
        public Text LNG_P_HIDE_UI;
        public Text LNG_P_QUIT_TO_MENU;
        public Text LNG_P_QUIT_TO_DESKTOP;
        [Header(" -- General")]
        public Text LNG_GENERAL;
        public Text LNG_GENERAL2;
        public Text LNG_AUDIO;
        public Text LNG_MASTER_VOLUME;
        public Text LNG_MUSIC;
        public Text LNG_AMBIENT;
        public Text LNG_MouseSensitivity;
        public Text LNG_MouseSensitivityZOOM;
        public Text LNG_MUTE;
        public Text LNG_VOICE;
        public Text LNG_GAMEPLAY;
        public Text LNG_LANGUAGE;
        public Text LNG_DISPLAY_FPS;
        public Text LNG_HIDE_UI;
        public Text LNG_HOURS_FORMAT;
        [Header(" -- Graphics")]
        public Text LNG_GRAPHICS;
        public Text LNG_GRAPHICS_QUALITY;
        public Text LNG_SHADOWS_QUALITY;
        public Text LNG_WATER_QUALITY;
        public Text LNG_UNDERWATER_QUALITY;
        public Text LNG_ANTIALIASING_QUALITY;
        public Text LNG_VSYNC;
        public Text LNG_HDR;
        public Text LNG_BLOOM;
        public Text LNG_INVERT_MOUSE;
        public Text LNG_HW_CURSOR;
        public Text LNG_FogDistance;
        public Text LNG_RESOLUTION;
        public Text LNG_FULL_SCREEN;
        [Header(" -- Control")]
        public Text LNG_CONTROL;
        public Text LNG_CONTROL_METHOD;
        public Text LNG_LEFTHANDED;
        [Header(" -- Keys")]
        public List<Text> LNG_KEY_ACTION;
        public List<Text> LNG_KEY_BACK_DESTROY;
        public List<Text> LNG_KEY_MOVE;
        public List<Text> LNG_KEY_SPRINT;
        public List<Text> LNG_KEY_ZOOM_IN;
        public List<Text> LNG_KEY_ZOOM_OUT;
        public List<Text> LNG_KEY_PAUSE_SETTINGS;
        public List<Text> LNG_KEY_BACK_PAUSE_SETTINGS;
        public List<Text> LNG_KEY_DESTROY;
        public List<Text> LNG_KEY_ZOOM_IN_OUT;
        public List<Text> LNG_KEY_MOVE_HOLD_SPRINT;
        public List<Text> LNG_KEY_HOLD_CAMERA_MOVE;
        public List<Text> LNG_KEY_CAMERA_MOVE;
        [Header(" -- Global")]
        public Text LNG_CREDITS;
        [Header(" -- Leaderboards")]
        public Text LNG_LEADERBOARDS;
        public Text LNG_LB_PREV;
        public Text LNG_LB_NEXT;
        public Text LNG_LB_BACK;
        public Text LNG_LB_ONLY_FRIEND;
        [Header(" --- LB/PTitles")]
        public Text LNG_LB_PERSONAL;
        public Text LNG_LB_TOP10_SURVIVE;
        public Text LNG_LB_TOP10_SURVIVE_DES;
        public Text LNG_LB_TOP10_COINS;
        public Text LNG_LB_TOP10_COINS_DES;
        public Text LNG_LB_TOP10_ANIMALS;
        public Text LNG_LB_TOP10_ANIMALS_DES;
        public Text LNG_LB_TOP10_TREES;
        public Text LNG_LB_TOP10_TREES_DES;
        [Header(" --- LB/PTitles (WEEK)")]
        public Text LNG_LB_TOP10_SURVIVE_WEEK;
        public Text LNG_LB_TOP10_SURVIVE_DES_WEEK;
        public Text LNG_LB_TOP10_COINS_WEEK;
        public Text LNG_LB_TOP10_COINS_DES_WEEK;
        public Text LNG_LB_TOP10_ANIMALS_WEEK;
        public Text LNG_LB_TOP10_ANIMALS_DES_WEEK;
        public Text LNG_LB_TOP10_TREES_WEEK;
        public Text LNG_LB_TOP10_TREES_DES_WEEK;
        [Header(" --- LB/Personal")]
        public Text LNG_LB_P_01;
        public Text LNG_LB_P_02;
        public Text LNG_LB_P_03;
        public Text LNG_LB_P_04;
        public Text LNG_LB_P_05;
        public Text LNG_LB_P_06;
        public Text LNG_LB_P_07;
        public Text LNG_LB_P_08;
        public Text LNG_LB_P_09;
        public Text LNG_LB_P_10;

        // AWAKE ==================================================================================
        void Awake()
        {
            // Runs first so SAVED_VARS already holds the version values when Start writes
            // UI_GameVersion.
            DefineGameType();
            // This one options object, with its panels and settings, stays alive across scene
            // loads; which handler is assigned then decides the mode.
            DontDestroyOnLoad(gameObject);
            LB_CONTAINER.SetActive(false);
            SAVE_UI.SetActive(false);
            LB_LOADING.SetActive(false);
            // Applies the configured cursor texture through A_Core_Logic before any settings are
            // loaded.
            A_Core_Logic.SetCursor(cursor, this);

            // The resolution list must exist before LoadSetUp, which indexes RESOLUTION_DATA and
            // sets the dropdown value.
            foreach (Resolution item in Screen.resolutions)
            {
                RESOLUTION_DATA.Add(new RenroRix_OptionsResolution(item));
            }
            // Orders the entries by ascending Sum. The dropdown options below are added in this
            // same order, so a dropdown value can be used directly as a RESOLUTION_DATA index.
            RESOLUTION_DATA.Sort((r1, r2) => { return r1.Sum.CompareTo(r2.Sum); });

            foreach (RenroRix_OptionsResolution item in RESOLUTION_DATA)
            {
                Dropdown.OptionData DD = new Dropdown.OptionData();
                DD.text = item.Name;
                UI_RESOLUTION.options.Add(DD);
            }

            // Pulls PlayerPrefs into the controls, applies the screen resolution and ends in
            // SaveSetUp, which derives the fields and applies them.
            LoadSetUp();
            // Shares its guard flag with the language check in RealtimeUpdates, so a startup
            // translation and a language change never schedule two coroutines.
            if (!TranslateCorountineRun)
            {
                TranslateCorountineRun = true;
                StartCoroutine(FinalTranslate());
            }
        }
        // ========================================================================================

        // The game audio (A_Core_MasterAudio, A_Core_Audio) falls silent while the window has no focus.
        void OnApplicationFocus(bool hasFocus)
        {
            GameHaveFocus = hasFocus;
        }

        // START ==================================================================================
        void Start()
        {
            // Starting listener volume. In the main menu, RealtimeUpdates then raises it towards
            // MasterAudio over the fade-in.
            AudioListener.volume = 0.25f;
            CheckJoystickNames = false;
            // Hides every options panel with Save false, so nothing is written to PlayerPrefs
            // here; LoadSetUp has already saved in Awake.
            HideOptions(false, false, false);
            // Set directly, without waiting for OpenOptionsFinaly, so the first close request
            // after startup is accepted.
            CanClosePause = true;
            UI_GameVersion.text = "Version: " + SAVED_VARS.GameVersion;
        }
        // ========================================================================================

        void DefineGameType()
        {
            SAVED_VARS.GameVersion = GAME_SETUP.GAME_version;
            SAVED_VARS.CurrentOKSavePackVersion = GAME_SETUP.SAVE_version;
            // The same GAME_SETUP logo sprite is assigned to all four logo images in one chained
            // assignment.
            LOGO_Picto_SaveIcon.sprite = LOGO_Picto_pause.sprite = LOGO_Picto_pauseSmall.sprite = LOGO_Picto_Section.sprite = GAME_SETUP.GameLogo_Picto;
        }

        public void ShowMouse()
        {
            // Acts only when visibility actually changes, so calling it every frame from
            // DefineMouseCursor does not reapply the cursor texture each time; showing also
            // unlocks the cursor.
            if (!Cursor.visible)
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
                A_Core_Logic.SetCursor(cursor, this);
            }
        }
        public void HideMouse()
        {
            // Hides the pointer but keeps lockState at None, so the hidden cursor is neither
            // locked nor confined.
            if (Cursor.visible)
            {
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.None;
            }
        }

        // UPDATE =================================================================================
        void Update()
        {
            // Main menu: F1 flips the gamepad override, but not while the settings panel is open.
            if (MAIN_MENU != null)
            {
                if (SettingsShow == false)
                {
                    if (Input.GetKeyDown(KeyCode.F1))
                    {
                        ForceDisableGamepad = !ForceDisableGamepad;
                    }
                }
            }
            // In-game equivalent of the F1 toggle, read through vp_Input and accepted only once
            // the game core is READY.
            if (GAME_UI != null)
            {
                if (SettingsShow == false)
                {
                    if (GAME_UI.GAME_CORE.READY)
                    {
                        if (vp_Input.GetButtonDown("SpecialForceGamepad"))
                        {
                            ForceDisableGamepad = !ForceDisableGamepad;
                        }
                    }
                }
            }
            // Schedules controller detection in the main menu. CheckJoystickNames stays true until
            // UpdateInputModuleWait finishes 2 s later, which limits this to one pending check.
            if (MAIN_MENU != null && CheckJoystickNames == false)
            {
                CheckJoystickNames = true;
                StartCoroutine(UpdateInputModuleWait());
            }

            // While in-game settings are open, controller detection runs every frame, so a newly
            // used device takes effect at once.
            if (GAME_UI != null)
            {
                if (SettingsShow == true)
                {
                    UpdateInputModule();
                }
            }

            // OPTIONS IN GAME ================================================
            if (GAME_UI != null)
            {
                if (_MouseCursorDefineGame == false)
                {
                    DefineMouseCursor();
                }
                // After game over, nothing below runs for this frame: no save indicator, no pause
                // handling, no ApplySetUp, no paging and no RealtimeUpdates.
                if (GAME_UI.GAME_CORE.GAME_OVER)
                {
                    return;
                }
                if (GAME_UI.GAME_CORE.READY)
                {
                    // Polls SAVED_VARS.Saving on every ready frame to show or hide the save
                    // indicator.
                    SaveShow();
                }
                // In game, the periodic controller detection only starts once the core is READY
                // and no longer waiting.
                if (GAME_UI.GAME_CORE.READY && GAME_UI.GAME_CORE.READY_Waiting == false && CheckJoystickNames == false)
                {
                    CheckJoystickNames = true;
                    StartCoroutine(UpdateInputModuleWait());
                }
                // While the tutorial is shown or waiting to hide, the rest of Update is skipped,
                // including pause input and RealtimeUpdates.
                if (TUTORIAL._showed)
                {
                    return;
                }
                if (TUTORIAL._waitForHide)
                {
                    return;
                }
                // Closed state: CanClosePause is forced false on every frame, so once pause opens
                // the close path stays blocked until OpenOptionsFinaly re-enables it 0.5 s later.
                if (PauseShow == false)
                {
                    CanClosePause = false;
                    // Uses GetButton, so the button only has to be held, not just pressed. Pause
                    // stays closed while a confirmation dialog is up, the player's own UI is
                    // shown, building mode runs with _dontShowptions, or a UI hide is still
                    // pending.
                    if (vp_Input.GetButton("Pause"))
                    {
                        if (GAME_UI.GAME_CORE.GAME_CORE.CONFIRM_NOTIFY._currentType != A_Game.A_ConfirmNotifyType.None)
                        {
                            return;
                        }
                        if (GAME_UI.GAME_CORE.GAME_CORE.PlayerController._input._showUI)
                        {
                            return;
                        }
                        if (GAME_UI.GAME_CORE.GAME_CORE.BUILDING_SYSTEM._run && GAME_UI.GAME_CORE.GAME_CORE.BUILDING_SYSTEM._dontShowptions == true)
                        {
                            return;
                        }
                        if (GAME_UI.GAME_CORE.GAME_CORE.PlayerController._input._waitingForFinalHideUI)
                        {
                            return;
                        }
                        ShowPauseCall();
                    }
                }
                else
                {
                    // Open state: PAUSE or CANCEL closes one level through HideOptions, but only
                    // when leaderboards are closed, the 0.5 s guard has passed and OPTIONS_UI is
                    // shown. From settings this goes back to the pause panel; from the pause panel
                    // it resumes play. A true result ends Update for this frame.
                    if (LB_CONTAINER.activeSelf == false)
                    {
                        if (CanClosePause == false)
                        {
                            return;
                        }
                        if (Input.GetButton(A_Core_Logic.GetControllerInput(CONTROLLER, A_Core_Logic.ControllersInput.PAUSE, false)) || Input.GetButton(A_Core_Logic.GetControllerInput(CONTROLLER, A_Core_Logic.ControllersInput.CANCEL, LEFT_HANDED)))
                        {
                            if (OPTIONS_UI.activeSelf == false)
                            {
                                return;
                            }

                            if (HideOptions(true, true, false))
                            {
                                return;
                            }
                        }
                    }
                    Vector2 PLAYER_POS = GAME_UI.GAME_CORE.GAME_CORE.GetVehicleV2Position();
                    // Each coordinate is rounded up, so x 12.2 shows 13 and y -3.7 shows -3.
                    UI_GamePlayerPOS.text = "Player Position X:" + Mathf.CeilToInt(PLAYER_POS.x) + " Y: " + Mathf.CeilToInt(PLAYER_POS.y);
                }
            }
            else
            {
                // Main menu: cursor visibility follows the controller on every frame, whatever
                // _MouseCursorDefineGame holds.
                DefineMouseCursor();
                if (Input.GetButton(A_Core_Logic.GetControllerInput(CONTROLLER, A_Core_Logic.ControllersInput.CANCEL, LEFT_HANDED)) || Input.GetButton(A_Core_Logic.GetControllerInput(CONTROLLER, A_Core_Logic.ControllersInput.PAUSE, false)))
                {
                    // CANCEL or PAUSE closes the main-menu settings panel, except while MAIN_MENU
                    // reports a back click in progress, before the 0.5 s open guard expires, or
                    // when OPTIONS_UI is hidden.
                    if (SettingsShow == true)
                    {
                        if (MAIN_MENU.BackBtnClicked == true)
                        {
                            return;
                        }

                        if (CanClosePause == false)
                        {
                            return;
                        }
                        if (OPTIONS_UI.activeSelf == false)
                        {
                            return;
                        }

                        if (HideOptions(true, true, false))
                        {
                            return;
                        }
                    }
                }

            }

            // Next locks
            if (MAIN_MENU != null)
            {
                IngameChanges = false;
                // Music source volume is MusicAudio / 100; the default music slider of 20 gives 5
                // / 100 = 0.05.
                MAIN_MENU_MUSIC.volume = MusicAudio / 100f;
            }
            if (GAME_UI != null)
            {
                if (GAME_UI.GAME_CORE.READY)
                {
                    if (IngameChanges == false)
                    {
                        IngameChanges = true;
                        ApplySetUp();
                    }
                }
            }
            // Paging through settings with NEXT or PREV. Each accepted press returns at once, so
            // RealtimeUpdates is skipped for that frame.
            if (SETTINGS_CONTAINER.activeSelf)
            {
                if (ST_Changing == false)
                {
                    if (Input.GetButton(A_Core_Logic.GetControllerInput(CONTROLLER, A_Core_Logic.ControllersInput.NEXT, false)) == true)
                    {
                        ST_Changing = true;
                        BTN_NextSettings();
                        return;
                    }
                    if (Input.GetButton(A_Core_Logic.GetControllerInput(CONTROLLER, A_Core_Logic.ControllersInput.PREV, false)) == true)
                    {
                        ST_Changing = true;
                        BTN_PrevSettings();
                        return;
                    }
                }
            }
            // On the leaderboard panel, NEXT and PREV page through the boards. CANCEL closes the
            // panel and leaves CanClosePause false for 0.5 s, so the same cancel press does not
            // also close pause or settings.
            if (LB_CONTAINER.activeSelf)
            {
                if (LB_Changing == false)
                {
                    if (Input.GetButton(A_Core_Logic.GetControllerInput(CONTROLLER, A_Core_Logic.ControllersInput.NEXT, false)) == true)
                    {
                        LB_Changing = true;
                        BTN_NextLeaderboards();
                        return;
                    }
                    if (Input.GetButton(A_Core_Logic.GetControllerInput(CONTROLLER, A_Core_Logic.ControllersInput.PREV, false)) == true)
                    {
                        LB_Changing = true;
                        BTN_PrevLeaderboards();
                        return;
                    }
                    if (Input.GetButton(A_Core_Logic.GetControllerInput(CONTROLLER, A_Core_Logic.ControllersInput.CANCEL, LEFT_HANDED)) == true)
                    {
                        CanClosePause = false;
                        BTN_CloseLeaderboards();
                        StartCoroutine(OpenOptionsFinaly());
                        return;
                    }
                }
            }

            // Reached on every frame that no earlier branch ended, in both modes.
            RealtimeUpdates();
        }

        private void DefineMouseCursor()
        {
            // Non-keyboard controllers: the cursor shows only on frames where either mouse axis is
            // non-zero and is hidden otherwise. With a keyboard it always stays visible.
            if (CONTROLLER != A_Core_Logic.Controllers.KEYBOARD)
            {
                if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
                {
                    ShowMouse();
                    return;
                }
                HideMouse();
                return;
            }
            ShowMouse();
        }

        public void ShowPauseCall()
        {
            // Opens the pause panel in game, or settings in the main menu, then selects Resume.
            // Resume and Quit to Desktop are then linked vertically so the list wraps: up from
            // Resume goes to Quit to Desktop, and down from Quit to Desktop returns to Resume.
            ShowOptions(false);
            BTN_RESUME.Select();
            BTN_RESUME.navigation = SetNavigation(BTN_RESUME.navigation, BTN_QUIT_TO_DESKTOP, BTN_SAVE_GAME);
            BTN_QUIT_TO_DESKTOP.navigation = SetNavigation(BTN_QUIT_TO_DESKTOP.navigation, BTN_QUIT_TO_MENU, BTN_RESUME);
        }

        private Navigation SetNavigation(Navigation FOR, Button Up_BTN, Button Down_BTN)
        {
            // Navigation is a struct, so this edits and returns a copy; the caller must assign the
            // result back to the button for it to take effect.
            Navigation N = FOR;
            N.selectOnUp = Up_BTN;
            N.selectOnDown = Down_BTN;
            return N;
        }

        // ========================================================================================
        // CALLBACKUI from Pause
        public void BTN_Back()
        {
            // Uses the defaults: closes one options level and saves the settings.
            HideOptions(true);
        }

        // CALLBACKUI 
        public void BTN_BackFromLeaderBoards()
        {
            // Saves, and marks the call as coming from the leaderboards; in main-menu mode
            // HideOptions forwards this to MAIN_MENU.OptionsBack.
            HideOptions(true, true, true);
        }

        // CALLBACKUI Mute changed
        public void MuteGeneralChanged()
        {
            // The general and pause mute toggles mirror each other: each callback copies its
            // toggle into Mute, sets the other toggle to match, and saves.
            Mute = UI_GENERAL_MUTE.isOn;
            UI_PAUSE_MUTE.isOn = Mute;
            SaveSetUp();
        }

        // CALLBACKUI Mute changed
        public void MutePauseChanged()
        {
            Mute = UI_PAUSE_MUTE.isOn;
            UI_GENERAL_MUTE.isOn = Mute;
            SaveSetUp();
        }

        // CALLBACKUI Mute changed
        public void VoiceChanged()
        {
            Voice = UI_VOICE.isOn;
            SaveSetUp();
        }
        // CALLBACKUI ShowFPSChanged
        public void ShowFPSChanged()
        {
            ShowFPS = UI_SHOW_FPS.isOn;
            SaveSetUp();
        }
        // CALLBACKUI MuteHeadBobChanged
        public void MuteHeadBobChanged()
        {
            MuteHeadBob = UI_MuteHeadBob.isOn;
            SaveSetUp();
        }

        // CALLBACKUI HideUI changed
        public void HideUIChanged()
        {
            // The general and pause hide-UI toggles mirror each other in the same way as the two
            // mute toggles.
            HideUI = UI_HIDE_UI.isOn;
            UI_PAUSE_HIDE_UI.isOn = HideUI;
            SaveSetUp();
        }
        // CALLBACKUI HideUI changed
        public void HideUIPauseChanged()
        {
            HideUI = UI_PAUSE_HIDE_UI.isOn;
            UI_HIDE_UI.isOn = HideUI;
            SaveSetUp();
        }

        // CALLBACKUI 
        public void VsyncChanged()
        {
            // SaveSetUp ends in ApplySetUp, which writes this flag to QualitySettings.vSyncCount.
            Vsync = UI_VSYNC.isOn;
            SaveSetUp();
        }
        // CALLBACKUI 
        public void HDRChanged()
        {
            // RealtimeUpdates applies this flag to the active camera's allowHDR on every frame.
            HDR = UI_HDR.isOn;
            SaveSetUp();
        }
        // CALLBACKUI 
        public void BLOOMChanged()
        {
            // RealtimeUpdates turns the Bloom and Vignette post-processing settings on or off
            // together from this flag.
            BLOOM = UI_BLOOM.isOn;
            SaveSetUp();
        }
        // CALLBACKUI 
        public void INVERT_MOUSEChanged()
        {
            // In game, RealtimeUpdates copies this flag into the player's vp input MouseLookInvert
            // on every frame.
            INVERT_MOUSE = UI_INVERT_MOUSE.isOn;
            SaveSetUp();
        }
        // CALLBACKUI HW_CURSORChanged
        public void HW_CURSORChanged()
        {
            // SaveSetUp stores this flag and reapplies the cursor through A_Core_Logic.SetCursor,
            // which receives this component.
            HW_CURSOR = UI_HW_CURSOR.isOn;
            SaveSetUp();
        }

        // CALLBACKUI 
        public void FULL_SCREENChanged()
        {
            FULL_SCREEN = UI_FULL_SCREEN.isOn;
            // The screen mode changes immediately, keeping the resolution and refresh rate of the
            // currently selected RESOLUTION_DATA entry.
            Screen.SetResolution(RESOLUTION_DATA[RESOLUTION].Width, RESOLUTION_DATA[RESOLUTION].Height, FULL_SCREEN, RESOLUTION_DATA[RESOLUTION].RefresRate);
            SaveSetUp();
        }

        // CALLBACKUI 
        public void RESOLUTIONChanged()
        {
            // The dropdown value is used directly as the RESOLUTION_DATA index, which works
            // because Awake adds the options in the list's order.
            RESOLUTION = UI_RESOLUTION.value;
            Screen.SetResolution(RESOLUTION_DATA[RESOLUTION].Width, RESOLUTION_DATA[RESOLUTION].Height, FULL_SCREEN, RESOLUTION_DATA[RESOLUTION].RefresRate);
            SaveSetUp();
        }

        public void LeftHandedCheckUIVizual()
        {
            // Each normal-hand container is shown only when left-handed mode is off and its paired
            // container in UI_CONTROLS_CONTAINERS is active. Both lists are read by the same index
            // i, up to the length of the normal-hand list.
            for (int i = 0; i < UI_CONTROLS_CONTAINERS_NORMAL_HAND.Count; i++)
            {
                UI_CONTROLS_CONTAINERS_NORMAL_HAND[i].SetActive(LEFT_HANDED == false && UI_CONTROLS_CONTAINERS[i].activeSelf);
            }
        }
        // ========================================================================================

        // FUNC - show options
        public bool ShowOptions(bool FromPause)
        {
            // Returns false without changing anything when no handler is set, or when the main
            // menu is hidden or showing its loading overlay. Otherwise it opens the options UI and
            // returns true.
            if (MAIN_MENU == null && GAME_UI == null)
            {
                // Not initialisated
                return false;
            }

            // In main menu but its hidden
            if (MAIN_MENU != null && MAIN_MENU.UI.UI_MAIN_MENU.activeSelf == false)
            {
                return false;
            }
            // In main menu and its loading
            if (MAIN_MENU != null && MAIN_MENU.UI.UI_OVERLAY_LOADING.activeSelf == true)
            {
                return false;
            }

            OPTIONS_UI.SetActive(true);
            // Leaderboards are always closed whenever options open.
            LB_CONTAINER.SetActive(false);
            if (GAME_UI != null)
            {
                // NEED PAUSE                
                if (FromPause == false)
                {
                    // NEED PAUSE
                    SETTINGS_CONTAINER.SetActive(false);
                    // Pause entry in game: the settings sub-panels are reset to LAST_SELECTED, or
                    // to ST_GENERAL when none, while their container stays hidden behind the pause
                    // panel.
                    HideAllSettings();
                    if (LAST_SELECTED != null)
                    {
                        LAST_SELECTED.SetActive(true);
                        if (LAST_SELECTED == ST_GENERAL)
                        {
                            ST_GENERAL_DEFAULT_SELECT.Select();
                        }
                        if (LAST_SELECTED == ST_GENERAL2)
                        {
                            ST_GENERAL2_DEFAULT_SELECT.Select();
                        }
                        if (LAST_SELECTED == ST_GRAPHICS)
                        {
                            ST_GRAPHICS_DEFAULT_SELECT.Select();
                        }
                        if (LAST_SELECTED == ST_CONTROLS)
                        {
                            ST_CONTROLS_DEFAULT_SELECT.Select();
                        }
                        if (LAST_SELECTED == ST_CREDITS)
                        {
                            ST_CREDITS_DEFAULT_SELECT.Select();
                        }

                    }
                    else
                    {
                        ST_GENERAL.SetActive(true);
                        PAUSE_DEFAULT_SELECTED.Select();
                    }
                    PAUSE_CONTAINER.SetActive(true);
                    PauseShow = true;
                    // OpenOptionsFinaly is started before time freezes. It waits with
                    // WaitForSecondsRealtime, which keeps counting at timeScale 0, so
                    // CanClosePause still turns true 0.5 s later.
                    StartCoroutine(OpenOptionsFinaly());
                    Time.timeScale = 0;
                }
                if (FromPause == true)
                {
                    // Settings entry from the pause panel: the container is shown, the pause panel
                    // hidden, and the prev/next labels refreshed for the visible sub-panel.
                    // OpenOptionsFinaly is not started here, so CanClosePause keeps its current
                    // value.
                    SETTINGS_CONTAINER.SetActive(true);
                    HideAllSettings();
                    if (LAST_SELECTED != null)
                    {
                        LAST_SELECTED.SetActive(true);
                        TranslateNextPrevMainSetting();
                        if (LAST_SELECTED == ST_GENERAL)
                        {
                            ST_GENERAL_DEFAULT_SELECT.Select();
                        }
                        if (LAST_SELECTED == ST_GENERAL2)
                        {
                            ST_GENERAL2_DEFAULT_SELECT.Select();
                        }
                        if (LAST_SELECTED == ST_GRAPHICS)
                        {
                            ST_GRAPHICS_DEFAULT_SELECT.Select();
                        }
                        if (LAST_SELECTED == ST_CONTROLS)
                        {
                            ST_CONTROLS_DEFAULT_SELECT.Select();
                        }
                        if (LAST_SELECTED == ST_CREDITS)
                        {
                            ST_CREDITS_DEFAULT_SELECT.Select();
                        }

                    }
                    else
                    {
                        ST_GENERAL.SetActive(true);
                        TranslateNextPrevMainSetting();
                        SETTINGS_DEFAULT_SELECTED.Select();
                    }
                    PAUSE_CONTAINER.SetActive(false);
                    SettingsShow = true;
                }
            }
            else
            {
                // Main menu: there is no pause panel and no time freeze. Settings open directly,
                // and the close guard re-arms 0.5 s later.
                SETTINGS_CONTAINER.SetActive(true);
                HideAllSettings();
                if (LAST_SELECTED != null)
                {
                    LAST_SELECTED.SetActive(true);
                    TranslateNextPrevMainSetting();
                    if (LAST_SELECTED == ST_GENERAL)
                    {
                        ST_GENERAL_DEFAULT_SELECT.Select();
                    }
                    if (LAST_SELECTED == ST_GENERAL2)
                    {
                        ST_GENERAL2_DEFAULT_SELECT.Select();
                    }
                    if (LAST_SELECTED == ST_GRAPHICS)
                    {
                        ST_GRAPHICS_DEFAULT_SELECT.Select();
                    }
                    if (LAST_SELECTED == ST_CONTROLS)
                    {
                        ST_CONTROLS_DEFAULT_SELECT.Select();
                    }
                    if (LAST_SELECTED == ST_CREDITS)
                    {
                        ST_CREDITS_DEFAULT_SELECT.Select();
                    }

                }
                else
                {
                    ST_GENERAL.SetActive(true);
                    TranslateNextPrevMainSetting();
                    SETTINGS_DEFAULT_SELECTED.Select();
                }
                PAUSE_CONTAINER.SetActive(false);
                SettingsShow = true;
                StartCoroutine(OpenOptionsFinaly());
            }
            return true;
        }

        // FUNC - hide options
        public bool HideOptions(bool fromOptions = true, bool Save = true, bool fromMainMenuLeaderboards = false)
        {
            if (GAME_UI != null)
            {
                // In game with settings open, this steps back to the pause panel. SettingsShow is
                // cleared only 0.5 s later, so the same press does not also close the pause panel.
                if (SettingsShow == true)
                {
                    OPTIONS_UI.SetActive(true);
                    SETTINGS_CONTAINER.SetActive(false);
                    PAUSE_CONTAINER.SetActive(true);
                    PAUSE_DEFAULT_SELECTED.Select();
                    StartCoroutine(HideOptionsFinaly(false));
                }
                else
                {
                    // In game with only the pause panel open, this restores normal time and hides
                    // everything. PauseShow is cleared 0.5 s later, which stops the in-game Update
                    // from reopening pause on a still-held button.
                    Time.timeScale = 1;
                    OPTIONS_UI.SetActive(false);
                    SETTINGS_CONTAINER.SetActive(false);
                    PAUSE_CONTAINER.SetActive(false);
                    StartCoroutine(HideOptionsFinaly(true));
                }
            }
            else
            {
                OPTIONS_UI.SetActive(false);
                SETTINGS_CONTAINER.SetActive(false);
                PAUSE_CONTAINER.SetActive(false);
                StartCoroutine(HideOptionsFinaly(false));
                // Main menu: all options panels are hidden and MAIN_MENU.OptionsBack is told
                // whether this came from options and whether it came from leaderboards.
                MAIN_MENU.OptionsBack(fromOptions, fromMainMenuLeaderboards);
            }
            if (Save)
            {
                // When saving, the result is SaveSetUp's, which ends in ApplySetUp and returns
                // true on every path shown; without saving the result is always true. Callers
                // chain their next step on this value.
                return SaveSetUp();
            }
            return true;
        }

        IEnumerator HideOptionsFinaly(bool FromPause)
        {
            // A real-time wait, so the flag still clears while Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(0.5f);
            if (GAME_UI != null)
            {
                // In game, FromPause true clears PauseShow and false clears SettingsShow; in the
                // main menu SettingsShow is always cleared.
                if (FromPause == false)
                {
                    SettingsShow = false;
                }
                if (FromPause == true)
                {
                    PauseShow = false;
                }

            }
            else
            {
                SettingsShow = false;
            }
        }

        IEnumerator OpenOptionsFinaly()
        {
            // A real-time wait re-arms CanClosePause 0.5 s after a panel opens, even while the
            // game is paused.
            yield return new WaitForSecondsRealtime(0.5f);
            CanClosePause = true;
        }

        // CALLBACKUI
        public void BTN_Resume()
        {
            HideOptions(true);
        }
        // CALLBACKUI
        public void BTN_Save()
        {
            // In game only. Each step runs only if the previous one returned true: close the
            // options and save them, store the world state through the game core, write the save
            // with SAVE(false, true), then call HideOptions once more.
            if (GAME_UI == null)
            {
                return;
            }
            if (HideOptions(true))
            {
                if (SAVED_VARS.Debuging == true)
                {
                    Debug.Log("-------------- INGAME MANUAL SAVE ----------------");
                }
                if (GAME_UI.GAME_CORE.StoreWorldSaveVars())
                {
                    if (SAVED_VARS.SAVE(false, true))
                    {
                        HideOptions(true);
                    }
                }
            }
        }
        // CALLBACKUI 
        public void BTN_OpenSettings()
        {
            ShowOptions(true);
        }
        // CALLBACKUI
        public void BTN_NextSettings()
        {
            // Picks the successor of the active panel: GENERAL, GENERAL2, GRAPHICS, CONTROLS,
            // CREDITS, then back to GENERAL. The checks run in cycle order and each can overwrite
            // Target, so with GENERAL2 active Target becomes GRAPHICS and no later check matches;
            // with no panel active, ST_GENERAL is used.
            GameObject Target = ST_GENERAL;
            if (ST_GENERAL.activeSelf == true)
            {
                Target = ST_GENERAL2;
            }
            if (ST_GENERAL2.activeSelf == true)
            {
                Target = ST_GRAPHICS;
            }
            if (ST_GRAPHICS.activeSelf == true)
            {
                Target = ST_CONTROLS;
            }
            if (ST_CONTROLS.activeSelf == true)
            {
                Target = ST_CREDITS;
            }
            if (ST_CREDITS.activeSelf == true)
            {
                Target = ST_GENERAL;
            }
            // HideAllSettings always returns true, so this block always runs. The target is shown,
            // its default control selected and stored in LAST_SELECTED, and the paging debounce is
            // released 0.25 s later.
            if (HideAllSettings() == true)
            {
                Target.SetActive(true);
                if (Target == ST_GENERAL)
                {
                    ST_GENERAL_DEFAULT_SELECT.Select();
                }
                if (Target == ST_GENERAL2)
                {
                    ST_GENERAL2_DEFAULT_SELECT.Select();
                }
                if (Target == ST_GRAPHICS)
                {
                    ST_GRAPHICS_DEFAULT_SELECT.Select();
                }
                if (Target == ST_CONTROLS)
                {
                    ST_CONTROLS_DEFAULT_SELECT.Select();
                }
                if (Target == ST_CREDITS)
                {
                    ST_CREDITS_DEFAULT_SELECT.Select();
                }
                LAST_SELECTED = Target;
                StartCoroutine(ST_ChangingFinale());
            }
            // Runs after the switch because the prev/next labels are chosen from whichever panel
            // is now active.
            TranslateNextPrevMainSetting();
        }
        // CALLBACKUI
        public void BTN_PrevSettings()
        {
            // Reverse cycle: CREDITS before GENERAL, then CONTROLS, GRAPHICS, GENERAL2 and back to
            // GENERAL. With no panel active, ST_GENERAL is used.
            GameObject Target = ST_GENERAL;
            if (ST_GENERAL.activeSelf == true)
            {
                Target = ST_CREDITS;
            }
            if (ST_GENERAL2.activeSelf == true)
            {
                Target = ST_GENERAL;
            }
            if (ST_GRAPHICS.activeSelf == true)
            {
                Target = ST_GENERAL2;
            }
            if (ST_CONTROLS.activeSelf == true)
            {
                Target = ST_GRAPHICS;
            }
            if (ST_CREDITS.activeSelf == true)
            {
                Target = ST_CONTROLS;
            }
            if (HideAllSettings() == true)
            {
                Target.SetActive(true);
                if (Target == ST_GENERAL)
                {
                    ST_GENERAL_DEFAULT_SELECT.Select();
                }
                if (Target == ST_GENERAL2)
                {
                    ST_GENERAL2_DEFAULT_SELECT.Select();
                }
                if (Target == ST_GRAPHICS)
                {
                    ST_GRAPHICS_DEFAULT_SELECT.Select();
                }
                if (Target == ST_CONTROLS)
                {
                    ST_CONTROLS_DEFAULT_SELECT.Select();
                }
                if (Target == ST_CREDITS)
                {
                    ST_CREDITS_DEFAULT_SELECT.Select();
                }
                LAST_SELECTED = Target;
                StartCoroutine(ST_ChangingFinale());
            }
            TranslateNextPrevMainSetting();
        }

        // FUNC hide all settings containers
        public bool HideAllSettings()
        {
            // Deactivates all five settings sub-panels and always returns true; the paging methods
            // depend on that result.
            ST_GENERAL.SetActive(false);
            ST_GENERAL2.SetActive(false);
            ST_GRAPHICS.SetActive(false);
            ST_CONTROLS.SetActive(false);
            ST_CREDITS.SetActive(false);
            return true;
        }

        IEnumerator ST_ChangingFinale()
        {
            // Also runs after mouse clicks on Next or Prev, where ST_Changing was never set;
            // clearing it again has no effect.
            yield return new WaitForSecondsRealtime(0.25f);
            ST_Changing = false;
        }

        // CALLBACK Button Leaderboards
        public void BTN_Leaderboards()
        {
            // Opens the leaderboard panel on the personal page and hides the pause panel in game.
            // The friends toggle is selected, then hidden; the paging methods also hide it on the
            // personal page.
            if (OPTIONS_UI.activeSelf == false)
            {
                OPTIONS_UI.SetActive(true);
            }
            if (GAME_UI != null)
            {
                PAUSE_CONTAINER.SetActive(false);
            }
            LB_CONTAINER.SetActive(true);
            if (HideAllLeaderboards())
            {
                LB_PERSONAL.SetActive(true);
                LB_ONLY_FRIEND.Select();
                LB_ONLY_FRIEND.gameObject.SetActive(false);
                if (GAME_UI != null)
                {
                    // Only while Steam is initialized: this starts a load of all boards through
                    // the client and fills the eight views from the client's current leaderboard
                    // data straight away.
                    if (SteamManager.Initialized)
                    {
                        GAME_UI.GAME_CORE.STEAM.STEM_LB.LoadAllLeaderboards();
                        FillLeaderBoards(GAME_UI.GAME_CORE.STEAM, GAME_UI.GAME_CORE.STEAM.STEM_LB);
                    }
                }
                if (MAIN_MENU != null)
                {
                    if (SteamManager.Initialized)
                    {
                        MAIN_MENU.STEAM.STEM_LB.LoadAllLeaderboards();
                        FillLeaderBoards(MAIN_MENU.STEAM, MAIN_MENU.STEAM.STEM_LB);
                    }
                }
                // Resets the paging debounce so the first NEXT or PREV on the new panel is
                // accepted.
                LB_Changing = false;
            }
        }
        // CALLBACK Toggle Only around me changed
        public void ToogleOnlyAroundMeChange()
        {
            // Ignored without Steam. A reload starts only while the client's Refill flag is false:
            // the views are cleared, the loading marker shown and the toggle disabled until
            // RefillLeaderboards re-enables it.
            if (!SteamManager.Initialized)
            {
                return;
            }
            if (GAME_UI != null)
            {
                if (GAME_UI.GAME_CORE.STEAM.STEM_LB.Refill == false)
                {
                    ClearLeaderBoards();
                    LB_LOADING.SetActive(true);
                    GAME_UI.GAME_CORE.STEAM.STEM_LB.ReloadLeaderboards(LB_ONLY_FRIEND.isOn);
                    LB_ONLY_FRIEND.interactable = false;
                }
            }
            if (MAIN_MENU != null)
            {
                if (MAIN_MENU.STEAM.STEM_LB.Refill == false)
                {
                    ClearLeaderBoards();
                    LB_LOADING.SetActive(true);
                    MAIN_MENU.STEAM.STEM_LB.ReloadLeaderboards(LB_ONLY_FRIEND.isOn);
                    LB_ONLY_FRIEND.interactable = false;
                }
            }
        }

        public void RefillLeaderboards()
        {
            // Refills the views from whichever handler is set, hides the loading marker, then
            // re-enables and reselects the friends toggle. Unlike the callers above, this is not
            // gated on SteamManager.Initialized.
            if (GAME_UI != null)
            {
                FillLeaderBoards(GAME_UI.GAME_CORE.STEAM, GAME_UI.GAME_CORE.STEAM.STEM_LB);
            }
            if (MAIN_MENU != null)
            {
                FillLeaderBoards(MAIN_MENU.STEAM, MAIN_MENU.STEAM.STEM_LB);
            }
            LB_LOADING.SetActive(false);
            LB_ONLY_FRIEND.interactable = true;

            LB_ONLY_FRIEND.Select();
        }


        public void BTN_CloseLeaderboards()
        {
            // HideAllLeaderboards always returns true. In game this returns to the pause panel; in
            // the main menu it goes through BTN_BackFromLeaderBoards, which hides options, saves
            // and notifies MAIN_MENU.
            if (HideAllLeaderboards() == true)
            {
                LB_CONTAINER.SetActive(false);
                if (GAME_UI != null)
                {
                    PAUSE_CONTAINER.SetActive(true);
                    PAUSE_DEFAULT_SELECTED.Select();
                }
                else
                {
                    BTN_BackFromLeaderBoards();
                }
                LB_Changing = false;
            }
        }

        public bool HideAllLeaderboards()
        {
            // Deactivates the personal page and all eight board pages, and always returns true.
            LB_PERSONAL.SetActive(false);
            LB_SURVIVE_WEEK.SetActive(false);
            LB_SURVIVE.SetActive(false);
            LB_COINS_WEEK.SetActive(false);
            LB_COINS.SetActive(false);
            LB_ANIMALS_WEEK.SetActive(false);
            LB_ANIMALS.SetActive(false);
            LB_TREE_WEEK.SetActive(false);
            LB_TREE.SetActive(false);
            return true;
        }

        public void BTN_NextLeaderboards()
        {
            // Same if-chain technique as BTN_NextSettings, over the cycle PERSONAL, SURVIVE_WEEK,
            // SURVIVE, COINS_WEEK, COINS, ANIMALS_WEEK, ANIMALS, TREE_WEEK, TREE, then back to
            // PERSONAL.
            GameObject Target = LB_PERSONAL;
            if (LB_PERSONAL.activeSelf)
            {
                Target = LB_SURVIVE_WEEK;
            }
            if (LB_SURVIVE_WEEK.activeSelf)
            {
                Target = LB_SURVIVE;
            }
            if (LB_SURVIVE.activeSelf)
            {
                Target = LB_COINS_WEEK;
            }
            if (LB_COINS_WEEK.activeSelf)
            {
                Target = LB_COINS;
            }
            if (LB_COINS.activeSelf)
            {
                Target = LB_ANIMALS_WEEK;
            }
            if (LB_ANIMALS_WEEK.activeSelf)
            {
                Target = LB_ANIMALS;
            }
            if (LB_ANIMALS.activeSelf)
            {
                Target = LB_TREE_WEEK;
            }
            if (LB_TREE_WEEK.activeSelf)
            {
                Target = LB_TREE;
            }
            if (LB_TREE.activeSelf)
            {
                Target = LB_PERSONAL;
            }
            if (HideAllLeaderboards() == true)
            {
                Target.SetActive(true);
                StartCoroutine(LB_ChangingFinale());
                // The friends toggle is hidden on the personal page and shown on the ranking
                // pages; it is selected in both cases.
                if (Target == LB_PERSONAL)
                {
                    LB_ONLY_FRIEND.gameObject.SetActive(false);
                    LB_ONLY_FRIEND.Select();
                    return;
                }
                LB_ONLY_FRIEND.gameObject.SetActive(true);
                LB_ONLY_FRIEND.Select();
            }
        }
        public void BTN_PrevLeaderboards()
        {
            // Reverse of the Next cycle: PERSONAL goes to TREE, and each other page goes to the
            // one listed before it.
            GameObject Target = LB_PERSONAL;
            if (LB_PERSONAL.activeSelf)
            {
                Target = LB_TREE;
            }
            if (LB_SURVIVE_WEEK.activeSelf)
            {
                Target = LB_PERSONAL;
            }
            if (LB_SURVIVE.activeSelf)
            {
                Target = LB_SURVIVE_WEEK;
            }
            if (LB_COINS_WEEK.activeSelf)
            {
                Target = LB_SURVIVE;
            }
            if (LB_COINS.activeSelf)
            {
                Target = LB_COINS_WEEK;
            }
            if (LB_ANIMALS_WEEK.activeSelf)
            {
                Target = LB_COINS;
            }
            if (LB_ANIMALS.activeSelf)
            {
                Target = LB_ANIMALS_WEEK;
            }
            if (LB_TREE_WEEK.activeSelf)
            {
                Target = LB_ANIMALS;
            }
            if (LB_TREE.activeSelf)
            {
                Target = LB_TREE_WEEK;
            }
            if (HideAllLeaderboards() == true)
            {
                Target.SetActive(true);
                StartCoroutine(LB_ChangingFinale());
                if (Target == LB_PERSONAL)
                {
                    LB_ONLY_FRIEND.gameObject.SetActive(false);
                    LB_ONLY_FRIEND.Select();
                    return;
                }
                LB_ONLY_FRIEND.gameObject.SetActive(true);
                LB_ONLY_FRIEND.Select();
            }
        }

        IEnumerator LB_ChangingFinale()
        {
            // Releases the leaderboard paging debounce 0.25 s of real time after a page change.
            yield return new WaitForSecondsRealtime(0.25f);
            LB_Changing = false;
        }

        public void BTN_CustomizeCharacter()
        {
            // Only logs a message; it changes nothing.
            Debug.Log("OLD -- BTN_CustomizeCharacter()");
        }
        public void BTN_BackToMainMenuBtnClick()
        {
            // In game only. This closes and saves the options, stores the world state, writes the
            // save, and only if every step succeeded starts the main-menu scene load.
            if (GAME_UI == null)
            {
                return;
            }
            // IS DID OPTIONS
            if (HideOptions(true))
            {
                if (SAVED_VARS.Debuging == true)
                {
                    Debug.Log("-------------- BACK TO MAIN MENU ----------------");
                }

                if (GAME_UI.GAME_CORE.StoreWorldSaveVars())
                {
                    // IS DID SAVE
                    if (SAVED_VARS.SAVE(false, true) == true)
                    {
                        // Checking the loading overlay first means repeated clicks start the
                        // LoadMainMenuScene coroutine, which runs on GAME_UI, only once.
                        if (GAME_UI.LOADING_MAIN_MENU.activeSelf == false)
                        {
                            GAME_UI.LOADING_MAIN_MENU.SetActive(true);
                            GAME_UI.StartCoroutine(GAME_UI.LoadMainMenuScene());
                        }
                    }
                }
            }
        }
        public void BTN_GameOverBackToMainMenuBtnClick()
        {
            if (GAME_UI == null)
            {
                return;
            }
            // Skips HideOptions and StoreWorldSaveVars, saving with SAVE(true, false) and then
            // deleting in-game data with the argument 4 before loading the main menu.
            if (SAVED_VARS.Debuging == true)
            {
                Debug.Log("-------------- GAME OVER BACK TO MAIN MENU ----------------");
            }
            // Time is reset to 1 here because the pause panel sets it to 0 and this path does not
            // go through HideOptions.
            Time.timeScale = 1;

            // IS DID SAVE
            if (SAVED_VARS.SAVE(true, false) == true)
            {
                if (SAVED_VARS.DeleteIngameData(4) == true)
                {
                    if (GAME_UI.LOADING_MAIN_MENU.activeSelf == false)
                    {
                        GAME_UI.LOADING_MAIN_MENU.SetActive(true);
                        GAME_UI.StartCoroutine(GAME_UI.LoadMainMenuScene());
                    }
                }
            }
        }
        public void BTN_Exit()
        {
            // In game only. The application quits only after the options are saved, the world
            // state is stored and SAVE succeeds.
            if (GAME_UI == null)
            {
                return;
            }
            if (HideOptions(true))
            {
                if (SAVED_VARS.Debuging == true)
                {
                    Debug.Log("-------------- EXIT TO DESKOP ----------------");
                }
                if (GAME_UI.GAME_CORE.StoreWorldSaveVars())
                {
                    if (SAVED_VARS.SAVE(false, true))
                    {
                        Application.Quit();
                    }
                }
            }
        }

        // ========================================================================================
        // FUNC - Realtime update
        public void RealtimeUpdates()
        {

            // The language slider value is cast straight to A_Core_LNG on every frame. A change
            // schedules FinalTranslate, which waits 1 s and then reads LNG, so several quick
            // changes while one translation is pending end in one translation for the latest
            // language.
            LNG = (A_Core_LNG)(UI_LANGUAGE.SLIDER.value);
            if (LNG != LNG_BEFORE)
            {
                LNG_BEFORE = LNG;
                if (TranslateCorountineRun == false)
                {
                    TranslateCorountineRun = true;
                    StartCoroutine(FinalTranslate());
                }
            }

            // Main Menu
            if (MAIN_MENU != null)
            {
                // Main-menu mute forces the listener to 0 on every frame.
                if (Mute == true)
                {
                    AudioListener.volume = 0;
                }
                else
                {
                    // Until GameStarted, the volume rises by MasterAudio / 3 per second of scaled
                    // time, so a full ramp from 0 takes 3 s. From Start's 0.25 with MasterAudio
                    // 0.5 it takes about 1.5 s; a MasterAudio at or below the current volume snaps
                    // in on the first frame.
                    if (GameStarted == false)
                    {
                        if (AudioListener.volume < MasterAudio)
                        {
                            AudioListener.volume += (1f * (MasterAudio / 3f)) * Time.deltaTime;
                        }
                        if (AudioListener.volume >= MasterAudio)
                        {
                            AudioListener.volume = MasterAudio;
                            GameStarted = true;
                        }
                    }
                    else
                    {
                        // After the fade, the master and music sliders drive audio every frame,
                        // without waiting for SaveSetUp.
                        MasterAudio = UI_MASTER_VOLUME.SLIDER.value / 100;
                        AudioListener.volume = MasterAudio;

                        MusicAudio = UI_MUSIC_VOLUME.SLIDER.value / 4f;
                    }
                }
                // The main-menu camera falls back to Camera.main and is looked up again once the
                // stored reference becomes null.
                if (CAMERA == null)
                {
                    CAMERA = Camera.main;
                }
                if (CAMERA != null)
                {
                    if (HDR == true && CAMERA.allowHDR == false)
                    {
                        CAMERA.allowHDR = true;
                    }
                    if (HDR == false && CAMERA.allowHDR == true)
                    {
                        CAMERA.allowHDR = false;
                    }
                }
            }

            // InGame
            if (GAME_UI != null)
            {
                // Mute
                if (Mute == true)
                {
                    // In-game mute forces the listener to 0.
                    if (AudioListener.volume != 0)
                    {
                        AudioListener.volume = 0;
                    }
                }
                else
                {
                    // Volumes follow the sliders only once the core is READY, no longer waiting
                    // and its master audio reports ready. The listener is set to MasterAudio only
                    // while the window has focus.
                    if (GAME_UI.GAME_CORE.READY)
                    {
                        if (GAME_UI.GAME_CORE.READY_Waiting == false)
                        {
                            if (GAME_UI.GAME_CORE.MASTER_AUDIO.ready)
                            {
                                MasterAudio = UI_MASTER_VOLUME.SLIDER.value / 100;
                                MusicAudio = UI_MUSIC_VOLUME.SLIDER.value / 4f;
                                AmbientAudio = UI_AMBIENT_VOLUME.SLIDER.value / 4f;
                                if (AudioListener.volume != MasterAudio && GameHaveFocus)
                                {
                                    AudioListener.volume = MasterAudio;
                                }
                            }
                        }
                    }
                }

                // In game, graphics quality and shadow resolution are reapplied on every frame,
                // not just when saved.
                RealtimeQuality();
                RealtimeShadows();
                RenroRix_tool_vars.GetCore().PlayerController.vpInput.MouseLookInvert = INVERT_MOUSE;
                GAME_UI.GAME_CORE.GAME_CORE.FPS.SHOW = ShowFPS;

                // The hide-UI shortcut flips the pause toggle, then runs its callback, so both
                // toggles, HideUI and PlayerPrefs stay in step.
                if (vp_Input.GetButtonDown("SpecialHideUI"))
                {
                    UI_PAUSE_HIDE_UI.isOn = !UI_PAUSE_HIDE_UI.isOn;
                    HideUIPauseChanged();
                }
                GAME_UI.GAME_CORE.GAME_CORE.Hide_UI = HideUI;
                // The camera is fetched from the core on every frame, so HDR and post-processing
                // follow camera switches.
                CAMERA = GAME_UI.GAME_CORE.GAME_CORE.GetActiveCamera();
                if (CAMERA != null)
                {
                    if (HDR == true && CAMERA.allowHDR == false)
                    {
                        CAMERA.allowHDR = true;
                    }
                    if (HDR == false && CAMERA.allowHDR == true)
                    {
                        CAMERA.allowHDR = false;
                    }

                    // Bloom and Vignette are switched together from the single BLOOM flag.
                    if (BLOOM == true)
                    {
                        GAME_UI.GAME_CORE.GAME_CORE.PPP.GetSetting<UnityEngine.Rendering.PostProcessing.Bloom>().active = true;
                        GAME_UI.GAME_CORE.GAME_CORE.PPP.GetSetting<UnityEngine.Rendering.PostProcessing.Vignette>().active = true;
                    }
                    if (BLOOM == false)
                    {
                        GAME_UI.GAME_CORE.GAME_CORE.PPP.GetSetting<UnityEngine.Rendering.PostProcessing.Bloom>().active = false;
                        GAME_UI.GAME_CORE.GAME_CORE.PPP.GetSetting<UnityEngine.Rendering.PostProcessing.Vignette>().active = false;
                    }
                }
            }
        }

        private void RealtimeShadows()
        {
            // Only the shadow resolution is set here: All maps to High, while HardOnly and Disable
            // both map to Low. The shadow mode itself is written by ApplySetUp.
            if (SHADOWS == ShadowQuality.All)
            {
                QualitySettings.shadowResolution = ShadowResolution.High;
            }
            if (SHADOWS == ShadowQuality.HardOnly)
            {
                QualitySettings.shadowResolution = ShadowResolution.Low;
            }
            if (SHADOWS == ShadowQuality.Disable)
            {
                QualitySettings.shadowResolution = ShadowResolution.Low;
            }
        }

        private void RealtimeQuality()
        {
            // LOW turns off the AURA flag and all three TOD ray effects. NORMAL, HIGHT and ULTRA
            // turn them on, with ray resolution Low, Normal and High respectively.
            if (GRAPHIC == A_UI_EmumGraphic.LOW)
            {
                // AURA OFF
                RenroRix_tool_vars.GetCore().AURA_active = false;
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RAYS.enabled =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RCC_RAYS.enabled =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_CutScene_RAYS.enabled =
                false;
            }
            if (GRAPHIC == A_UI_EmumGraphic.NORMAL)
            {
                // AURA ON
                RenroRix_tool_vars.GetCore().AURA_active = true;
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RAYS.enabled =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RCC_RAYS.enabled =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_CutScene_RAYS.enabled =
                true;
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RAYS.Resolution =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RCC_RAYS.Resolution =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_CutScene_RAYS.Resolution =
                TOD_ImageEffect.ResolutionType.Low;
            }
            if (GRAPHIC == A_UI_EmumGraphic.HIGHT)
            {
                // AURA ON
                RenroRix_tool_vars.GetCore().AURA_active = true;
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RAYS.enabled =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RCC_RAYS.enabled =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_CutScene_RAYS.enabled =
                true;
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RAYS.Resolution =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RCC_RAYS.Resolution =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_CutScene_RAYS.Resolution =
                TOD_ImageEffect.ResolutionType.Normal;
            }
            if (GRAPHIC == A_UI_EmumGraphic.ULTRA)
            {
                // AURA ON
                RenroRix_tool_vars.GetCore().AURA_active = true;
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RAYS.enabled =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RCC_RAYS.enabled =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_CutScene_RAYS.enabled =
                true;
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RAYS.Resolution =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_RCC_RAYS.Resolution =
                RenroRix_tool_vars.GetCore().TOD_CAMERA_CutScene_RAYS.Resolution =
                TOD_ImageEffect.ResolutionType.High;
            }

            // Antialiasing mapping: OFF gives None, NORMAL gives FXAA and HIGHT gives SMAA. The
            // same mapping is applied in ApplySetUp.
            if (ANTIALISAING == A_UI_EmumAA.OFF)
            {
                RenroRix_tool_vars.GetCore().PPL_main.antialiasingMode = UnityEngine.Rendering.PostProcessing.PostProcessLayer.Antialiasing.None;
            }
            if (ANTIALISAING == A_UI_EmumAA.NORMAL)
            {
                RenroRix_tool_vars.GetCore().PPL_main.antialiasingMode = UnityEngine.Rendering.PostProcessing.PostProcessLayer.Antialiasing.FastApproximateAntialiasing;
            }
            if (ANTIALISAING == A_UI_EmumAA.HIGHT)
            {
                RenroRix_tool_vars.GetCore().PPL_main.antialiasingMode = UnityEngine.Rendering.PostProcessing.PostProcessLayer.Antialiasing.SubpixelMorphologicalAntialiasing;
            }
            // Fog density follows the slider, except in the scenario whose _scenarioID is 6, where
            // it is fixed at 0.01.
            if (SAVED_VARS._itsScenario == false)
            {
                RenderSettings.fogDensity = UI_FogDistance.SLIDER.value;
            }
            if (SAVED_VARS._itsScenario == true)
            {
                if (SAVED_VARS._scenarioID == 6)
                {
                    RenderSettings.fogDensity = 0.01f;
                }
                else
                {
                    RenderSettings.fogDensity = UI_FogDistance.SLIDER.value;
                }
            }
        }

        // FUNC - Load set up
        public bool LoadSetUp()
        {
            // Reads every option from PlayerPrefs, using a default for keys that are missing.
            // Numeric values go into sliders, which SaveSetUp reads back later; booleans go into
            // fields and are then mirrored onto their toggles.
            GAME_DIFICULTY = PlayerPrefs.GetInt("OPTIONS#GAME_DIFICULTY", 1);
            UI_MASTER_VOLUME.SLIDER.value = PlayerPrefs.GetInt("OPTIONS#MASTER_VOLUME", 50);
            UI_MUSIC_VOLUME.SLIDER.value = PlayerPrefs.GetInt("OPTIONS#MUSIC_VOLUME", 20);
            UI_AMBIENT_VOLUME.SLIDER.value = PlayerPrefs.GetInt("OPTIONS#AMBIENT_VOLUME", 20);
            UI_MouseSensitivity.SLIDER.value = PlayerPrefs.GetFloat("OPTIONS#MouseSensitivity", 1f);
            UI_MouseSensitivityZOOM.SLIDER.value = PlayerPrefs.GetFloat("OPTIONS#MouseSensitivityZOOM", 1f);
            UI_ModifyFOV.SLIDER.value = PlayerPrefs.GetFloat("OPTIONS#ModifyFOV", 0);
            // Booleans are stored as the text from bool.ToString ("True" or "False"). bool.Parse
            // ignores case, so they read back correctly, but a stored string that is not a boolean
            // would throw.
            Mute = bool.Parse(PlayerPrefs.GetString("OPTIONS#MUTE", "false"));
            Voice = bool.Parse(PlayerPrefs.GetString("OPTIONS#VOICE", "true"));
            // The language is stored by enum name, parsed back with Enum.Parse and cast to int for
            // the slider. A missing key uses the EN name.
            UI_LANGUAGE.SLIDER.value = (int)(A_Core_LNG)Enum.Parse(typeof(A_Core_LNG), PlayerPrefs.GetString("OPTIONS#LANGUAGE_ENUM", A_Core_LNG.EN.ToString().Trim()));
            ShowFPS = bool.Parse(PlayerPrefs.GetString("OPTIONS#SHOW_FPS", "false"));
            HideUI = bool.Parse(PlayerPrefs.GetString("OPTIONS#HIDE_UI", "false"));
            MuteHeadBob = bool.Parse(PlayerPrefs.GetString("OPTIONS#MuteHeadBob", "false"));
            UI_HOURS_FORMAT.SLIDER.value = (int)PlayerPrefs.GetInt("OPTIONS#HOURS_FORMAT", 0);
            UI_GRAPHIC.SLIDER.value = (int)PlayerPrefs.GetInt("OPTIONS#GRAPHIC", 4);
            // Shadows default to 2, which SaveSetUp casts to ShadowQuality.All, so RealtimeShadows
            // then picks the High shadow resolution.
            UI_SHADOWS.SLIDER.value = (int)PlayerPrefs.GetInt("OPTIONS#SHADOWS", 2);
            UI_WATER.SLIDER.value = (int)PlayerPrefs.GetInt("OPTIONS#WATERn", 1);
            UI_UNDERWATER.SLIDER.value = (int)PlayerPrefs.GetInt("OPTIONS#UNDERWATER", 1);
            UI_ANTIALIASING.SLIDER.value = (int)PlayerPrefs.GetInt("OPTIONS#ANTIALIASING", 1);

            Vsync = bool.Parse(PlayerPrefs.GetString("OPTIONS#VSYNC", "true"));
            HDR = bool.Parse(PlayerPrefs.GetString("OPTIONS#HDR", "true"));
            BLOOM = bool.Parse(PlayerPrefs.GetString("OPTIONS#BLOOM", "true"));
            INVERT_MOUSE = bool.Parse(PlayerPrefs.GetString("OPTIONS#INVERT_MOUSE", "false"));
            HW_CURSOR = bool.Parse(PlayerPrefs.GetString("OPTIONS#HW_CURSOR", "false"));
            UI_FogDistance.SLIDER.value = PlayerPrefs.GetFloat("OPTIONS#FogDistance", 0.005f);
            FULL_SCREEN = bool.Parse(PlayerPrefs.GetString("OPTIONS#FULL_SCREEN", "true"));
            // After the loop, i is the index of the entry whose SaveName matches the current
            // screen resolution, or RESOLUTION_DATA.Count when nothing matches. It is only used as
            // the default for the stored index.
            int i = 0;
            foreach (RenroRix_OptionsResolution item in RESOLUTION_DATA)
            {
                if (item.SaveName == Screen.currentResolution.ToString())
                {
                    RESOLUTION = i;
                    break;
                }
                i++;
            }

            RESOLUTION = PlayerPrefs.GetInt("OPTIONS#RESOLUTION", i);
            // A stored index past the end of the list is clamped to the last entry; for example, a
            // stored 12 with 8 entries becomes 7.
            if (RESOLUTION_DATA.Count - 1 < RESOLUTION)
            {
                RESOLUTION = RESOLUTION_DATA.Count - 1;
            }


            UI_RESOLUTION_LABEL.text = RESOLUTION_DATA[RESOLUTION].Name;


            UI_GENERAL_MUTE.isOn = Mute;
            UI_PAUSE_MUTE.isOn = Mute;
            UI_VOICE.isOn = Voice;
            UI_SHOW_FPS.isOn = ShowFPS;
            UI_HIDE_UI.isOn = HideUI;
            UI_MuteHeadBob.isOn = MuteHeadBob;
            UI_PAUSE_HIDE_UI.isOn = HideUI;
            UI_VSYNC.isOn = Vsync;
            UI_HDR.isOn = HDR;
            UI_BLOOM.isOn = BLOOM;
            UI_INVERT_MOUSE.isOn = INVERT_MOUSE;
            UI_HW_CURSOR.isOn = HW_CURSOR;
            A_Core_Logic.SetCursor(cursor, this);
            UI_FULL_SCREEN.isOn = FULL_SCREEN;
            UI_RESOLUTION.value = RESOLUTION;
            // Applies the loaded resolution and screen mode to the screen right away.
            Screen.SetResolution(RESOLUTION_DATA[RESOLUTION].Width, RESOLUTION_DATA[RESOLUTION].Height, FULL_SCREEN, RESOLUTION_DATA[RESOLUTION].RefresRate);

            // Ends in SaveSetUp, which writes the loaded values back, derives the fields and
            // applies them.
            return SaveSetUp();
        }

        public bool SaveDificulty(int DIFICULTY)
        {
            // The difficulty key is written immediately, and the pause label is rebuilt from
            // SETTINGS entry 24 plus the translated difficulty.
            GAME_DIFICULTY = DIFICULTY;
            PlayerPrefs.SetInt("OPTIONS#GAME_DIFICULTY", GAME_DIFICULTY);

            Dificulty.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 24, LNG) + ": " + LANGUAGE.TranslateDificulty(GAME_DIFICULTY, LNG) + "\n";
            return true;
        }

        // FUNC - Save set up
        public bool SaveSetUp()
        {
            // Writes each control to PlayerPrefs and recomputes its field from the same control
            // (volumes, sensitivities, FOV, language and the quality enums). It then flushes with
            // PlayerPrefs.Save and applies everything through ApplySetUp, returning that result.
            PlayerPrefs.SetInt("OPTIONS#GAME_DIFICULTY", GAME_DIFICULTY);
            PlayerPrefs.SetInt("OPTIONS#MASTER_VOLUME", (int)UI_MASTER_VOLUME.SLIDER.value);
            MasterAudio = (float)UI_MASTER_VOLUME.SLIDER.value / 100f;
            PlayerPrefs.SetInt("OPTIONS#MUSIC_VOLUME", (int)UI_MUSIC_VOLUME.SLIDER.value);
            MusicAudio = (float)UI_MUSIC_VOLUME.SLIDER.value / 4f;
            PlayerPrefs.SetInt("OPTIONS#AMBIENT_VOLUME", (int)UI_AMBIENT_VOLUME.SLIDER.value);
            AmbientAudio = (float)UI_AMBIENT_VOLUME.SLIDER.value / 4f;
            PlayerPrefs.SetFloat("OPTIONS#MouseSensitivity", UI_MouseSensitivity.SLIDER.value);
            MouseSensitivity = Mathf.Round(UI_MouseSensitivity.SLIDER.value * 100f) / 100f;
            PlayerPrefs.SetFloat("OPTIONS#MouseSensitivityZOOM", UI_MouseSensitivityZOOM.SLIDER.value);
            MouseSensitivityZOOM = Mathf.Round(UI_MouseSensitivityZOOM.SLIDER.value * 100f) / 100f;
            PlayerPrefs.SetFloat("OPTIONS#ModifyFOV", UI_ModifyFOV.SLIDER.value);
            // Rounded to two decimals: a slider at -3.456 gives -346 / 100 = -3.46.
            ModifyFOV = Mathf.Round(UI_ModifyFOV.SLIDER.value * 100f) / 100f;
            PlayerPrefs.SetString("OPTIONS#MUTE", Mute.ToString());
            PlayerPrefs.SetString("OPTIONS#VOICE", Voice.ToString());
            PlayerPrefs.SetString("OPTIONS#SHOW_FPS", ShowFPS.ToString());
            PlayerPrefs.SetString("OPTIONS#HIDE_UI", HideUI.ToString());
            PlayerPrefs.SetString("OPTIONS#MuteHeadBob", MuteHeadBob.ToString());
            LNG = (A_Core_LNG)UI_LANGUAGE.SLIDER.value;
            PlayerPrefs.SetString("OPTIONS#LANGUAGE_ENUM", LNG.ToString().Trim());
            PlayerPrefs.SetInt("OPTIONS#HOURS_FORMAT", (int)UI_HOURS_FORMAT.SLIDER.value);
            PlayerPrefs.SetInt("OPTIONS#GRAPHIC", (int)UI_GRAPHIC.SLIDER.value);
            GRAPHIC = (A_UI_EmumGraphic)UI_GRAPHIC.SLIDER.value;
            PlayerPrefs.SetInt("OPTIONS#SHADOWS", (int)UI_SHADOWS.SLIDER.value);
            // The slider value is cast to Unity's ShadowQuality, where 0, 1 and 2 mean Disable,
            // HardOnly and All.
            SHADOWS = (ShadowQuality)UI_SHADOWS.SLIDER.value;
            PlayerPrefs.SetInt("OPTIONS#WATERn", (int)UI_WATER.SLIDER.value);
            WATER = (A_UI_EmumWater)UI_WATER.SLIDER.value;
            PlayerPrefs.SetInt("OPTIONS#UNDERWATER", (int)UI_UNDERWATER.SLIDER.value);
            UNDERWATER = (A_UI_EmumWater)UI_UNDERWATER.SLIDER.value;
            PlayerPrefs.SetInt("OPTIONS#ANTIALIASING", (int)UI_ANTIALIASING.SLIDER.value);
            ANTIALISAING = (A_UI_EmumAA)UI_ANTIALIASING.SLIDER.value;
            PlayerPrefs.SetString("OPTIONS#VSYNC", Vsync.ToString());
            PlayerPrefs.SetString("OPTIONS#HDR", HDR.ToString());
            PlayerPrefs.SetString("OPTIONS#BLOOM", BLOOM.ToString());
            PlayerPrefs.SetString("OPTIONS#INVERT_MOUSE", INVERT_MOUSE.ToString());
            PlayerPrefs.SetString("OPTIONS#HW_CURSOR", HW_CURSOR.ToString());
            PlayerPrefs.SetFloat("OPTIONS#FogDistance", UI_FogDistance.SLIDER.value);
            A_Core_Logic.SetCursor(cursor, this);
            PlayerPrefs.SetString("OPTIONS#FULL_SCREEN", FULL_SCREEN.ToString());
            // The dropdown value is stored, not the RESOLUTION field; RESOLUTIONChanged and
            // LoadSetUp keep the two equal.
            PlayerPrefs.SetInt("OPTIONS#RESOLUTION", UI_RESOLUTION.value);
            PlayerPrefs.Save();
            return ApplySetUp();
        }



        // FUNC - apply set up
        private bool ApplySetUp()
        {
            // Runs on every save, and once when the in-game core first becomes READY through
            // IngameChanges.
            QualitySettings.shadows = SHADOWS;
            // vSyncCount is written only when it differs from the wanted value: 1 with Vsync on, 0
            // with it off.
            if (Vsync == true && QualitySettings.vSyncCount != 1)
            {
                QualitySettings.vSyncCount = 1;
            }
            if (Vsync == false && QualitySettings.vSyncCount != 0)
            {
                QualitySettings.vSyncCount = 0;
            }
            if (GAME_UI != null)
            {
                // Each probe object follows WATER while the player is above water and UNDERWATER
                // while below. A DISABLED setting turns the probe off; any other value turns it
                // on.
                foreach (A_Game.A_ReflectionProbe item in GAME_ReflectionProbes)
                {
                    if (RenroRix_tool_vars.GetCore().PlayerStats._underWater == false)
                    {
                        item._probe.gameObject.SetActive((WATER == A_UI_EmumWater.DISABLED) ? false : true);
                    }
                    if (RenroRix_tool_vars.GetCore().PlayerStats._underWater == true)
                    {
                        item._probe.gameObject.SetActive((UNDERWATER == A_UI_EmumWater.DISABLED) ? false : true);
                    }
                }
                // If either water setting is HIGHT, an instant probe update is requested from the
                // core.
                if (WATER == A_UI_EmumWater.HIGHT || UNDERWATER == A_UI_EmumWater.HIGHT)
                {
                    RenroRix_tool_vars.GetCore().ProbesUpdateInstant();
                }
                if (ANTIALISAING == A_UI_EmumAA.OFF)
                {
                    RenroRix_tool_vars.GetCore().PPL_main.antialiasingMode = UnityEngine.Rendering.PostProcessing.PostProcessLayer.Antialiasing.None;
                }
                if (ANTIALISAING == A_UI_EmumAA.NORMAL)
                {
                    RenroRix_tool_vars.GetCore().PPL_main.antialiasingMode = UnityEngine.Rendering.PostProcessing.PostProcessLayer.Antialiasing.FastApproximateAntialiasing;
                }
                if (ANTIALISAING == A_UI_EmumAA.HIGHT)
                {
                    RenroRix_tool_vars.GetCore().PPL_main.antialiasingMode = UnityEngine.Rendering.PostProcessing.PostProcessLayer.Antialiasing.SubpixelMorphologicalAntialiasing;
                }
            }
            A_Core_Logic.SetCursor(cursor, this);
            // Finishes by re-running controller detection, so input bindings follow settings such
            // as LEFT_HANDED.
            UpdateInputModule();
            return true;
        }

        public void SaveShow()
        {
            // When a save starts, the indicator is shown and its animation played. Once Saving
            // clears, HideSave is started once, guarded by SAVE_HiddingUI, and hides the indicator
            // 1 s later.
            if (SAVED_VARS.Saving == true)
            {
                if (SAVE_UI.activeSelf == false)
                {
                    SAVE_HiddingUI = false;
                    SAVE_UI.SetActive(true);
                    SAVE_Anim.Play();
                }
            }
            else
            {
                if (SAVE_UI.activeSelf == true && SAVE_HiddingUI == false)
                {
                    SAVE_HiddingUI = true;
                    StartCoroutine(HideSave());
                }
            }
        }
        IEnumerator HideSave()
        {
            // A real-time wait, so the indicator also hides while the game is paused.
            yield return new WaitForSecondsRealtime(1f);
            SAVE_UI.SetActive(false);
            SAVE_Anim.Stop();
        }

        private void FillLeaderBoards(A_Core_Client STEAM, A_Core_SteamLeaderboards SLB)
        {
            // Each view gets its board from the same leaderboard client, together with the local
            // user's steamID and the client's friends-only flag.
            LB_SURVIVE_Data_Week.Fill(SLB.LB_WEEK_SURVIVE_DAYS, STEAM.steamID, SLB.OnlyMeFriends);
            LB_SURVIVE_Data.Fill(SLB.LB_SURVIVE_DAYS_GLOBAL, STEAM.steamID, SLB.OnlyMeFriends);
            LB_COINS_Data_Week.Fill(SLB.LB_WEEK_GET_COINS, STEAM.steamID, SLB.OnlyMeFriends);
            LB_COINS_Data.Fill(SLB.LB_GET_COINS_GLOBAL, STEAM.steamID, SLB.OnlyMeFriends);
            LB_ANIMALS_Data_Week.Fill(SLB.LB_WEEK_KILL_ANIMALS, STEAM.steamID, SLB.OnlyMeFriends);
            LB_ANIMALS_Data.Fill(SLB.LB_KILL_ANIMALS_GLOBAL, STEAM.steamID, SLB.OnlyMeFriends);
            LB_TREE_Data_Week.Fill(SLB.LB_WEEK_CUT_TREES, STEAM.steamID, SLB.OnlyMeFriends);
            LB_TREE_Data.Fill(SLB.LB_CUT_TREES_GLOBAL, STEAM.steamID, SLB.OnlyMeFriends);
        }

        private void ClearLeaderBoards()
        {
            LB_SURVIVE_Data_Week.Clear();
            LB_SURVIVE_Data.Clear();
            LB_COINS_Data_Week.Clear();
            LB_COINS_Data.Clear();
            LB_ANIMALS_Data_Week.Clear();
            LB_ANIMALS_Data.Clear();
            LB_TREE_Data_Week.Clear();
            LB_TREE_Data.Clear();
        }

        IEnumerator UpdateInputModuleWait()
        {
            // Waits on the shared 2-second wait object, clears the pending flag so Update can
            // schedule the next check, then runs detection.
            yield return RenroRix_tool_vars.WAIT_2_SEC;
            CheckJoystickNames = false;
            UpdateInputModule();
        }

        public void UpdateInputModule()
        {
            // Force disable gamepad is ON
            if (ForceDisableGamepad == true)
            {
                // With the override on, detection is skipped entirely and CONTROLLER_BEFFORE is
                // left unchanged.
                CONTROLLER = A_Core_Logic.Controllers.KEYBOARD;
                vp_Input.SetControlTypes(0); // With mouse
                return;
            }

            // A_Core_Logic.GetController receives this component and picks the current device; any
            // result other than KEYBOARD disables mouse-based control.
            CONTROLLER = A_Core_Logic.GetController(this);

            if (CONTROLLER != A_Core_Logic.Controllers.KEYBOARD)
            {
                vp_Input.SetControlTypes(1); // Whitout mouse
            }
            else
            {
                vp_Input.SetControlTypes(0); // With mouse
            }

            if (GAME_UI != null)
            {
                // During play, a switch away from GAMEPAD or DUALSHOCK_CONTROLLER is logged as a
                // disconnect and opens the pause panel.
                if (GAME_UI.GAME_CORE.READY && GAME_UI.GAME_CORE.READY_Waiting == false)
                {
                    if (CONTROLLER_BEFFORE != CONTROLLER)
                    {
                        if (CONTROLLER_BEFFORE == A_Core_Logic.Controllers.GAMEPAD || CONTROLLER_BEFFORE == A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER)
                        {
                            Debug.Log("Gamepad disconected:" + CONTROLLER_BEFFORE + " to:" + CONTROLLER);
                            ShowPauseCall();
                        }
                    }
                }
            }
            if (CONTROLLER_BEFFORE != CONTROLLER)
            {
                Debug.Log("Gamepad detected namespace:" + GamepadNamespaces);
            }
            // Saved only after the comparisons above, so the next run compares against this
            // result.
            CONTROLLER_BEFFORE = CONTROLLER;
            // A DualShock uses the PS submit and cancel buttons and, when left-handed, the PS
            // left-handed axes. This is done for each handler that is set.
            if (CONTROLLER == A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER)
            {
                // Dualshock
                if (MAIN_MENU != null)
                {
                    MAIN_MENU.InputModule.submitButton = A_Core_Logic.INPUT_MODULE_SUBMIT_PS;
                    MAIN_MENU.InputModule.cancelButton = A_Core_Logic.INPUT_MODULE_CANCEL_PS;
                    if (LEFT_HANDED == false)
                    {
                        MAIN_MENU.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL;
                        MAIN_MENU.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL;
                    }
                    else
                    {
                        MAIN_MENU.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL_LEFT_HANDED_PS;
                        MAIN_MENU.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL_LEFT_HANDED_PS;
                    }
                }
                if (GAME_UI != null)
                {
                    GAME_UI.GAME_CORE.InputModule.submitButton = A_Core_Logic.INPUT_MODULE_SUBMIT_PS;
                    GAME_UI.GAME_CORE.InputModule.cancelButton = A_Core_Logic.INPUT_MODULE_CANCEL_PS;
                    if (LEFT_HANDED == false)
                    {
                        GAME_UI.GAME_CORE.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL;
                        GAME_UI.GAME_CORE.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL;
                    }
                    else
                    {
                        GAME_UI.GAME_CORE.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL_LEFT_HANDED_PS;
                        GAME_UI.GAME_CORE.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL_LEFT_HANDED_PS;
                    }
                }
            }
            else
            {
                // Gamepad / KB
                if (MAIN_MENU != null)
                {
                    MAIN_MENU.InputModule.submitButton = A_Core_Logic.INPUT_MODULE_SUBMIT;
                    MAIN_MENU.InputModule.cancelButton = A_Core_Logic.INPUT_MODULE_CANCEL;
                    if (LEFT_HANDED == false)
                    {
                        MAIN_MENU.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL;
                        MAIN_MENU.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL;
                    }
                    // When left-handed, only GAMEPAD gets the left-handed axes; a keyboard keeps
                    // the standard axes.
                    if (LEFT_HANDED == true)
                    {
                        if (CONTROLLER == A_Core_Logic.Controllers.GAMEPAD)
                        {
                            MAIN_MENU.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL_LEFT_HANDED;
                            MAIN_MENU.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL_LEFT_HANDED;
                        }
                        else
                        {
                            MAIN_MENU.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL;
                            MAIN_MENU.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL;
                        }
                    }
                }
                if (GAME_UI != null)
                {
                    GAME_UI.GAME_CORE.InputModule.submitButton = A_Core_Logic.INPUT_MODULE_SUBMIT;
                    GAME_UI.GAME_CORE.InputModule.cancelButton = A_Core_Logic.INPUT_MODULE_CANCEL;
                    if (LEFT_HANDED == false)
                    {
                        GAME_UI.GAME_CORE.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL;
                        GAME_UI.GAME_CORE.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL;
                    }
                    if (LEFT_HANDED == true)
                    {
                        if (CONTROLLER == A_Core_Logic.Controllers.GAMEPAD)
                        {
                            GAME_UI.GAME_CORE.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL_LEFT_HANDED;
                            GAME_UI.GAME_CORE.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL_LEFT_HANDED;
                        }
                        else
                        {
                            GAME_UI.GAME_CORE.InputModule.horizontalAxis = A_Core_Logic.INPUT_MODULE_HORIZONTAL;
                            GAME_UI.GAME_CORE.InputModule.verticalAxis = A_Core_Logic.INPUT_MODULE_VERTICAL;
                        }
                    }
                }
            }
        }


        #region Translate & Leaderboards
        // FUNC - Translate
        IEnumerator FinalTranslate()
        {
            // Real-time wait; the flag is cleared before Translate, so a language change during
            // translation can schedule another pass.
            yield return new WaitForSecondsRealtime(1f);
            TranslateCorountineRun = false;
            Translate();
        }
        private void Translate()
        {
            // Each handler translates its own texts first, then the difficulty label is rebuilt in
            // the form label, colon, translated difficulty and a newline.
            if (MAIN_MENU != null)
            {
                MAIN_MENU.Translate();
                Dificulty.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 24, LNG) + ": " + LANGUAGE.TranslateDificulty(GAME_DIFICULTY, LNG) + "\n"; ;
            }
            if (GAME_UI != null)
            {
                GAME_UI.Translate();
                Dificulty.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 24, LNG) + ": " + LANGUAGE.TranslateDificulty(GAME_DIFICULTY, LNG) + "\n"; ;
            }
            LNG_SavingText.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 19, LNG);
            // SETTINGS
            LNG_SETTINGS.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 2, LNG);
            // Prev and Next get generic labels here, but the final TranslateNextPrevMainSetting
            // call replaces them with the neighbouring panel titles whenever a settings sub-panel
            // is active.
            LNG_PREV.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.GLOBALS, 5, LNG);
            LNG_NEXT.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.GLOBALS, 4, LNG);
            LNG_BACK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.GLOBALS, 0, LNG);
            // PAUSE
            LNG_P_PAUSE.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 0, LNG);
            LNG_P_RESUME.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 7, LNG);
            LNG_P_SAVE_GAME.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 8, LNG);
            LNG_P_SETTINGS.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 2, LNG);
            LNG_P_LEADERBOARDS.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 3, LNG);
            LNG_P_MUTE.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 5, LNG);
            LNG_P_HIDE_UI.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 23, LNG);
            LNG_P_QUIT_TO_MENU.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 9, LNG);
            LNG_P_QUIT_TO_DESKTOP.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 10, LNG);
            // -- General
            LNG_GENERAL.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 1, LNG);
            // Some labels are fixed English strings and do not follow LNG.
            LNG_GENERAL2.text = "GAMEPLAY";
            LNG_AUDIO.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 9, LNG);
            LNG_MASTER_VOLUME.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 2, LNG);
            LNG_MUSIC.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 3, LNG);
            LNG_AMBIENT.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 4, LNG);
            LNG_MouseSensitivity.text = "Mouse Sensitivity";
            LNG_MouseSensitivityZOOM.text = "Mouse Sensitivity (Zoom)";
            LNG_INVERT_MOUSE.text = "Invert Mouse";
            LNG_MUTE.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 5, LNG);
            LNG_VOICE.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 25, LNG);
            LNG_LANGUAGE.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 6, LNG);
            LNG_GAMEPLAY.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 7, LNG);
            LNG_DISPLAY_FPS.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 8, LNG);
            LNG_HIDE_UI.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 23, LNG);
            LNG_HOURS_FORMAT.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 22, LNG);
            // -- Graphics
            LNG_GRAPHICS.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 10, LNG);
            LNG_GRAPHICS_QUALITY.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 11, LNG);
            LNG_SHADOWS_QUALITY.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 12, LNG);
            LNG_WATER_QUALITY.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 13, LNG);
            LNG_UNDERWATER_QUALITY.text = "Underwater Quality";
            LNG_ANTIALIASING_QUALITY.text = "Antialiasing";
            LNG_VSYNC.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 17, LNG);
            LNG_HDR.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 18, LNG);
            LNG_BLOOM.text = "Bloom & Depth Of Field";
            LNG_HW_CURSOR.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 26, LNG);
            LNG_FogDistance.text = "Fog Density";
            LNG_RESOLUTION.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 20, LNG);
            LNG_FULL_SCREEN.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 21, LNG);
            // -- Controls
            LNG_CONTROL.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 14, LNG);
            LNG_CONTROL_METHOD.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 15, LNG);
            LNG_LEFTHANDED.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.SETTINGS, 16, LNG);

            // CREDITS
            LNG_CREDITS.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 13, LNG);
            // LEADERBOARDS
            LNG_LEADERBOARDS.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 3, LNG);
            LNG_LB_PREV.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.GLOBALS, 5, LNG);
            LNG_LB_NEXT.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.GLOBALS, 4, LNG);
            LNG_LB_BACK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.GLOBALS, 0, LNG);
            LNG_LB_ONLY_FRIEND.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 17, LNG);
            // --LB/PTitles
            LNG_LB_PERSONAL.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 0, LNG);
            LNG_LB_TOP10_SURVIVE.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 1, LNG);
            LNG_LB_TOP10_SURVIVE_DES.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 5, LNG);
            LNG_LB_TOP10_COINS.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 2, LNG);
            LNG_LB_TOP10_COINS_DES.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 5, LNG);
            LNG_LB_TOP10_ANIMALS.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 3, LNG);
            LNG_LB_TOP10_ANIMALS_DES.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 5, LNG);
            LNG_LB_TOP10_TREES.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 4, LNG);
            LNG_LB_TOP10_TREES_DES.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 5, LNG);
            // --LB/PTitles WEEK
            LNG_LB_TOP10_SURVIVE_WEEK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 16, LNG) + " " + LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 1, LNG);
            LNG_LB_TOP10_SURVIVE_DES_WEEK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 5, LNG);
            LNG_LB_TOP10_COINS_WEEK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 16, LNG) + " " + LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 2, LNG);
            LNG_LB_TOP10_COINS_DES_WEEK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 5, LNG);
            LNG_LB_TOP10_ANIMALS_WEEK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 16, LNG) + " " + LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 3, LNG);
            LNG_LB_TOP10_ANIMALS_DES_WEEK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 5, LNG);
            LNG_LB_TOP10_TREES_WEEK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 16, LNG) + " " + LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 4, LNG);
            LNG_LB_TOP10_TREES_DES_WEEK.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 5, LNG);
            // --LB/Personal
            LNG_LB_P_01.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 6, LNG);
            LNG_LB_P_02.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 7, LNG);
            LNG_LB_P_03.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 8, LNG);
            LNG_LB_P_04.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 9, LNG);
            LNG_LB_P_05.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 10, LNG);
            LNG_LB_P_06.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 11, LNG);
            LNG_LB_P_07.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 12, LNG);
            LNG_LB_P_08.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 13, LNG);
            LNG_LB_P_09.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 14, LNG);
            LNG_LB_P_10.text = LANGUAGE.GetTranslate(A_Core_LNG_TYPE.LEADERBOARDS, 15, LNG);

            // Translate All Leaderboards
            LB_SURVIVE_Data.Translate(this);
            LB_COINS_Data.Translate(this);
            LB_ANIMALS_Data.Translate(this);
            LB_TREE_Data.Translate(this);
            LB_SURVIVE_Data_Week.Translate(this);
            LB_COINS_Data_Week.Translate(this);
            LB_ANIMALS_Data_Week.Translate(this);
            LB_TREE_Data_Week.Translate(this);
            TranslateNextPrevMainSetting();
        }

        private void TranslateNextPrevMainSetting()
        {
            // Copies titles that Translate has already filled into Prev and Next, so it must run
            // after Translate. With ST_GENERAL active, Prev shows the credits title and Next the
            // GENERAL2 title; with no panel active, the labels are left unchanged.
            if (ST_GENERAL.activeSelf)
            {
                LNG_PREV.text = LNG_CREDITS.text;
                LNG_NEXT.text = LNG_GENERAL2.text;
            }
            if (ST_GENERAL2.activeSelf)
            {
                LNG_PREV.text = LNG_GENERAL.text;
                LNG_NEXT.text = LNG_GRAPHICS.text;
            }
            if (ST_GRAPHICS.activeSelf)
            {
                LNG_PREV.text = LNG_GENERAL.text;
                LNG_NEXT.text = LNG_CONTROL.text;
            }
            if (ST_CONTROLS.activeSelf)
            {
                LNG_PREV.text = LNG_GRAPHICS.text;
                LNG_NEXT.text = LNG_CREDITS.text;
            }
            if (ST_CREDITS.activeSelf)
            {
                LNG_PREV.text = LNG_CONTROL.text;
                LNG_NEXT.text = LNG_GENERAL.text;
            }
        }
        #endregion

        public bool GetAdmin(A_Core_Client STEAM)
        {
            // Public entry point to the cached check in AdminOK.
            return AdminOK(STEAM);
        }

        private bool AdminOK(A_Core_Client STEAM)
        {
            // A true result is cached in AdminIsOK, so later calls skip the comparison; a false
            // result is not cached and is checked again on each call.
            if (AdminIsOK)
            {
                return true;
            }

            bool Is = false;
            // Compares the client's steamID, as text, with two fixed ID strings; a match with
            // either one gives true.
            if (STEAM.steamID.ToString() == "76561190000000001")
            {
                Is = true;
            }
            if (STEAM.steamID.ToString() == "76561190000000002")
            {
                Is = true;
            }
            if (Is)
            {
                AdminIsOK = true;
            }
            return Is;
        }
    }
}
