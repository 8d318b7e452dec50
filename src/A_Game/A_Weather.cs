/*
 * Simulates outdoor temperature and weather for the player and copies the results into the player
 * stats every frame. Two Invoke loops started in Start add slow randomness, and each one
 * reschedules itself: one random-walks a temperature drift, the other rolls a weather state index.
 * Update turns these into concrete values. TeplotaInput stacks the drift with night-hour,
 * water-depth, biome and weather offsets, then adds local bonus zones, vehicle heat and
 * resistances. PocasiInput maps the state index onto sky settings and snow effects. Because
 * TeplotaInput runs first, it reads the weather offset that PocasiInput set on the previous frame.
 * EnterUndeground must be called before ExitUndeground, since the exit restores what the enter
 * saved.
 */
using _Functions;
using Aura2API;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using static RenroRix_tool_vars;

namespace A_Game
{
    public class A_Weather : MonoBehaviour
    {
        [Header("Setup")]
        public A_GameCore CORE;
        public TOD_WeatherManager WEATHER_Manager;

        [Header(" - FX")]
        public GameObject Weather_Snow;
        public GameObject Weather_SnowStorm;

        #region TEPLOTA setup
        [Header("Teplota Setup")]
        public float Teplota_minChangeTime = 1;
        public float Teplota_maxChangeTime = 10;
        /// <summary>
        /// Clamp bounds for the random-walk drift TEPLOTA_change.
        /// </summary>
        public float Teplota_minChange = -5;
        public float Teplota_maxChange = 5;


        /// <summary>
        /// Range in seconds for the delay between weather rolls in ChangeWeather.
        /// </summary>
        public float Pocasi_minChangeTime = 60;
        public float Pocasi_maxChangeTime = 120;

        [Header("Pocasi Setup")]
        public int PocasiCurInt = 0;

        [Header("Runtime")]
        public bool insideInterier;



        public A_Core_Logic.WeatherType Weather;

        #region TEPLOTA
        /// <summary>
        /// Ambient temperature before zone, vehicle and item bonuses are added.
        /// </summary>
        public float TEPLOTA_OUTSIDE;
        public float TEPLOTA;
        public float TEPLOTA_change;
        /// <summary>
        /// Weather offset set by PocasiInput and added in TeplotaInput; it keeps its last value
        /// while the player is underground.
        /// </summary>
        float TEPLOTA_pocasi;

        public List<A_TeplotaTriggerBonus> TEPLOTA_Bonus_Objects = new List<A_TeplotaTriggerBonus>();
        /// <summary>
        /// While true, no bonus object is counted, and each loop in TeplotaInput stops as soon as
        /// it sees the flag set.
        /// </summary>
        public bool TEPLOTA_Bonus_ObjectsPause;
        public float TEPLOTA_Bonus = 0;
        /// <summary>
        /// Net resistance recomputed every frame by TeplotaResistBonus; it is used only in the cold
        /// indicator check and is never added to TEPLOTA.
        /// </summary>
        public float TEPLOTA_CurResist;
        public float TEPLOTA_ZimaResist;
        public float TEPLOTA_HorkoResist;
        public float TEPLOTA_CarTopeni;
        #endregion



        public float ARMOR_CurArmor;
        #endregion

        private void Start()
        {
            // Saved so that ExitUndegroundWait can restore the fade time after EnterUndeground
            // sets it to zero.
            TOD_WeatherFadeTime = WEATHER_Manager.FadeTime;


            // The day gradients are captured once here because EnterUndeground overwrites them
            // with the night ones, and ExitUndeground puts these saved ones back.
            Day_TOD_Light = CORE.A_CORE.TOD_SKY.Day.LightColor;
            Day_TOD_Fog = CORE.A_CORE.TOD_SKY.Day.FogColor;
            Day_TOD_Ambient = CORE.A_CORE.TOD_SKY.Day.AmbientColor;

            // Both loops start after 10 s and then keep rescheduling themselves.
            Invoke("ChangeTeplota", 10);
            Invoke("ChangeWeather", 10);
        }

        private void Update()
        {
            TeplotaInput();
            PocasiInput();


            // Copied after TeplotaInput, so the stats get this frame's temperature, resistances
            // and armor.
            CORE.PlayerStats.TEPLOTA_OUTSIDE = TEPLOTA_OUTSIDE;
            CORE.PlayerStats.TEPLOTA = TEPLOTA;
            CORE.PlayerStats.TEPLOTA_CurResist = TEPLOTA_CurResist;
            CORE.PlayerStats.TEPLOTA_ZimaResist = TEPLOTA_ZimaResist;
            CORE.PlayerStats.TEPLOTA_HorkoResist = TEPLOTA_HorkoResist;
            CORE.PlayerStats.ARMOR_CurArmor = ARMOR_CurArmor;
        }


