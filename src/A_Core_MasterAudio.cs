/*
 * Holds the shared interface, crafting, player and radiation audio sources and clip lists, and
 * drives the master listener volume every frame. Until ready is set, it waits for the game core to
 * finish loading and fades the menu music out slowly. It then fades AudioListener.volume up to the
 * menu master slider, or cuts it to zero when muted. Once ready, the listener is silenced when the
 * game loses focus or time is slowed, and otherwise follows the master option, while VOLUME
 * mirrors the music, ambient and sound options as fractions.
 */
using System.Collections.Generic;
using UnityEngine;

public class A_Core_MasterAudio : MonoBehaviour
{
    [Header("SetUp")]
    public A_Core.A_Core_GameBaseLogic GAME_CORE;
    public A_Core_Audio AUDIO;
    [Header("Live")]
    public bool ready;
    public bool itsDAY;

    [Header("Global UI")]
    public AudioSource _anyBad;
    public AudioSource _anyOK;
    public AudioSource _specialInteractAS;
    public AudioSource _specialCraftingAS;
    public AudioSource _inventoryOpen;
    public AudioSource _inventoryClose;
    public AudioSource _writeNotes;
    public AudioSource _buy;
    public AudioSource _sell;
    public AudioSource _eat;
    public AudioSource _drink;
    public AudioSource _lvUp;
    public AudioSource _Victory;
    public AudioSource _waterLand;
    [Header("CutScene Special")]
    public AudioSource _PostApo;
    public AudioSource _Winter;
    [Header("Player Special")]
    public AudioSource _specialPlayerAS;
    public AudioSource _specialPlayerAS2;
    public AudioSource _specialPlayerAS3;

    [Header("Interact Actions")]
    public A_InteractAudio INTERACT;
    public A_CraftAudio CRAFT;

    [Header("Volume")]
    public ni_audio_volume VOLUME;

    [Header("Radiations")]
    public AudioSource AS_Radiations_A;
    public AudioSource AS_Radiations_B;

    [Header("Special UI")]
    public Vector2 SoundsPitch = new Vector2(1.0f, 1.5f);
    public List<AudioClip> _repairMetalSounds = new List<AudioClip>();
    public List<AudioClip> _waterLandSounds = new List<AudioClip>();


    public List<AudioClip> MALE_PL_Die = new List<AudioClip>();
    public List<AudioClip> MALE_PL_GetDMG = new List<AudioClip>();
    public List<AudioClip> MALE_PL_GetDMG_low = new List<AudioClip>();
    public List<AudioClip> MALE_PL_Unaven = new List<AudioClip>();
    public List<AudioClip> MALE_PL_Vycerpan = new List<AudioClip>();
    public List<AudioClip> MALE_PL_Hladovy = new List<AudioClip>();
    public List<AudioClip> MALE_PL_Ziznivy = new List<AudioClip>();
    public List<AudioClip> MALE_PL_Underwater = new List<AudioClip>();

    public List<AudioClip> RANGED_ENEMY_MISS_PLAYER = new List<AudioClip>();
    public List<AudioClip> RANGED_ENEMY_HIT_PLAYER = new List<AudioClip>();
    public List<AudioClip> USE_BANDAGE = new List<AudioClip>();

