/*
 * Moves the player between the surface and an underground area. Enter shows the underground
 * object, teleports the player to EnterPoint, marks the core as underground and registers this
 * instance in CORE._Undeground. Exit plays a sound and hands off to ExitFromUndeground, which
 * teleports back to ExitPoint, hides the object and clears both core fields. The weather switch in
 * both directions runs only when a biome trigger flagged itsToUndeground is assigned. On a death
 * exit the player is not moved, and the object is hidden later by the HideGo coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    public class A_UndergroundEnterExit : MonoBehaviour
    {
        [Header("Setup")]
        public A_GameCore CORE;
        public GameObject UndegroundGO;
        public A_BiomeChangeTrigger BIOME_TRIGGER;
        [Header("Enter")]
        public Transform EnterPoint;
        [Header("Exit")]
        public Transform ExitPoint;
        [Header("Audio")]
        public List<AudioClip> EnterSounds;
        public List<AudioClip> ExitSounds;

        public void Awake()
        {
            // Falls back to the shared core lookup when no core was assigned in the inspector.
            if (CORE == null)
            {
                CORE = RenroRix_tool_vars.GetCore();
            }
            // The underground starts hidden; only Enter turns it on.
            UndegroundGO.SetActive(false);
        }

        public bool Enter()
        {
            if (CORE == null)
            {
                CORE = RenroRix_tool_vars.GetCore();
            }

            // Plays a random clip from EnterSounds when the list has any, otherwise the generic
            // openGarage sound.
            if (EnterSounds.Count > 0)
            {
                vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialInteractAS, EnterSounds);
            }
            else
            {
                CORE.PLAYER_INTERACT.PlayAudio(_sound_family.openGarage);
            }

            // Distance tracking is switched off before the player's position jumps to EnterPoint.
            CORE.PlayerStats.canCalculateTraveled = false;
            // The overlay is forced fully opaque, then Hide is called on it, so the teleport
            // starts behind a dark screen.
            CORE.UI.DarkOverlay._this.alpha = 1f;
            CORE.UI.DarkOverlay.Hide(1f, false, 0f);

            UndegroundGO.SetActive(true);
            CORE._PlayerInUndeground = true;
            CORE.PLAYER.transform.position = EnterPoint.position;
            // Only the Y angle of EnterPoint's local rotation is kept, so the player stays
            // upright. For example, a local rotation of (10, 90, 5) gives a player rotation of (0,
            // 90, 0).
            Vector3 _rota = new Vector3(0, EnterPoint.localRotation.eulerAngles.y, 0);
            CORE.PLAYER.transform.rotation = Quaternion.Euler(_rota);

            CORE.PlayerStats.StartCoroutine(CORE.PlayerStats.canCalculateTraveledWait(false));
            // ExitFromUndeground clears this reference again.
            CORE._Undeground = this;

            if (BIOME_TRIGGER != null)
            {
                if (BIOME_TRIGGER.itsToUndeground)
                {
                    CORE.WEATHER.EnterUndeground();
                }
            }

            CORE.PlayerStats.NoiseReset();

            // Always returns true.
            return true;
        }

        public void Exit()
        {
            if (CORE == null)
            {
                CORE = RenroRix_tool_vars.GetCore();
            }

            if (ExitSounds.Count > 0)
            {
                vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialInteractAS, ExitSounds);
            }
            else
            {
                CORE.PLAYER_INTERACT.PlayAudio(_sound_family.closeGarage);
            }

            CORE.PlayerStats.NoiseReset();

            ExitFromUndeground(false);
        }

        /// <summary>
        /// With fromDie true, the player is not teleported and the overlay is left alone, and the
        /// underground is hidden after HideGo's wait instead of at once.
        /// </summary>
        public void ExitFromUndeground(bool fromDie = false)
        {
            if (!fromDie)
            {
                CORE.PlayerStats.canCalculateTraveled = false;
                CORE.UI.DarkOverlay._this.alpha = 1f;
                CORE.UI.DarkOverlay.Hide(1f, false, 0f);

                CORE.PLAYER.transform.position = ExitPoint.position;
                Vector3 _rota = new Vector3(0, ExitPoint.localRotation.eulerAngles.y, 0);
                CORE.PLAYER.transform.rotation = Quaternion.Euler(_rota);

                CORE.PlayerStats.StartCoroutine(CORE.PlayerStats.canCalculateTraveledWait(false));
            }

            // With a biome trigger, the underground is hidden only when ExitFromTrigger returns
            // true. Without one, it is always hidden.
            if (BIOME_TRIGGER != null)
            {
                if (BIOME_TRIGGER.ExitFromTrigger())
                {
                    if (fromDie)
                    {
                        StartCoroutine(HideGo());
                    }
                    if (!fromDie)
                    {
                        UndegroundGO.SetActive(false);
                    }
                }
            }
            else
            {
                if (fromDie)
                {
                    StartCoroutine(HideGo());
                }
                if (!fromDie)
                {
                    UndegroundGO.SetActive(false);
                }
            }

            // The core flags are cleared on every path, even when the object stays active.
            CORE._PlayerInUndeground = false;
            CORE._Undeground = null;

            if (BIOME_TRIGGER != null)
            {
                if (BIOME_TRIGGER.itsToUndeground)
                {
                    CORE.WEATHER.ExitUndeground();
                }
            }
        }
        /// <summary>
        /// Waits for the shared WAIT_3_SEC yield before deactivating the underground object.
        /// </summary>
        IEnumerator HideGo()
        {
            yield return RenroRix_tool_vars.WAIT_3_SEC;

            UndegroundGO.SetActive(false);
            yield break;
        }
    }
}