        void ChangeWeather()
        {
            // Random.Range with float arguments can return either end of the range.
            float weatherGenerator = Random.Range(0f, 100f);
            // snow 
            if (CORE.BIOME == A_Core_Logic.Biome.SNOW)
            {
                // The ifs are not exclusive, so the last one that matches wins. The bands are
                // 60–75 → 0, 50–60 → 1, 40–50 → 2, 30–40 → 3 and below 30 → 4; a roll of 75 or
                // more keeps the current state. For example, 45 passes <75, <60 and <50 and ends
                // at 2.
                if (weatherGenerator < 75)
                {
                    PocasiCurInt = 0;
                }
                if (weatherGenerator < 60)
                {
                    PocasiCurInt = 1;
                }
                if (weatherGenerator < 50)
                {
                    PocasiCurInt = 2;
                }
                if (weatherGenerator < 40)
                {
                    PocasiCurInt = 3;
                }
                if (weatherGenerator < 30)
                {
                    PocasiCurInt = 4;
                }
            }
            else
            {
                // The same last-match rule applies with rising bounds, so each quarter maps to one
                // of 0..3 (for example, 60 → 2). State 4 is never chosen here, and a roll of
                // exactly 0 leaves the state unchanged.
                if (weatherGenerator > 0)
                {
                    PocasiCurInt = 0;
                }
                if (weatherGenerator > 25)
                {
                    PocasiCurInt = 1;
                }
                if (weatherGenerator > 50)
                {
                    PocasiCurInt = 2;
                }
                if (weatherGenerator > 75)
                {
                    PocasiCurInt = 3;
                }
            }

            Invoke("ChangeWeather", Random.Range(Pocasi_minChangeTime, Pocasi_maxChangeTime));
        }

        public void PocasiInput()
        {
            // Underground, only the snow effects are hidden; Weather, the sky settings and
            // TEPLOTA_pocasi keep their last values.
            if (CORE._PlayerInUndeground)
            {
                Weather_Snow.SetActive(false);
                Weather_SnowStorm.SetActive(false);
                return;
            }


            // Each state sets the weather label, sky atmosphere, clouds, snow effects and
            // temperature offset, and snow particles appear only in the snow biome. An index below
            // 0 changes nothing.
            if (PocasiCurInt == 0)
            {
                Weather = A_Core_Logic.WeatherType.Hezky;
                WEATHER_Manager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
                WEATHER_Manager.Clouds = TOD_WeatherManager.CloudType.Few;
                ActiveObject(Weather_Snow, false);
                ActiveObject(Weather_SnowStorm, false);
                TEPLOTA_pocasi = 0;
            }
            if (PocasiCurInt == 1)
            {
                Weather = A_Core_Logic.WeatherType.Skarede;
                WEATHER_Manager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
                WEATHER_Manager.Clouds = TOD_WeatherManager.CloudType.Broken;
                ActiveObject(Weather_Snow, CORE.BIOME == A_Core_Logic.Biome.SNOW);
                ActiveObject(Weather_SnowStorm, false);
                TEPLOTA_pocasi = -2;
            }
            if (PocasiCurInt == 2)
            {
                Weather = A_Core_Logic.WeatherType.Hezky;
                WEATHER_Manager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
                WEATHER_Manager.Clouds = TOD_WeatherManager.CloudType.Scattered;
                ActiveObject(Weather_Snow, false);
                ActiveObject(Weather_SnowStorm, false);
                TEPLOTA_pocasi = -4;
            }
            if (PocasiCurInt == 3)
            {
                Weather = A_Core_Logic.WeatherType.Hnusne;
                WEATHER_Manager.Atmosphere = TOD_WeatherManager.AtmosphereType.Clear;
                WEATHER_Manager.Clouds = TOD_WeatherManager.CloudType.Broken;
                ActiveObject(Weather_Snow, CORE.BIOME == A_Core_Logic.Biome.SNOW);
                ActiveObject(Weather_SnowStorm, false);
                TEPLOTA_pocasi = -6;
            }
            if (PocasiCurInt >= 4)
            {
                // snow
                if (CORE.BIOME != A_Core_Logic.Biome.SNOW && CORE.BIOME != A_Core_Logic.Biome.UNDERWATER && CORE.BIOME != A_Core_Logic.Biome.DUNGEON)
                {
                    // State 4 can remain after the player leaves the snow biome, because the index
                    // changes only on a roll. Outside the snow, underwater and dungeon biomes, the
                    // pending roll is cancelled and a new one is made at once. The non-snow table
                    // does not return 4, and ChangeWeather reschedules the loop.
                    CancelInvoke("ChangeWeather");
                    ChangeWeather();
                    return;
                }

                // In the underwater and dungeon biomes this still gives fog, overcast and −10, but
                // without snow effects.
                Weather = A_Core_Logic.WeatherType.Boure;
                WEATHER_Manager.Atmosphere = TOD_WeatherManager.AtmosphereType.Fog;
                WEATHER_Manager.Clouds = TOD_WeatherManager.CloudType.Overcast;
                ActiveObject(Weather_Snow, CORE.BIOME == A_Core_Logic.Biome.SNOW);
                ActiveObject(Weather_SnowStorm, CORE.BIOME == A_Core_Logic.Biome.SNOW);

                TEPLOTA_pocasi = -10;
            }
        }

