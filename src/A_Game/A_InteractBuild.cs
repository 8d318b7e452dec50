/*
 * Swaps a buildable spot between an unbuilt look (_hideAfterDone and _hideAfterDoneNexts) and a
 * built look (_showAfterDone), with optional respawn. TryInteract refuses when _done or when
 * Update has set the quest gate, and otherwise defers to the core's interaction handler. Build
 * plays finish sound and particles, flips the visuals, reports quest progress, grants player-level
 * experience and invokes AfterDone. With _respawn set, Build starts a countdown that Update
 * decrements in game minutes. When it expires, StopRespawn waits a second and either destroys the
 * configured objects or restores the unbuilt, interactable state.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

namespace A_Game
{
    public class A_InteractBuild : vp_Interactable
    {

        [Header("Action Required Items")]
        public GameObject _hideAfterDone;
        public List<GameObject> _hideAfterDoneNexts;
        public bool _destroyHideGO = false;
        public GameObject _showAfterDone;

        [Header(" - respawn setUp")]
        public bool _respawn;
        [Range(0f, 100f)]
        public float _respawnHourTime = 3;

        public bool _destroyAfterRespawn = false;
        // ---!!! destroy This GO or now eventual also destroy old uConstruct building
        public GameObject _destroyGO;
        public uConstruct.BaseBuilding _destroyBuilding;

        public Collider _meBuildCollider;

        [Header(" - respawn runtime")]
        public bool _respawnRun = false;
        public float _respawnTicTac;

        [Header("This Script Sounds")]
        public Vector2 SoundsPitch = new Vector2(1f, 1.5f);
        public List<AudioClip> FinishSounds = new List<AudioClip>();
        public List<ParticleSystem> FinishFX = new List<ParticleSystem>();

        public AudioSource m_Audio;
        public AudioSource m_ActiveLoopSound;

        [Header("QUEST - Special")]
        public SO_Quest DoneAffectQuest;

        [Header("Events")]
        public UnityEvent AfterDone;

        private void Awake()
        {
            if (m_Audio == null)
            {
                m_Audio = GetComponent<AudioSource>();
            }
            // Finish particles start inactive so PlayFX can show them just by activating their
            // objects.
            foreach (var fx in FinishFX)
            {
                fx.gameObject.SetActive(false);
            }
        }
        protected override void Start()
        {
            // If _done is already true at start, the visuals are left as they are.
            if (!_done)
            {
                _hideAfterDone.SetActive(true);
                ShowHideNext(_hideAfterDoneNexts, true);
                _showAfterDone.SetActive(false);
            }
            base.Start();
        }
        private void Update()
        {
            if (!_done)
            {
                if (DoneAffectQuest)
                {
                    // Recomputed every frame while not done: interaction is blocked unless the
                    // linked quest is active or counts as a previous one.
                    interactNotPosibleNow = !RenroRix_tool_vars.GetCore().QUESTS.ExistActiveQuestOrAsPrev(DoneAffectQuest);
                    // For the quest with Q_ID 10, interaction is reopened whenever the Tutorial
                    // state is absent from the quest states.
                    if (DoneAffectQuest.Q_ID == 10)
                    {
                        if (!RenroRix_tool_vars.GetCore().QUESTS.Q_STATES.Contains(_questSystemStates.Tutorial))
                        {
                            interactNotPosibleNow = false;
                        }
                    }
                }
            }

            if (_respawnRun)
            {
                // The collider stays disabled every frame while the countdown runs.
                _meBuildCollider.enabled = false;
                // Decrements by game minutes per real second. For example, with DayLengthInMinutes
                // = 24 the rate is 1 per second, so _respawnHourTime = 3 (180 ticks) expires after
                // 180 real seconds.
                _respawnTicTac -= (24 / CORE.A_CORE.TOD_TIME.DayLengthInMinutes) * Time.deltaTime;
                if (_respawnTicTac <= 0)
                {
                    // The flag is cleared before starting the coroutine so Update launches
                    // StopRespawn only once.
                    _respawnRun = false;
                    StartCoroutine(StopRespawn());
                    return;
                }
            }


        }

        public override bool TryInteract(vp_PlayerEventHandler player)
        {

            // A second build is refused while done or while the quest gate blocks.
            if (_done)
            {
                return false;
            }
            if (interactNotPosibleNow)
            {
                return false;
            }

            if (m_Player == null)
            {
                m_Player = player;
            }

            return CORE.PLAYER_INTERACT.CompileActions(m_Player, this);
        }

        public override bool Build(bool _playFX = true)
        {
            if (CORE != null && CORE.UI._debugUI)
                Debug.Log("Call Final Buil()");


            // With _playFX false, sound, particles, quest progress and experience are all skipped,
            // but the visuals, respawn and AfterDone still apply.
            if (_playFX)
            {
                if (m_Audio != null)
                {
                    // Respawning builds play a clip without the SoundsPitch range; the others use
                    // it.
                    if (_respawn)
                    {
                        vp_AudioUtility.PlayRandomSound(m_Audio, FinishSounds);
                    }
                    if (!_respawn)
                    {
                        vp_AudioUtility.PlayRandomSound(m_Audio, FinishSounds, SoundsPitch);
                    }
                }
                PlayFX(FinishFX);
            }

            _done = true;
            // Destroying is only done for non-respawning builds, since StopRespawn later
            // re-activates _hideAfterDone and its list.
            if (_destroyHideGO && !_respawn)
            {
                Destroy(_hideAfterDone);
                ShowHideNext(_hideAfterDoneNexts, true, true);
            }
            else
            {
                _hideAfterDone.SetActive(false);
                ShowHideNext(_hideAfterDoneNexts, false);
            }

            _showAfterDone.SetActive(true);

            if (_respawn)
            {
                // StartRespawn only sets the countdown and disables the collider; Update does the
                // ticking.
                StartCoroutine(StartRespawn());
            }
            if (_playFX && DoneAffectQuest != null && CORE != null)
            {
                CORE.QUESTS.CheckPosibleQuestProgres(_questType.InteractBuild, null, 1, DoneAffectQuest);

            }

            if (_playFX && CORE != null)
            {
                CORE.PlayerStats.UpdateSkill(null, _skills.PlayerLV, CORE.GAME_SETUP.Skill_PlayerLVBaseEXPForCommonAction, 1, true);
            }

            AfterDone.Invoke();

            return true;
        }

        private void PlayFX(List<ParticleSystem> _fxParticle)
        {
            if (_fxParticle.Count <= 0) { return; }
            foreach (ParticleSystem fx in _fxParticle)
            {
                if (fx != null)
                {
                    fx.gameObject.SetActive(true);
                }
            }
        }
        IEnumerator StartRespawn()
        {
            // Stores hours as game minutes to match Update's rate: 3 hours gives 180.
            _respawnTicTac = _respawnHourTime * 60;
            _respawnRun = true;
            _meBuildCollider.enabled = false;

            if (m_ActiveLoopSound != null)
            {
                m_ActiveLoopSound.Play();
            }

            yield return true;
        }
        IEnumerator StopRespawn()
        {
            _respawnRun = false;
            _respawnTicTac = 0;

            // The one-second wait lets the loop sound run briefly before the outcome.
            yield return RenroRix_tool_vars.WAIT_1_SEC;

            if (m_ActiveLoopSound != null)
            {
                m_ActiveLoopSound.Stop();
            }

            // Either removes the objects for good or returns the spot to the unbuilt, interactable
            // state.
            if (_destroyAfterRespawn)
            {
                if (_destroyGO != null)
                {
                    Destroy(_destroyGO);
                }
                if (_destroyBuilding != null)
                {
                    _destroyBuilding.DestroyBuilding();
                }
            }
            else
            {
                _done = false;
                _hideAfterDone.SetActive(true);
                ShowHideNext(_hideAfterDoneNexts, true);
                _showAfterDone.SetActive(false);
                _meBuildCollider.enabled = true;
            }
        }
        IEnumerator WaitToRespawn()
        {
            // Gives the same outcome as StopRespawn after one second, but starts the loop sound
            // itself and leaves the countdown fields untouched.
            _meBuildCollider.enabled = false;

            if (m_ActiveLoopSound != null)
            {
                m_ActiveLoopSound.Play();
            }

            yield return RenroRix_tool_vars.WAIT_1_SEC;

            if (m_ActiveLoopSound != null)
            {
                m_ActiveLoopSound.Stop();
            }

            if (_destroyAfterRespawn)
            {
                if (_destroyGO != null)
                {
                    Destroy(_destroyGO);
                }
                if (_destroyBuilding != null)
                {
                    _destroyBuilding.DestroyBuilding();
                }
            }
            else
            {
                _done = false;
                _hideAfterDone.SetActive(true);
                ShowHideNext(_hideAfterDoneNexts, true);
                _showAfterDone.SetActive(false);
                _meBuildCollider.enabled = true;
            }
        }
        public void ReactiveBuild()
        {
            // Restores the unbuilt state at once, replays FinishFX and, unlike the coroutines,
            // null-checks the collider.
            PlayFX(FinishFX);
            _done = false;
            _hideAfterDone.SetActive(true);
            ShowHideNext(_hideAfterDoneNexts, true);

            _showAfterDone.SetActive(false);
            if (_meBuildCollider != null)
            {
                _meBuildCollider.enabled = true;
            }
        }
        IEnumerator ReactiveBuildWait()
        {
            // Unlike ReactiveBuild, this half-second delayed reset neither hides _showAfterDone
            // nor plays FX.
            yield return RenroRix_tool_vars.WAIT_0_5_SEC;
            _done = false;
            _hideAfterDone.SetActive(true);
            ShowHideNext(_hideAfterDoneNexts, true);
            _meBuildCollider.enabled = true;
        }
        void ShowHideNext(List<GameObject> WHERE, bool show, bool destroy = false)
        {
            // Each listed object is first set to the show state; when destroy is true each is then
            // destroyed, so the state matters only until destruction.
            foreach (GameObject go in WHERE)
            {
                go.SetActive(show);
            }
            if (destroy)
            {
                foreach (GameObject go in WHERE)
                {
                    Destroy(go);
                }
            }
        }
    }
}
