/*
 * Picks the game's audio mix each frame and keeps it in step with the current biome, day or night,
 * game over, window focus and the player's state. Each Update waits for the core to be ready and
 * focused, syncs music and ambient volumes from NI_MA, then lets DefineAudioClips map the biome to
 * AUDIO and run the ocean, wind and low-HP heartbeat sounds. ChangeSnapshot then fires a mixer
 * snapshot transition only when AUDIO or DAY differs from the last applied value. Each such change
 * starts the UpdateAudioSources coroutine, which after a wait sets the PAUSED flag of every clip
 * group to match. AUDIO/AUDIO_BEFORE, DAY/DAY_before and WIND_SETUP hold the state carried between
 * frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Every snapshot, clip group, GameObject and AudioSource field below is dereferenced without a
/// null check, so each must be assigned in the inspector before the component runs.
/// </summary>
public class A_Core_Audio : MonoBehaviour
{
    [Header("CORE")]
    public A_Core_MasterAudio NI_MA;
    /// <summary>
    /// Current audio category, rewritten every ready frame by DefineAudioClips from the biome;
    /// Start and focus loss force it to NONE.
    /// </summary>
    public A_Core_Logic.audio_type AUDIO;

    [Header("Game Logic")]
    public bool DAY = true;
    /// <summary>
    /// Category that ChangeSnapshotDone last applied; a mismatch with AUDIO triggers a transition.
    /// The FOREST initialiser is replaced with NONE in Start.
    /// </summary>
    public A_Core_Logic.audio_type AUDIO_BEFORE = A_Core_Logic.audio_type.FOREST;
    /// <summary>
    /// Starts false while DAY starts true, so the first ChangeSnapshot call treats it as a day
    /// change and forces a fresh transition.
    /// </summary>
    bool DAY_before;

    [Header("VOLUME")]
    public float VOLUME_MUSIC = 1;
    float VOLUME_MUSIC_before = 1;
    public float VOLUME_AMBIENT = 1;
    float VOLUME_AMBIENT_before = 1;
    /// <summary>
    /// Base ocean volume, scaled by the ambient volume in UpdateVolume; with ambient volume 1 the
    /// ocean plays at 0.3.
    /// </summary>
    public float WATER_VOLUME = 0.3f;
    /// <summary>
    /// While true the OCEAN source is stopped by DefineAudioClips and its volume is not updated by
    /// UpdateVolume.
    /// </summary>
    public bool _underWater;
    /// <summary>
    /// While true UpdateAudioSources unpauses only the fight music and pauses all other music
    /// groups, leaving ambient flags as they were.
    /// </summary>
    public bool _underAttack;

    public AudioMixer MIXER;
    [Header("MIXER")]
    float TransitionTime = 5;

    /// <summary>
    /// Applied with a zero-second transition on Awake, on focus loss, while NI_MA is not ready and
    /// when AUDIO becomes NONE.
    /// </summary>
    public AudioMixerSnapshot DISABLE_ALL;
    public AudioMixerSnapshot DIE;
    public AudioMixerSnapshot MAP;
    public AudioMixerSnapshot UNDERWATER;
    public AudioMixerSnapshot DUNGEON;
    public AudioMixerSnapshot FOREST_DAY;
    public AudioMixerSnapshot FOREST_NIGHT;
    public AudioMixerSnapshot DESERT_DAY;
    public AudioMixerSnapshot DESERT_NIGHT;
    public AudioMixerSnapshot JUNGLE_DAY;
    public AudioMixerSnapshot JUNGLE_NIGHT;
    public AudioMixerSnapshot WINTER_DAY;
    public AudioMixerSnapshot WINTER_NIGHT;
    /// <summary>
    /// POSTAPO has only a day snapshot; at night ChangeSnapshotDone uses FOREST_NIGHT for it.
    /// </summary>
    public AudioMixerSnapshot POSTAPO_DAY;

    [Header("AudioSources")]
    public GameObject GO_MUSIC;
    public GameObject GO_AMBIENT;
    public GameObject GO_AMBIENT_SPECIAL;

    /// <summary>
    /// Filled once in Start; UpdateVolume writes the matching volume into every entry whenever that
    /// volume changes.
    /// </summary>
    public List<AudioSource> AudioSources_MUSIC = new List<AudioSource>();
    public List<AudioSource> AudioSources_AMBIENT = new List<AudioSource>();
    public List<AudioSource> AudioSources_AMBIENT_SPECIAL = new List<AudioSource>();

    [Header("Audio Clips Music")]
    public A_Core_Audio_clips MUSIC_FIGHT;
    public A_Core_Audio_clips MUSIC_DIE;
    public A_Core_Audio_clips MUSIC_MAP;
    public A_Core_Audio_clips MUSIC_TOWER;
    public A_Core_Audio_clips MUSIC_UNDERWATER;
    /// <summary>
    /// At night this plays instead of the biome music, whose PAUSED flag is set to !DAY in the
    /// biome branches.
    /// </summary>
    public A_Core_Audio_clips MUSIC_NIGHT;
    public A_Core_Audio_clips MUSIC_FOREST;
    public A_Core_Audio_clips MUSIC_DESERT;
    public A_Core_Audio_clips MUSIC_JUNGLE;
    public A_Core_Audio_clips MUSIC_WINTER;
    public A_Core_Audio_clips MUSIC_POSTAPO;
    public A_Core_Audio_clips MUSIC_DUNGEON;

    [Header("Audio Clips Ambient")]
    public A_Core_Audio_clips AMBIENT_FOREST_DAY;
    public A_Core_Audio_clips AMBIENT_FOREST_NIGHT;

    public A_Core_Audio_clips AMBIENT_DESERT_DAY;
    public A_Core_Audio_clips AMBIENT_DESERT_NIGHT;

    public A_Core_Audio_clips AMBIENT_JUNGLE_DAY;
    public A_Core_Audio_clips AMBIENT_JUNGLE_NIGHT;

    public A_Core_Audio_clips AMBIENT_WINTER_DAY;
    public A_Core_Audio_clips AMBIENT_WINTER_NIGHT;

    public A_Core_Audio_clips AMBIENT_UNDERWATER;
    public A_Core_Audio_clips AMBIENT_DUNGEON;

    /// <summary>
    /// Controlled twice: its AS volume and play state by the wind cycle in DefineAudioClips, and
    /// its PAUSED flag by UpdateAudioSources.
    /// </summary>
    public A_Core_Audio_clips WIND;

    [Header("Audio Clips Ambient Special")]
    public A_Core_Audio_clips BIRDS_DAY;
    public A_Core_Audio_clips BIRDS_NIGHT;
    public A_Core_Audio_clips FOREST_RANDOM;
    public A_Core_Audio_clips INSECT_DAY;
    public A_Core_Audio_clips INSECT_NIGHT;
    /// <summary>
    /// Plain AudioSources rather than clip groups: the heartbeat is started and stopped by the HP
    /// check, and OCEAN is played in DefineAudioClips while its volume is set in UpdateVolume.
    /// </summary>
    public AudioSource PLAYER_HEARTH;
    public AudioSource OCEAN;
    public A_Core_Audio_clips DUNGEON_RANDOM;

    public bool FightFadeOut;

    /// <summary>
    /// Silences the mixer instantly on load so nothing is heard before Start and the readiness
    /// checks in Update have run.
    /// </summary>
    private void Awake()
    {
        DISABLE_ALL.TransitionTo(0);
    }

    /// <summary>
    /// GetComponentsInChildren without arguments skips inactive objects and includes the parent
    /// itself, so only sources active at Start are gathered and volume-controlled later.
    /// </summary>
    void Start()
    {
        foreach (AudioSource AS in GO_MUSIC.GetComponentsInChildren<AudioSource>())
        {
            AudioSources_MUSIC.Add(AS);
        }

        foreach (AudioSource AS in GO_AMBIENT.GetComponentsInChildren<AudioSource>())
        {
            AudioSources_AMBIENT.Add(AS);
        }

        foreach (AudioSource AS in GO_AMBIENT_SPECIAL.GetComponentsInChildren<AudioSource>())
        {
            AudioSources_AMBIENT_SPECIAL.Add(AS);
        }

        // No attack is active at start, so fight music is paused until UpdateAudioSources sees
        // _underAttack.
        MUSIC_FIGHT.PAUSED = true;
        // Both are set to NONE so the first real category from DefineAudioClips differs from
        // AUDIO_BEFORE and triggers a transition.
        AUDIO = A_Core_Logic.audio_type.NONE;
        AUDIO_BEFORE = AUDIO;

        // For Aquage the reference height comes from the raft's water level, otherwise from the
        // active weather; it is read once here and never refreshed in this class.
        if (RenroRix_tool_vars.GetCore().GAME_SETUP.GAME == A_Game.SO_GameName.Aquage)
        {
            WaterLevel = RenroRix_tool_vars.GetCore().Raft.RaftWaterLv;
        }
        else
        {
            WaterLevel = RenroRix_tool_vars.GetCore().GAME_SETUP.GetActualWeather_waterLv();
        }
    }

    [Header("Wind")]
    public windAmbClips WIND_SETUP;

    /// <summary>
    /// Player height threshold used to gate the wind pause timer and to decide whether the ocean is
    /// audible.
    /// </summary>
    float WaterLevel;
    /// <summary>
    /// Recomputed from false on every DefineAudioClips call, so it never carries over from the
    /// previous frame.
    /// </summary>
    bool disableWaterSound;

    [System.Serializable]
    public class windAmbClips
    {
        [Header("Runtime")]
        public bool windPlay;
        public float windTime;
        public float windTicTac;
        public bool windPause;
        public float windPauseTime;
        public float windPauseTicTac;
        public float windVolume;
        public float windTurbulence;
    }

    /// <summary>
    /// Order matters: readiness and focus gates first, then volumes, then the category and
    /// ocean/wind/HP sounds, and finally the snapshot comparison that uses the freshly computed
    /// AUDIO.
    /// </summary>
    void Update()
    {
        // While the core is still waiting to become ready, nothing is changed, leaving whatever
        // snapshot was last applied.
        if (!NI_MA.GAME_CORE.READY && NI_MA.GAME_CORE.READY_Waiting)
        {
            return;
        }

        // Losing focus mutes instantly and resets both categories to NONE; on regaining focus
        // DefineAudioClips sets a real category that differs from NONE, so the snapshot and
        // sources are re-applied.
        if (!NI_MA.GAME_CORE.OPTIONS.GameHaveFocus)
        {
            DISABLE_ALL.TransitionTo(0);
            AUDIO = A_Core_Logic.audio_type.NONE;
            AUDIO_BEFORE = AUDIO;

            return;
        }

        // Runs before the NI_MA.ready check so volume and DAY keep tracking the options even while
        // audio is disabled.
        UpdateVolume();

        if (!NI_MA.ready)
        {
            DISABLE_ALL.TransitionTo(0);
            return;
        }

        // DefineAudioClips must run first because ChangeSnapshot compares the AUDIO value it
        // produces.
        DefineAudioClips();
        ChangeSnapshot();
    }

    /// <summary>
    /// Maps the biome to AUDIO and then drives the three continuously managed sounds: ocean, wind
    /// and the low-HP heartbeat.
    /// </summary>
    void DefineAudioClips()
    {
        if (NI_MA == null)
        {
            return;
        }

        // BEACH, FOREST and GRASSLAND all share the FOREST category. The checks are independent
        // ifs, so a biome matching none of them leaves AUDIO at its previous value.
        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.BEACH)
        {
            AUDIO = A_Core_Logic.audio_type.FOREST;
        }

        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.DESERT)
        {
            AUDIO = A_Core_Logic.audio_type.DESERT;
        }

        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.DUNGEON)
        {
            AUDIO = A_Core_Logic.audio_type.DUNGEON;
        }

        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.FOREST)
        {
            AUDIO = A_Core_Logic.audio_type.FOREST;
        }

        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.GRASSLAND)
        {
            AUDIO = A_Core_Logic.audio_type.FOREST;
        }

        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.JUNGLE)
        {
            AUDIO = A_Core_Logic.audio_type.JUNGLE;
        }

        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.SNOW)
        {
            AUDIO = A_Core_Logic.audio_type.WINTER;
        }

        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.UNDERWATER)
        {
            AUDIO = A_Core_Logic.audio_type.UNDERWATER;
        }

        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.POSTAPO)
        {
            AUDIO = A_Core_Logic.audio_type.POSTAPO;
        }

        // Checked after every biome test so game over always overrides the biome with DIE.
        if (NI_MA.GAME_CORE.GAME_OVER)
        {
            AUDIO = A_Core_Logic.audio_type.DIE;
        }

        // OCEAN SOUND -----------------------------------------------------
        // DISABLE WATER SOUND DUNGEON AND LONG TRIP
        disableWaterSound = false; 

        // The ocean is silenced in the dungeon biome and during a long trip; otherwise it plays
        // only while the player is not underwater.
        if (NI_MA.GAME_CORE.GAME_CORE.BIOME == A_Core_Logic.Biome.DUNGEON)
        {
            disableWaterSound = true;
        }

        if (NI_MA.GAME_CORE.GAME_CORE.ZONE_SETUP.itsLongTrip)
        {
            disableWaterSound = true;
        }

        if (!disableWaterSound)
        {
            if (_underWater)
            {
                // isPlaying checks keep Stop and Play from being called every frame, which would
                // restart the clip.
                if (OCEAN.isPlaying)
                {
                    OCEAN.Stop();
                }
            }
            else
            {
                if (!OCEAN.isPlaying)
                {
                    OCEAN.Play();
                }
            }
        }
        else
        {
            if (OCEAN.isPlaying)
            {
                OCEAN.Stop();
            }
        }

        // WIND SOUND -----------------------------------------------------
        if (NI_MA.GAME_CORE.GAME_CORE.BIOME != A_Core_Logic.Biome.UNDERWATER
            && NI_MA.GAME_CORE.GAME_CORE.BIOME != A_Core_Logic.Biome.DUNGEON
           )
        {
            // The wind alternates between a silent pause and a playing phase; this branch handles
            // the pause phase and is skipped entirely in the underwater and dungeon biomes.
            if (!WIND_SETUP.windPlay)
            {
                // The pause timer advances only while the player stands at or above WaterLevel;
                // below it the cycle freezes in place.
                if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.gameObject.transform.position.y >= WaterLevel)
                {
                    if (!WIND_SETUP.windPause)
                    {
                        WIND_SETUP.windPause = true;
                        // The first frame of a pause only picks its length, between 120 and 180
                        // seconds; counting starts on the next frame.
                        float pauseTime = Random.Range(120f, 180f);
                        WIND_SETUP.windPauseTime = pauseTime;
                    }
                    else
                    {
                        if (WIND_SETUP.windPauseTicTac < WIND_SETUP.windPauseTime)
                        {
                            WIND_SETUP.windPauseTicTac = WIND_SETUP.windPauseTicTac + (1 * Time.deltaTime);
                        }
                        else
                        {
                            // When the pause ends a playing phase of 30 to 60 seconds begins, with
                            // a target volume of 0.25 and the clip looping until the phase fades
                            // out.
                            WIND_SETUP.windPause = false;
                            WIND_SETUP.windPlay = true;
                            WIND_SETUP.windTime = Random.Range(30f, 60f);
                            WIND.PlayThis(WIND.GetClip(WIND.CLIP));
                            WIND_SETUP.windVolume = 0.25f;
                            WIND_SETUP.windTurbulence = 0.5f;
                            WIND.AS.loop = true;
                        }
                    }
                }
            }
            else
            {
                // Volume shaping during play: with windTime 50, up to 15 s the volume rises
                // towards 0.25, from 15 s to 35 s it keeps rising if still below, and after 35 s
                // it only lowers if above the target.
                if (WIND_SETUP.windTicTac < WIND_SETUP.windTime)
                {
                    WIND_SETUP.windTicTac = WIND_SETUP.windTicTac + (1 * Time.deltaTime);

                    if (WIND_SETUP.windTicTac < (WIND_SETUP.windTime / 100) * 30) //30 porcento ascendente
                    {
                        if (WIND.AS.volume < WIND_SETUP.windVolume)
                        {
                            // At 0.05 per second, rising from 0 to the 0.25 target takes 5
                            // seconds.
                            WIND.AS.volume = WIND.AS.volume + (0.05f * Time.deltaTime);
                        }
                    }
                    else
                    {

                        if (WIND_SETUP.windTicTac > (WIND_SETUP.windTime / 100) * 70) //aos 70 porcento descendente
                        {
                            if (WIND.AS.volume > WIND_SETUP.windVolume)
                            {
                                WIND.AS.volume = WIND.AS.volume - (0.05f * Time.deltaTime);
                            }
                        }
                        else
                        { //do 31 a 69 porcento mantem
                            if (WIND.AS.volume < WIND_SETUP.windVolume)
                            {
                                WIND.AS.volume = WIND.AS.volume + (0.05f * Time.deltaTime);
                            }
                        }
                    }
                }
                else
                {
                    // After windTime the phase fades out at 0.1 per second, so 0.25 reaches 0 in
                    // 2.5 seconds.
                    if (WIND.AS.volume > 0) //FADE OUT
                    {
                        WIND.AS.volume = WIND.AS.volume - (0.1f * Time.deltaTime);
                    }
                    else
                    {
                        // Clamps any negative overshoot to 0, stops the source and zeroes all
                        // timers so the next frame starts a new pause.
                        WIND.AS.volume = 0;
                        WIND_SETUP.windTurbulence = 0;
                        if (WIND.AS.isPlaying)
                        {
                            WIND.AS.Stop();
                        }
                        WIND_SETUP.windPlay = false;
                        WIND_SETUP.windTicTac = 0;
                        WIND_SETUP.windTime = 0;
                        WIND_SETUP.windPauseTicTac = 0;
                        WIND_SETUP.windPauseTime = 0;
                    }
                }
            }
        }
        else
        {
            // In the underwater and dungeon biomes the wind is only stopped; timers are not reset,
            // so the cycle continues from its saved state when the player leaves.
            if (WIND.AS.isPlaying)
            {
                WIND.AS.Stop();
            }
        }

        // PLAYER HP SOUND -----------------------------------------------------
        if (NI_MA.GAME_CORE.GAME_CORE.PlayerStats.GetCurHP() / (NI_MA.GAME_CORE.GAME_CORE.PlayerStats.GetMaxHP() / 100f) < NI_MA.GAME_CORE.GAME_CORE.GAME_SETUP.ShowHPIndicator && !NI_MA.GAME_CORE.GAME_CORE.PlayerStats._die)
        {
            // The condition above turns HP into a percentage: 20 HP of 200 gives 20 / 2 = 10,
            // which starts the heartbeat if ShowHPIndicator is 25 and the player is not dead.
            if (!PLAYER_HEARTH.isPlaying)
            {
                PLAYER_HEARTH.Play();
            }
        }
        else
        {
            // Above the threshold, or once dead, the heartbeat stops.
            if (PLAYER_HEARTH.isPlaying)
            {
                PLAYER_HEARTH.Stop();
            }
        }
    }

    /// <summary>
    /// Uses the _before copies so that transitions and the coroutine run only once per change
    /// rather than every frame.
    /// </summary>
    void ChangeSnapshot()
    {
        if (DAY != DAY_before)
        {
            // A day/night flip clears AUDIO_BEFORE so the same category is re-applied with the day
            // or night snapshot; if AUDIO is NONE the flip causes no transition.
            AUDIO_BEFORE = A_Core_Logic.audio_type.NONE;
            DAY_before = DAY;
        }

        if (AUDIO_BEFORE != AUDIO)
        {
            // Storing the returned AUDIO marks the category as applied until DefineAudioClips or a
            // day flip changes it.
            AUDIO_BEFORE = ChangeSnapshotDone();
        }
    }

    /// <summary>
    /// Chooses one snapshot from AUDIO and DAY, starts the clip update and returns AUDIO for
    /// ChangeSnapshot to store.
    /// </summary>
    A_Core_Logic.audio_type ChangeSnapshotDone()
    {
        if (AUDIO == A_Core_Logic.audio_type.NONE)
        {
            // NONE cuts instantly; DIE, MAP and UNDERWATER blend over 1 second, while the dungeon
            // and biome snapshots use TransitionTime.
            DISABLE_ALL.TransitionTo(0);
        }

        if (AUDIO == A_Core_Logic.audio_type.DIE)
        {
            DIE.TransitionTo(1);
        }

        if (AUDIO == A_Core_Logic.audio_type.MAP)
        {
            MAP.TransitionTo(1);
        }

        if (AUDIO == A_Core_Logic.audio_type.UNDERWATER)
        {
            UNDERWATER.TransitionTo(1);
        }

        if (AUDIO == A_Core_Logic.audio_type.DUNGEON)
        {
            DUNGEON.TransitionTo(TransitionTime);
        }

        // Each biome has a day and a night snapshot chosen by DAY, which is why a day change must
        // force this method to run again.
        if (AUDIO == A_Core_Logic.audio_type.FOREST)
        {
            if (DAY)
            {
                FOREST_DAY.TransitionTo(TransitionTime);
            }

            if (!DAY)
            {
                FOREST_NIGHT.TransitionTo(TransitionTime);
            }
        }

        if (AUDIO == A_Core_Logic.audio_type.DESERT)
        {
            if (DAY)
            {
                DESERT_DAY.TransitionTo(TransitionTime);
            }

            if (!DAY)
            {
                DESERT_NIGHT.TransitionTo(TransitionTime);
            }
        }

        if (AUDIO == A_Core_Logic.audio_type.JUNGLE)
        {
            if (DAY)
            {
                JUNGLE_DAY.TransitionTo(TransitionTime);
            }

            if (!DAY)
            {
                JUNGLE_NIGHT.TransitionTo(TransitionTime);
            }
        }

        if (AUDIO == A_Core_Logic.audio_type.WINTER)
        {
            if (DAY)
            {
                WINTER_DAY.TransitionTo(TransitionTime);
            }

            if (!DAY)
            {
                WINTER_NIGHT.TransitionTo(TransitionTime);
            }
        }

        if (AUDIO == A_Core_Logic.audio_type.POSTAPO)
        {
            if (DAY)
            {
                POSTAPO_DAY.TransitionTo(TransitionTime);
            }

            // POSTAPO nights reuse the forest night snapshot.
            if (!DAY)
            {
                FOREST_NIGHT.TransitionTo(TransitionTime);
            }
        }

        // A new coroutine starts on every change, so rapid changes can leave several waiting; each
        // applies whatever AUDIO and DAY hold when it resumes.
        StartCoroutine(UpdateAudioSources());

        return AUDIO;
    }

    // This is Active and Deact All sounds on AudioSources GameObjects
    IEnumerator UpdateAudioSources()
    {
        // Flags are set only after this wait, giving the snapshot transition time to progress, and
        // they reflect the state at the end of the wait rather than at the change.
        yield return RenroRix_tool_vars.WAIT_2_SEC;

        // Being under attack takes priority over every category, including DIE and NONE.
        if (_underAttack)
        {
            MUSIC_FIGHT.PAUSED = false;
            MUSIC_DIE.PAUSED = true;
            MUSIC_MAP.PAUSED = true;
            MUSIC_TOWER.PAUSED = true;
            MUSIC_UNDERWATER.PAUSED = true;
            MUSIC_NIGHT.PAUSED = true;
            MUSIC_FOREST.PAUSED = true;
            MUSIC_DESERT.PAUSED = true;
            MUSIC_JUNGLE.PAUSED = true;
            MUSIC_WINTER.PAUSED = true;
            MUSIC_POSTAPO.PAUSED = true;
            MUSIC_DUNGEON.PAUSED = true;
        }
        else
        {
            // NONE, DIE, MAP, UNDERWATER and DUNGEON each set every group explicitly; only the
            // named music and ambient groups of that category stay unpaused.
            if (AUDIO == A_Core_Logic.audio_type.NONE)
            {
                MUSIC_FIGHT.PAUSED = true;
                MUSIC_DIE.PAUSED = true;
                MUSIC_MAP.PAUSED = true;
                MUSIC_TOWER.PAUSED = true;
                MUSIC_UNDERWATER.PAUSED = true;
                MUSIC_NIGHT.PAUSED = true;
                MUSIC_FOREST.PAUSED = true;
                MUSIC_DESERT.PAUSED = true;
                MUSIC_JUNGLE.PAUSED = true;
                MUSIC_WINTER.PAUSED = true;
                MUSIC_POSTAPO.PAUSED = true;
                MUSIC_DUNGEON.PAUSED = true;
                AMBIENT_FOREST_DAY.PAUSED = true;
                AMBIENT_FOREST_NIGHT.PAUSED = true;
                AMBIENT_DESERT_DAY.PAUSED = true;
                AMBIENT_DESERT_NIGHT.PAUSED = true;
                AMBIENT_JUNGLE_DAY.PAUSED = true;
                AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                AMBIENT_WINTER_DAY.PAUSED = true;
                AMBIENT_WINTER_NIGHT.PAUSED = true;
                AMBIENT_UNDERWATER.PAUSED = true;
                AMBIENT_DUNGEON.PAUSED = true;
                WIND.PAUSED = true;
                BIRDS_DAY.PAUSED = true;
                BIRDS_NIGHT.PAUSED = true;
                FOREST_RANDOM.PAUSED = true;
                INSECT_DAY.PAUSED = true;
                INSECT_NIGHT.PAUSED = true;
                DUNGEON_RANDOM.PAUSED = true;
            }
            else
            {
                if (AUDIO == A_Core_Logic.audio_type.DIE)
                {
                    MUSIC_FIGHT.PAUSED = true;
                    MUSIC_DIE.PAUSED = false;
                    MUSIC_MAP.PAUSED = true;
                    MUSIC_TOWER.PAUSED = true;
                    MUSIC_UNDERWATER.PAUSED = true;
                    MUSIC_NIGHT.PAUSED = true;
                    MUSIC_FOREST.PAUSED = true;
                    MUSIC_DESERT.PAUSED = true;
                    MUSIC_JUNGLE.PAUSED = true;
                    MUSIC_WINTER.PAUSED = true;
                    MUSIC_POSTAPO.PAUSED = true;
                    MUSIC_DUNGEON.PAUSED = true;
                    AMBIENT_FOREST_DAY.PAUSED = true;
                    AMBIENT_FOREST_NIGHT.PAUSED = true;
                    AMBIENT_DESERT_DAY.PAUSED = true;
                    AMBIENT_DESERT_NIGHT.PAUSED = true;
                    AMBIENT_JUNGLE_DAY.PAUSED = true;
                    AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                    AMBIENT_WINTER_DAY.PAUSED = true;
                    AMBIENT_WINTER_NIGHT.PAUSED = true;
                    AMBIENT_UNDERWATER.PAUSED = true;
                    AMBIENT_DUNGEON.PAUSED = true;
                    WIND.PAUSED = true;
                    BIRDS_DAY.PAUSED = true;
                    BIRDS_NIGHT.PAUSED = true;
                    FOREST_RANDOM.PAUSED = true;
                    INSECT_DAY.PAUSED = true;
                    INSECT_NIGHT.PAUSED = true;
                    DUNGEON_RANDOM.PAUSED = true;
                }
                else
                {
                    if (AUDIO == A_Core_Logic.audio_type.MAP)
                    {
                        MUSIC_FIGHT.PAUSED = true;
                        MUSIC_DIE.PAUSED = true;
                        MUSIC_MAP.PAUSED = false;
                        MUSIC_TOWER.PAUSED = true;
                        MUSIC_UNDERWATER.PAUSED = true;
                        MUSIC_NIGHT.PAUSED = true;
                        MUSIC_FOREST.PAUSED = true;
                        MUSIC_DESERT.PAUSED = true;
                        MUSIC_JUNGLE.PAUSED = true;
                        MUSIC_WINTER.PAUSED = true;
                        MUSIC_POSTAPO.PAUSED = true;
                        MUSIC_DUNGEON.PAUSED = true;
                        AMBIENT_FOREST_DAY.PAUSED = true;
                        AMBIENT_FOREST_NIGHT.PAUSED = true;
                        AMBIENT_DESERT_DAY.PAUSED = true;
                        AMBIENT_DESERT_NIGHT.PAUSED = true;
                        AMBIENT_JUNGLE_DAY.PAUSED = true;
                        AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                        AMBIENT_WINTER_DAY.PAUSED = true;
                        AMBIENT_WINTER_NIGHT.PAUSED = true;
                        AMBIENT_UNDERWATER.PAUSED = true;
                        AMBIENT_DUNGEON.PAUSED = true;
                        WIND.PAUSED = true;
                        BIRDS_DAY.PAUSED = true;
                        BIRDS_NIGHT.PAUSED = true;
                        FOREST_RANDOM.PAUSED = true;
                        INSECT_DAY.PAUSED = true;
                        INSECT_NIGHT.PAUSED = true;
                        DUNGEON_RANDOM.PAUSED = true;
                    }
                    else
                    {
                        if (AUDIO == A_Core_Logic.audio_type.UNDERWATER)
                        {
                            MUSIC_FIGHT.PAUSED = true;
                            MUSIC_DIE.PAUSED = true;
                            MUSIC_MAP.PAUSED = true;
                            MUSIC_TOWER.PAUSED = true;
                            MUSIC_UNDERWATER.PAUSED = false;
                            MUSIC_NIGHT.PAUSED = true;
                            MUSIC_FOREST.PAUSED = true;
                            MUSIC_DESERT.PAUSED = true;
                            MUSIC_JUNGLE.PAUSED = true;
                            MUSIC_WINTER.PAUSED = true;
                            MUSIC_POSTAPO.PAUSED = true;
                            MUSIC_DUNGEON.PAUSED = true;
                            AMBIENT_FOREST_DAY.PAUSED = true;
                            AMBIENT_FOREST_NIGHT.PAUSED = true;
                            AMBIENT_DESERT_DAY.PAUSED = true;
                            AMBIENT_DESERT_NIGHT.PAUSED = true;
                            AMBIENT_JUNGLE_DAY.PAUSED = true;
                            AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                            AMBIENT_WINTER_DAY.PAUSED = true;
                            AMBIENT_WINTER_NIGHT.PAUSED = true;
                            AMBIENT_UNDERWATER.PAUSED = false;
                            AMBIENT_DUNGEON.PAUSED = true;
                            WIND.PAUSED = true;
                            BIRDS_DAY.PAUSED = true;
                            BIRDS_NIGHT.PAUSED = true;
                            FOREST_RANDOM.PAUSED = true;
                            INSECT_DAY.PAUSED = true;
                            INSECT_NIGHT.PAUSED = true;
                            DUNGEON_RANDOM.PAUSED = true;
                        }
                        else
                        {
                            if (AUDIO == A_Core_Logic.audio_type.DUNGEON)
                            {
                                MUSIC_FIGHT.PAUSED = true;
                                MUSIC_DIE.PAUSED = true;
                                MUSIC_MAP.PAUSED = true;
                                MUSIC_TOWER.PAUSED = true;
                                MUSIC_UNDERWATER.PAUSED = true;
                                MUSIC_NIGHT.PAUSED = true;
                                MUSIC_FOREST.PAUSED = true;
                                MUSIC_DESERT.PAUSED = true;
                                MUSIC_JUNGLE.PAUSED = true;
                                MUSIC_WINTER.PAUSED = true;
                                MUSIC_POSTAPO.PAUSED = true;
                                MUSIC_DUNGEON.PAUSED = false;
                                AMBIENT_FOREST_DAY.PAUSED = true;
                                AMBIENT_FOREST_NIGHT.PAUSED = true;
                                AMBIENT_DESERT_DAY.PAUSED = true;
                                AMBIENT_DESERT_NIGHT.PAUSED = true;
                                AMBIENT_JUNGLE_DAY.PAUSED = true;
                                AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                                AMBIENT_WINTER_DAY.PAUSED = true;
                                AMBIENT_WINTER_NIGHT.PAUSED = true;
                                AMBIENT_UNDERWATER.PAUSED = true;
                                AMBIENT_DUNGEON.PAUSED = false;
                                WIND.PAUSED = true;
                                BIRDS_DAY.PAUSED = true;
                                BIRDS_NIGHT.PAUSED = true;
                                FOREST_RANDOM.PAUSED = true;
                                INSECT_DAY.PAUSED = true;
                                INSECT_NIGHT.PAUSED = true;
                                DUNGEON_RANDOM.PAUSED = false;
                            }
                            else
                            {

                                // Remaining categories (FOREST, DESERT, JUNGLE, WINTER, POSTAPO,
                                // or any other value) keep the wind group unpaused and are set in
                                // two passes: day or night first, then biome, where later
                                // assignments win.
                                WIND.PAUSED = false;

                                // The day pass unpauses the day ambients of all four biomes plus
                                // day birds and insects; the biome pass below then pauses the ones
                                // that do not belong.
                                if (DAY)
                                {
                                    MUSIC_NIGHT.PAUSED = true;

                                    AMBIENT_FOREST_NIGHT.PAUSED = true;
                                    AMBIENT_DESERT_NIGHT.PAUSED = true;
                                    AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                                    AMBIENT_WINTER_NIGHT.PAUSED = true;

                                    AMBIENT_FOREST_DAY.PAUSED = false;
                                    AMBIENT_DESERT_DAY.PAUSED = false;
                                    AMBIENT_JUNGLE_DAY.PAUSED = false;
                                    AMBIENT_WINTER_DAY.PAUSED = false;

                                    BIRDS_NIGHT.PAUSED = true;
                                    INSECT_NIGHT.PAUSED = true;

                                    BIRDS_DAY.PAUSED = false;
                                    INSECT_DAY.PAUSED = false;
                                }
                                if (!DAY)
                                {
                                    // At night the night music replaces every biome music and the
                                    // night ambients, birds and insects are unpaused for all
                                    // biomes before the biome pass trims them.
                                    MUSIC_NIGHT.PAUSED = false;
                                    MUSIC_FOREST.PAUSED = true;
                                    MUSIC_DESERT.PAUSED = true;
                                    MUSIC_JUNGLE.PAUSED = true;
                                    MUSIC_WINTER.PAUSED = true;
                                    MUSIC_POSTAPO.PAUSED = true;
                                    
                                    AMBIENT_FOREST_NIGHT.PAUSED = false;
                                    AMBIENT_DESERT_NIGHT.PAUSED = false;
                                    AMBIENT_JUNGLE_NIGHT.PAUSED = false;
                                    AMBIENT_WINTER_NIGHT.PAUSED = false;

                                    AMBIENT_FOREST_DAY.PAUSED = true;
                                    AMBIENT_DESERT_DAY.PAUSED = true;
                                    AMBIENT_JUNGLE_DAY.PAUSED = true;
                                    AMBIENT_WINTER_DAY.PAUSED = true;

                                    BIRDS_NIGHT.PAUSED = false;
                                    INSECT_NIGHT.PAUSED = false;

                                    BIRDS_DAY.PAUSED = true;
                                    INSECT_DAY.PAUSED = true;

                                }
                                //FOREST
                                if (AUDIO == A_Core_Logic.audio_type.FOREST)
                                {
                                    // Forest music plays only by day; forest ambient and birds
                                    // keep the day/night pass value, while insects are paused
                                    // regardless of time.
                                    MUSIC_FOREST.PAUSED = !DAY;

                                    MUSIC_TOWER.PAUSED = true;
                                    MUSIC_DIE.PAUSED = true;
                                    MUSIC_MAP.PAUSED = true;
                                    MUSIC_UNDERWATER.PAUSED = true;
                                    MUSIC_DESERT.PAUSED = true;
                                    MUSIC_JUNGLE.PAUSED = true;
                                    MUSIC_WINTER.PAUSED = true;
                                    MUSIC_POSTAPO.PAUSED = true;
                                    MUSIC_DUNGEON.PAUSED = true;

                                    AMBIENT_DESERT_DAY.PAUSED = true;
                                    AMBIENT_DESERT_NIGHT.PAUSED = true;
                                    AMBIENT_JUNGLE_DAY.PAUSED = true;
                                    AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                                    AMBIENT_WINTER_DAY.PAUSED = true;
                                    AMBIENT_WINTER_NIGHT.PAUSED = true;
                                    AMBIENT_UNDERWATER.PAUSED = true;
                                    AMBIENT_DUNGEON.PAUSED = true;
                                    FOREST_RANDOM.PAUSED = false;
                                    INSECT_DAY.PAUSED = true;
                                    INSECT_NIGHT.PAUSED = true;

                                    DUNGEON_RANDOM.PAUSED = true;
                                }

                                if (AUDIO == A_Core_Logic.audio_type.DESERT)
                                {
                                    // Desert keeps only its own ambient and the day/night insects;
                                    // birds and the forest random sounds are paused.
                                    MUSIC_DESERT.PAUSED = !DAY;

                                    MUSIC_TOWER.PAUSED = true;
                                    MUSIC_DIE.PAUSED = true;
                                    MUSIC_MAP.PAUSED = true;
                                    MUSIC_UNDERWATER.PAUSED = true;
                                    MUSIC_FOREST.PAUSED = true;
                                    MUSIC_JUNGLE.PAUSED = true;
                                    MUSIC_WINTER.PAUSED = true;
                                    MUSIC_POSTAPO.PAUSED = true;
                                    MUSIC_DUNGEON.PAUSED = true;

                                    AMBIENT_FOREST_DAY.PAUSED = true;
                                    AMBIENT_FOREST_NIGHT.PAUSED = true;
                                    AMBIENT_JUNGLE_DAY.PAUSED = true;
                                    AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                                    AMBIENT_WINTER_DAY.PAUSED = true;
                                    AMBIENT_WINTER_NIGHT.PAUSED = true;
                                    AMBIENT_UNDERWATER.PAUSED = true;
                                    AMBIENT_DUNGEON.PAUSED = true;

                                    BIRDS_DAY.PAUSED = true;
                                    BIRDS_NIGHT.PAUSED = true;
                                    FOREST_RANDOM.PAUSED = true;
                                    DUNGEON_RANDOM.PAUSED = true;
                                }

                                if (AUDIO == A_Core_Logic.audio_type.JUNGLE)
                                {
                                    // Jungle keeps its own ambient, birds from the day/night pass
                                    // and the forest random sounds, with insects paused.
                                    MUSIC_JUNGLE.PAUSED = !DAY;

                                    MUSIC_TOWER.PAUSED = true;
                                    MUSIC_DIE.PAUSED = true;
                                    MUSIC_MAP.PAUSED = true;
                                    MUSIC_UNDERWATER.PAUSED = true;
                                    MUSIC_FOREST.PAUSED = true;
                                    MUSIC_DESERT.PAUSED = true;
                                    MUSIC_WINTER.PAUSED = true;
                                    MUSIC_POSTAPO.PAUSED = true;
                                    MUSIC_DUNGEON.PAUSED = true;

                                    AMBIENT_FOREST_DAY.PAUSED = true;
                                    AMBIENT_FOREST_NIGHT.PAUSED = true;
                                    AMBIENT_DESERT_DAY.PAUSED = true;
                                    AMBIENT_DESERT_NIGHT.PAUSED = true;
                                    AMBIENT_WINTER_DAY.PAUSED = true;
                                    AMBIENT_WINTER_NIGHT.PAUSED = true;
                                    AMBIENT_UNDERWATER.PAUSED = true;
                                    AMBIENT_DUNGEON.PAUSED = true;
                                    FOREST_RANDOM.PAUSED = false;
                                    INSECT_DAY.PAUSED = true;
                                    INSECT_NIGHT.PAUSED = true;

                                    DUNGEON_RANDOM.PAUSED = true;
                                }

                                if (AUDIO == A_Core_Logic.audio_type.WINTER)
                                {
                                    // Winter pauses both birds and insects but keeps the forest
                                    // random sounds alongside its own ambient.
                                    MUSIC_WINTER.PAUSED = !DAY;

                                    MUSIC_TOWER.PAUSED = true;
                                    MUSIC_DIE.PAUSED = true;
                                    MUSIC_MAP.PAUSED = true;
                                    MUSIC_UNDERWATER.PAUSED = true;
                                    MUSIC_FOREST.PAUSED = true;
                                    MUSIC_DESERT.PAUSED = true;
                                    MUSIC_JUNGLE.PAUSED = true;
                                    MUSIC_POSTAPO.PAUSED = true;
                                    MUSIC_DUNGEON.PAUSED = true;

                                    AMBIENT_FOREST_DAY.PAUSED = true;
                                    AMBIENT_FOREST_NIGHT.PAUSED = true;
                                    AMBIENT_DESERT_DAY.PAUSED = true;
                                    AMBIENT_DESERT_NIGHT.PAUSED = true;
                                    AMBIENT_JUNGLE_DAY.PAUSED = true;
                                    AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                                    AMBIENT_UNDERWATER.PAUSED = true;
                                    AMBIENT_DUNGEON.PAUSED = true;
                                    BIRDS_DAY.PAUSED = true;
                                    BIRDS_NIGHT.PAUSED = true;
                                    FOREST_RANDOM.PAUSED = false;
                                    INSECT_DAY.PAUSED = true;
                                    INSECT_NIGHT.PAUSED = true;

                                    DUNGEON_RANDOM.PAUSED = true;
                                }

                                if (AUDIO == A_Core_Logic.audio_type.POSTAPO)
                                {
                                    // Postapo leaves the forest ambients and birds as set by the
                                    // day/night pass and pauses the other biome ambients and
                                    // insects.
                                    MUSIC_DIE.PAUSED = true;
                                    MUSIC_MAP.PAUSED = true;
                                    MUSIC_TOWER.PAUSED = true;
                                    MUSIC_UNDERWATER.PAUSED = true;
                                    MUSIC_FOREST.PAUSED = true;
                                    MUSIC_DESERT.PAUSED = true;
                                    MUSIC_JUNGLE.PAUSED = true;
                                    MUSIC_WINTER.PAUSED = true;
                                    MUSIC_POSTAPO.PAUSED = !DAY;
                                    MUSIC_DUNGEON.PAUSED = true;

                                    AMBIENT_DESERT_DAY.PAUSED = true;
                                    AMBIENT_DESERT_NIGHT.PAUSED = true;
                                    AMBIENT_JUNGLE_DAY.PAUSED = true;
                                    AMBIENT_JUNGLE_NIGHT.PAUSED = true;
                                    AMBIENT_WINTER_DAY.PAUSED = true;
                                    AMBIENT_WINTER_NIGHT.PAUSED = true;
                                    AMBIENT_UNDERWATER.PAUSED = true;
                                    AMBIENT_DUNGEON.PAUSED = true;
                                    FOREST_RANDOM.PAUSED = false;
                                    INSECT_DAY.PAUSED = true;
                                    INSECT_NIGHT.PAUSED = true;

                                    DUNGEON_RANDOM.PAUSED = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Applies changed volumes to the collected sources, then reads new volumes and DAY from NI_MA
    /// and sets the ocean volume from the player's height.
    /// </summary>
    void UpdateVolume()
    {
        // Volumes are written only when they change, so per-source changes made elsewhere are not
        // overwritten every frame.
        if (VOLUME_MUSIC != VOLUME_MUSIC_before)
        {
            foreach (AudioSource AS in AudioSources_MUSIC)
            {
                AS.volume = VOLUME_MUSIC;
            }

            VOLUME_MUSIC_before = VOLUME_MUSIC;
        }

        if (VOLUME_AMBIENT != VOLUME_AMBIENT_before)
        {
            // Both ambient lists share VOLUME_AMBIENT.
            foreach (AudioSource AS in AudioSources_AMBIENT)
            {
                AS.volume = VOLUME_AMBIENT;
            }

            foreach (AudioSource AS in AudioSources_AMBIENT_SPECIAL)
            {
                AS.volume = VOLUME_AMBIENT;
            }

            VOLUME_AMBIENT_before = VOLUME_AMBIENT;
        }

        // These are read after the comparisons above, so a new option value reaches the sources on
        // the next frame: music set to 0.4 is read on frame N and applied on frame N+1.
        DAY = NI_MA.itsDAY;
        VOLUME_MUSIC = NI_MA.VOLUME.MUSIC_VOLUME;
        VOLUME_AMBIENT = NI_MA.VOLUME.AMBIENT_VOLUME;

        // Without readiness the ocean volume is left as it was.
        if (!NI_MA.ready)
        {
            return;
        }

        // The two factors cancel to WATER_VOLUME * VOLUME_AMBIENT: 0.3 with ambient volume 0.5
        // gives 0.15.
        float WATER_VOLUME_calc = ((WATER_VOLUME / 100) * (VOLUME_AMBIENT / 0.01f));

        if (!_underWater)
        {
            // The ocean is heard only while the player is no more than 1.5 units above WaterLevel;
            // both inner branches assign the same computed volume.
            if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.gameObject.transform.position.y <= WaterLevel + 1.5f)
            {
                if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.gameObject.transform.position.y >= WaterLevel + 1)
                {
                    OCEAN.volume = WATER_VOLUME_calc;
                } else
                {
                    OCEAN.volume = WATER_VOLUME_calc;
                }
            }
            else
            {
                // Higher up the ocean keeps playing but at zero volume, so returning near the
                // water makes it audible again without restarting the clip.
                OCEAN.volume = 0;
            }
        }
    }
}