        void ChangeTeplota()
        {
            // Each random-walk step moves the drift by up to 0.5 either way and then clamps it.
            // With the defaults, 4.8 + 0.4 = 5.2 becomes 5.
            TEPLOTA_change = TEPLOTA_change + Random.Range(-0.5f, 0.5f);

            if (TEPLOTA_change > Teplota_maxChange) TEPLOTA_change = Teplota_maxChange;
            if (TEPLOTA_change < Teplota_minChange) TEPLOTA_change = Teplota_minChange;

            Invoke("ChangeTeplota", Random.Range(Teplota_minChangeTime, Teplota_maxChangeTime));
        }


        public void TeplotaInput()
        {
            // Starts from the drift rounded to a whole degree, so small steps show only once they
            // cross a .5 boundary.
            TEPLOTA = Mathf.Round(TEPLOTA_change);
            // The night offset depends on the hour: it is coldest at 0–1 (−15) and eases to −5 at
            // 19 and at 6. Hours 7–18 add nothing, even when ItsDay is false.
            if (CORE.A_CORE.ItsDay == false)
            {
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 19 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 20)
                {
                    TEPLOTA = TEPLOTA + -5;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 20 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 21)
                {
                    TEPLOTA = TEPLOTA + -8;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 21 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 22)
                {
                    TEPLOTA = TEPLOTA + -10;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 22 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 23)
                {
                    TEPLOTA = TEPLOTA + -12;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 23 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 24)
                {
                    TEPLOTA = TEPLOTA + -13;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 0 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 1)
                {
                    TEPLOTA = TEPLOTA + -15;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 1 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 2)
                {
                    TEPLOTA = TEPLOTA + -13;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 2 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 3)
                {
                    TEPLOTA = TEPLOTA + -12;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 3 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 4)
                {
                    TEPLOTA = TEPLOTA + -10;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 4 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 5)
                {
                    TEPLOTA = TEPLOTA + -8;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 5 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 6)
                {
                    TEPLOTA = TEPLOTA + -8;
                }
                if (CORE.A_CORE.TOD_SKY.Cycle.Hour >= 6 && CORE.A_CORE.TOD_SKY.Cycle.Hour < 7)
                {
                    TEPLOTA = TEPLOTA + -5;
                }
            }
            // VODA TEPLOTA BONUS
            if (CORE.PlayerStats._underWater && CORE.PLAYER_INTERACT.transform.position.y <= CORE.GAME_SETUP.GetActualWeather_waterLv() - CORE.GAME_SETUP.GetActualWeather_deepWaterLv())
            {
                // Below the deep-water line (waterLv − deepWaterLv), the player loses half a
                // degree per unit of extra depth. For example, waterLv 10, deep 4 and y 2 give a
                // line at 6, so (6 − 2) × 0.5 = 2 is subtracted.
                TEPLOTA -= (CORE.GAME_SETUP.GetActualWeather_waterLv() - CORE.GAME_SETUP.GetActualWeather_deepWaterLv() - CORE.PLAYER_INTERACT.transform.position.y) * 0.5f;
            }
            // Biom Snow
            if (CORE.BIOME == A_Core_Logic.Biome.SNOW && CORE.A_CORE.ItsDay) TEPLOTA = TEPLOTA + -20;
            if (CORE.BIOME == A_Core_Logic.Biome.SNOW && CORE.A_CORE.ItsDay == false) TEPLOTA = TEPLOTA + -25;
            // Biom Desert
            if (CORE.BIOME == A_Core_Logic.Biome.DESERT && CORE.A_CORE.ItsDay) TEPLOTA = TEPLOTA + 39;
            if (CORE.BIOME == A_Core_Logic.Biome.DESERT && CORE.A_CORE.ItsDay == false) TEPLOTA = TEPLOTA + -25;
            // Biom Dungeon
            if (CORE.BIOME == A_Core_Logic.Biome.DUNGEON && CORE.A_CORE.ItsDay) TEPLOTA = TEPLOTA + -5;
            if (CORE.BIOME == A_Core_Logic.Biome.DUNGEON && CORE.A_CORE.ItsDay == false) TEPLOTA = TEPLOTA + -5;
            // Biom Forest
            if (CORE.BIOME == A_Core_Logic.Biome.FOREST && CORE.A_CORE.ItsDay) TEPLOTA = TEPLOTA + 10;
            if (CORE.BIOME == A_Core_Logic.Biome.FOREST && CORE.A_CORE.ItsDay == false) TEPLOTA = TEPLOTA + -25;

