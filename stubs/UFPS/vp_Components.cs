// Stand-in for the UFPS asset's first-person components (third-party, not in this repository):
// vp_Component with its named states, the FP controller (motor settings, grounded test, the body
// walked by the move input at its walking or running speed), camera, input (feeds move/look vectors,
// run/crouch/zoom/attack and weapon picks from vp_Input to the player events) and the interact manager
// (finds the interactable in front of the camera and calls TryInteract on the Interact button, unless
// the game's half handles it). Nothing is simulated beyond that.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class vp_State
{
    public string Name;
    public bool Enabled;
    public bool Blocked;
    public vp_State() { }
    public vp_State(string name, bool enabled = false) { Name = name; Enabled = enabled; }
}

public class vp_Component : MonoBehaviour
{
    public List<vp_State> States = new List<vp_State> { new vp_State("Default", true) };

    public virtual void SetState(string state, bool enabled = true, bool recursive = false, bool includeDisabled = false)
    {
        vp_State s = States.Find(x => x != null && x.Name == state);
        if (s == null) States.Add(s = new vp_State(state));
        if (!s.Blocked) s.Enabled = enabled;
    }
}

public class vp_FPController : vp_Component
{
    public bool MotorFreeFly;
    public float MotorDampingRate = 0.1f;
    public float GroundTestDistance = 0.3f;
    public float MotorSpeed = 4f;
    public float MotorRunSpeed = 8f;
    protected bool m_Grounded;
    protected vp_PlayerEventHandler m_Player;

    protected virtual void Awake()
    {
        m_Player = GetComponent<vp_PlayerEventHandler>();
        if (m_Player != null) m_Player.Grounded.Getter = () => m_Grounded;
    }

    protected virtual void FixedUpdate()
    {
        m_Grounded = !MotorFreeFly && Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, GroundTestDistance);
        // The body walks by the move input, along the way the camera faces (its turn about the vertical),
        // at the walking speed, or the running speed while Run is held; a frozen player stands.
        if (m_Player == null || m_Player.StateEnabled("Freeze")) return;
        Vector2 move = Vector2.ClampMagnitude(m_Player.InputMoveVector.Get(), 1f);
        if (move == Vector2.zero) return;
        var cam = GetComponentInChildren<vp_FPCamera>();
        Quaternion facing = Quaternion.Euler(0f, (cam != null ? cam.transform : transform).eulerAngles.y, 0f);
        transform.position += facing * new Vector3(move.x, 0f, move.y) * (m_Player.Run.Active ? MotorRunSpeed : MotorSpeed) * Time.fixedDeltaTime;
    }
}

public class vp_FPCamera : vp_Component
{
}

public class vp_FPInput : vp_Component
{
    public Vector2 MouseLookSensitivity = new Vector2(5f, 5f);
    public bool MouseLookInvert;
    public bool MouseCursorForced;
    protected vp_PlayerEventHandler m_Player;

    protected virtual void Awake() { m_Player = GetComponent<vp_PlayerEventHandler>(); }

    protected virtual void Update()
    {
        if (m_Player == null) return;
        bool frozen = m_Player.StateEnabled("Freeze");
        // Freeze stops the body, not the move input: a raft or car driven by a frozen player reads it.
        m_Player.InputMoveVector.Set(new Vector2(vp_Input.GetAxisRaw("Horizontal"), vp_Input.GetAxisRaw("Vertical")));
        m_Player.InputRawLook.Set(frozen || MouseCursorForced ? Vector2.zero
            : new Vector2(vp_Input.GetAxisRaw("Mouse X"), vp_Input.GetAxisRaw("Mouse Y") * (MouseLookInvert ? -1f : 1f)));
        Hold(m_Player.Run, !frozen && vp_Input.GetButton("Run"));
        Hold(m_Player.Crouch, !frozen && vp_Input.GetButton("Crouch"));
        Hold(m_Player.Zoom, !frozen && vp_Input.GetButton("Zoom"));
        Hold(m_Player.Attack, !frozen && vp_Input.GetButton("Attack"));
        if (frozen) return;
        if (vp_Input.GetButtonDown("ClearWeapon")) m_Player.SetWeapon.TryStart(0);
        for (int i = 1; i <= 10; i++)
            if (vp_Input.GetButtonDown("SetWeapon" + i)) m_Player.SetWeapon.TryStart(i);
    }

    static void Hold(vp_Activity a, bool held)
    {
        if (held && !a.Active) a.TryStart();
        else if (!held && a.Active) a.TryStop();
    }
}

public partial class vp_FPInteractManager : MonoBehaviour
{
    public float InteractDistance = 2f;
    protected bool m_CanInteract;
    protected vp_Interactable m_Focused;
    protected vp_PlayerEventHandler m_Player;

    protected virtual void Awake() { m_Player = GetComponentInParent<vp_PlayerEventHandler>(); }

    protected virtual void Update()
    {
        var cam = GetComponentInChildren<vp_FPCamera>();
        Transform from = cam != null ? cam.transform : transform;
        vp_Interactable last = m_Focused;
        m_Focused = null;
        if (Physics.Raycast(from.position, from.forward, out RaycastHit hit, InteractDistance) && hit.collider != null)
        {
            var i = hit.collider.GetComponentInParent<vp_Interactable>();
            if (i != null && i.enabled && (i.InteractDistance <= 0f || hit.distance <= i.InteractDistance)) m_Focused = i;
        }
        m_CanInteract = m_Focused != null;
        if (m_Player == null) return;
        m_Player.CanInteract.Set(m_CanInteract);
        bool handled = false;
        Interact(last != m_Focused, ref handled);
        if (!handled && m_Focused != null && vp_Input.GetButtonDown("Interact")) m_Focused.TryInteract(m_Player);
    }

    // The game's half may take over what the player does with the focused interactable.
    partial void Interact(bool focusChanged, ref bool handled);
}
