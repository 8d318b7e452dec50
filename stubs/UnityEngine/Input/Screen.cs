// Stand-in for UnityEngine's Screen, Resolution, Cursor, CursorLockMode and CursorMode (engine, not
// rebuilt): one window on one monitor whose modes are a fixed list of common resolutions at 60 Hz
// (1920 x 1080 by default); SetResolution changes the window and, in full screen, the monitor's mode.
// The cursor keeps what is set and shows nothing.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        private static readonly int[,] modes = { { 1280, 720 }, { 1366, 768 }, { 1600, 900 }, { 1920, 1080 }, { 2560, 1440 }, { 3840, 2160 } };
        private static Resolution monitor = new Resolution { width = 1920, height = 1080, refreshRate = 60 };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution => monitor;
        public static Resolution[] resolutions
        {
            get
            {
                Resolution[] r = new Resolution[modes.GetLength(0)];
                for (int i = 0; i < r.Length; i++) r[i] = new Resolution { width = modes[i, 0], height = modes[i, 1], refreshRate = 60 };
                return r;
            }
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
            if (fullscreen) monitor = new Resolution { width = width, height = height, refreshRate = preferredRefreshRate > 0 ? preferredRefreshRate : monitor.refreshRate };
        }
        public static void SetResolution(int width, int height, bool fullscreen) => SetResolution(width, height, fullscreen, 0);
        // A new run of the player on the same monitor.
        internal static void Reset()
        {
            monitor = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
            SetResolution(1920, 1080, true);
            Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }
    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }
}
