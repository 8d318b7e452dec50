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
            Dispose();
        }

        static A_Core_Options Options => Object.FindObjectOfType<A_Core_Options>();
        static A_Core_MainMenu Menu => Object.FindObjectOfType<A_Core_MainMenu>();
        static A_KeyRebind Rebind => Object.FindObjectOfType<A_KeyRebind>();
        static A_KeyBindButton Row(string name) => Rebind.UI_REBINDS_BUTTONS.First(r => r.KeyName == name);

        // Scene 0 as the program starts it, past the 5 s loading overlay.
        static void StartMenu(float seconds = 6f)
        {
            Input.SetJoystickNames();
            GameHost.GameScenes.Start();
            RunSeconds(seconds);
        }

        // Closes the program and starts it again on the same data folder.
        void Restart(float seconds = 6f)
        {
            EngineLoop.Reset();
            Application.SetDataFolder(DataFolder);
            StartMenu(seconds);
        }

        static void Press(KeyCode key)
        {
            Input.PressKey(key);
            EngineLoop.Step();
        }

        static void SetSlider(A_UI_Slider slider, float value)
        {
            slider.SLIDER.value = value;
            slider.Change();
        }

        static string Log(Action act)
        {
            TextWriter old = System.Console.Out;
            var log = new StringWriter();
            System.Console.SetOut(log);
            try { act(); } finally { System.Console.SetOut(old); }
            return log.ToString();
        }

        // ---- Job 2: navigation ----------------------------------------------------------------

        [Fact]
        public void MenuButtonsSwitchTheShownPart()
        {
            StartMenu();
            A_Core_MainMenu menu = Menu;
            A_Core_Options options = Options;

            GameHost.Commands.Call("A_Core_MainMenu.BTN_OptionsBtnClick");
            Assert.True(options.SettingsShow && options.OPTIONS_UI.activeSelf && options.SETTINGS_CONTAINER.activeSelf);
            Assert.True(options.ST_GENERAL.activeSelf);
            options.BTN_NextSettings();
            Assert.True(options.ST_GENERAL2.activeSelf && !options.ST_GENERAL.activeSelf);
            options.BTN_Back();
            RunSeconds(0.6f);
            Assert.False(options.SettingsShow || options.OPTIONS_UI.activeSelf);

            GameHost.Commands.Call("A_Core_MainMenu.BTN_ScenarioSelect");
            EngineLoop.Step();
            Assert.Equal(A_Core_MainMenu_ActivePart.SECTION_1, menu.ACTIVE_PART);
            Assert.True(menu.itsScenario && menu.UI.UI_SECTION_1.activeSelf && menu.UI.BACK_BTN.gameObject.activeSelf);
            Assert.False(menu.UI.UI_MAIN_MENU.activeSelf);
            // No scenario save: every card hides its continue button, and continuing does nothing.
            var cards = Object.FindObjectsOfType<A_Core_ScenarioPanel>();
            Assert.Equal(3, cards.Length);
            Assert.All(cards, c => Assert.False(c.UI_BTN_Continue.gameObject.activeSelf));
            cards[0].BTN_ScenarioContinue();
            Assert.Equal(0, menu.ScenarioID);

            GameHost.Commands.Call("A_Core_MainMenu.BTN_BackGlobalBtnClick");
            EngineLoop.Step();
            Assert.Equal(A_Core_MainMenu_ActivePart.MAIN_MENU, menu.ACTIVE_PART);
            Assert.True(menu.UI.UI_MAIN_MENU.activeSelf && !menu.UI.UI_SECTION_1.activeSelf && !menu.itsScenario);

            GameHost.Commands.Call("A_Core_MainMenu.BTN_CreativeModeSelect");
            Assert.Equal(A_Core_MainMenu_ActivePart.SECTION_2, menu.ACTIVE_PART);
            Assert.True(menu.UI.UI_SECTION_2.activeSelf && !menu.UI.UI_MAIN_MENU.activeSelf);
            Assert.Equal(0, EngineLoop.ExceptionCount);

            GameHost.Commands.Call("A_Core_MainMenu.BTN_ExitGameBtnClick");
            Assert.True(EngineLoop.QuitRequested);
        }

        [Fact]
        public void OptionsOpenOnlyOverTheShownMainMenuAfterLoading()
        {
            StartMenu(1f);
            Assert.False(Options.ShowOptions(false));   // the loading overlay is still up
            RunSeconds(5f);
            Menu.BTN_ScenarioSelect();
            Assert.False(Options.ShowOptions(false));   // the main menu part is hidden
            Menu.BTN_BackGlobalBtnClick();
            Assert.True(Options.ShowOptions(false));
        }

        [Fact]
        public void PauseButtonOpensTheOptionsAndCancelClosesThem()
        {
            StartMenu();
            Input.PressButton("Pause");
            EngineLoop.Step();
            Assert.True(Options.SettingsShow);
            RunSeconds(0.6f);
            Input.PressButton("Cancel");
            EngineLoop.Step();
            Assert.False(Options.OPTIONS_UI.activeSelf);
            RunSeconds(0.6f);
            Assert.False(Options.SettingsShow);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        // ---- Job 4: settings ------------------------------------------------------------------

        [Fact]
        public void SettingsReachWhatTheyDriveAndShowAgainOnTheNextStart()
        {
            StartMenu();
            A_Core_Options o = Options;
            Menu.BTN_OptionsBtnClick();
            SetSlider(o.UI_MASTER_VOLUME, 80);
            SetSlider(o.UI_MUSIC_VOLUME, 40);
            SetSlider(o.UI_AMBIENT_VOLUME, 60);
            SetSlider(o.UI_MouseSensitivity, 2.5f);
            SetSlider(o.UI_FogDistance, 0.02f);
            SetSlider(o.UI_ModifyFOV, 10);
            SetSlider(o.UI_HOURS_FORMAT, 1);
            SetSlider(o.UI_GRAPHIC, 1);
            SetSlider(o.UI_SHADOWS, 1);
            SetSlider(o.UI_WATER, 0);
            SetSlider(o.UI_ANTIALIASING, 2);
            o.UI_VSYNC.isOn = false; o.VsyncChanged();
            o.UI_HDR.isOn = false; o.HDRChanged();
            o.UI_BLOOM.isOn = false; o.BLOOMChanged();
            o.UI_INVERT_MOUSE.isOn = true; o.INVERT_MOUSEChanged();
            o.UI_HW_CURSOR.isOn = true; o.HW_CURSORChanged();
            o.UI_VOICE.isOn = false; o.VoiceChanged();
            o.UI_SHOW_FPS.isOn = true; o.ShowFPSChanged();
            o.UI_HIDE_UI.isOn = true; o.HideUIChanged();
            o.UI_MuteHeadBob.isOn = true; o.MuteHeadBobChanged();
            o.UI_RESOLUTION.value = 1; o.RESOLUTIONChanged();
            o.UI_FULL_SCREEN.isOn = false; o.FULL_SCREENChanged();
            o.BTN_Back();
            RunSeconds(1f);

            Assert.Equal("80", o.UI_MASTER_VOLUME.Value.text);
            Assert.Equal(0.8f, AudioListener.volume, 3);
            Assert.Equal(0.1f, o.MAIN_MENU_MUSIC.volume, 3);           // 40 / 4 / 100
            Assert.Equal((2.5f, "2.50"), (o.MouseSensitivity, o.UI_MouseSensitivity.Value.text));
            Assert.Equal("200%", o.UI_FogDistance.Value.text);
            Assert.Equal(10f, o.ModifyFOV);
            Assert.Equal(ShadowQuality.HardOnly, QualitySettings.shadows);
            Assert.Equal(0, QualitySettings.vSyncCount);
            Assert.False(o.CAMERA.allowHDR);
            Assert.Null(o.curentCursor);                              // the hardware cursor
            Assert.Equal((1366, 768, false), (Screen.width, Screen.height, Screen.fullScreen));
            Assert.Contains("OPTIONS#MASTER_VOLUME", File.ReadAllText(Path.Combine(DataFolder, "PlayerPrefs.txt")));

            Restart();
            o = Options;
            Assert.Equal(new float[] { 80, 40, 60, 2.5f, 0.02f, 10, 1, 1, 1, 0, 2 }, new[] { o.UI_MASTER_VOLUME, o.UI_MUSIC_VOLUME,
                o.UI_AMBIENT_VOLUME, o.UI_MouseSensitivity, o.UI_FogDistance, o.UI_ModifyFOV, o.UI_HOURS_FORMAT, o.UI_GRAPHIC,
                o.UI_SHADOWS, o.UI_WATER, o.UI_ANTIALIASING }.Select(s => s.SLIDER.value));
            Assert.Equal(new[] { false, false, false, true, true, false, true, true, true, false }, new[] { o.UI_VSYNC, o.UI_HDR,
                o.UI_BLOOM, o.UI_INVERT_MOUSE, o.UI_HW_CURSOR, o.UI_VOICE, o.UI_SHOW_FPS, o.UI_HIDE_UI, o.UI_MuteHeadBob,
                o.UI_FULL_SCREEN }.Select(t => t.isOn));
            Assert.Equal(1, o.RESOLUTION);
            Assert.Equal((1366, 768), (Screen.width, Screen.height));
            Assert.Equal(A_UI_EmumAA.HIGHT, o.ANTIALISAING);
            Assert.Equal(0.8f, AudioListener.volume, 3);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void MuteSilencesTheMenuAndKeepsBothMuteTogglesTogether()
        {
            StartMenu();
            A_Core_Options o = Options;
            o.UI_PAUSE_MUTE.isOn = true;
            o.MutePauseChanged();
            EngineLoop.Step();
            Assert.True(o.UI_GENERAL_MUTE.isOn);
            Assert.Equal(0f, AudioListener.volume);
            o.UI_GENERAL_MUTE.isOn = false;
            o.MuteGeneralChanged();
            EngineLoop.Step();
            Assert.False(o.UI_PAUSE_MUTE.isOn);
            Assert.Equal(0.5f, AudioListener.volume, 3);               // the default master volume, 50
        }

        // ---- Job 5: key rebinding -------------------------------------------------------------

        [Fact]
        public void ReboundKeyIsSavedAndAnsweredByInputOnTheNextStart()
        {
            StartMenu(1f);
            Row("Jump").StartRebind();
            Assert.Equal("Press any key", Row("Jump").Custom_Value.text);
            Press(KeyCode.J);
            Assert.Equal(KeyCode.J, Row("Jump").CustomKey);
            Rebind.ClickSaveKeybindData();
            Assert.True(File.Exists(Path.Combine(DataFolder, "Saves", "SaveData_input")));

            Restart(1f);
            Assert.Equal(KeyCode.J, Row("Jump").CustomKey);
            Input.PressKey(KeyCode.J);
            Assert.True(vp_Input.GetButtonDown("Jump"));
            Input.EndFrame();
            Input.PressKey(KeyCode.Space);
            Assert.False(vp_Input.GetButtonDown("Jump"));
            Input.EndFrame();

            Row("Jump").DeleteKey();
            Rebind.ClickSaveKeybindData();
            Assert.Equal(KeyCode.None, Row("Jump").CustomKey);
            Assert.Equal(KeyCode.Space, vp_Input.Buttons["Jump"]);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(KeyCode.C, "Crouch", true)]      // Crouch's default key, same context
        [InlineData(KeyCode.Tab, "Inventory", true)] // Inventory works everywhere
        [InlineData(KeyCode.J, "Crouch", false)]
        public void KeyTakenByAnotherButtonIsMarked(KeyCode key, string other, bool collides)
        {
            StartMenu(1f);
            Row("Jump").StartRebind();
            Press(key);
            Assert.Equal(collides ? Color.red : Rebind.UI_DefaultContainerColor, Row("Jump").Custom_Container.color);
            Assert.Equal(collides ? Color.red : Rebind.UI_DefaultContainerColor, Row(other).Default_Container.color);
        }

        [Fact]
        public void SameCustomKeyOnTwoButtonsMarksBothAndDefaultsClearIt()
        {
            StartMenu(1f);
            Row("Jump").StartRebind();
            Press(KeyCode.K);
            Row("Crouch").StartRebind();               // refused until the last rebind settles
            Assert.Null(Rebind._rebindTO);
            RunSeconds(0.6f);
            Row("Crouch").StartRebind();
            Press(KeyCode.K);
            Assert.Equal(Color.red, Row("Jump").Custom_Container.color);
            Assert.Equal(Color.red, Row("Crouch").Custom_Container.color);

            Rebind.ClickSetAllToDefault();
            Assert.All(Rebind.UI_REBINDS_BUTTONS, r => Assert.Equal(KeyCode.None, r.CustomKey));
            Assert.Equal(Rebind.UI_DefaultContainerColor, Row("Crouch").Custom_Container.color);
            Assert.Equal(KeyCode.C, vp_Input.Buttons["Crouch"]);
            Restart(1f);
            Assert.Equal(KeyCode.None, Row("Crouch").CustomKey);
        }

        [Theory]
        [InlineData(KeyCode.Mouse1)]                 // a mouse button, from the event's button
        [InlineData(KeyCode.LeftShift)]
        public void MouseButtonsAndShiftCanBeBound(KeyCode key)
        {
            StartMenu(1f);
            Row("Attack").StartRebind();
            Press(key);
            Assert.Equal(key, Row("Attack").CustomKey);
            Assert.Equal(key, Rebind.SAVE_KEY_REBIND.First(l => l.ButtonKey == "Attack").ButtonValue);
        }

        // ---- Job 6: controller detection and prompts ------------------------------------------

        [Fact]
        public void JoystickNamesSwitchTheControllerInputModuleAndPrompts()
        {
            StartMenu(3f);
            A_Core_Options o = Options;
            var prompt = Object.FindObjectOfType<A_Core_InpurGetControllerIcon>();
            Assert.Equal(A_Core_Logic.Controllers.KEYBOARD, o.CONTROLLER);
            Assert.Same(prompt.Key_ACTION, prompt.ICON.sprite);
            Assert.False(Menu.UI.LNG_GAMEPAD_DETECTED.gameObject.activeSelf);

            Input.SetJoystickNames("Wireless Controller");
            RunSeconds(2.5f);
            Assert.Equal(A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER, o.CONTROLLER);
            Assert.Equal(("Action PS", "Cancel PS"), (Menu.InputModule.submitButton, Menu.InputModule.cancelButton));
            Assert.Equal(1, vp_Input.ControlType);
            Assert.Same(prompt.PS_X, prompt.ICON.sprite);
            Assert.True(Menu.UI.LNG_GAMEPAD_DETECTED.gameObject.activeSelf);

            Input.SetJoystickNames("Controller (Xbox One For Windows)");
            RunSeconds(2.5f);
            Assert.Equal(A_Core_Logic.Controllers.GAMEPAD, o.CONTROLLER);
            Assert.Equal(("Action", "Cancel"), (Menu.InputModule.submitButton, Menu.InputModule.cancelButton));
            Assert.Same(prompt.XBOX_A, prompt.ICON.sprite);

            Input.SetJoystickNames();                  // unplugged: the keyboard and mouse again
            RunSeconds(2.5f);
            Assert.Equal(A_Core_Logic.Controllers.KEYBOARD, o.CONTROLLER);
            Assert.Same(prompt.Key_ACTION, prompt.ICON.sprite);
            Assert.False(Menu.UI.LNG_GAMEPAD_DETECTED.gameObject.activeSelf);
            Input.PressKey(KeyCode.Mouse0);
            Assert.True(vp_Input.GetButton("Attack"));
            Input.EndFrame();
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void F1TogglesTheKeyboardOverAConnectedGamepad()
        {
            StartMenu(0.1f);
            Input.SetJoystickNames("Xbox Controller");
            Press(KeyCode.F1);
            RunSeconds(2.5f);
            Assert.Equal(A_Core_Logic.Controllers.KEYBOARD, Options.CONTROLLER);
            Assert.Equal(0, vp_Input.ControlType);
            Press(KeyCode.F1);
            RunSeconds(2.5f);
            Assert.Equal(A_Core_Logic.Controllers.GAMEPAD, Options.CONTROLLER);
        }

        [Theory]
        [InlineData(A_Core_Logic.Controllers.KEYBOARD, "")]
        [InlineData(A_Core_Logic.Controllers.DUALSHOCK_CONTROLLER, "Wireless Controller", "")]
        [InlineData(A_Core_Logic.Controllers.GAMEPAD, "Wireless Controller", "Xbox Controller")] // the last name wins
        public void ControllerFollowsTheLastNonEmptyJoystickName(A_Core_Logic.Controllers expected, params string[] names)
        {
            StartMenu(0.1f);
            Input.SetJoystickNames(names);
            Options.UpdateInputModule();
            Assert.Equal(expected, Options.CONTROLLER);
        }

        [Theory]
        [InlineData("Xbox Controller", "Horizontal LH")]
        [InlineData("Wireless Controller", "Horizontal LH PS")]
        public void LeftHandedGamepadUsesTheLeftHandedAxesAndHidesTheRightHandLayout(string joystick, string axis)
        {
            StartMenu(0.1f);
            A_Core_Options o = Options;
            o.LEFT_HANDED = true;
            Input.SetJoystickNames(joystick);
            o.UpdateInputModule();
            Assert.Equal(axis, Menu.InputModule.horizontalAxis);

            SetSlider(o.UI_CONTROLS, (int)o.CONTROLLER);
            Assert.True(o.UI_CONTROLS_CONTAINERS[(int)o.CONTROLLER].activeSelf);
            Assert.All(o.UI_CONTROLS_CONTAINERS_NORMAL_HAND, c => Assert.False(c.activeSelf));
            o.LEFT_HANDED = false;
            SetSlider(o.UI_CONTROLS, (int)o.CONTROLLER);
            Assert.True(o.UI_CONTROLS_CONTAINERS_NORMAL_HAND[(int)o.CONTROLLER].activeSelf);
            Assert.Equal(1, o.UI_CONTROLS_CONTAINERS_NORMAL_HAND.Count(c => c.activeSelf));
        }

        [Fact]
        public void KeyboardPromptShowsTheReboundKeyName()
        {
            StartMenu(1f);
            var prompt = Object.FindObjectOfType<A_Core_InpurGetControllerIcon>();
            Row("PrimaryAction").StartRebind();
            Press(KeyCode.K);
            Rebind.ClickSaveKeybindData();
            EngineLoop.Step();
            Assert.True(prompt._UI_KeyName.gameObject.activeSelf);
            Assert.Equal("K", prompt._UI_KeyName.text);
            Assert.Same(prompt._cleanKeySprite, prompt.ICON.sprite);
            Input.SetJoystickNames("Xbox Controller");  // hidden for a gamepad, shown again after it
            RunSeconds(2.5f);
            Assert.False(prompt._UI_KeyName.gameObject.activeSelf);
            Input.SetJoystickNames();
            RunSeconds(2.5f);
            Assert.True(prompt._UI_KeyName.gameObject.activeSelf);
            Assert.Same(prompt._cleanKeySprite, prompt.ICON.sprite);

            Rebind.ClickSetAllToDefault();
            EngineLoop.Step();
            Assert.False(prompt._UI_KeyName.gameObject.activeSelf);
            Assert.Same(prompt.Key_ACTION, prompt.ICON.sprite);
        }

        // ---- Job 7: language ------------------------------------------------------------------

        [Fact]
        public void LanguageSliderRetranslatesTheMenusAndIsKept()
        {
            StartMenu(2f);
            A_Core_Options o = Options;
            Assert.Equal("EN MAIN_MENU 1", Menu.UI.LNG_NEW_GAME.text);   // blank rows show the code's own label
            GameHost.GameData.Translate.MAIN_MENU[1].DE = "Neues Spiel";
            Menu.BTN_OptionsBtnClick();
            SetSlider(o.UI_LANGUAGE, (int)A_Core_LNG.DE);
            RunSeconds(1.5f);
            Assert.Equal(A_Core_LNG.DE, o.LNG);
            Assert.Equal("Neues Spiel", Menu.UI.LNG_NEW_GAME.text);
            Assert.Equal("DE MAIN_MENU 0", Menu.UI.LNG_CONTINUE.text);
            Assert.Equal("DE ENUMS 0", o.UI_LANGUAGE.Value.text);
            Assert.Equal("DE ENUMS 9", o.UI_CONTROLS.Value.text);
            Assert.Equal("DE SETTINGS 24: DE ENUMS 18\n", o.Dificulty.text);
            o.BTN_Back();

            Restart(2f);
            Assert.Equal(A_Core_LNG.DE, Options.LNG);
            Assert.Equal("DE MAIN_MENU 1", Menu.UI.LNG_NEW_GAME.text);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Theory]
        [InlineData(A_Core_LNG_TYPE.MAIN_MENU, 3, A_Core_LNG.EN, "Leaderboards")]
        [InlineData(A_Core_LNG_TYPE.MAIN_MENU, 3, A_Core_LNG.FR, "FR MAIN_MENU 3")]   // no English fallback
        [InlineData(A_Core_LNG_TYPE.SETTINGS, 3, A_Core_LNG.EN, "EN SETTINGS 3")]
        [InlineData(A_Core_LNG_TYPE.NONE, 3, A_Core_LNG.EN, "EN NONE 3")]
        public void GetTranslateGivesTheRowOrTheCodesLabel(A_Core_LNG_TYPE type, int id, A_Core_LNG lng, string expected)
        {
            StartMenu(0.1f);
            GameHost.GameData.Translate.MAIN_MENU[3].EN = "Leaderboards";
            Assert.Equal(expected, Options.LANGUAGE.GetTranslate(type, id, lng));
        }

        [Theory]
        [InlineData(0, "EN ENUMS 17")]
        [InlineData(2, "EN ENUMS 19")]
        [InlineData(3, "")]
        public void TranslateDificultyNamesTheThreeLevels(int level, string expected)
        {
            StartMenu(0.1f);
            Assert.Equal(expected, Options.LANGUAGE.TranslateDificulty(level, A_Core_LNG.EN));
        }

        [Fact]
        public void GetItemTranslateGivesTheItemsSystemTexts()
        {
            StartMenu(0.1f);
            var item = ScriptableObject.CreateInstance<A_Game.SO_Item_Data>();
            item._systemName = "Rope";
            item._systemDescription = "A coil of rope";
            Assert.Equal("Rope", Options.LANGUAGE.GetItemTranslate(item, true, A_Core_LNG.DE));
            Assert.Equal("A coil of rope", Options.LANGUAGE.GetItemTranslate(item, false));
        }

        // ---- Job 8: translation export and import ---------------------------------------------

        static A_Core_TranslateExportImport Tool => Object.FindObjectOfType<A_Core_TranslateExportImport>();
        string TranslateFile(A_Core_LNG lng) => Path.Combine(DataFolder, "Translate", " A_Core_Translate_" + lng + ".csv");

        [Fact]
        public void ExportWritesEveryLanguageAndImportReadsOneBack()
        {
            StartMenu(0.1f);
            SO_TranslateData data = GameHost.GameData.Translate;
            data.MAIN_MENU[1].EN = "New game";
            data.MAIN_MENU[1].Name = "new game button";
            Tool.POEd_Export = true;
            EngineLoop.Step();
            int rows = data.MAIN_MENU.Count + data.SETTINGS.Count + data.LEADERBOARDS.Count + data.LOADING.Count
                + data.ENUMS.Count + data.GLOBALS.Count + data.MAIN_GAME.Count;
            foreach (A_Core_LNG lng in Enum.GetValues(typeof(A_Core_LNG)).Cast<A_Core_LNG>().Where(l => l < A_Core_LNG.NONE))
                Assert.Equal(rows, File.ReadAllLines(TranslateFile(lng)).Length);
            Assert.Contains("MAIN_MENU#1,New game,New game,new game button,", File.ReadAllLines(TranslateFile(A_Core_LNG.EN)));
            Assert.Contains("MAIN_MENU#1,,New game,new game button,", File.ReadAllLines(TranslateFile(A_Core_LNG.DE)));

            File.WriteAllText(TranslateFile(A_Core_LNG.DE),
                "term;translation;english;description;\n\nMAIN_MENU#1;Neues Spiel;New game;edited;\nSETTINGS#2;Lautstärke;;x;\n");
            Tool.IMPORT_LNG = A_Core_LNG.DE;
            Tool.POEd_Import = true;
            EngineLoop.Step();
            Assert.Equal(("Neues Spiel", "New game", "new game button"), (data.MAIN_MENU[1].DE, data.MAIN_MENU[1].EN, data.MAIN_MENU[1].Name));
            Assert.Equal("Lautstärke", data.SETTINGS[2].DE);
            Assert.Equal("Neues Spiel", Options.LANGUAGE.GetTranslate(A_Core_LNG_TYPE.MAIN_MENU, 1, A_Core_LNG.DE));
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }

        [Fact]
        public void EnglishImportAlsoSetsTheRowDescription()
        {
            StartMenu(0.1f);
            File.WriteAllText(TranslateFile(A_Core_LNG.EN), "LOADING#0;Loading...;;loading label;\n");
            Tool.IMPORT_LNG = A_Core_LNG.EN;
            Tool.POEd_Import = true;
            EngineLoop.Step();
            Assert.Equal(("Loading...", "loading label"), (GameHost.GameData.Translate.LOADING[0].EN, GameHost.GameData.Translate.LOADING[0].Name));
        }

        [Theory]
        [InlineData(A_Core_LNG.NONE)]
        [InlineData(A_Core_LNG.NumberOfTypes)]
        public void ImportOfNoLanguageIsRefused(A_Core_LNG lng)
        {
            StartMenu(0.1f);
            Tool.IMPORT_LNG = lng;
            Tool.POEd_Import = true;
            Assert.Contains("not suported LNG!!!", Log(EngineLoop.Step));
            Assert.False(Tool.POEd_Import);
            Assert.Equal(0, EngineLoop.ExceptionCount);
        }
    }
}
