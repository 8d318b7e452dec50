/*
 * Drives the start scene's main menu through scripted steps and direct calls, then checks the
 * menu, options and key-rebind components, engine settings, and files written under the data
 * folder. Each test begins with StartMenu, which starts the game scenes with no pad listed and
 * runs simulated seconds. Restart resets the engine loop and starts again on the same DataFolder,
 * so prefs, bindings and language can be checked across a restart. The Options, Menu and Rebind
 * properties look the objects up on every read, so a reference taken before a restart must be read
 * again after it, as the settings test does with o. Log captures console output for the
 * translation tool's messages, and most tests end by checking that EngineLoop.ExceptionCount is 0.
 */
using System;
using System.IO;
using System.Linq;
using A_Core;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    // The main menu scene of the start: navigation, settings, key rebinding, controller prompts,
    // language, and the translation export and import.
    public class MenuTests : EngineTest, IDisposable
    {
        // The joysticks and the input mode outlive the engine's reset: leave them as a start finds them.
        void IDisposable.Dispose()
        {
            Input.SetJoystickNames();
            vp_Input.SetControlTypes(0);
            // The simple name Dispose() cannot reach the explicit interface method above, so this
            // calls the inherited Dispose and does not recurse.
            Dispose();
        }

        /// <summary>
        /// Each of these reads calls Find again and caches nothing, so after a Restart they return
        /// the new scene's objects.
        /// </summary>
        static A_Core_Options Options => Find<A_Core_Options>();
        static A_Core_MainMenu Menu => Find<A_Core_MainMenu>();
        static A_KeyRebind Rebind => Find<A_KeyRebind>();
        /// <summary>
        /// First throws if no rebind row has that KeyName, so a misspelled button name fails the
        /// test here rather than later.
        /// </summary>
        static A_KeyBindButton Row(string name) => Rebind.UI_REBINDS_BUTTONS.First(r => r.KeyName == name);

        // Scene 0 as the program starts it, past the 5 s loading overlay.
        static void StartMenu(float seconds = 6f)
        {
            // A bare joystick step lists no pads, so every start begins on the keyboard, as the
            // controller test asserts before it plugs one in.
            Do("joystick");
            GameHost.GameScenes.Start();
            // The default of 6 s clears the 5 s overlay. Tests that pass 0.1 s or 1 s read state
            // or call the menu while the overlay is still up.
            RunSeconds(seconds);
        }

        // Closes the program and starts it again on the same data folder.
        void Restart(float seconds = 6f)
        {
            EngineLoop.Reset();
            // The same DataFolder is set again after the reset, so the new start reads the
            // PlayerPrefs and Saves files that the last run wrote.
            Application.SetDataFolder(DataFolder);
            StartMenu(seconds);
        }

        // The settings, paged on to the page given (0 general, 1 general 2, 2 graphics, 3 controls).
        static void OpenSettings(int page = 0)
        {
            Do("call A_Core_MainMenu.BTN_OptionsBtnClick");
            // Each BTN_NextSettings call advances one page from general, so page 3 takes three
            // clicks: general 2, graphics, then controls.
            for (int i = 0; i < page; i++) Do("call A_Core_Options.BTN_NextSettings");
        }

        // The key rebind page: the controls' keyboard layout, then its custom bindings.
        static void OpenKeyRebind()
        {
            OpenSettings(3);
            // One frame runs after ClickShowCustomBind so the custom rows are filled before a test
            // reads or rebinds them.
            Do("call A_KeyRebind.ClickShowCustomBind", "frames 1");
        }

        /// <summary>
        /// Swaps Console.Out for a StringWriter while act runs and puts the old writer back in
        /// finally, even if act throws. It returns everything written, as used for the translation
        /// tool's refusals.
        /// </summary>
        static string Log(Action act)
        {
            TextWriter old = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { act(); } finally { Console.SetOut(old); }
            return log.ToString();
        }

        // ---- Navigation -----------------------------------------------------------------------

        [Fact]
        public void MenuButtonsSwitchTheShownPartAndCancelGoesBack()
        {
            StartMenu();
            A_Core_Options options = Options;
            Do("call A_Core_MainMenu.BTN_OptionsBtnClick");
            Assert.True(options.SettingsShow && options.OPTIONS_UI.activeSelf && options.SETTINGS_CONTAINER.activeSelf && options.ST_GENERAL.activeSelf);
            Do("call A_Core_Options.BTN_NextSettings");
            Assert.True(options.ST_GENERAL2.activeSelf && !options.ST_GENERAL.activeSelf);
            // The 36 frames let the closing finish, since SettingsShow clears only after the
            // panel's close has run (see the pause test).
            Do("call A_Core_Options.BTN_Back", "frames 36");
            Assert.False(options.SettingsShow || options.OPTIONS_UI.activeSelf);
            Do("call GameObject.SetActive");                // no control shows the save question
            Assert.False(Menu.AnySaveExist_GO.activeSelf);

            // A pad steps up from the options button to the scenarios' and clicks it.
            Do("axis Vertical 1", "frames 1", "axis Vertical 0", "frames 1", "axis Vertical 1", "frames 1", "axis Vertical 0", "button Action", "frames 30");
            A_Core_MainMenu menu = Menu;
            // Two Vertical 1 presses, each released to 0, step up twice from the options button;
            // Action then clicks the scenarios button and opens SECTION_1.
            Assert.Equal(A_Core_MainMenu_ActivePart.SECTION_1, menu.ACTIVE_PART);
            Assert.True(menu.itsScenario && menu.UI.UI_SECTION_1.activeSelf && menu.UI.BACK_BTN.gameObject.activeSelf);
            Assert.False(menu.UI.UI_MAIN_MENU.activeSelf);
            // No scenario save: every card hides its continue button, and continuing does nothing.
            Assert.All(Object.FindObjectsOfType<A_Core_ScenarioPanel>(), c => Assert.False(c.UI_BTN_Continue.gameObject.activeSelf));
            // ScenarioID stays 0, so continuing with no save chose no scenario.
            Do("call Scenario7 A_Core_ScenarioPanel.BTN_ScenarioContinue");
            Assert.Equal(0, menu.ScenarioID);

            Do("button Cancel", "frames 1");                // the back button's click
            Assert.Equal(A_Core_MainMenu_ActivePart.MAIN_MENU, menu.ACTIVE_PART);
            Assert.True(menu.UI.UI_MAIN_MENU.activeSelf && !menu.UI.UI_SECTION_1.activeSelf && !menu.itsScenario);

            // After going back, 30 frames pass before the creative mode click.
            Do("frames 30", "call A_Core_MainMenu.BTN_CreativeModeSelect");
            Assert.Equal(A_Core_MainMenu_ActivePart.SECTION_2, menu.ACTIVE_PART);
            Assert.True(menu.UI.UI_SECTION_2.activeSelf && !menu.UI.UI_MAIN_MENU.activeSelf);
            // Across every step so far, the engine loop has counted no exception.
            Assert.Equal(0, EngineLoop.ExceptionCount);

            // Back on the main menu's new game, the pad steps down to quit.
            Do("button Cancel", "frames 30");
            // Five down steps from new game reach quit. Each -1 is released to 0 before the next
            // one, as in the upward steps above.
            for (int i = 0; i < 5; i++) Do("axis Vertical -1", "frames 1", "axis Vertical 0", "frames 1");
            Do("button Action");
            Assert.True(EngineLoop.QuitRequested);
        }

        [Fact]
        public void OptionsOpenOnlyOverTheShownMainMenuAfterLoading()
        {
            // Only 1 s in, the 5 s loading overlay is still up, so the first options click is
            // ignored.
            StartMenu(1f);
            Do("call A_Core_MainMenu.BTN_OptionsBtnClick");
            Assert.False(Options.SettingsShow);         // the loading overlay is still up
            // This brings the total to 6 s, past the overlay.
            RunSeconds(5f);
            // In the scenarios section the main menu part is hidden, so neither the Pause button
            // nor a click opens the options there.
            Do("call A_Core_MainMenu.BTN_ScenarioSelect", "frames 1", "button Pause");
            Assert.False(Options.SettingsShow);         // the main menu part is hidden
            // Back on the main menu, the same click now opens the options.
            Do("call A_Core_MainMenu.BTN_BackGlobalBtnClick", "call A_Core_MainMenu.BTN_OptionsBtnClick");
            Assert.True(Options.SettingsShow);
        }

        [Fact]
        public void PauseButtonOpensTheOptionsAndCancelClosesThem()
        {
            StartMenu();
            Do("button Pause");
            Assert.True(Options.SettingsShow);
            // Cancel hides OPTIONS_UI at once, but SettingsShow stays true until the 36 frames
            // after it have run.
            Do("frames 36", "button Cancel");
            Assert.False(Options.OPTIONS_UI.activeSelf);
            Do("frames 36");
            Assert.False(Options.SettingsShow);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // A pad in a game: two down from the pause's resume open the settings, whose first slider takes a
        // move right and then left as one step each.
        [Fact]
        public void PadStepsFromThePauseToTheSettingsAndMovesASliderOneStep()
        {
            NewGame();
            // From resume, two down steps, each released to 0, land on settings and Action opens
            // them on the general page.
            Do("button Pause", "frames 5", "axis Vertical -1", "frames 1", "axis Vertical 0", "frames 1", "axis Vertical -1", "frames 1", "axis Vertical 0", "button Action");
            Do("axis Horizontal 1", "frames 1");
            // Holding Horizontal 1 for one frame moves the master volume from the default 50 to
            // 51. Moving left then takes it back to 50: one step per move.
            Assert.Contains("UI_MASTER_VOLUME 51 of 100", Show("ST_GENERAL"));
            Do("axis Horizontal -1", "frames 1", "axis Horizontal 0");
            Assert.Contains("UI_MASTER_VOLUME 50 of 100", Show("ST_GENERAL"));
        }

        // ---- Settings -------------------------------------------------------------------------

        [Fact]
        public void SettingsChangedWithSetReachWhatTheyDriveAndAreKeptAfterARestart()
        {
            StartMenu();
            A_Core_Options o = Options;
            OpenSettings();
            Do("set UI_GRAPHIC 1");                      // on the graphics page, not shown yet
            // The set does not reach a page that is not shown: the slider keeps 3 here. The same
            // set made later on the graphics page takes, and the restart below reads 1.
            Assert.Equal(3f, o.UI_GRAPHIC.SLIDER.value);
            Do("set UI_MASTER_VOLUME 80", "set UI_MUSIC_VOLUME 40", "set UI_AMBIENT_VOLUME 60", "set UI_MouseSensitivity 2.5",
                "set UI_INVERT_MOUSE true", "set UI_VOICE false", "call A_Core_Options.BTN_NextSettings",
                "set UI_ModifyFOV 10", "set UI_HOURS_FORMAT 1", "set UI_SHOW_FPS true", "set UI_HIDE_UI true", "set UI_MuteHeadBob true",
                "call A_Core_Options.BTN_NextSettings", "set UI_FogDistance 0.02", "set UI_GRAPHIC 1", "set UI_SHADOWS 1", "set UI_WATER 0",
                "set UI_ANTIALIASING 2", "set UI_VSYNC false", "set UI_HDR false", "set UI_BLOOM false", "set UI_HW_CURSOR true",
                "call UI_RESOLUTION DropDownFix.OnDropDownClicked");
            // Clicking the resolution dropdown puts its list canvas on the UI sorting layer.
            Assert.Equal("UI", GameHost.Commands.Find("UI_RESOLUTION/Dropdown List").GetComponent<Canvas>().sortingLayerName);
            Do("set UI_RESOLUTION 1", "set UI_FULL_SCREEN false", "call A_Core_Options.BTN_NextSettings", "set UI_CONTROLS 1");
            // Controls layout 1 shows the second normal-hand container and hides the first.
            Assert.Equal(new[] { false, true }, o.UI_CONTROLS_CONTAINERS_NORMAL_HAND.Take(2).Select(c => c.activeInHierarchy));
            // The 60 frames let the closing run before the effects are read.
            Do("call A_Core_Options.BTN_Back", "frames 60");
            Assert.Equal((80f, "80"), (o.UI_MASTER_VOLUME.SLIDER.value, o.UI_MASTER_VOLUME.Value.text));
            Assert.Equal(0.8f, AudioListener.volume, 3);
            Assert.Equal(0.1f, o.MAIN_MENU_MUSIC.volume, 3);           // 40 / 4 / 100
            // Sensitivity 2.5 is shown with two decimals as 2.50.
            Assert.Equal((2.5f, "2.50"), (o.MouseSensitivity, o.UI_MouseSensitivity.Value.text));
            Assert.Equal("200%", o.UI_FogDistance.Value.text);
            Assert.Equal(10f, o.ModifyFOV);
            // Shadows slider 1 gives HardOnly, VSYNC off gives a vSyncCount of 0, and HDR off
            // clears the camera's allowHDR.
            Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
            Assert.Equal(0, QualitySettings.vSyncCount);
            Assert.False(o.CAMERA.allowHDR);
            Assert.Null(o.curentCursor);                              // the hardware cursor
            // Resolution entry 1 with fullscreen off gives a 1366 by 768 window.
            Assert.Equal((1366, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
            // PlayerPrefs.txt holds one key, tab, value line per setting, with VSYNC written as
            // False.
            Assert.Contains("OPTIONS#VSYNC\tFalse", File.ReadAllText(Path.Combine(DataFolder, "PlayerPrefs.txt")));

            Restart();
            o = Options;
            // Sliders are matched by position. After the restart they read back as set: ModifyFOV
            // 10, hours format 1, graphic 1, shadows 1, water 0, antialiasing 2.
            Assert.Equal(new float[] { 80, 40, 60, 2.5f, 0.02f, 10, 1, 1, 1, 0, 2 }, new[] { o.UI_MASTER_VOLUME, o.UI_MUSIC_VOLUME,
                o.UI_AMBIENT_VOLUME, o.UI_MouseSensitivity, o.UI_FogDistance, o.UI_ModifyFOV, o.UI_HOURS_FORMAT, o.UI_GRAPHIC,
                o.UI_SHADOWS, o.UI_WATER, o.UI_ANTIALIASING }.Select(s => s.SLIDER.value));
            // Toggles are matched by position in the same way, as set before the restart: VSYNC,
            // HDR, bloom, voice and fullscreen off, the rest on.
            Assert.Equal(new[] { false, false, false, true, true, false, true, true, true, false }, new[] { o.UI_VSYNC, o.UI_HDR,
                o.UI_BLOOM, o.UI_INVERT_MOUSE, o.UI_HW_CURSOR, o.UI_VOICE, o.UI_SHOW_FPS, o.UI_HIDE_UI, o.UI_MuteHeadBob,
                o.UI_FULL_SCREEN }.Select(t => t.isOn));
            Assert.Equal((1, 1366, 768), (o.UI_RESOLUTION.value, Screen.width, Screen.height));
            // Antialiasing slider 2 comes back as HIGHT.
            Assert.Equal(A_UI_EmumAA.HIGHT, o.ANTIALISAING);
            // The master volume of 80 is applied to the AudioListener again on start, without
            // opening the settings.
            Assert.Equal(0.8f, AudioListener.volume, 3);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void MuteSilencesTheMenuAndKeepsBothMuteTogglesTogether()
        {
            StartMenu();
            OpenSettings();
            Do("set UI_GENERAL_MUTE true");
            // Setting the general mute also sets the pause panel's mute, and clearing it clears
            // both.
            Assert.True(Options.UI_PAUSE_MUTE.isOn);
            Assert.Equal(0f, AudioListener.volume);
            Do("set UI_GENERAL_MUTE false");
            Assert.False(Options.UI_PAUSE_MUTE.isOn);
            Assert.Equal(0.5f, AudioListener.volume, 3);               // the default master volume, 50
        }

        // ---- Key rebinding --------------------------------------------------------------------

        [Fact]
        public void ReboundKeyIsKeptAfterARestartAndTheDefaultsStayStockAfterAGame()
        {
            StartMenu();
            OpenKeyRebind();
            // StartRebind on the Jump row waits for a key and shows the prompt text in its custom
            // column.
            Do("call RebindJump A_KeyBindButton.StartRebind");
            Assert.Equal("Press any key", Row("Jump").Custom_Value.text);
            Do("key J", "call A_KeyRebind.ClickSaveKeybindData", "frames 1");
            // Saving changes only the custom key, so the default column still reads Space.
            Assert.Equal("Space", Row("Jump").Default_Value.text);
            // The bindings are saved to Saves/SaveData_input under the data folder.
            Assert.True(File.Exists(Path.Combine(DataFolder, "Saves", "SaveData_input")));

            Restart();
            OpenKeyRebind();
            // The frame lets the reopened rows fill in from the saved file.
            Do("frames 1");
            Assert.Contains("Custom_Value \"J\"", Show("RebindJump"));
            // Input is pressed directly, and EndFrame closes the frame so the next GetButtonDown
            // reads a new press. J now fires Jump, and Space no longer does.
            Input.PressKey(KeyCode.J);
            Assert.True(vp_Input.GetButtonDown("Jump"));
            Input.EndFrame();
            Input.PressKey(KeyCode.Space);
            Assert.False(vp_Input.GetButtonDown("Jump"));
            Input.EndFrame();

            // A game and back to the menu: the rebound key is still in force, its row's default still stock.
            Do("call A_Core_Options.BTN_Back", "frames 36", "call A_Core_MainMenu.BTN_MainBtnClick", "frames 900", "key Escape",
                "call A_Core_Options.BTN_BackToMainMenuBtnClick", "frames 700");
            // After a game and the way back to the menu, Jump keeps Space as its default and J as
            // its custom key.
            Assert.Equal((KeyCode.Space, KeyCode.J), (Row("Jump").DefaultKey, Row("Jump").CustomKey));
            OpenKeyRebind();
            Do("call RebindJump A_KeyBindButton.DeleteKey", "call A_KeyRebind.ClickSaveKeybindData");
            // DeleteKey clears the custom key, and after saving, vp_Input maps Jump to Space
            // again.
            Assert.Equal(KeyCode.Space, vp_Input.Buttons["Jump"]);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        /// <summary>
        /// C, Crouch's default, collides with Jump's new key, so both rows turn red. J is free, so
        /// both keep UI_DefaultContainerColor.
        /// </summary>
        [Theory]
        [InlineData(KeyCode.C, "Crouch", true)]      // Crouch's default key, same context
        [InlineData(KeyCode.J, "Crouch", false)]
        public void KeyTakenByAnotherButtonIsMarked(KeyCode key, string other, bool collides)
        {
            StartMenu();
            OpenKeyRebind();
            Do("call RebindJump A_KeyBindButton.StartRebind", "key " + key);
            Assert.Equal(collides ? Color.red : Rebind.UI_DefaultContainerColor, Row("Jump").Custom_Container.color);
            Assert.Equal(collides ? Color.red : Rebind.UI_DefaultContainerColor, Row(other).Default_Container.color);
        }

        [Fact]
        public void SameCustomKeyOnTwoButtonsMarksBothAndDefaultsClearIt()
        {
            StartMenu();
            OpenKeyRebind();
            Do("call RebindJump A_KeyBindButton.StartRebind", "key K", "call RebindCrouch A_KeyBindButton.StartRebind");
            Assert.Null(Rebind._rebindTO);              // refused until the last rebind settles
            // After 36 frames the settled Crouch row takes a rebind, and K, already Jump's custom
            // key, marks both custom columns red.
            Do("frames 36", "call RebindCrouch A_KeyBindButton.StartRebind", "key K");
            Assert.Equal(Color.red, Row("Jump").Custom_Container.color);
            Assert.Equal(Color.red, Row("Crouch").Custom_Container.color);

            Do("call A_KeyRebind.ClickSetAllToDefault");
            // Setting all to defaults clears every row's custom key, restores the colours, and
            // maps Crouch back to C.
            Assert.All(Rebind.UI_REBINDS_BUTTONS, r => Assert.Equal(KeyCode.None, r.CustomKey));
            Assert.Equal(Rebind.UI_DefaultContainerColor, Row("Crouch").Custom_Container.color);
            Assert.Equal(KeyCode.C, vp_Input.Buttons["Crouch"]);
            // A 1 s restart is enough here: only the row's key is read, and the rebind page is not
            // opened.
            Restart(1f);
            Assert.Equal(KeyCode.None, Row("Crouch").CustomKey);
        }

        [Theory]
        [InlineData(KeyCode.Mouse1)]                 // a mouse button, from the event's button
        [InlineData(KeyCode.LeftShift)]
        public void MouseButtonsAndShiftCanBeBound(KeyCode key)
        {
            StartMenu();
            OpenKeyRebind();
            Do("call RebindAttack A_KeyBindButton.StartRebind", "key " + key);
            Assert.Equal(key, Row("Attack").CustomKey);
            // The pressed key goes into SAVE_KEY_REBIND at once, with no ClickSaveKeybindData
            // call.
            Assert.Equal(key, Rebind.SAVE_KEY_REBIND.First(l => l.ButtonKey == "Attack").ButtonValue);
        }

        // ---- Controller detection and prompts -------------------------------------------------

        [Fact]
        public void JoystickNamesSwitchTheControllerInputModuleAndPrompts()
        {
            // Detection runs 3 s in, while the loading overlay is still up.
            StartMenu(3f);
            A_Core_Options o = Options;
            var prompt = Find<A_Core_InpurGetControllerIcon>();
            Assert.Equal(A_Core_Logic.Controllers.KEYBOARD, o.CONTROLLER);
            Assert.Same(prompt.Key_ACTION, prompt.ICON.sprite);
            // No quoted gamepad label appears on the keyboard.
            Assert.DoesNotContain("LNG_GAMEPAD_DETECTED \"", Show("MainMenu"));

            // The 150 frames give the pad check time to see the new name.
            Do("joystick Wireless Controller", "frames 150");
            Assert.Equal(A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER, o.CONTROLLER);
            // A DualShock name moves the menu's input module to the PS submit and cancel buttons
            // and sets vp_Input's ControlType to 1. It also shows the PS prompt sprite and the
            // gamepad label.
            Assert.Equal(("Action PS", "Cancel PS"), (Menu.InputModule.submitButton, Menu.InputModule.cancelButton));
            Assert.Equal(1, vp_Input.ControlType);
            Assert.Contains("ICON sprite PS_X", Show("PromptAction"));
            Assert.Contains("LNG_GAMEPAD_DETECTED \"EN MAIN_MENU 12\"", Show("MainMenu"));

            // An Xbox name gives GAMEPAD, with the plain Action and Cancel buttons and the XBOX
            // prompt sprite.
            Do("joystick Controller (Xbox One For Windows)", "frames 150");
            Assert.Equal(A_Core_Logic.Controllers.GAMEPAD, o.CONTROLLER);
            Assert.Equal(("Action", "Cancel"), (Menu.InputModule.submitButton, Menu.InputModule.cancelButton));
            Assert.Contains("ICON sprite XBOX_A", Show("PromptAction"));

            Do("joystick", "frames 150");                // unplugged: the keyboard and mouse again
            Assert.Equal(A_Core_Logic.Controllers.KEYBOARD, o.CONTROLLER);
            Assert.Same(prompt.Key_ACTION, prompt.ICON.sprite);
            Assert.DoesNotContain("LNG_GAMEPAD_DETECTED \"", Show("MainMenu"));
            // Back on the keyboard, Mouse0 still fires Attack.
            Input.PressKey(KeyCode.Mouse0);
            Assert.True(vp_Input.GetButton("Attack"));
            Input.EndFrame();
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void F1TogglesTheKeyboardOverAConnectedGamepad()
        {
            StartMenu(0.1f);
            // F1 with an Xbox pad plugged in forces the keyboard and ControlType 0, and a second
            // F1 returns to GAMEPAD.
            Do("joystick Xbox Controller", "key F1", "frames 150");
            Assert.Equal(A_Core_Logic.Controllers.KEYBOARD, Options.CONTROLLER);
            Assert.Equal(0, vp_Input.ControlType);
            Do("key F1", "frames 150");
            Assert.Equal(A_Core_Logic.Controllers.GAMEPAD, Options.CONTROLLER);
        }

        [Theory]
        [InlineData(A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER, "Wireless Controller", "")]
        [InlineData(A_Core_Logic.Controllers.GAMEPAD, "Wireless Controller", "Xbox Controller")] // the last name wins
        public void ControllerFollowsTheLastNonEmptyJoystickName(A_Core_Logic.Controllers expected, params string[] names)
        {
            StartMenu(0.1f);
            // The names are set directly because the test needs two entries. The empty second name
            // in the first case is skipped, so the DualShock name decides.
            Input.SetJoystickNames(names);              // two pads plugged in, as the engine lists them
            Do("frames 150");
            Assert.Equal(expected, Options.CONTROLLER);
        }

        [Fact]
        public void KeyboardPromptShowsTheReboundKeyName()
        {
            StartMenu();
            var prompt = Find<A_Core_InpurGetControllerIcon>();
            OpenKeyRebind();
            // Rebinding PrimaryAction to K makes the keyboard prompt show the key's name over the
            // blank key sprite.
            Do("call RebindPrimaryAction A_KeyBindButton.StartRebind", "key K", "call A_KeyRebind.ClickSaveKeybindData", "frames 1");
            Assert.Contains("_UI_KeyName \"K\"", Show("PromptAction"));
            Assert.Same(prompt._cleanKeySprite, prompt.ICON.sprite);
            Do("joystick Xbox Controller", "frames 150");  // hidden for a gamepad, shown again after it
            // With a gamepad the name is hidden, and it comes back with the keyboard.
            Assert.DoesNotContain("_UI_KeyName \"", Show("PromptAction"));
            Do("joystick", "frames 150");
            Assert.Contains("_UI_KeyName \"K\"", Show("PromptAction"));
            Assert.Same(prompt._cleanKeySprite, prompt.ICON.sprite);

            Do("call A_KeyRebind.ClickShowCustomBind", "call A_KeyRebind.ClickSetAllToDefault", "frames 1");
            // Resetting to defaults hides the name and returns the prompt to the Key_ACTION
            // sprite.
            Assert.False(prompt._UI_KeyName.gameObject.activeSelf);
            Assert.Same(prompt.Key_ACTION, prompt.ICON.sprite);
        }

        // ---- Language -------------------------------------------------------------------------

        [Fact]
        public void LanguageSliderRetranslatesTheMenusAndIsKept()
        {
            StartMenu();
            Assert.Contains("LNG_NEW_GAME \"EN MAIN_MENU 1\"", Show("MainMenu"));   // blank rows show the code's own label
            OpenSettings(1);
            // The slider is set with the enum's integer value, and 90 frames let the menus
            // retranslate.
            Do("set UI_LANGUAGE " + (int)A_Core_LNG.DE, "frames 90");
            A_Core_Options o = Options;
            Assert.Equal(A_Core_LNG.DE, o.LNG);
            Assert.Contains("LNG_NEW_GAME \"DE MAIN_MENU 1\"", Show("MainMenu"));
            Assert.Contains("LNG_CONTINUE \"DE MAIN_MENU 0\"", Show("MainMenu"));
            Assert.Equal("DE ENUMS 0", o.UI_LANGUAGE.Value.text);
            Assert.Equal("DE ENUMS 9", o.UI_CONTROLS.Value.text);
            // The difficulty text joins a SETTINGS label and an ENUMS label with ": " and ends in
            // a newline.
            Assert.Equal("DE SETTINGS 24: DE ENUMS 18\n", o.Dificulty.text);
            Do("call A_Core_Options.BTN_Back");

            Restart();
            // The language is kept across a restart and the main menu starts already in German.
            Assert.Equal(A_Core_LNG.DE, Options.LNG);
            Assert.Contains("LNG_NEW_GAME \"DE MAIN_MENU 1\"", Show("MainMenu"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // ---- Translation export and import ----------------------------------------------------

        const string Tool = "TranslateExportImport A_Core_TranslateExportImport.";
        /// <summary>
        /// The path is Translate under the data folder plus the name exactly as built: the leading
        /// space, A_Core_Translate_, the enum's name and .csv, so DE gives "
        /// A_Core_Translate_DE.csv".
        /// </summary>
        string TranslateFile(A_Core_LNG lng) => Path.Combine(DataFolder, "Translate", " A_Core_Translate_" + lng + ".csv");

        [Fact]
        public void ExportWritesEveryLanguageAndImportReadsOneBack()
        {
            StartMenu();
            // Setting POEd_Export to true runs the export.
            Do("set " + Tool + "POEd_Export true");
            SO_TranslateData data = GameHost.GameData.Translate;
            // Each language file must hold one line per row across these seven tables, with no
            // header line.
            int rows = data.MAIN_MENU.Count + data.SETTINGS.Count + data.LEADERBOARDS.Count + data.LOADING.Count
                + data.ENUMS.Count + data.GLOBALS.Count + data.MAIN_GAME.Count;
            // Only languages ordered before NONE are checked, which leaves out NONE and
            // NumberOfTypes.
            foreach (A_Core_LNG lng in Enum.GetValues(typeof(A_Core_LNG)).Cast<A_Core_LNG>().Where(l => l < A_Core_LNG.NONE))
                Assert.Equal(rows, File.ReadAllLines(TranslateFile(lng)).Length);
            // An untranslated German row is written comma separated with its fields empty.
            Assert.Contains("MAIN_MENU#1,,,,", File.ReadAllLines(TranslateFile(A_Core_LNG.DE)));
            // IMPORT_LNG takes an enum name such as DE. German is refused with a console message
            // and nothing else.
            Assert.Equal("A_Core_TranslateExportImport.IMPORT_LNG takes a value", Log(() => Do("set " + Tool + "IMPORT_LNG German")).Trim());

            // The import reads semicolon-separated lines keyed TABLE#index, with a header line and
            // a blank line in the file.
            File.WriteAllText(TranslateFile(A_Core_LNG.DE),
                "term;translation;english;description;\n\nMAIN_MENU#1;Neues Spiel;New game;edited;\nSETTINGS#2;Lautstärke;;x;\n");
            Do("set " + Tool + "IMPORT_LNG DE", "set " + Tool + "POEd_Import true");
            // A German import sets only the DE text: the row's EN and Name stay empty even though
            // its english and description columns are filled.
            Assert.Equal(("Neues Spiel", "", ""), (data.MAIN_MENU[1].DE, data.MAIN_MENU[1].EN, data.MAIN_MENU[1].Name));
            // A row with an empty english column still imports its translation.
            Assert.Equal("Lautstärke", data.SETTINGS[2].DE);
            OpenSettings(1);
            Do("set UI_LANGUAGE " + (int)A_Core_LNG.DE, "frames 90");
            // After switching to German, the menu shows the imported text.
            Assert.Contains("LNG_NEW_GAME \"Neues Spiel\"", Show("MainMenu"));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void EnglishImportAlsoSetsTheRowDescription()
        {
            StartMenu(0.1f);
            // A single English line with no header is enough, and its description column goes into
            // the row's Name.
            File.WriteAllText(TranslateFile(A_Core_LNG.EN), "LOADING#0;Loading...;;loading label;\n");
            Do("set " + Tool + "IMPORT_LNG EN", "set " + Tool + "POEd_Import true");
            Assert.Equal(("Loading...", "loading label"), (GameHost.GameData.Translate.LOADING[0].EN, GameHost.GameData.Translate.LOADING[0].Name));
        }

        [Theory]
        [InlineData(A_Core_LNG.NONE)]
        [InlineData(A_Core_LNG.NumberOfTypes)]
        public void ImportOfNoLanguageIsRefused(A_Core_LNG lng)
        {
            StartMenu(0.1f);
            Do("set " + Tool + "IMPORT_LNG " + lng);
            // NONE and NumberOfTypes are refused with a console message, and POEd_Import is set
            // back to false.
            Assert.Contains("not suported LNG!!!", Log(() => Do("set " + Tool + "POEd_Import true")));
            Assert.False(Find<A_Core_TranslateExportImport>().POEd_Import);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