            // Uses the offset that PocasiInput left on the previous frame.
            TEPLOTA = TEPLOTA + TEPLOTA_pocasi;

            // Snapshot taken before any bonus; this is the value reported as
            // PlayerStats.TEPLOTA_OUTSIDE.
            TEPLOTA_OUTSIDE = TEPLOTA;


            TEPLOTA_Bonus = 0;
            if (!TEPLOTA_Bonus_ObjectsPause)
            {
                // The first interior object adds its bonus. The first warm zone then sets the
                // ambient value to 0 and adds its own bonus. Only when neither is found are the
                // bonuses of all objects summed. For example, an interior at +8 and a warm zone at
                // +10 give 0 + 18.
                _findAnyWarmZone = false;
                insideInterier = false;
                foreach (A_TeplotaTriggerBonus curTeplotaBonus in TEPLOTA_Bonus_Objects)
                {
                    if (TEPLOTA_Bonus_ObjectsPause) break;

                    if (curTeplotaBonus._insideInterier)
                    {
                        insideInterier = true;
                        TEPLOTA_Bonus += curTeplotaBonus.TEPLOTA_Bonus;
                        break;
                    }
                }
                foreach (A_TeplotaTriggerBonus curTeplotaBonus in TEPLOTA_Bonus_Objects)
                {
                    if (TEPLOTA_Bonus_ObjectsPause) break;

                    if (curTeplotaBonus._warmZone)
                    {
                        _findAnyWarmZone = true;
                        TEPLOTA = 0;
                        TEPLOTA_Bonus += curTeplotaBonus.TEPLOTA_Bonus;
                        break;
                    }                 
                }

                if (!_findAnyWarmZone && !insideInterier)
                {
                    foreach (A_TeplotaTriggerBonus curTeplotaBonus in TEPLOTA_Bonus_Objects)
                    {
                        if (TEPLOTA_Bonus_ObjectsPause) break;

                        TEPLOTA_Bonus += curTeplotaBonus.TEPLOTA_Bonus;                      
                    }
                }
            }

            if (CORE.PlayerStats.inVehicle && CORE.CurVehicle._disableEngineHeat == false)
            {
                TEPLOTA_CarTopeni = 0;
                if (TEPLOTA <= 0 && CORE.CurVehicle != null) TEPLOTA_CarTopeni = Mathf.Ceil(CORE.CurVehicle.curEngineHeat * CORE.GAME_SETUP.TeplotaCarTopeniKoef); // Topeni v autě (aj pokud bazen/warm zone ...)
                // Engine heat is capped at 15 and counts only when the running value is at or
                // below 0. For example, heat 40 × coefficient 0.5 = 20 gives +15, and the next
                // line adds a flat +5.
                TEPLOTA_Bonus += Mathf.Min(15, TEPLOTA_CarTopeni);
                TEPLOTA_Bonus += 5; // teplota uvnitr auta
            }
            if (CORE.AMMO._warmBonus)
            {
                TEPLOTA_Bonus += 5;
            }

            // All bonuses are applied at once, after the warm-zone reset to 0.
            TEPLOTA += TEPLOTA_Bonus;



            // TeplotaResistBonus always returns true, so this block runs every frame; the call's
            // real effect is refreshing the resistances and armor.
            if (TeplotaResistBonus())
            {
                // The cold indicator shows when temperature plus net resistance is below the
                // threshold. It also shows whenever the WARM skill is under 75 and the player is
                // alive, whatever the temperature.
                if ((TEPLOTA + TEPLOTA_CurResist) < CORE.GAME_SETUP.ShowCOLDIndicator ||(CORE.PlayerStats.SKILLS.WARM < 75 && CORE.PlayerStats._die == false))
                {
                    CORE.UI.INDICATOR_COLD.Show(0.1f, false, 0, false);
                }
                else
                {
                    CORE.UI.INDICATOR_COLD.Hide(0.1f);
                }
            }
        }

