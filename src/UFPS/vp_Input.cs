// The game's own half of vp_Input (the stock half stands in stubs/UFPS): the members the game added
// for its key rebind menu. SetSavedCustomButtons takes the bindings A_KeyRebind saves (a key of
// None keeps the default), GetCustomKeyCodeForButton gives a button's custom key (None when it has
// the default), CanCollide tells whether two buttons are used in the same context so a shared key
// would clash, and SetControlTypes switches between keyboard with mouse (0) and gamepad (1).
using System.Collections.Generic;
using UnityEngine;
using A_Core;

public static partial class vp_Input
{
    static readonly Dictionary<string, KeyCode> _customButtons = new Dictionary<string, KeyCode>();

    public static KeyCode GetCustomKeyCodeForButton(string button)
    {
        return button != null && _customButtons.TryGetValue(button, out KeyCode k) ? k : KeyCode.None;
    }

    public static void SetSavedCustomButtons(List<A_KeyRebindListAxis> axes, List<A_KeyRebindList> buttons)
    {
        _customButtons.Clear();
        Buttons.Clear();
        foreach (var b in m_DefaultButtons) Buttons[b.Key] = b.Value;
        Axes.Clear();
        foreach (var a in m_DefaultAxes) Axes[a.Key] = a.Value;

        if (buttons != null)
            foreach (A_KeyRebindList b in buttons)
                if (b != null && !string.IsNullOrEmpty(b.ButtonKey) && b.ButtonValue != KeyCode.None)
                    Buttons[b.ButtonKey] = _customButtons[b.ButtonKey] = b.ButtonValue;

        if (axes != null)
            foreach (A_KeyRebindListAxis a in axes)
            {
                if (a == null || string.IsNullOrEmpty(a.Name)) continue;
                Axes.TryGetValue(a.Name, out var keys);
                if (a.Positive != KeyCode.None) keys.positive = a.Positive;
                if (a.Negative != KeyCode.None) keys.negative = a.Negative;
                Axes[a.Name] = keys;
            }
    }

    // Buttons of one context (car, building, inventory, raft, or on foot) clash with each other;
    // Pause, Inventory, Map and the Special* buttons work everywhere and clash with all.
    public static bool CanCollide(string buttonA, string buttonB)
    {
        string a = Context(buttonA), b = Context(buttonB);
        return a == null || b == null || a == b;
    }

    static string Context(string button)
    {
        if (string.IsNullOrEmpty(button) || button == "Pause" || button == "Inventory" || button == "Map" || button.StartsWith("Special")) return null;
        foreach (string c in new[] { "Car", "Building", "Inv", "Ship" })
            if (button.StartsWith(c)) return c;
        return "";
    }

    public static void SetControlTypes(int type)
    {
        ControlType = type;
    }
}
