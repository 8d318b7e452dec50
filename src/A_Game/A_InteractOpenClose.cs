/*
 * An interactable that opens and closes, such as a lid or a door. The primary action opens it when
 * closed and closes it when open, with the open or close sounds; while it moves (_running) it takes
 * no action. InstantClose ends any movement and leaves it closed at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_InteractOpenClose : vp_Interactable
    {
        [Header("Open Close")]
        public float MoveTime = 0.5f;
        public bool _running;

        [Header("Sounds")]
        public List<AudioClip> OpenSounds = new List<AudioClip>();
        public List<AudioClip> CloseSounds = new List<AudioClip>();
        public Vector2 SoundsPitch = new Vector2(1f, 1.5f);
        public AudioSource m_Audio;

        public override bool TryInteract(vp_PlayerEventHandler player)
        {
            if (m_Player == null) m_Player = player;
            if (_running || !vp_Input.GetButtonDown("PrimaryAction")) return false;
            _running = true;
            _on = !_on;
            if (_on)
            {
                vp_AudioUtility.PlayRandomSound(m_Audio, OpenSounds, SoundsPitch);
                StartCoroutine(Open());
            }
            else
            {
                vp_AudioUtility.PlayRandomSound(m_Audio, CloseSounds, SoundsPitch);
                StartCoroutine(Close());
            }
            return true;
        }

        protected IEnumerator Open()
        {
            yield return new WaitForSeconds(MoveTime);
            _running = false;
        }

        protected IEnumerator Close()
        {
            yield return new WaitForSeconds(MoveTime);
            _running = false;
        }

        public void InstantClose()
        {
            StopAllCoroutines();
            _on = false;
            _running = false;
        }
    }
}
