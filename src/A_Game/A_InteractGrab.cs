/*
 * An interactable that the player picks up and holds. Its actions are compiled with itself as the
 * held object; StartPickUp takes it into the player's hands, StopPickUp(true) puts it back into the
 * world where it is held (put down, thrown, dropped), StopPickUp(false) only lets go of it because
 * the action used it up. Its audio source (its own, or one added at Awake) plays the refill sounds
 * while a held container refills.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_InteractGrab : vp_Interactable
    {
        public bool m_IsGrabbed;
        public AudioSource m_Audio;
        public List<AudioClip> ReFillSounds = new List<AudioClip>();
        public Vector2 SoundsPitch = new Vector2(1f, 1.5f);

        Transform m_WorldParent;

        void Awake()
        {
            if (m_Audio == null) m_Audio = GetComponent<AudioSource>() ?? gameObject.AddComponent<AudioSource>();
        }

        public override bool TryInteract(vp_PlayerEventHandler player)
        {
            if (m_Player == null) m_Player = player;
            return CORE.PLAYER_INTERACT.CompileActions(m_Player, this, this);
        }

        public void StartPickUp()
        {
            if (m_IsGrabbed) return;
            m_IsGrabbed = true;
            m_WorldParent = transform.parent;
            transform.SetParent(CORE.PLAYER_CAMERA.transform, true);
        }

        public void StopPickUp(bool _backToWorld)
        {
            if (!m_IsGrabbed) return;
            m_IsGrabbed = false;
            if (_backToWorld) transform.SetParent(m_WorldParent, true);
        }
    }
}
