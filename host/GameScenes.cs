// The scenes of the game as the start builds them: scene 0 the main menu, the world scenes that
// A_Core_Loading loads (a world ID, or 3 for the dev zone) and the zone scenes that A_Core_GameBaseLogic
// adds. The builders list objects and components and set the references a scene file would hold;
// the engine stand-in's scene loading (SceneFill) gives the other serialized fields their blank values
// and points a field at the scene's one object of a type that the builder links (SceneFill.Link).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using A_Core;
using A_Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class GameScenes
    {
        public const int MenuScene = 0, WorldScene = 1, DevZoneScene = 3, ZoneScene = 10;

        // Registers the scenes and the game's assets, loads scene 0 and runs its first frame.
        public static void Start()
        {
            GameData.Register();
            SceneManager.AddSceneBuilder(MenuScene, "MainMenu", BuildMenu);
            SceneManager.AddSceneBuilder(WorldScene, "World", BuildWorld);
            SceneManager.AddSceneBuilder(2, "World2", BuildWorld);
            SceneManager.AddSceneBuilder(DevZoneScene, "DevZone", BuildWorld);
            // The scenario and creative cards load the world scene of their own ID.
            foreach (int scenario in new[] { 4, 5, 7 }) SceneManager.AddSceneBuilder(scenario, "Scenario" + scenario, BuildWorld);
            SceneManager.AddSceneBuilder(ZoneScene, "Zone", BuildZone);
            SceneManager.LoadScene(MenuScene);
            EngineLoop.Step();
        }

        static T Add<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        // The engine elements that a component's own UI and visuals are made of.
        static readonly Type[] ElementTypes = { typeof(Graphic), typeof(Selectable), typeof(RectTransform), typeof(Canvas), typeof(CanvasGroup),
            typeof(AudioSource), typeof(Animator), typeof(Animation), typeof(Light), typeof(Renderer), typeof(ParticleSystem) };

        // Gives each null GameObject and element field of the owner (and of the [Serializable] values
        // and rows it holds) an object of its own under parent, named after the field, as a scene holds
        // one element per field: a panel, a text, an image, a sound. Fields named in except stay null.
        static void Elements(object owner, Transform parent, params string[] except)
        {
            foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.IsInitOnly || Array.IndexOf(except, f.Name) >= 0) continue;
                object v = f.GetValue(owner);
                Type t = f.FieldType;
                if (v is UnityEngine.Object o ? o == null : v == null)
                {
                    if (t == typeof(GameObject)) f.SetValue(owner, Add<Transform>(f.Name, parent).gameObject);
                    else if (Array.Exists(ElementTypes, e => e.IsAssignableFrom(t)) && !t.IsAbstract) f.SetValue(owner, new GameObject(f.Name).AddComponent(t).Parent(parent));
                }
                else if (v is IList rows && !(v is Array)) { foreach (object row in rows) if (Plain(row)) Elements(row, parent, except); }
                else if (Plain(v)) Elements(v, parent, except);
            }
        }
        static bool Plain(object v) => v != null && !(v is UnityEngine.Object) && v.GetType().IsClass && v.GetType().IsSerializable && v.GetType().Namespace != "UnityEngine" && !(v is string);
        static Component Parent(this Component c, Transform parent) { c.transform.SetParent(parent, false); return c; }

        // Gives every game component of the scene being built its own elements (see Elements).
        static void SceneElements(params string[] except)
        {
            Scene building = SceneManager.GetSceneAt(SceneManager.sceneCount - 1);
            foreach (MonoBehaviour c in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true))
                if (c.gameObject.scene == building && !(c.GetType().Namespace ?? "").StartsWith("UnityEngine")) Elements(c, c.transform, except);
        }

        // The scene's event system with the game's input module.
        static CustomStandaloneInputModule EventSystem() => Add<UnityEngine.EventSystems.EventSystem>("EventSystem").gameObject.AddComponent<CustomStandaloneInputModule>();

        static A_LoadingScreens LoadingScreens(Transform parent)
        {
            var screens = Add<A_LoadingScreens>("LoadingScreens", parent);
            screens.Variants = new List<Sprite>(GameData.GameSetup.GameLoadingArts);
            return screens;
        }

        static A_UI_Slider Slider(A_Core_Options options, A_UI_SliderType type, int max)
        {
            var s = Add<A_UI_Slider>("Slider " + type, options.transform);
            s.TYPE = type;
            s.MaxValue = max;
            s.WholeNumber = type != A_UI_SliderType.FOG_DISTANCE && type != A_UI_SliderType.MOUSE_SENSITIVITY;
            s.OPTIONS = options;
            s.SLIDER = s.gameObject.AddComponent<Slider>();
            s.SLIDER.maxValue = max;
            return s;
        }

        static A_Core_LB_Data Board(A_Core_Options options, SteamLeaderBoard type, bool week)
        {
            var d = Add<A_Core_LB_Data>("Leaderboard " + type, options.transform);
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
            foreach (string button in new[] { "Attack", "Jump", "Crouch", "Run", "Interact", "PrimaryAction", "SecondaryAction", "Inventory", "Map", "Pause" })
            {
                var row = Add<A_KeyBindButton>("Rebind " + button, options.KEY_REBIND.transform);
                row.KEY_REBIND = options.KEY_REBIND;
                row.KeyName = button;
                row.DefaultKey = vp_Input.Buttons[button];
                options.KEY_REBIND.UI_REBINDS_BUTTONS.Add(row);
            }
            // The tutorial pop-up, with its panel, lives on the core object too.
            options.TUTORIAL = Add<A_Tutorial>("Tutorial", core);
            options.TUTORIAL.OPTIONS = options;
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

            options.UI_MASTER_VOLUME = Slider(options, A_UI_SliderType.MASTER_VOLUME, 100);
            options.UI_MUSIC_VOLUME = Slider(options, A_UI_SliderType.MUSIC_VOLUME, 100);
            options.UI_AMBIENT_VOLUME = Slider(options, A_UI_SliderType.AMBIENT_VOLUME, 100);
            options.UI_MouseSensitivity = Slider(options, A_UI_SliderType.MOUSE_SENSITIVITY, 10);
            options.UI_MouseSensitivityZOOM = Slider(options, A_UI_SliderType.MOUSE_SENSITIVITY, 10);
            options.UI_LANGUAGE = Slider(options, A_UI_SliderType.LANGUAGE, (int)A_Core_LNG.NONE - 1);
            options.UI_HOURS_FORMAT = Slider(options, A_UI_SliderType.HOURS_FORMAT, 1);
            options.UI_ModifyFOV = Slider(options, A_UI_SliderType.FOV, 25);
            options.UI_GRAPHIC = Slider(options, A_UI_SliderType.GRAPHIC, 3);
            options.UI_SHADOWS = Slider(options, A_UI_SliderType.SHADOWS, 2);
            options.UI_WATER = Slider(options, A_UI_SliderType.WATER, 1);
            options.UI_UNDERWATER = Slider(options, A_UI_SliderType.WATER, 1);
            options.UI_ANTIALIASING = Slider(options, A_UI_SliderType.ANTIALIAING, 2);
            options.UI_FogDistance = Slider(options, A_UI_SliderType.FOG_DISTANCE, 1);
            options.UI_CONTROLS = Slider(options, A_UI_SliderType.CONTROL_METHOD, 5);
            // The settings open on their first page.
            options.LAST_SELECTED = options.ST_GENERAL = new GameObject("Settings General");
            options.UI_CONTROLS_CONTAINERS = new List<GameObject>();
            options.UI_CONTROLS_CONTAINERS_NORMAL_HAND = new List<GameObject>();
            for (int i = 0; i < (int)A_Core_Logic.Controllers.NumberOfTypes; i++)
            {
                options.UI_CONTROLS_CONTAINERS.Add(new GameObject("Controls " + (A_Core_Logic.Controllers)i));
                options.UI_CONTROLS_CONTAINERS_NORMAL_HAND.Add(new GameObject("Controls right hand " + (A_Core_Logic.Controllers)i));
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
            foreach (int id in new[] { 4, 5, 7 })
            {
                var card = Add<A_Core_ScenarioPanel>("Scenario " + id, menu.transform);
                card.ScenarioID = id;
                card.MAIN_MENU = menu;
            }
            // A button prompt (the action key, with its rebound name for the keyboard).
            var prompt = Add<A_Core_InpurGetControllerIcon>("Prompt Action", menu.transform);
            prompt.OPTIONS = options;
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
            options.CAMERA = camera;
            SceneElements();
            // The question a new game over a save asks, hidden until then.
            menu.AnySaveExist_GO.SetActive(false);
        }
    }
}
