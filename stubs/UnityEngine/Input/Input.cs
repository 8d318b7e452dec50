// Stand-in for UnityEngine.Input (engine, not rebuilt): keys, virtual buttons, axes, mouse and joystick
// names as fed by the host. PressKey/PressButton hold for the current frame (down this frame) and are
// released by EndFrame, which the player loop calls at the end of each frame (so GetKeyUp/GetButtonUp are
// true in the following frame). Axes keep the value last set. Buttons are not mapped to keys (no input
// manager settings exist); the host presses either by name. An overlay that another program draws over
// the game (Steam's, stubs/Steamworks/SteamManager.cs) sees each key press first and keeps those it takes.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        private static readonly HashSet<string> buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static string[] joysticks = new string[0];

        public static Vector3 mousePosition { get; private set; }
        public static System.Predicate<KeyCode> OverlayTakes;

        // Feeding API (the host / tests).
        public static void PressKey(KeyCode key)
        {
            if (key == KeyCode.None || OverlayTakes != null && OverlayTakes(key)) return;
            keysDown.Add(key);
            Event e = new Event();
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6) { e.type = EventType.MouseDown; e.button = key - KeyCode.Mouse0; }
            else { e.type = EventType.KeyDown; e.keyCode = key; }
            e.mousePosition = new Vector2(mousePosition.x, Screen.height - mousePosition.y);
            Event.Queue(e);
        }
        public static void PressButton(string name) { if (!string.IsNullOrEmpty(name)) buttonsDown.Add(name); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetJoystickNames(params string[] names) { joysticks = names != null ? (string[])names.Clone() : new string[0]; }
        public static void SetMousePosition(Vector3 position) { mousePosition = position; }
        // A new run of the player: nothing pressed, no joystick, the mouse at the origin, no overlay.
        internal static void Reset()
        {
            keysDown.Clear(); keysUp.Clear(); buttonsDown.Clear(); buttonsUp.Clear(); axes.Clear();
            joysticks = new string[0]; mousePosition = Vector3.zero; OverlayTakes = null;
        }
        public static void EndFrame()
        {
            keysUp.Clear(); keysUp.UnionWith(keysDown); keysDown.Clear();
            buttonsUp.Clear(); buttonsUp.UnionWith(buttonsDown); buttonsDown.Clear();
        }

        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetButton(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => buttonsUp.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetMouseButton(int button) => keysDown.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => keysDown.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => keysUp.Contains(KeyCode.Mouse0 + button);
        public static bool anyKey => keysDown.Count > 0 || buttonsDown.Count > 0;
        public static bool anyKeyDown => keysDown.Count > 0 || buttonsDown.Count > 0;
        public static string[] GetJoystickNames() => (string[])joysticks.Clone();
    }
}
