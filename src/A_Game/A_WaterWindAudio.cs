/*
 * Plays ambient wind, water-wave and winter-wind audio according to the player's height against
 * the water level taken from the weather setup. Start caches two water heights, and Update runs
 * both loop checks each frame once the core reports GameREADY. Two self-rescheduling Invoke chains
 * play one-shot winter sounds at random intervals. The volumes captured in OnEnable serve as the
 * targets for every fade.
 */
using UnityEngine;
using System.Collections.Generic;

namespace A_Game
{
    public class A_WaterWindAudio : MonoBehaviour
    {


        /// <summary>
        /// When set, wave audio fades to silence far above the water instead of settling at a
        /// reduced level.
        /// </summary>
        public bool _wavesAudioDisableFar;

        [Header("Setup")]
        [Range(0,50)]
        public float _wavesVolumeDownFromCoef = 10;
        [Range(0, 10)]
        public float _wavesVolumeDownRate = 3;
        public List<AudioClip> AC_WaterWaves = new List<AudioClip>();




        [Header("Audio")]
        public AudioSource AS_WindMovemenet;
        public AudioSource AS_WaterWaves;
        float AS_WaterWavesVolumeDefault;
        //Zima
        public AudioSource AS_WinterWind;
        public List<AudioClip> AC_WinterWind = new List<AudioClip>();
        public AudioSource AS_WinterStormWind;
        public AudioSource AS_WinterStormWindLoop;
        /// <summary>
        /// The random range, in seconds, between winter wind one-shots; the WWS pair sets the range
        /// for storm gusts.
        /// </summary>
        public float WW_MinChangeTime = 30;
        public float WW_MaxChangeTime = 120;
        public float WWS_MinChangeTime = 5;
        public float WWS_MaxChangeTime = 10;



        /// <summary>
        /// WaterLv sits 1.25 below the weather setup's water level and drives wind and waves.
        /// SETUP_WaterLv is the unadjusted level and gates the winter sounds. Both are 0 on a long
        /// trip.
        /// </summary>
        [HideInInspector] public float WaterLv;
        [HideInInspector] public float SETUP_WaterLv;



        float AS_WinterStormWindLoopVolume;

        /// <summary>
        /// Captures the inspector volumes before any fade changes them.
        /// </summary>
        void OnEnable()
        {
            AS_WaterWavesVolumeDefault = AS_WaterWaves.volume;
            AS_WinterStormWindLoopVolume = AS_WinterStormWindLoop.volume;
        }

        void Start()
        {
            WaterLv = RenroRix_tool_vars.GetCore().ZONE_SETUP.itsLongTrip ? 0 : RenroRix_tool_vars.GetCore().GAME_SETUP.GetActualWeather_waterLv() - 1.25f;
            SETUP_WaterLv = RenroRix_tool_vars.GetCore().ZONE_SETUP.itsLongTrip ? 0 : RenroRix_tool_vars.GetCore().GAME_SETUP.GetActualWeather_waterLv();

            // Waves stay silent until AudioLoopInput decides from the player's height.
            AS_WaterWaves.Stop();

            // The first winter sounds come after 10 seconds. After that, each method schedules its
            // own next call.
            Invoke("WinterWind", 10);
            Invoke("WinterWindStorm", 10);
        }
        void Update()
        {
            if (!RenroRix_tool_vars.GetCore().GameREADY)
                return;

            AudioLoopInput();
            AudioLoopInputWinterStorm();
        }
        /// <summary>
        /// Above SETUP_WaterLv, in storm weather and the snow biome, the storm loop plays and fades
        /// in at 0.05 per second up to the stored volume. For example, a volume of 0.5 takes about
        /// 10 seconds from zero. Outside the storm the loop fades out but keeps playing. Below the
        /// water level both storm sources stop, and the loop's volume is reset to 0 so the next
        /// start fades in.
        /// </summary>
        void AudioLoopInputWinterStorm()
        {
            if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position.y >= SETUP_WaterLv)
            {
                if (RenroRix_tool_vars.GetCore().WEATHER.Weather == A_Core_Logic.WeatherType.Boure && RenroRix_tool_vars.GetCore().BIOME == A_Core_Logic.Biome.SNOW)
                {
                    
                    if (!AS_WinterStormWindLoop.isPlaying)
                    {
                        AS_WinterStormWindLoop.Play();
                    }
                    if (AS_WinterStormWindLoop.isPlaying)
                    {
                        if (AS_WinterStormWindLoop.volume < AS_WinterStormWindLoopVolume)
                        {
                            AS_WinterStormWindLoop.volume += 0.05f * Time.deltaTime;
                        }
                    }
                }
                else
                {
                 
                    if (AS_WinterStormWindLoop.isPlaying)
                    {
                        if (AS_WinterStormWindLoop.volume > 0)
                        {
                            AS_WinterStormWindLoop.volume -= 0.05f * Time.deltaTime;
                        }
                    }
                }
            }