    [System.Serializable]
    public class A_InteractAudio
    {
        public AudioClip _defaultPickUp;
        public AudioClip _fruitPickUp;
        public AudioClip _woodPickUp;
        public AudioClip _metalPickUp;
        public AudioClip _stonePickUp;
        public AudioClip _clothPickUp;
        public AudioClip _leatherPickUp;
        public AudioClip _plasticPickUp;
        public AudioClip _turnOn;
        public AudioClip _turnOff;
        public AudioClip _garageOpen;
        public AudioClip _garageClose;
        public AudioClip _potionUse;
        public AudioClip _plant;
        public AudioClip _harvest;
    }
    [System.Serializable]
    public class A_CraftAudio
    {
        public AudioClip _default;
        public AudioClip _cooc;
        public AudioClip _wood;
        public AudioClip _metal;
        public AudioClip _cloth;
        public AudioClip _stone;
        public AudioClip _leather;
    }
    [System.Serializable]
    public class ni_audio_volume
    {
        public float MUSIC_VOLUME = 1.0f;
        public float AMBIENT_VOLUME = 1.0f;
        public float SOUND_VOLUME = 1.0f;
    }
    public enum NIAudioMusicType
    {
        DAY = 0,
        NIGHT,
        ENEMY_CAMP,
        WINTER,
        FIGHT
    }
    /// <summary>
    /// Holds the last value this script wrote to AudioListener.volume; because it starts at 1, the
    /// first ready frame writes only when the target differs from 1.
    /// </summary>
    private float MasterAudioListenerBefore = 1.0f;
    void Awake()
    {
        AUDIO.OCEAN.volume = 0.0f;
        // Replaced by the master slider fraction before the fade-in reads it.
        MasterVolumeOnStart = AudioListener.volume;
    }
    float MasterVolumeOnStart;
    private void Start()
    {
        MasterAudioListener = AudioListener.volume;
    }
    float MasterAudioListener;
    void Update()
    {
        if (ready)
        {
            // Menu music keeps fading in game at 0.1 per second, so from full volume it is silent
            // after about 10 s; the null check allows scenes without menu music.
            if (GAME_CORE.OPTIONS.MAIN_MENU_MUSIC != null && GAME_CORE.OPTIONS.MAIN_MENU_MUSIC.volume > 0.0f)
            {
                GAME_CORE.OPTIONS.MAIN_MENU_MUSIC.volume -= 0.1f * Time.deltaTime;
            }

            itsDAY = GAME_CORE.ItsDay;

            if (GAME_CORE.OPTIONS.GameHaveFocus)
            {
                // Any time scale below 1, slow motion as well as a full pause, mutes the listener
                // until the time scale returns to 1 or more.
                if (Time.timeScale < 1.0f)
                {
                    MasterAudioListener = 0.0f;
                }
                else
                {
                    MasterAudioListener = GAME_CORE.OPTIONS.MasterAudio;
                }
                // Only refreshed while focused, so these keep their last values during a focus
                // loss.
                VOLUME.MUSIC_VOLUME = GAME_CORE.OPTIONS.MusicAudio / 100;
                VOLUME.AMBIENT_VOLUME = GAME_CORE.OPTIONS.AmbientAudio / 100;
                VOLUME.SOUND_VOLUME = GAME_CORE.OPTIONS.SoundAudio / 100;
            }
            else
            {
                MasterAudioListener = 0.0f;
            }
            // Writing only on change leaves alone any listener volume set by other code, until
            // this script's target next changes.
            if (MasterAudioListenerBefore != MasterAudioListener)
            {
                AudioListener.volume = MasterAudioListener;
                MasterAudioListenerBefore = MasterAudioListener;
            }
        }
        else
        {
            // The fade-in starts only once the core reports READY and is no longer waiting; until
            // then menu music fades 20 times slower than after ready.
            if (GAME_CORE.READY && GAME_CORE.READY_Waiting == false)
            {
                // Slider values are percentages, so 80 gives a target of 0.8.
                MasterVolumeOnStart = GAME_CORE.OPTIONS.UI_MASTER_VOLUME.SLIDER.value / 100;

                // Mute skips the fade and marks ready at once with the listener at zero.
                if (GAME_CORE.OPTIONS.Mute)
                {
                    AudioListener.volume = 0.0f;
                    MasterAudioListener = 0.0f;

                    ready = true;
                }
                else
                {
                    // Rises 0.25 per second, so going from 0 to a target of 0.8 takes 3.2 s; the
                    // else branch snaps to the exact target, which also drops a listener that is
                    // already above it straight down.
                    if (AudioListener.volume < MasterVolumeOnStart)
                    {
                        AudioListener.volume += 0.25f * Time.deltaTime;
                    }
                    else
                    {
                        AudioListener.volume = MasterVolumeOnStart;
                        MasterAudioListener = AudioListener.volume;
                        ready = true;
                    }
                }
            }
            else
            {
                // The null check allows scenes without menu music, as in the ready branch.
                if (GAME_CORE.OPTIONS.MAIN_MENU_MUSIC != null)
                {
                    GAME_CORE.OPTIONS.MAIN_MENU_MUSIC.volume -= 0.005f * Time.deltaTime;
                }
            }
        }
    }

    /// <summary>
    /// Swapping the clip on one shared source cuts off any interact sound still playing;
    /// PlaySpecialCraft works the same way.
    /// </summary>
    public void PlaySpecialInteract(AudioClip _clip)
    {
        _specialInteractAS.clip = _clip;
        _specialInteractAS.Play();
    }
    public void PlaySpecialCraft(AudioClip _clip)
    {
        _specialCraftingAS.clip = _clip;
        _specialCraftingAS.Play();
    }
    public void StopSpecialCraft()
    {
        _specialCraftingAS.Stop();
    }
    /// <summary>
    /// The isPlaying checks let this be called every frame without restarting either source.
    /// </summary>
    public void PlayRadiations()
    {
        if (!AS_Radiations_A.isPlaying)
        {
            AS_Radiations_A.Play();
        }
        if (!AS_Radiations_B.isPlaying)
        {
            AS_Radiations_B.Play();
        }
    }
    public void StopRadiations()
    {
        AS_Radiations_A.Stop();
        AS_Radiations_B.Stop();
    }

}
