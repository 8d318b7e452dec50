// The menu scene (scene 0): the core object that lives on through every scene (options, saved vars,
// loading, language, key rebinding, Steam client, settings sliders, leaderboard panels, tutorial) and
// the menu with its scenario cards.
using System;
using System.Collections.Generic;
using System.Linq;
using A_Core;
using A_Game;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class GameScenes
    {
        // A settings slider named as the options' field that holds it, its changes wired to A_UI_Slider.Change.
        static A_UI_Slider Slider(A_Core_Options options, string name, A_UI_SliderType type, int max)
        {
            var s = Add<A_UI_Slider>(name, options.transform);
            s.TYPE = type;
            s.MaxValue = max;
            s.WholeNumber = type != A_UI_SliderType.FOG_DISTANCE && type != A_UI_SliderType.MOUSE_SENSITIVITY;
            s.OPTIONS = options;
            s.SLIDER = s.gameObject.AddComponent<Slider>();
            s.SLIDER.maxValue = max;
            UnityEventTools.AddVoidPersistentListener(s.SLIDER.onValueChanged, s.Change);
            return s;
        }

        // A pad's steps along a line of controls: each to the one before and after it, up and down (or
        // left and right, across); its other steps are kept.
        static void Link(bool across, params Selectable[] line)
        {
            for (int i = 0; i < line.Length; i++)
            {
                Navigation n = line[i].navigation;
                Selectable before = i > 0 ? line[i - 1] : null, after = i < line.Length - 1 ? line[i + 1] : null;
                if (across) { n.selectOnLeft = before; n.selectOnRight = after; }
                else { n.selectOnUp = before; n.selectOnDown = after; }
                line[i].navigation = n;
            }
        }

        static A_Core_LB_Data Board(A_Core_Options options, SteamLeaderBoard type, bool week)
        {
            var d = Add<A_Core_LB_Data>("Leaderboard" + type, options.transform);
            d.LB_WEEK_TYPE = type;
            d.itsWeekTOP = week;
            for (int i = 0; i < 10; i++) d.VALUES.Add(new A_Core_LB_Vars());
            return d;
        }

        static void BuildMenu()
        {
            // The menu's systems, each one object that the menu's fields of its type point at.
            SceneFill.Link = new HashSet<Type> { typeof(A_Core_Options), typeof(A_Core_SavedVars), typeof(A_Core_Loading), typeof(A_Core_Language),
                typeof(A_KeyRebind), typeof(A_Tutorial), typeof(A_Core_Client), typeof(A_Core_SteamStatsAndAchievements), typeof(A_Core_SteamLeaderboards),
                typeof(A_Core_SteamAccData), typeof(A_Core_MainMenu), typeof(A_Core_MainMenu_UI) };
            // The core object that lives on through every scene (A_Core_Options keeps its root).
            var options = Add<A_Core_Options>("A_Core");
            Transform core = options.transform;
            options.GAME_SETUP = GameData.GameSetup;
            options.SAVED_VARS = Add<A_Core_SavedVars>("SavedVars", core);
            options.SAVED_VARS.OPTIONS = options;
            options.LOADING = Add<A_Core_Loading>("Loading", core);
            options.LOADING.OPTIONS = options;
            options.LOADING.LOADING_SCREENS = LoadingScreens(options.LOADING.transform);
            options.LANGUAGE = Add<A_Core_Language>("Language", core);
            options.LANGUAGE.DATA = GameData.Translate;
            options.LANGUAGE.DATA_ITEMS = GameData.TranslateItems;
            options.KEY_REBIND = Add<A_KeyRebind>("KeyRebind", core);
            options.KEY_REBIND.SAVE = options.SAVED_VARS;
            // Its rows: buttons of the game's saved bindings, each showing its stock key.
            foreach (var (button, key) in new[] { ("Attack", KeyCode.Mouse0), ("Jump", KeyCode.Space), ("Crouch", KeyCode.C), ("Run", KeyCode.LeftShift),
                ("PrimaryAction", KeyCode.E), ("SecondaryAction", KeyCode.F), ("Inventory", KeyCode.Tab), ("Map", KeyCode.M), ("Pause", KeyCode.Escape) })
            {
                var row = Add<A_KeyBindButton>("Rebind" + button, options.KEY_REBIND.transform);
                row.KEY_REBIND = options.KEY_REBIND;
                row.KeyName = button;
                row.DefaultKey = key;
                options.KEY_REBIND.UI_REBINDS_BUTTONS.Add(row);
            }
            // The tutorial pop-up, with its panel and the game's tutorials, lives on the core object too.
            options.TUTORIAL = Add<A_Tutorial>("Tutorial", core);
            options.TUTORIAL.OPTIONS = options;
            options.TUTORIAL._allTutorials.AddRange(GameData.Tutorials);
            options.TUTORIAL.CONTAINER = Add<RectTransform>("TutorialPanel", options.TUTORIAL.transform).gameObject;
            options.TUTORIAL.CONTAINER.SetActive(false);
            options.TUTORIAL.TutorialTitle = Add<Text>("Title", options.TUTORIAL.CONTAINER.transform);
            options.TUTORIAL.TutorialDescription = Add<Text>("Description", options.TUTORIAL.CONTAINER.transform);
            var client = Add<A_Core_Client>("SteamClient", core);
            client.STATandACHI = client.gameObject.AddComponent<A_Core_SteamStatsAndAchievements>();
            client.STEM_LB = client.gameObject.AddComponent<A_Core_SteamLeaderboards>();
            client.gameObject.AddComponent<A_Core_SteamAccData>();
            client.gameObject.AddComponent<SteamScript>();
            // Ticked in the scene: the boards are found and downloaded on the first frame, so their
            // handles are known to the uploads.
            client.STEM_LB.Load = true;

            options.UI_MASTER_VOLUME = Slider(options, "UI_MASTER_VOLUME", A_UI_SliderType.MASTER_VOLUME, 100);
            options.UI_MUSIC_VOLUME = Slider(options, "UI_MUSIC_VOLUME", A_UI_SliderType.MUSIC_VOLUME, 100);
            options.UI_AMBIENT_VOLUME = Slider(options, "UI_AMBIENT_VOLUME", A_UI_SliderType.AMBIENT_VOLUME, 100);
            options.UI_MouseSensitivity = Slider(options, "UI_MouseSensitivity", A_UI_SliderType.MOUSE_SENSITIVITY, 10);
            options.UI_MouseSensitivityZOOM = Slider(options, "UI_MouseSensitivityZOOM", A_UI_SliderType.MOUSE_SENSITIVITY, 10);
            options.UI_LANGUAGE = Slider(options, "UI_LANGUAGE", A_UI_SliderType.LANGUAGE, (int)A_Core_LNG.NONE - 1);
            options.UI_HOURS_FORMAT = Slider(options, "UI_HOURS_FORMAT", A_UI_SliderType.HOURS_FORMAT, 1);
            options.UI_ModifyFOV = Slider(options, "UI_ModifyFOV", A_UI_SliderType.FOV, 25);
            options.UI_GRAPHIC = Slider(options, "UI_GRAPHIC", A_UI_SliderType.GRAPHIC, 3);
            options.UI_SHADOWS = Slider(options, "UI_SHADOWS", A_UI_SliderType.SHADOWS, 2);
            options.UI_WATER = Slider(options, "UI_WATER", A_UI_SliderType.WATER, 1);
            options.UI_UNDERWATER = Slider(options, "UI_UNDERWATER", A_UI_SliderType.WATER, 1);
            options.UI_ANTIALIASING = Slider(options, "UI_ANTIALIASING", A_UI_SliderType.ANTIALIAING, 2);
            options.UI_FogDistance = Slider(options, "UI_FogDistance", A_UI_SliderType.FOG_DISTANCE, 1);
            options.UI_CONTROLS = Slider(options, "UI_CONTROLS", A_UI_SliderType.CONTROL_METHOD, 5);
            // Each settings page selects its first slider, the leaderboards their friends toggle.
            options.SETTINGS_DEFAULT_SELECTED = options.ST_GENERAL_DEFAULT_SELECT = options.UI_MASTER_VOLUME.SLIDER;
            options.ST_GENERAL2_DEFAULT_SELECT = options.UI_LANGUAGE.SLIDER;
            options.ST_GRAPHICS_DEFAULT_SELECT = options.UI_GRAPHIC.SLIDER;
            options.ST_CONTROLS_DEFAULT_SELECT = options.UI_CONTROLS.SLIDER;
            options.LB_DEFAULT_SELECTED = options.LB_ONLY_FRIEND = Add<Toggle>("LB_ONLY_FRIEND", core);
            // The settings open on their first page.
            options.LAST_SELECTED = options.ST_GENERAL = new GameObject("ST_GENERAL");
            options.UI_CONTROLS_CONTAINERS = new List<GameObject>();
            options.UI_CONTROLS_CONTAINERS_NORMAL_HAND = new List<GameObject>();
            for (int i = 0; i < (int)A_Core_Logic.Controllers.NumberOfTypes; i++)
            {
                options.UI_CONTROLS_CONTAINERS.Add(new GameObject("Controls" + (A_Core_Logic.Controllers)i));
                options.UI_CONTROLS_CONTAINERS_NORMAL_HAND.Add(new GameObject("ControlsRightHand" + (A_Core_Logic.Controllers)i));
            }

            options.LB_SURVIVE_Data_Week = Board(options, SteamLeaderBoard.STAT_WEEK_SURVIVE_DAYS, true);
            options.LB_SURVIVE_Data = Board(options, SteamLeaderBoard.STAT_SURVIVE_DAYS_GLOBAL, false);
            options.LB_COINS_Data_Week = Board(options, SteamLeaderBoard.STAT_WEEK_GET_COINS, true);
            options.LB_COINS_Data = Board(options, SteamLeaderBoard.STAT_GET_COINS_GLOBAL, false);
            options.LB_ANIMALS_Data_Week = Board(options, SteamLeaderBoard.STAT_WEEK_KILL_ANIMALS, true);
            options.LB_ANIMALS_Data = Board(options, SteamLeaderBoard.STAT_KILL_ANIMALS_GLOBAL, false);
            options.LB_TREE_Data_Week = Board(options, SteamLeaderBoard.STAT_WEEK_CUT_TREES, true);
            options.LB_TREE_Data = Board(options, SteamLeaderBoard.STAT_CUT_TREES_GLOBAL, false);

            // The menu itself, left behind when a world loads.
            var menu = Add<A_Core_MainMenu>("MainMenu");
            menu.OPTIONS = options;
            menu.STEAM = client;
            menu.UI = menu.gameObject.AddComponent<A_Core_MainMenu_UI>();
            client.MAIN_MENU = menu;
            menu.InputModule = EventSystem();
            options.MAIN_MENU = menu;
            // The question a new game over a save asks: its texts, and its yes (a new game) and no (back to the menu).
            menu.AnySaveExist_GO = Add<RectTransform>("AnySaveExist_GO", menu.transform).gameObject;
            menu.UI.LNG_ANY_SAVE_EXIST = Add<Text>("LNG_ANY_SAVE_EXIST", menu.AnySaveExist_GO.transform);
            menu.UI.LNG_ANY_SAVE_EXIST_DES = Add<Text>("LNG_ANY_SAVE_EXIST_DES", menu.AnySaveExist_GO.transform);
            menu.ClickStartGameButtonWhenAnySaveGameExist = new A_Game_UIEvent();
            var yes = Add<Button>("Yes", menu.AnySaveExist_GO.transform);
            var no = Add<Button>("No", menu.AnySaveExist_GO.transform);
            foreach (int id in new[] { 4, 5, 7 })
            {
                var card = Add<A_Core_ScenarioPanel>("Scenario" + id, menu.transform);
                card.ScenarioID = id;
                card.MAIN_MENU = menu;
                // The button that a section selects when it opens: the scenario's new game, the first creative world's.
                if (id == 7) menu.UI.S1_MAIN_BTN = card.UI_BTN_NewGame = Add<Button>("UI_BTN_NewGame", card.transform);
                if (id == 4) menu.UI.S2_MAIN_BTN = card.UI_BTN_NewGame = Add<Button>("UI_BTN_NewGame", card.transform);
            }
            // A button prompt (the action key, with its rebound name for the keyboard), with an icon for each pad and key.
            var prompt = Add<A_Core_InpurGetControllerIcon>("PromptAction", menu.transform);
            prompt.OPTIONS = options;
            foreach (System.Reflection.FieldInfo f in typeof(A_Core_InpurGetControllerIcon).GetFields())
                if (f.FieldType == typeof(Sprite)) f.SetValue(prompt, GameData.Placeholder(f.Name));
            prompt.BUTTON_TYPE = A_Core_Logic.ControllersIcons.ACTION;
            prompt._checkCustomKeys = true;
            prompt._customNamespace = "PrimaryAction";
            // The translation tool, writing and reading its CSV files in a folder of the save folder.
            var translate = Add<A_Core_TranslateExportImport>("TranslateExportImport", core);
            translate.DATA = GameData.Translate;
            translate._path = System.IO.Path.Combine(Application.persistentDataPath, "Translate").TrimStart('/');
            System.IO.Directory.CreateDirectory("/" + translate._path);
            var camera = Add<Camera>("Main Camera");
            camera.tag = "MainCamera";
            camera.gameObject.AddComponent<AudioListener>();
            options.CAMERA = camera;
            // The pause menu selects its resume button first.
            options.PAUSE_DEFAULT_SELECTED = options.BTN_RESUME = Add<Button>("BTN_RESUME", core);
            SceneElements();
            // The menu's buttons, each under the panel that shows it and wired to its method.
            Wire(menu.UI.BACK_BTN, menu.BTN_BackGlobalBtnClick);
            GameObject main = menu.UI.UI_MAIN_MENU;
            Wire(menu.UI.MM_MAIN_BTN, menu.BTN_MainBtnClick, main);
            Wire(menu.UI.MM_CONTINUE_BTN, menu.BTN_ContinueBtnClick, main);
            Wire(menu.UI.MM_OPTIONS_BTN, menu.BTN_OptionsBtnClick, main);
            Wire(menu.UI.MM_LEADERBOARDS_BTN, menu.BTN_LeaderbosradsBtnClick, main);
            Wire(menu.UI.MM_QUIT, menu.BTN_ExitGameBtnClick, main);
            // The way into each section.
            var scenarios = Add<Button>("BTN_SCENARIO");
            var creative = Add<Button>("BTN_CREATIVE");
            Wire(scenarios, menu.BTN_ScenarioSelect, main);
            Wire(creative, menu.BTN_CreativeModeSelect, main);
            // A pad steps up and down through the main buttons shown.
            Link(false, menu.UI.MM_CONTINUE_BTN, menu.UI.MM_MAIN_BTN, scenarios, creative, menu.UI.MM_OPTIONS_BTN, menu.UI.MM_LEADERBOARDS_BTN, menu.UI.MM_QUIT);
            // The social links, each opening Steam's overlay on its page.
            Wire(Add<Button>("BTN_INSTAGRAM"), menu.ClickInstagram, main);
            Wire(Add<Button>("BTN_TWITTER"), menu.ClickTwitter, main);
            Wire(Add<Button>("BTN_FACEBOOK"), menu.ClickFacebook, main);
            // Each section's cards: the scenario (7) and the two creative worlds (4 and 5, side by side), a
            // pad stepping from each card's new game down to its continue.
            A_Core_ScenarioPanel[] cards = menu.GetComponentsInChildren<A_Core_ScenarioPanel>();
            foreach (A_Core_ScenarioPanel card in cards)
            {
                card.transform.SetParent((card.ScenarioID == 7 ? menu.UI.UI_SECTION_1 : menu.UI.UI_SECTION_2).transform, false);
                Wire(card.UI_BTN_NewGame, card.BTN_ScenarioNewGame);
                Wire(card.UI_BTN_Continue, card.BTN_ScenarioContinue);
                Link(false, card.UI_BTN_NewGame, card.UI_BTN_Continue);
            }
            Link(true, cards[0].UI_BTN_NewGame, cards[1].UI_BTN_NewGame);
            Link(true, cards[0].UI_BTN_Continue, cards[1].UI_BTN_Continue);
            Wire(menu.DEVZONE_BTN.AddComponent<Button>(), menu.BTN_DevZoneBtnClick);
            // The question's yes and no, side by side.
            Link(true, yes, no);
            UnityEventTools.AddVoidPersistentListener(yes.onClick, menu.RealyStartNewGame);
            UnityEventTools.AddBoolPersistentListener(no.onClick, menu.AnySaveExist_GO.SetActive, false);
            UnityEventTools.AddVoidPersistentListener(no.onClick, menu.UI.MM_MAIN_BTN.Select);
            UnityEventTools.AddBoolPersistentListener(menu.ClickStartGameButtonWhenAnySaveGameExist, menu.AnySaveExist_GO.SetActive, true);
            UnityEventTools.AddVoidPersistentListener(menu.ClickStartGameButtonWhenAnySaveGameExist, no.Select);
            // The options' screens, hidden until opened: the pause menu with its buttons, the settings and
            // the leaderboards.
            foreach (GameObject screen in new[] { options.PAUSE_CONTAINER, options.SETTINGS_CONTAINER, options.LB_CONTAINER })
            {
                screen.transform.SetParent(options.OPTIONS_UI.transform, false);
                screen.SetActive(false);
            }
            GameObject pause = options.PAUSE_CONTAINER;
            Wire(options.BTN_RESUME, options.BTN_Resume, pause);
            Wire(options.BTN_SAVE_GAME, options.BTN_Save, pause);
            Wire(options.BTN_QUIT_TO_MENU, options.BTN_BackToMainMenuBtnClick, pause);
            Wire(options.BTN_QUIT_TO_DESKTOP, options.BTN_Exit, pause);
            var settings = Add<Button>("BTN_SETTINGS");
            var leaderboards = Add<Button>("BTN_LEADERBOARDS");
            Wire(settings, options.BTN_OpenSettings, pause);
            Wire(leaderboards, options.BTN_Leaderboards, pause);
            // A pad steps through them in the menu's order (the game itself links resume and quit to desktop
            // round when the pause shows), and across from resume to the mute and hide toggles.
            Link(false, options.BTN_RESUME, options.BTN_SAVE_GAME, settings, leaderboards, options.BTN_QUIT_TO_MENU, options.BTN_QUIT_TO_DESKTOP);
            Link(true, options.BTN_RESUME, options.UI_PAUSE_MUTE, options.UI_PAUSE_HIDE_UI);
            options.OPTIONS_UI.SetActive(false);
            // Each settings toggle and the resolution list, wired to their methods.
            foreach (var (toggle, changed) in new (Toggle, UnityAction)[] { (options.UI_INVERT_MOUSE, options.INVERT_MOUSEChanged),
                (options.UI_GENERAL_MUTE, options.MuteGeneralChanged), (options.UI_PAUSE_MUTE, options.MutePauseChanged), (options.UI_VOICE, options.VoiceChanged),
                (options.UI_SHOW_FPS, options.ShowFPSChanged), (options.UI_HIDE_UI, options.HideUIChanged), (options.UI_PAUSE_HIDE_UI, options.HideUIPauseChanged),
                (options.UI_MuteHeadBob, options.MuteHeadBobChanged), (options.UI_VSYNC, options.VsyncChanged), (options.UI_HDR, options.HDRChanged),
                (options.UI_BLOOM, options.BLOOMChanged), (options.UI_HW_CURSOR, options.HW_CURSORChanged), (options.UI_FULL_SCREEN, options.FULL_SCREENChanged),
                (options.LB_ONLY_FRIEND, options.ToogleOnlyAroundMeChange) })
                UnityEventTools.AddVoidPersistentListener(toggle.onValueChanged, changed);
            UnityEventTools.AddVoidPersistentListener(options.UI_RESOLUTION.onValueChanged, options.RESOLUTIONChanged);
            // The resolution list puts its opened list on the UI's sorting layer when clicked.
            var click = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
            UnityEventTools.AddVoidPersistentListener(click.callback, options.UI_RESOLUTION.gameObject.AddComponent<DropDownFix>().OnDropDownClicked);
            options.UI_RESOLUTION.gameObject.AddComponent<EventTrigger>().triggers.Add(click);
            // The settings' pages, each with the controls it shows, and the buttons that page through them
            // and go back (a pad steps down each page's controls to the next and back buttons); the pause
            // menu's own mute and hide toggles.
            var next = Add<Button>("BTN_NEXT_SETTINGS");
            var back = Add<Button>("BTN_BACK_SETTINGS");
            foreach (var (page, controls) in new (GameObject, Component[])[] {
                (options.ST_GENERAL, new Component[] { options.UI_MASTER_VOLUME, options.UI_MUSIC_VOLUME, options.UI_AMBIENT_VOLUME, options.UI_MouseSensitivity,
                    options.UI_MouseSensitivityZOOM, options.UI_INVERT_MOUSE, options.UI_GENERAL_MUTE, options.UI_VOICE }),
                (options.ST_GENERAL2, new Component[] { options.UI_LANGUAGE, options.UI_SHOW_FPS, options.UI_HIDE_UI, options.UI_MuteHeadBob, options.UI_HOURS_FORMAT,
                    options.UI_ModifyFOV }),
                (options.ST_GRAPHICS, new Component[] { options.UI_GRAPHIC, options.UI_SHADOWS, options.UI_WATER, options.UI_UNDERWATER, options.UI_ANTIALIASING,
                    options.UI_VSYNC, options.UI_HDR, options.UI_BLOOM, options.UI_HW_CURSOR, options.UI_FogDistance, options.UI_RESOLUTION, options.UI_FULL_SCREEN }),
                (options.ST_CONTROLS, new Component[] { options.UI_CONTROLS }),
                (options.ST_CREDITS, new Component[] { options.ST_CREDITS_DEFAULT_SELECT }) })
            {
                page.transform.SetParent(options.SETTINGS_CONTAINER.transform, false);
                foreach (Component control in controls) control.transform.SetParent(page.transform, false);
                Link(false, controls.Select(c => c.GetComponent<Selectable>()).Append(next).Append(back).ToArray());
            }
            foreach (Toggle toggle in new[] { options.UI_PAUSE_MUTE, options.UI_PAUSE_HIDE_UI }) toggle.transform.SetParent(options.PAUSE_CONTAINER.transform, false);
            foreach (GameObject controls in options.UI_CONTROLS_CONTAINERS.Concat(options.UI_CONTROLS_CONTAINERS_NORMAL_HAND))
                controls.transform.SetParent(options.ST_CONTROLS.transform, false);
            Wire(next, options.BTN_NextSettings, options.SETTINGS_CONTAINER);
            Wire(Add<Button>("BTN_PREV_SETTINGS"), options.BTN_PrevSettings, options.SETTINGS_CONTAINER);
            Wire(back, options.BTN_Back, options.SETTINGS_CONTAINER);
            // The key rebind page, in the keyboard's controls: the keyboard's layout with the way to the
            // custom bindings, and those (hidden until shown): a row per binding, clicked to rebind it, with
            // its delete, and the buttons that save them, set them all to default and go back.
            A_KeyRebind rebind = options.KEY_REBIND;
            rebind.UI_KEYBOARD.transform.SetParent(options.UI_CONTROLS_CONTAINERS[(int)A_Core_Logic.Controllers.KEYBOARD].transform, false);
            rebind.UI_CUSTOM_BIND.transform.SetParent(rebind.UI_KEYBOARD.transform.parent, false);
            Wire(Add<Button>("BTN_CUSTOM_BIND"), rebind.ClickShowCustomBind, rebind.UI_KEYBOARD);
            foreach (A_KeyBindButton row in rebind.UI_REBINDS_BUTTONS)
            {
                row.transform.SetParent(rebind.UI_CUSTOM_BIND.transform, false);
                Wire(row.gameObject.AddComponent<Button>(), row.StartRebind);
                Wire(Add<Button>("Delete", row.transform), row.DeleteKey);
            }
            Wire(Add<Button>("BTN_SAVE_KEYS"), rebind.ClickSaveKeybindData, rebind.UI_CUSTOM_BIND);
            Wire(Add<Button>("BTN_DEFAULT_KEYS"), rebind.ClickSetAllToDefault, rebind.UI_CUSTOM_BIND);
            Wire(Add<Button>("BTN_KEYBOARD"), rebind.ClickShowKeyboard, rebind.UI_CUSTOM_BIND);
            rebind.UI_CUSTOM_BIND.SetActive(false);
            // The leaderboards' pages, each board on its own with its own row's texts in the row's container,
            // the friends toggle and loading mark, and the buttons that page through them and close them.
            foreach (var (page, board) in new[] { (options.LB_SURVIVE_WEEK, options.LB_SURVIVE_Data_Week), (options.LB_SURVIVE, options.LB_SURVIVE_Data),
                (options.LB_COINS_WEEK, options.LB_COINS_Data_Week), (options.LB_COINS, options.LB_COINS_Data), (options.LB_ANIMALS_WEEK, options.LB_ANIMALS_Data_Week),
                (options.LB_ANIMALS, options.LB_ANIMALS_Data), (options.LB_TREE_WEEK, options.LB_TREE_Data_Week), (options.LB_TREE, options.LB_TREE_Data) })
            {
                page.transform.SetParent(options.LB_CONTAINER.transform, false);
                board.transform.SetParent(page.transform, false);
                foreach (Text own in new[] { board.PlayerN, board.PlayerName, board.PlayerScore, board.PlayerBonus }) own.transform.SetParent(board.PlayerContainer.transform, false);
            }
            foreach (GameObject part in new[] { options.LB_PERSONAL, options.LB_ONLY_FRIEND.gameObject, options.LB_LOADING })
                part.transform.SetParent(options.LB_CONTAINER.transform, false);
            Under(options.LB_PERSONAL, options, "LNG_LB_PERSONAL", "LNG_LB_P_", "PD_");
            Wire(Add<Button>("BTN_NEXT_LEADERBOARDS"), options.BTN_NextLeaderboards, options.LB_CONTAINER);
            Wire(Add<Button>("BTN_PREV_LEADERBOARDS"), options.BTN_PrevLeaderboards, options.LB_CONTAINER);
            Wire(Add<Button>("BTN_CLOSE_LEADERBOARDS"), options.BTN_CloseLeaderboards, options.LB_CONTAINER);
            // The question is hidden until a new game over a save asks it.
            menu.AnySaveExist_GO.SetActive(false);
        }
    }
}
