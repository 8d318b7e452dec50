// Stand-in for the UFPS asset's input layer (third-party, not in this repository): button and axis
// names mapped to keys (a default table for the names the game and these stand-ins use), answered
// through UnityEngine.Input.GetKey/GetKeyDown, or through Input.GetButton*/GetAxisRaw under the same
// name. ControlType 1 (a gamepad, no mouse) ignores mouse keys. The game's own members (custom key
// bindings from its rebind menu, CanCollide, SetControlTypes) are the other half of this partial
// class, in src/UFPS/vp_Input.cs; a custom binding replaces the key in Buttons/Axes.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class vp_Input
{
    public static int ControlType;

    static readonly Dictionary<string, KeyCode> m_DefaultButtons = new Dictionary<string, KeyCode>
    {
        { "Attack", KeyCode.Mouse0 }, { "Zoom", KeyCode.Mouse1 }, { "Reload", KeyCode.R }, { "Jump", KeyCode.Space },
        { "Crouch", KeyCode.C }, { "Run", KeyCode.LeftShift }, { "RunAlt", KeyCode.RightShift }, { "Interact", KeyCode.E },
        { "PrimaryAction", KeyCode.E }, { "SecondaryAction", KeyCode.F }, { "Pause", KeyCode.Escape }, { "Inventory", KeyCode.Tab },
        { "Map", KeyCode.M }, { "SetNextWeapon", KeyCode.Period }, { "SetPrevWeapon", KeyCode.Comma }, { "ClearWeapon", KeyCode.Backspace },
        { "SetWeapon1", KeyCode.Alpha1 }, { "SetWeapon2", KeyCode.Alpha2 }, { "SetWeapon3", KeyCode.Alpha3 }, { "SetWeapon4", KeyCode.Alpha4 },
        { "SetWeapon5", KeyCode.Alpha5 }, { "SetWeapon6", KeyCode.Alpha6 }, { "SetWeapon7", KeyCode.Alpha7 }, { "SetWeapon8", KeyCode.Alpha8 },
        { "SetWeapon9", KeyCode.Alpha9 }, { "SetWeapon10", KeyCode.Alpha0 },
        { "InvPrimary", KeyCode.Mouse0 }, { "InvSecondary", KeyCode.Mouse1 }, { "InvSecondary2", KeyCode.Mouse2 }, { "InvSecondary3", KeyCode.Q },
        { "BuildingPlace", KeyCode.Mouse0 }, { "BuildingRemove", KeyCode.Mouse1 }, { "BuildingCleanHands", KeyCode.G },
        { "BuildingNextElement", KeyCode.RightBracket }, { "BuildingPrevElement", KeyCode.LeftBracket },
        { "BuildingCategoryUp", KeyCode.PageUp }, { "BuildingCategoryDown", KeyCode.PageDown },
        { "SpecialForceGamepad", KeyCode.F11 }, { "SpecialHideUI", KeyCode.F10 },
        { "CarRadioOn", KeyCode.N }, { "CarRadioOff", KeyCode.B }, { "CarRadioStationUp", KeyCode.Period }, { "CarRadioStationDown", KeyCode.Comma },
        { "CarRadioVolumeUp", KeyCode.Equals }, { "CarRadioVolumeDown", KeyCode.Minus },
        { "ShipUp", KeyCode.Space }, { "ShipDown", KeyCode.C }, { "ShipStop", KeyCode.X },
    };

    static readonly Dictionary<string, (KeyCode positive, KeyCode negative)> m_DefaultAxes = new Dictionary<string, (KeyCode, KeyCode)>
    {
        { "Horizontal", (KeyCode.D, KeyCode.A) }, { "Vertical", (KeyCode.W, KeyCode.S) },
    };

    public static readonly Dictionary<string, KeyCode> Buttons = new Dictionary<string, KeyCode>(m_DefaultButtons);
    public static readonly Dictionary<string, (KeyCode positive, KeyCode negative)> Axes = new Dictionary<string, (KeyCode, KeyCode)>(m_DefaultAxes);

    static bool Key(KeyCode key, Func<KeyCode, bool> test)
    {
        if (key == KeyCode.None) return false;
        if (ControlType == 1 && key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6) return false;
        return test(key);
    }

    static KeyCode KeyOf(string button) => button != null && Buttons.TryGetValue(button, out KeyCode k) ? k : KeyCode.None;

    public static bool GetButton(string button) => Key(KeyOf(button), Input.GetKey) || Input.GetButton(button);
    public static bool GetButtonDown(string button) => Key(KeyOf(button), Input.GetKeyDown) || Input.GetButtonDown(button);

    public static float GetAxisRaw(string axis)
    {
        if (axis != null && Axes.TryGetValue(axis, out var k))
        {
            float v = (Key(k.positive, Input.GetKey) ? 1f : 0f) - (Key(k.negative, Input.GetKey) ? 1f : 0f);
            if (v != 0f) return v;
        }
        return Input.GetAxisRaw(axis);
    }
}