        bool TeplotaResistBonus()
        {
            TEPLOTA_CurResist = 0;
            TEPLOTA_ZimaResist = 0;
            TEPLOTA_HorkoResist = 0;
            ARMOR_CurArmor = 0;
            // Sums the cold, heat and armor bonuses of equipped items that carry material data,
            // then adds the weapon bonuses below.
            foreach (A_ItemData curItemData in CORE.AMMO.EquipmentList)
            {
                if (curItemData.AID_Equiped)
                {
                    if (curItemData.AID_ITEM_DATA.MAT_Bonus != null)
                    {
                        TEPLOTA_ZimaResist = TEPLOTA_ZimaResist + curItemData.AID_ITEM_DATA.MAT_Bonus.ZimaResist;
                        TEPLOTA_HorkoResist = TEPLOTA_HorkoResist + curItemData.AID_ITEM_DATA.MAT_Bonus.HorkoResist;
                        ARMOR_CurArmor = ARMOR_CurArmor + curItemData.AID_ITEM_DATA.MAT_Bonus.Armor;
                    }
                }
            }
            TEPLOTA_ZimaResist = TEPLOTA_ZimaResist + CORE.AMMO._weaponChladResistBonus;
            TEPLOTA_HorkoResist = TEPLOTA_HorkoResist + CORE.AMMO._weaponHorkoResistBonus;

            // Heat resistance is subtracted and cold resistance is added, each only when its
            // penalty is enabled. With cold 10, heat 4 and both enabled, the result is 6.
            if (CORE.GAME_SETUP.GAME_useHorkoPostih)
            {
                TEPLOTA_CurResist = TEPLOTA_CurResist - TEPLOTA_HorkoResist;
            }
            if (CORE.GAME_SETUP.GAME_useChladPostih)
            {
                TEPLOTA_CurResist = TEPLOTA_CurResist + TEPLOTA_ZimaResist;
            }

            return true;
        }

        #region Underground
        /// <summary>
        /// Atmosphere saved by EnterUndeground; it holds a meaningful value only after that call.
        /// </summary>
        TOD_WeatherManager.AtmosphereType TOD_WM_BeforeEnter_Atmosphere;

        float TOD_WeatherFadeTime;
        Gradient Day_TOD_Light;
        Gradient Day_TOD_Fog;
        Gradient Day_TOD_Ambient;

        /// <summary>
        /// Set on each TeplotaInput pass when a warm zone is found; it decides whether the general
        /// bonus sum is skipped.
        /// </summary>
        bool _findAnyWarmZone;

        public void EnterUndeground()
        {
            // A fade time of zero makes the sky switch at once. The night gradients are then
            // written into the day slots, so daytime looks dark underground. A second call before
            // ExitUndeground would save Fog as the atmosphere to restore.
            WEATHER_Manager.FadeTime = 0;
            TOD_WM_BeforeEnter_Atmosphere = WEATHER_Manager.Atmosphere;

            WEATHER_Manager.Atmosphere = TOD_WeatherManager.AtmosphereType.Fog;

            CORE.A_CORE.TOD_SKY.Day.LightColor = CORE.A_CORE.TOD_SKY.Night.LightColor;
            CORE.A_CORE.TOD_SKY.Day.FogColor = CORE.A_CORE.TOD_SKY.Night.FogColor;
            CORE.A_CORE.TOD_SKY.Day.AmbientColor = CORE.A_CORE.TOD_SKY.Night.AmbientColor;
        }
        public void ExitUndeground()
        {

            // Restores the saved atmosphere and the day gradients captured in Start. The fade time
            // is restored only after WAIT_1_SEC, so this restore also switches at once.
            WEATHER_Manager.Atmosphere = TOD_WM_BeforeEnter_Atmosphere;
            CORE.A_CORE.TOD_SKY.Day.LightColor = Day_TOD_Light;
            CORE.A_CORE.TOD_SKY.Day.FogColor = Day_TOD_Fog;
            CORE.A_CORE.TOD_SKY.Day.AmbientColor = Day_TOD_Ambient;


            StartCoroutine(ExitUndegroundWait());
        }
        IEnumerator ExitUndegroundWait()
        {
            yield return WAIT_1_SEC;
            WEATHER_Manager.FadeTime = TOD_WeatherFadeTime;
        }
        #endregion
    }
}
