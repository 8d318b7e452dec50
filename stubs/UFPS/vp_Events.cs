// Stand-in for the UFPS asset's player event system (third-party, not in this repository): the
// player event handler with the values and activities the game reads and starts (vp_Value<T> keeps
// a value or answers through a getter/setter; vp_Activity starts/stops, TryStart checks its start
// conditions), Register/Unregister of listeners and SetState passed on to the player's components.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Value<T>
{
    public T Value;
    public Func<T> Getter;
    public Action<T> Setter;

    public T Get() => Getter != null ? Getter() : Value;
    public void Set(T value) { Value = value; Setter?.Invoke(value); }
}

public class vp_Activity
{
    public bool Active { get; set; }
    public object Argument;
    public readonly List<Func<object, bool>> StartConditions = new List<Func<object, bool>>();
    public event Action<object> Started;
    public event Action Stopped;

    public void Start() { Active = true; Started?.Invoke(Argument); }
    public void Stop() { if (!Active) return; Active = false; Stopped?.Invoke(); }
    public bool TryStart() => TryStart<object>(null);
    public bool TryStart<T>(T argument)
    {
        foreach (var c in StartConditions) if (!c(argument)) return false;
        Argument = argument;
        Start();
        return true;
    }
    public bool TryStop() { Stop(); return true; }
}

public class vp_PlayerEventHandler : MonoBehaviour
{
    public vp_Value<Vector3> Position = new vp_Value<Vector3>();
    public vp_Value<Vector2> InputMoveVector = new vp_Value<Vector2>();
    public vp_Value<Vector2> InputRawLook = new vp_Value<Vector2>();
    public vp_Value<bool> Grounded = new vp_Value<bool>();
    public vp_Value<bool> CanInteract = new vp_Value<bool>();
    public vp_Value<int> CurrentWeaponIndex = new vp_Value<int>();
    public vp_Activity Run = new vp_Activity();
    public vp_Activity Crouch = new vp_Activity();
    public vp_Activity Zoom = new vp_Activity();
    public vp_Activity Climb = new vp_Activity();
    public vp_Activity Attack = new vp_Activity();
    public vp_Activity Reload = new vp_Activity();
    public vp_Activity SetWeapon = new vp_Activity();

    readonly List<object> m_Listeners = new List<object>();
    readonly HashSet<string> m_States = new HashSet<string> { "Default" };

    protected virtual void Awake()
    {
        Position.Getter = () => transform.position;
        Position.Setter = v => transform.position = v;
        SetWeapon.StartConditions.Add(a => { int i = Convert.ToInt32(a); return i >= 0 && i <= Weapons.Length; });
        SetWeapon.Started += a => CurrentWeaponIndex.Set(Convert.ToInt32(a));
    }

    // The weapons under the player, in hierarchy order; weapon index i (1-based) is Weapons[i - 1].
    internal vp_FPWeapon[] Weapons => GetComponentsInChildren<vp_FPWeapon>(true);
    internal vp_FPWeapon WeaponAt(int index) { var w = Weapons; return index >= 1 && index <= w.Length ? w[index - 1] : null; }
    internal bool StateEnabled(string state) => m_States.Contains(state);

    public void Register(object target) { if (target != null && !m_Listeners.Contains(target)) m_Listeners.Add(target); }
    public void Unregister(object target) { m_Listeners.Remove(target); }

    public void SetState(string state, bool enabled = true, bool recursive = false, bool includeDisabled = false)
    {
        if (enabled) m_States.Add(state); else m_States.Remove(state);
        foreach (var c in GetComponentsInChildren<vp_Component>(includeDisabled)) c.SetState(state, enabled, recursive, includeDisabled);
    }
}

public class vp_FPPlayerEventHandler : vp_PlayerEventHandler
{
}