            if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position.y < SETUP_WaterLv)
            {
                if (AS_WinterStormWind.isPlaying)
                {
                    AS_WinterStormWind.Stop();
                }
                if (AS_WinterStormWindLoop.isPlaying)
                {
                    AS_WinterStormWindLoop.volume = 0;
                    AS_WinterStormWindLoop.Stop();
                }
            }
        }
        void AudioLoopInput()
        {
            //zima
            if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position.y < SETUP_WaterLv)
            {
                if (AS_WinterWind.isPlaying)
                {
                    AS_WinterWind.Stop();
                }
            }


            // Wind movement plays only while the player is at or above WaterLv.
            if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position.y >= WaterLv)
            {
                if (!AS_WindMovemenet.isPlaying)
                {
                    AS_WindMovemenet.Play();
                }
            }
            else
            {
                AS_WindMovemenet.Stop();
            }






            if (!RenroRix_tool_vars.GetCore().GameREADY)
            {
                AS_WaterWaves.Stop();
                return;
            }





            // Waves play down to 1.5 below WaterLv, or at any depth while the player swims at the
            // surface.
            if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position.y >= WaterLv - 1.5f || RenroRix_tool_vars.GetCore().PlayerStats._swimmingOnHladina)
            {

                if (AS_WaterWaves.pitch != 1)
                {
                    AS_WaterWaves.pitch = 1;
                }
                if (!AS_WaterWaves.isPlaying)
                {
                    vp_AudioUtility.PlayRandomSound(AS_WaterWaves, AC_WaterWaves, RenroRix_tool_vars.Vector2one);
                }

                // Far above the water the volume either drains at 0.5 per second or eases toward
                // default divided by rate. Mathf.Max stops it from dropping below that floor.
                // Closer in, Mathf.Min caps the climb back at the default volume.
                if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position.y >= WaterLv + _wavesVolumeDownFromCoef)
                {
                    if (_wavesAudioDisableFar)
                    {
                        if (AS_WaterWaves.volume > 0)
                        {
                            AS_WaterWaves.volume = AS_WaterWaves.volume - 0.5f * Time.deltaTime;
                        }
                    }
                    else
                    {
                        if (AS_WaterWaves.volume != AS_WaterWavesVolumeDefault / _wavesVolumeDownRate)
                        {
                            AS_WaterWaves.volume = Mathf.Max((AS_WaterWavesVolumeDefault) / _wavesVolumeDownRate, Mathf.Lerp(AS_WaterWaves.volume, AS_WaterWavesVolumeDefault / _wavesVolumeDownRate, 0.5f * Time.deltaTime));
                        }
                    }
                }
                else
                {
                    if (AS_WaterWaves.volume != AS_WaterWavesVolumeDefault)
                    {
                        AS_WaterWaves.volume = Mathf.Min((AS_WaterWavesVolumeDefault), Mathf.Lerp(AS_WaterWaves.volume, AS_WaterWavesVolumeDefault, 1f * Time.deltaTime));
                    }
                }

            }
            else
            {
                AS_WaterWaves.Stop();
            }






        }

        /// <summary>
        /// Reschedules itself whatever the conditions, so the chain keeps running through other
        /// biomes and heights.
        /// </summary>
        void WinterWind()
        {
            if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position.y >= SETUP_WaterLv)
            {
                if (RenroRix_tool_vars.GetCore().BIOME == A_Core_Logic.Biome.SNOW)
                {
                    vp_AudioUtility.PlayRandomSound(AS_WinterWind, AC_WinterWind, RenroRix_tool_vars.Vector2one);
                }
            }
            Invoke("WinterWind", Random.Range(WW_MinChangeTime, WW_MaxChangeTime));
        }
        void WinterWindStorm()
        {
            if (RenroRix_tool_vars.GetCore().PLAYER_INTERACT.transform.position.y >= SETUP_WaterLv)
            {
                if (RenroRix_tool_vars.GetCore().WEATHER.Weather == A_Core_Logic.WeatherType.Boure && RenroRix_tool_vars.GetCore().BIOME == A_Core_Logic.Biome.SNOW)
                {
                    // Storm gusts use the same clip list as the regular winter wind, on a separate
                    // source.
                    vp_AudioUtility.PlayRandomSound(AS_WinterStormWind, AC_WinterWind, RenroRix_tool_vars.Vector2one);
                }
            }
            Invoke("WinterWindStorm", Random.Range(WWS_MinChangeTime, WWS_MaxChangeTime));
        }

    }
}
