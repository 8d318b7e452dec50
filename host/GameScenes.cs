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
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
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
            SceneManager.AddSceneBuilder(WorldScene, "World", () => BuildWorld(WorldScene));
            SceneManager.AddSceneBuilder(2, "World2", () => BuildWorld(2));
            SceneManager.AddSceneBuilder(DevZoneScene, "DevZone", () => BuildWorld(DevZoneScene));
            // The scenario and creative cards load the world scene of their own ID.
            foreach (int scenario in new[] { 4, 5, 7 }) SceneManager.AddSceneBuilder(scenario, "Scenario" + scenario, () => BuildWorld(scenario));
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

        // A button wired to its method as the inspector wires it, under the panel that shows it.
        static void Wire(Button button, UnityAction click, GameObject panel = null)
        {
            if (panel != null) button.transform.SetParent(panel.transform, false);
            UnityEventTools.AddVoidPersistentListener(button.onClick, click);
        }

        // The engine elements that a component's own UI and visuals are made of.
        static readonly Type[] ElementTypes = { typeof(Graphic), typeof(Selectable), typeof(RectTransform), typeof(Canvas), typeof(CanvasGroup),
            typeof(AudioSource), typeof(Animator), typeof(Animation), typeof(Light), typeof(Renderer), typeof(ParticleSystem) };

        // Gives each null GameObject and element field of the owner (and of the [Serializable] values
        // and rows it holds) an object of its own under parent, named after the field, as a scene holds
        // one element per field: a panel, a text, an image, a sound. A row's elements lie in the row's
        // first panel. Fields named in except stay null.
        static void Elements(object owner, Transform parent, params string[] except)
        {
            FieldInfo[] fields = Array.FindAll(owner.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Array.IndexOf(except, f.Name) < 0);
            foreach (FieldInfo f in fields)
                if (f.FieldType == typeof(GameObject) && (GameObject)f.GetValue(owner) == null) f.SetValue(owner, Add<Transform>(f.Name, parent).gameObject);
            if (!(owner is Component) && Array.Find(fields, f => f.FieldType == typeof(GameObject)) is FieldInfo panel) parent = ((GameObject)panel.GetValue(owner)).transform;
            foreach (FieldInfo f in fields)
            {
                object v = f.GetValue(owner);
                Type t = f.FieldType;
                if (v is UnityEngine.Object o ? o == null : v == null)
                {
                    if (Array.Exists(ElementTypes, e => e.IsAssignableFrom(t)) && !t.IsAbstract) f.SetValue(owner, new GameObject(f.Name).AddComponent(t).Parent(parent));
                }
                else if (v is IList rows && !(v is Array)) { foreach (object row in rows) if (Plain(row)) Elements(row, parent, except); }
                else if (Plain(v)) Elements(v, parent, except);
            }
        }
        static bool Plain(object v) => v != null && !(v is UnityEngine.Object) && v.GetType().IsClass && v.GetType().IsSerializable && v.GetType().Namespace != "UnityEngine" && !(v is string);
        static Component Parent(this Component c, Transform parent) { c.transform.SetParent(parent, false); return c; }

        // The fields that the game sets while it plays, which a scene leaves empty.
        static readonly string[] SetWhilePlaying = { "fromHelipad", "curZone", "VALUE", "Q_ME_WORLD_WP", "_root", "_prefab", "prefab", "go", "GO",
            "_targetPlayer", "_activeSupplyDrop", "_activeGoDay", "_activeGoNight", "_curActiveGo", "VehicleGO", "_rootMain", "Runtime_DS_Canvas720p", "Runtime_DS_Canvas900p" };

        // Gives every game component of the scene being built so far its own elements (see Elements).
        static void SceneElements()
        {
            Scene building = SceneManager.GetSceneAt(SceneManager.sceneCount - 1);
            foreach (MonoBehaviour c in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true))
                if (c.gameObject.scene == building && !(c.GetType().Namespace ?? "").StartsWith("UnityEngine")) Elements(c, c.transform, SetWhilePlaying);
        }

        // The scene's event system with the game's input module.
        static CustomStandaloneInputModule EventSystem() => Add<UnityEngine.EventSystems.EventSystem>("EventSystem").gameObject.AddComponent<CustomStandaloneInputModule>();

        static A_LoadingScreens LoadingScreens(Transform parent)
        {
            var screens = Add<A_LoadingScreens>("LoadingScreens", parent);
            screens.Variants = new List<Sprite>(GameData.GameSetup.GameLoadingArts);
            return screens;
        }
    }
}
