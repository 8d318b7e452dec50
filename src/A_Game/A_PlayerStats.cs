/*
 * Runs the player's survival state every frame. It keeps the stats in SKILLS (HP, ST, O2, HLAD,
 * ZIZEN, UNAVA, WARM) in step with the vp_FPPlayerDamageHandler and drains or refills them from
 * per-day rates scaled to the day length. It also drives swimming, sleep, death, revival, travel
 * distance, skill experience, faction reputation and noise. Update is the hub: it waits for game
 * start and core readiness, then runs temperature, swimming, sleep, stat drain, stamina and travel
 * in a fixed order, with early returns for death, waking, sleep and exhaustion. Grace periods and
 * audio cooldowns are boolean flags that coroutines clear later, and AllStatsWaiting stops every
 * coroutine and resets those flags together.
 */
using RenroRix_FPController;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using _Data;

namespace A_Game
{
    /// <summary>
    /// Every path goes through CORE, so it must be assigned before Start. Both Start and each
    /// Update dereference it without a null check.
    /// </summary>
    public class A_PlayerStats : MonoBehaviour
    {
        [Header("Setup")] //Toto vyplnit pri vytvoreni
        public A_GameCore CORE;

        [Header("Runtime")] //Tyto veci jsou az ve hre, nemit nic nastaveno v inspektoru !!!
        public bool _die;
        /// <summary>
        /// Set by Tired when UNAVA runs out. While it is set, WarmInput adds a sleeping cold
        /// penalty, and at wake-up TiredWakeUp's damage replaces the random heal.
        /// </summary>
        public bool _tired;
        /// <summary>
        /// True from Sleep until the wake path. While it is set, Update does not trigger death, the
        /// HLAD and ZIZEN drains still run, and everything from UNAVA onward is skipped.
        /// </summary>
        public bool _sleep;
        public float _todH;
        /// <summary>
        /// Game hours slept so far, advanced in Update. Sleep sets _sleepTime as the target, and
        /// WakeUp resets both.
        /// </summary>
        float _hours;
        float _sleepTime;
        /// <summary>
        /// Once EndDemoCheck sets this, Revive returns without reviving.
        /// </summary>
        public bool _demoEnded;
        /// <summary>
        /// Pools of HP still to be gained or lost. Update pays them out at 0.5 HP per second, and
        /// UpdateBaseStats and Poison move amounts between the two pools.
        /// </summary>
        public float _hpUPOverTime;
        public float _hpDOWNOverTime;
        /// <summary>
        /// Rebuilt every frame by NoiseUpdate from _noiseCache, plus 10 while a vehicle engine
        /// runs. _noiseCache is the sum of the temporary SetNoise amounts that have not yet run
        /// out.
        /// </summary>
        public float _noise;
        float _noiseCache;

        [Header("Credits")]
        public int Credits;

        [Header("Base Stats")]
        public bool IN_BUILDING_AREA;
        public bool ONLY_SURVIVE_TOOL;
        /// <summary>
        /// Amounts lost over one full in-game day. UpdateStats turns them into per-second rates
        /// using the day length.
        /// </summary>
        [Range(0, 100f)] public float HLAD_perDay;
        [Range(0, 100f)] public float ZIZEN_perDay;
        [Range(0, 100f)] public float UNAVA_perDay;
        [Range(-100, 100f)] public float TEPLOTA_OUTSIDE;
        public float TEPLOTA;
        /// <summary>
        /// Added to TEPLOTA for the heat and cold flag checks in Update. WarmInput also uses it as
        /// a percentage cut of the WARM drain.
        /// </summary>
        public float TEPLOTA_CurResist;
        public float TEPLOTA_ZimaResist;
        public float TEPLOTA_HorkoResist;
        [Range(0, 500f)] public float WARM_perDay;
        /// <summary>
        /// While true, HP drops by 0.1 per second, _hpPostih is forced on, and the UNAVA penalty
        /// can apply even when the player is not running.
        /// </summary>
        public bool RADIACE;

        [Header("Base Skills & Next saved vars")]
        public A_PlayerBaseSkills SKILLS;
        public A_PlayerOutpostMaterials MATERIALS;

        [Header("Vehicle")]
        public bool inVehicle;
        public bool inRaft;
        /// <summary>
        /// Cleared in Start and set again by canCalculateTraveledWait, so no distance is added
        /// before that short wait has passed.
        /// </summary>
        [Header("Traveled")] public bool canCalculateTraveled = true;
        /// <summary>
        /// Positions taken at the end of the previous frame. All three are refreshed every frame
        /// whatever the travel mode, so switching mode never counts the jump between them as
        /// distance.
        /// </summary>
        [HideInInspector] public Vector2 LastPositionOnFoot;
        [HideInInspector] public Vector2 LastPositionInVehicle;
        [HideInInspector] public Vector2 LastPositionInRaft;

        [Header("Movement")]
        public float MotorDampingPostihRate = 1f;

        [Header("Climbing")]
        public bool _climbing;
        /// <summary>
        /// Read from the player every frame. Swimming, FallDebug and surfacing all depend on it.
        /// </summary>
        public bool _grounded = true;

        [Header("Swimming")]
        public bool _swimming;
        /// <summary>
        /// True for 0.5 s after entering swim depth. While it is set, rising out of swim depth does
        /// not snap the player back to the surface line.
        /// </summary>
        [HideInInspector] public bool _swimmingDisableHladinaHold;
        /// <summary>
        /// True while the player is held at the water surface by the snap in SwimmingClimbing.
        /// </summary>
        [HideInInspector] public bool _swimmingOnHladina;
        /// <summary>
        /// _swimmingBefore remembers that swimming began, so surfacing can be handled.
        /// _swimmingEndOK is false from entering water until the swim state has been fully closed.
        /// </summary>
        bool _swimmingBefore;
        bool _swimmingEndOK;
        public bool _onWater;
        public bool _underWater;
        /// <summary>
        /// Not set anywhere in this class. When it is true, SwimmingClimbing forces the swim flags
        /// off, shows the underwater interior camera and fog, and stops overwriting the saved
        /// biome.
        /// </summary>
        public bool _SafeUnderWater;
        /// <summary>
        /// Biome to restore on surfacing. It is captured on every frame the swim state is closed
        /// and _SafeUnderWater is off.
        /// </summary>
        public A_Core_Logic.Biome _beforeUnderwaterBiome = A_Core_Logic.Biome.FOREST;

        [Header("Skills & etc SO")]
        public SO_Item_Data SkillSOPlayerLV;
        public SO_Item_Data SkillSOGather;
        public SO_Item_Data SkillSOCraft;
        public SO_Item_Data SkillSOCombat;
        public SO_Item_Data SkillSODrive;

        public SO_Item_Data CreditsSO;

        [Header("Armor")]
        public float ARMOR_CurArmor;

        vp_FPPlayerDamageHandler _fpDamageHandler;
        /// <summary>
        /// HP at the end of the previous frame. Update compares it in whole numbers to detect a hit
        /// worth showing.
        /// </summary>
        public float HP_cache = 100;
        /// <summary>
        /// Chooses the heavier hurt sound for the next detected HP drop, then is cleared.
        /// SetDamageToUFPS sets it for every call.
        /// </summary>
        bool _dmgFromEnemy;
        /// <summary>
        /// Penalty flags recomputed in Update and passed to UpdateStats. A plain flag multiplies a
        /// drain by 25; a Teplota flag multiplies it by 2 and takes precedence over the plain one.
        /// </summary>
        bool _hpPostih;
        bool _unavaPostih;
        bool _hladPostih;
        bool _zizenPostih;
        [HideInInspector] public bool _unavaPostihTeplota;
        [HideInInspector] public bool _hladPostihTeplota;
        [HideInInspector] public bool _zizenPostihTeplota;
        /// <summary>
        /// _underWaterPostih only gates the underwater hit sound. _OxygenPostih, set when O2
        /// reaches 0, drives HP loss at the 25x rate.
        /// </summary>
        bool _underWaterPostih;
        bool _OxygenPostih;

        /// <summary>
        /// The effective WARM loss per day from the last WarmInput. It starts at WARM_perDay in
        /// Awake so DebugStats has a value.
        /// </summary>
        float _WARM_perDayReal;

        /// <summary>
        /// Percent thresholds. ST at or below ST_HitUnavaFrom turns on the UNAVA penalty during
        /// effort, and UNAVA at or below UNAVA_AudioFrom plays the tired sound.
        /// </summary>
        [Range(0, 100f)] public float ST_HitUnavaFrom = 18f;
        [Range(0, 100f)] public float UNAVA_AudioFrom = 20f;
        /// <summary>
        /// Percent of max O2 at or below which the underwater hit sound may play.
        /// </summary>
        public float O2_HitFrom = 18;

        /// <summary>
        /// True until WaitForStartGame finishes. Until then, Update only keeps the player frozen.
        /// </summary>
        bool _waitToStartGame = true;
        /// <summary>
        /// Grace flags: while one is true, its stat does not drain. They are set by eating,
        /// drinking, resting, waking, start and revival, and cleared by the WaitFor coroutines
        /// after 60 s, 45 s and 60 s.
        /// </summary>
        bool _waitToHLADRun;
        bool _waitToZIZENRun;
        bool _waitToUNAVARun;
        /// <summary>
        /// Kept so that a new grace period can stop the running one and restart the full wait
        /// instead of ending early.
        /// </summary>
        Coroutine _hladWaitCo, _zizenWaitCo, _unavaWaitCo;

        /// <summary>
        /// Cooldown flags that stop each warning sound from restarting every frame. Each is cleared
        /// by the coroutine that played the sound.
        /// </summary>
        bool _waitToHLADAudioReplay;
        bool _waitToZIZENAudioReplay;
        bool _waitToUNAVAAudioReplay;
        bool _waitToVYCERPANplay;
        /// <summary>
        /// True for the 2 s exhaustion stop. Update holds ST at 0 and returns early during it.
        /// </summary>
        bool _waitToStopMove;
        bool _waitToUnderwaterHitAudioReplay;

        /// <summary>
        /// The HP paid out from each pool in the current frame, exposed for reading.
        /// </summary>
        public float _hpUPOverTimeRuntimeValue;
        public float _hpDOWNOverTimeRuntimeValue;

        /// <summary>
        /// True for 0.1 s after StartUsingBangaeNow.
        /// </summary>
        bool _usingBandageNow;

        /// <summary>
        /// Kilometres walked or driven since the last Steam stat increment. They are reset to 0 at
        /// each whole kilometre.
        /// </summary>
        float TraveledOnFootBefore;
        float TraveledInVehicleBefore;

        [Header("DEV")]
        public bool _debugStats;
        public GameObject _debugStatsGO;
        public Text _debugStatsText;

        public bool AdminFreeCamera;

        /// <summary>
        /// Hours used by CallSleep. The forced sleep from Tired uses Sleep's default of 8.
        /// </summary>
        public float _curSleepHours = 8f;

        /// <summary>
        /// Parts of the last cold-branch WarmInput calculation, exposed for reading. They are
        /// zeroed each frame WarmInput runs with body warmth enabled.
        /// </summary>
        [HideInInspector] public float _warmBase;
        [HideInInspector] public float _warmBonus;
        [HideInInspector] public float _warmPostih;
        [HideInInspector] public float _warmResist;
        [HideInInspector] public float _warmFinale;

        /// <summary>
        /// Pre-multiplier skill value that UpdateSkill keeps to pass on as player experience. It is
        /// overwritten by the nested call.
        /// </summary>
        float _origSkillValue;

        void Awake()
        {
            _waitToStartGame = true;

            _WARM_perDayReal = WARM_perDay;
        }

        /// <summary>
        /// Order matters here. AllStatsWaiting calls StopAllCoroutines, so canCalculateTraveledWait
        /// is started after it; started before, it would be cancelled and travel would never be
        /// counted.
        /// </summary>
        void Start()
        {
            _swimmingEndOK = true;
            // The damage handler must exist on CORE.PLAYER, because Update reads and writes it
            // every frame.
            _fpDamageHandler = CORE.PLAYER.GetComponent<vp_FPPlayerDamageHandler>();

            LastPositionOnFoot = CORE.GetPlayerV2Position();

            canCalculateTraveled = false;
            AllStatsWaiting();
            StartCoroutine(canCalculateTraveledWait());
        }

        /// <summary>
        /// Relinks the loaded reputation, collectibles and perks, then starts the 2 s countdown
        /// that ends the frozen state. Until this is called, Update freezes the player every frame.
        /// </summary>
        public void AfterGameStart()
        {
            CompileLoadedReputationData();
            CORE.GAME_COLLECTIBLES_LIST.CompileLoadedCollectiblesData();
            CORE.GAME_PERKS_LIST.CompileLoadedPerksData();
            StartCoroutine(WaitForStartGame());
        }

        void Update()
        {
            // Re-applied each frame, so nothing else can unfreeze the player before
            // WaitForStartGame clears the flag.
            if (_waitToStartGame)
            {
                FreezePlayer();
                return;
            }

            if (!CORE.A_CORE.READY) return;

            if (CORE.A_CORE.READY_Waiting) return;

            _grounded = CORE.PlayerController.vpPlayer.Grounded.Get();

            DebugStats();

            if (CORE.A_CORE.OPTIONS.DEMO) EndDemoCheck();

            // Copies the current slot counts from the inventory UI into SKILLS every frame, so
            // saved skill data follows the UI.
            SKILLS.curPlayerInvBackpackSlots = CORE.UI.PlayerBackpack._curAvailableSlots;
            SKILLS.curPlayerInvWeaponsSlots = CORE.UI.WeaponList._curAvailableSlots;
            SKILLS.curPlayerInvArmorsSlots = CORE.UI.ArmorList._curAvailableSlots;

            // 0 * STATS
            if (CORE.ZONE_SETUP.DisableStats)
            { 
                // Zones with stats disabled pin every stat to its maximum and zero both
                // temperatures every frame. They also top credits up to exactly 10000 when credits
                // are 1000 or less: 800 credits get +9200.
                SKILLS.HP = SKILLS.maxHP;
                _fpDamageHandler.CurrentHealth = SKILLS.HP;
                SKILLS.ST = SKILLS.maxST;
                SKILLS.O2 = SKILLS.maxO2;
                SKILLS.HLAD = SKILLS.maxHLAD;
                SKILLS.ZIZEN = SKILLS.maxZIZEN;
                SKILLS.UNAVA = SKILLS.maxUNAVA;
                SKILLS.WARM = SKILLS.maxWARM;
                TEPLOTA_OUTSIDE = 0;
                TEPLOTA = 0;

                // Credits na 10 000
                if (GetCredits() <= 1000) UpdateCredits(10000 - GetCredits());
            }

            // Everything below is skipped while dead, including the admin keys and swimming.
            if (_die) return;
            CORE.WEATHER.TeplotaInput();
            WarmInput();
            FallDebug();
            NoiseUpdate();
          



            // 1 * HP
            if (_fpDamageHandler.CurrentHealth < SKILLS.HP)
            {
                // The damage handler can lower health on its own, and a lower value there is
                // adopted. A higher value is overwritten a few steps later, so healing must go
                // through SKILLS.HP.
                SKILLS.HP = _fpDamageHandler.CurrentHealth;
            }

            if (_fpDamageHandler.MaxHealth != SKILLS.maxHP)
                _fpDamageHandler.MaxHealth = SKILLS.maxHP;

            
            // Sleep also calls the handler's Die. The guard keeps HP at or below 0 during sleep
            // from triggering death until the sleep ends.
            if (SKILLS.HP <= 0 && !_sleep)
            {
                _die = true;
                Die();
                return;
            }

            // Writes the stat back clamped to maxHP. This is the point where SKILLS.HP wins over
            // the handler.
            _fpDamageHandler.CurrentHealth = Mathf.Min(SKILLS.HP, SKILLS.maxHP);

            // Compares rounded-up values so that slow drains do not flash the hit indicator. 57.4
            // to 57.35 keeps ceiling 58 and shows nothing; 57.4 to 56.9 drops the ceiling from 58
            // to 57 and shows it.
            if (Mathf.Ceil(HP_cache) > Mathf.Ceil(SKILLS.HP) && !_sleep)
            {
                CORE.UI.INDICATOR_HIT.Show(2f);
                if (_dmgFromEnemy)
                {
                    _dmgFromEnemy = false;
                    vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_GetDMG);
                }
                else
                    vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_GetDMG_low);
            }
           
            HP_cache = SKILLS.HP;
            // Runs after HP_cache is set, so the low-HP indicators use this frame's final HP.
            ItsLowHp();




            // 2 *** DEV
            if (CORE.A_CORE.OPTIONS.GetAdmin(CORE.A_CORE.STEAM))
            {
                // Alt+F3 calls CORE.SetAdmin. The other keys below work only while CORE.GetAdmin
                // returns true.
                if (Input.GetKeyDown(KeyCode.F3) && Input.GetKey(KeyCode.LeftAlt))
                {
                    CORE.SetAdmin();
                }

                if (CORE.GetAdmin())
                {
                    if (Input.GetKeyDown(KeyCode.Alpha9))
                    {
                        // Alpha9 and Alpha0 set the weather index directly.
                        CORE.WEATHER.PocasiCurInt = 0;
                    }
                    if (Input.GetKeyDown(KeyCode.Alpha0))
                    {
                        CORE.WEATHER.PocasiCurInt = 4;
                    }

                    if (Input.GetKeyDown(KeyCode.Alpha8))
                    {
                        CORE.A_CORE.OPTIONS.MuteHeadBob = !CORE.A_CORE.OPTIONS.MuteHeadBob;
                    }
                    if (Input.GetKeyDown(KeyCode.F4))
                    {
                        _debugStats = !_debugStats;
                    }

                    if (Input.GetKeyDown(KeyCode.F5))
                    {
                        // Zeroes both the stat and the handler, so the next frame's death check
                        // kills the player.
                        _fpDamageHandler.CurrentHealth = SKILLS.HP = 0;
                    }
                    if (Input.GetKeyDown(KeyCode.F6))
                    {
                        CORE.PlayerAI_TAG.enabled = !CORE.PlayerAI_TAG.enabled;
                    }
                    if (Input.GetKeyDown(KeyCode.F7))
                    {
                        // Adds 100 HP clamped to maxHP, so this is a full heal only when maxHP is
                        // 100 or less. All other stats, the raft fuel and the current vehicle's
                        // fuel and repair are restored to full.
                        UpdateHP(100);
                        SKILLS.ST = SKILLS.maxST;
                        SKILLS.O2 = SKILLS.maxO2;
                        SKILLS.HLAD = SKILLS.maxHLAD;
                        SKILLS.ZIZEN = SKILLS.maxZIZEN;
                        SKILLS.UNAVA = SKILLS.maxUNAVA;
                        SKILLS.WARM = SKILLS.maxWARM;

                        if (CORE.Raft != null)
                        {
                            CORE.Raft.fuel = CORE.Raft.fuelMaxCapacity;
                        }

                        if (CORE.CurVehicle != null)
                        {
                            CORE.CurVehicle._controller.fuelTank = CORE.CurVehicle._controller.fuelTankCapacity;
                        }

                        if (CORE.CurVehicle != null)
                        {
                            CORE.CurVehicle._controller.repaired = false;
                            CORE.CurVehicle._controller.repairNow = true;
                        }
                    }
                    if (Input.GetKeyDown(KeyCode.F8))
                    {
                        Sleep(8);
                    }
                    if (Input.GetKeyDown(KeyCode.F9))
                    {
                        UpdateCredits(5000);
                    }
                    if (Input.GetKeyDown(KeyCode.F10))
                    {
                        // Switches to a 1720x720 window at 60 Hz.
                        Screen.SetResolution(1720, 720, false, 60);
                    }
                    if (Input.GetKeyDown(KeyCode.F11))
                    {
                        if (!AdminFreeCamera)
                        {
                            AdminFreeCamera = true;
                            // Entering free camera only sets the FreeCam state. Leaving it also
                            // sets Default back explicitly.
                            CORE.PlayerController.vpPlayer.SetState("FreeCam", true, true, false);
                        }
                        else
                        {
                            AdminFreeCamera = false;
                            CORE.PlayerController.vpPlayer.SetState("FreeCam", false, true, false);
                            CORE.PlayerController.vpPlayer.SetState("Default", true, true, false);
                        }
                    }
                }
            }
            // Assigned every frame, so the vehicle camera's cinematic and fixed modes always
            // follow the admin flag.
            CORE.RCC_Camera.useCinematicCameraMode = CORE.RCC_Camera.useFixedCameraMode = CORE.GetAdmin();


            // 3 * SWIMMING & CLIMBING
            if (!CORE.ZONE_SETUP.itsLongTrip)
            {
                // Skipped on long trips. Swimming flags, O2 and _OxygenPostih then keep their last
                // values.
                SwimmingClimbing();
            }
            // 4 * Sleeping
            if (_sleep)
            {
                // Game hours per real second equal (1440 / DayLengthInMinutes) / 3600. With a
                // 24-minute day that is 1/60, so 8 hours take 480 seconds of accumulated
                // Time.deltaTime.
                _hours = _hours + ((1440 / (float)CORE.A_CORE.TOD_TIME.DayLengthInMinutes) / 3600f * Time.deltaTime);
                CORE.UI.SleepTime.text = (_tired ? "You're tired !\n" : "Sleep\n") + (Mathf.CeilToInt(_sleepTime - _hours)).ToString();
                // Waking ends this frame's update, so drains resume on the next frame under the
                // fresh UNAVA grace started by WakeUp.
                if (_hours > _sleepTime)
                {
                    _sleep = false;
                    WakeUp();
                    return;
                }
            }

            
            // 5 * HLAD & ZIZEN UNAVA
            if (!_waitToHLADRun)
            {
                // HLAD and ZIZEN keep draining during sleep, because the sleep return comes later.
                // Each pauses only during its own grace period.
                SKILLS.HLAD -= UpdateStats(HLAD_perDay, _hladPostih, _hladPostihTeplota, true) * Time.deltaTime;
            }

            if (!_waitToZIZENRun)
            {
                SKILLS.ZIZEN -= UpdateStats(ZIZEN_perDay, _zizenPostih, _zizenPostihTeplota, true) * Time.deltaTime;
            }

            // The warning plays at 10% or less while awake, at most once per 45 s cooldown.
            if (GetCorrectPercentVallue(SKILLS.HLAD, SKILLS.maxHLAD) <= 10 && !_sleep && !_waitToHLADAudioReplay)
            {
                _waitToHLADAudioReplay = true;
                StartCoroutine(PlayHladAudio());
            }
            if (GetCorrectPercentVallue(SKILLS.ZIZEN, SKILLS.maxZIZEN) <= 10 && !_sleep && !_waitToZIZENAudioReplay)
            {
                _waitToZIZENAudioReplay = true;
                StartCoroutine(PlayZizenAudio());
            }


            // HP
            if (_hpUPOverTime > 0)
            {
                // Pays out 0.5 HP per second from the pool, so a pool of 10 heals over 20 seconds.
                // The last frame can take the pool slightly below 0.
                _hpUPOverTimeRuntimeValue = 0.5f * Time.deltaTime;
                _hpUPOverTime -= _hpUPOverTimeRuntimeValue;
                UpdateHP(_hpUPOverTimeRuntimeValue);
            }
            if (_hpDOWNOverTime > 0)
            {
                _hpDOWNOverTimeRuntimeValue = 0.5f * Time.deltaTime;
                _hpDOWNOverTime -= _hpDOWNOverTimeRuntimeValue;
                UpdateHP(-_hpDOWNOverTimeRuntimeValue);
            }

            // RADIACE
            if (RADIACE)
            {
                // Radiation costs 0.1 HP per second on top of the penalty drain below.
                UpdateHP(-0.1f * Time.deltaTime);
            }

            // OSTATNI
            _hpPostih = (SKILLS.HLAD <= 0 || SKILLS.ZIZEN <= 0 || RADIACE) ? true : false;
            // This flag only decides the underwater hit sound. HP loss under water comes from
            // _OxygenPostih.
            _underWaterPostih = (GetCorrectPercentVallue(SKILLS.O2, SKILLS.maxO2) <= O2_HitFrom) ? true : false;

            // Drains the per-day equivalent of half of maxHP. With maxHP 100 and a 60-minute day
            // that is 50/3600, about 0.014 HP per second, or 25 times that (about 0.35) when O2 is
            // empty.
            if (_hpPostih || _OxygenPostih)
            {
                UpdateHP(-UpdateStats(GetCorrectVallueViaPercent(50f, SKILLS.maxHP), _OxygenPostih, false, true) * Time.deltaTime);
            }

            // From here on nothing runs during sleep. UNAVA, stamina, temperature flags, clamps
            // and travel all wait for waking.
            if (_sleep) return;

            if (!_waitToUNAVARun)
            {
                // UNAVA drains here, and with it the exhaustion path below that forces sleep.
                SKILLS.UNAVA -= UpdateStats(UNAVA_perDay, _unavaPostih, _unavaPostihTeplota, true) * Time.deltaTime;
            }
            // When stamina runs out on land, running stops. The first time, a sound plays and a 2
            // s hold starts, after which StopMoveWait sets ST to 1.
            if (SKILLS.ST <= 0 && !_swimming)
            {
                CORE.PlayerController.vpPlayer.Run.Stop();
                if (!_waitToStopMove)
                {
                    vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_Unaven);
                    _waitToStopMove = true;
                    StartCoroutine(StopMoveWait());
                }
            }
            // During the hold, ST stays at 0 and the rest of the frame, including travel tracking,
            // is skipped.
            if (_waitToStopMove)
            {
                SKILLS.ST = 0;
                return;
            }

            // STAMINA 

            if (CORE.PlayerController.vpPlayer.Run.Active || _swimming)
            {
                // Running or swimming drains STAMINA_basePostih per second, or an eighth of that
                // with the stamina bonus.
                if (!_underWater)
                {
                    SKILLS.ST -= CORE.AMMO._staminaBonus ? (CORE.GAME_SETUP.STAMINA_basePostih / 8f) * Time.deltaTime : (CORE.GAME_SETUP.STAMINA_basePostih * Time.deltaTime);
                }
                else
                {
                    // Under water, free oxygen cuts the drain to a quarter of the base. The
                    // stamina bonus still takes it down to an eighth.
                    if (!CORE.AMMO._oxygenFree) SKILLS.ST -= CORE.AMMO._staminaBonus ? (CORE.GAME_SETUP.STAMINA_basePostih / 8f) * Time.deltaTime : (CORE.GAME_SETUP.STAMINA_basePostih * Time.deltaTime);
                    if (CORE.AMMO._oxygenFree) SKILLS.ST -= CORE.AMMO._staminaBonus ? (CORE.GAME_SETUP.STAMINA_basePostih / 8f) * Time.deltaTime : (CORE.GAME_SETUP.STAMINA_basePostih / 4f) * Time.deltaTime;
                }

                SKILLS.ST = Mathf.Max(0, SKILLS.ST);

                // The exhausted sound plays at 50% stamina or below, at most once per 20 s.
                if (!_waitToVYCERPANplay && GetCorrectPercentVallue(SKILLS.ST, SKILLS.maxST) <= 50 && !_sleep)
                {
                    _waitToVYCERPANplay = true;
                    StartCoroutine(PlayVycerpanAudio());
                }
            }
            else
            {
                // Resting regenerates at twice the base rate, capped at maxST.
                SKILLS.ST += CORE.GAME_SETUP.STAMINA_basePostih * 2 * Time.deltaTime;
                SKILLS.ST = Mathf.Min(SKILLS.maxST, SKILLS.ST);
            }

            // UNAVA at 0 forces sleep through Tired, but not while swimming.
            if (SKILLS.UNAVA <= 0 && !_tired && !_swimming)
            {
                Tired();
            }

            // The tired sound plays at or below UNAVA_AudioFrom percent, at most once per 45 s.
            if (GetCorrectPercentVallue(SKILLS.UNAVA, SKILLS.maxUNAVA) <= UNAVA_AudioFrom && !_waitToUNAVAAudioReplay && !_sleep)
            {
                _waitToUNAVAAudioReplay = true;
                StartCoroutine(PlayUnavaAudio());
            }

            // The UNAVA penalty is on when ST is at or below ST_HitUnavaFrom percent during effort
            // (running, swimming or radiation). HLAD and ZIZEN copy it on the next line.
            _unavaPostih = (GetCorrectPercentVallue(SKILLS.ST, SKILLS.maxST) <= ST_HitUnavaFrom && (CORE.PlayerController.vpPlayer.Run.Active || _swimming || RADIACE)) ? true : false;

            _hladPostih = _zizenPostih = (_unavaPostih) ? true : false;

            // Heat turns on the ZIZEN Teplota flag when TEPLOTA plus resistance reaches
            // TeplotaZizenPostih. Cold turns on the HLAD Teplota flag when it falls to
            // TeplotaHladPostih. Each is governed by its own game setting.
            if (CORE.GAME_SETUP.GAME_useHorkoPostih)
                _zizenPostihTeplota = (TEPLOTA + TEPLOTA_CurResist >= CORE.GAME_SETUP.TeplotaZizenPostih) ? true : false;
            if (CORE.GAME_SETUP.GAME_useChladPostih)
                _hladPostihTeplota = (TEPLOTA + TEPLOTA_CurResist <= CORE.GAME_SETUP.TeplotaHladPostih) ? true : false;

            // Low WARM sets all three Teplota flags. Otherwise only UNAVA and ZIZEN are cleared,
            // and HLAD keeps the value from the cold check.
            if (SKILLS.WARM <= CORE.GAME_SETUP.WarmPostih && CORE.GAME_SETUP.GAME_useBodyWarm)
            {
                _unavaPostihTeplota = _zizenPostihTeplota = _hladPostihTeplota = true;
            }
            else
            {
                _unavaPostihTeplota = _zizenPostihTeplota = false;
            }

            // Also waits until the second player audio source is silent. The cooldown is 30 s.
            if (_underWaterPostih && !CORE.A_CORE.MASTER_AUDIO._specialPlayerAS2.isPlaying && !_waitToUnderwaterHitAudioReplay && !_sleep)
            {
                _waitToUnderwaterHitAudioReplay = true;
                StartCoroutine(PlayUnderwaterHitAudio());
            }

            // STAMINA END
            if (_unavaPostih && !_underWaterPostih && !CORE.A_CORE.MASTER_AUDIO._specialPlayerAS.isPlaying && GetCorrectPercentVallue(SKILLS.ST, SKILLS.maxST) <= ST_HitUnavaFrom / 3 && SKILLS.ST > 0)
            {
                // Plays when ST is above 0 but at or below a third of ST_HitUnavaFrom (6% with the
                // default 18), and only if no other player sound is playing.
                vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_Vycerpan);
            }

            // *** STATS END

            SKILLS.HLAD = Mathf.Max(0f, SKILLS.HLAD);
            // HLAD and ZIZEN are floored at 0 only when the frame reaches this point. The sleep
            // and exhaustion returns above skip it.
            SKILLS.ZIZEN = Mathf.Max(0f, SKILLS.ZIZEN);

            // ******* TRAVELLING
            if (!inVehicle && !inRaft)
            {
                if (canCalculateTraveled)
                {
                    // The Vector2 positions are converted to Vector3, and the distance is divided
                    // by 1000 to get kilometres. A 2 m step adds 0.002.
                    float DistanceMoved = (Vector3.Distance(CORE.GetPlayerV2Position(), LastPositionOnFoot)) / 1000f;
                    SKILLS.TraveledOnFoot += DistanceMoved;
                    TraveledOnFootBefore += DistanceMoved;
                    // Each whole kilometre raises the Steam stat by 1, and the leftover fraction
                    // is dropped on reset.
                    if (TraveledOnFootBefore >= 1f)
                    {
                        CORE.A_CORE.STEAM.STATandACHI.SteamStateUpInt(SteamState.STAT_TRAVEL_FOOT, CORE.A_CORE.STEAM.CreateOrGetAchiStat(SteamState.STAT_TRAVEL_FOOT)._value, 1);
                        TraveledOnFootBefore = 0f;
                    }
                }
            }
            else
            {
                if (canCalculateTraveled)
                {
                    float DistanceMoved = 0.0f;
                    if (inVehicle)
                    {
                        DistanceMoved = (Vector3.Distance(CORE.GetVehicleV2Position(), LastPositionInVehicle)) / 1000f;
                        // Vehicle distance is divided by TraveledRateReduce before it is added to
                        // the player's and the vehicle's counters. The Steam counter uses the
                        // undivided distance.
                        SKILLS.TraveledInVehicle += DistanceMoved / CORE.GAME_SETUP.TraveledRateReduce;
                        CORE.CurVehicle.TraveledInVehicle += DistanceMoved / CORE.GAME_SETUP.TraveledRateReduce;
                    }
                    if (inRaft)
                    {
                        // If both inVehicle and inRaft are set, the raft distance replaces the
                        // vehicle distance for the skill and Steam counters.
                        DistanceMoved = (Vector3.Distance(CORE.GetRaftV2Position(), LastPositionInRaft)) / 1000f;
                        SKILLS.TraveledInVehicle += DistanceMoved / CORE.GAME_SETUP.TraveledRateReduce;
                        CORE.Raft.TraveledInVehicle += DistanceMoved / CORE.GAME_SETUP.TraveledRateReduce;
                    }

                    // Drive experience follows the undivided kilometres times
                    // SkillDriveTraveledRate.
                    UpdateSkill(null, _skills.Drive, DistanceMoved * CORE.GAME_SETUP.SkillDriveTraveledRate);
                    TraveledInVehicleBefore += DistanceMoved;
                    if (TraveledInVehicleBefore >= 1f)
                    {
                        CORE.A_CORE.STEAM.STATandACHI.SteamStateUpInt(SteamState.STAT_TRAVEL_CAR, CORE.A_CORE.STEAM.CreateOrGetAchiStat(SteamState.STAT_TRAVEL_CAR)._value, 1);
                        TraveledInVehicleBefore = 0f;
                    }
                }
            }
            // Refreshed every frame in all modes, so the next frame measures only one frame of
            // movement.
            LastPositionOnFoot = CORE.GetPlayerV2Position();
            LastPositionInVehicle = CORE.GetVehicleV2Position();
            LastPositionInRaft = CORE.GetRaftV2Position();

            UpdateMovement();
        }

        /// <summary>
        /// Rebuilds movement damping from 1 each frame. Outside, snow adds 0.1 and a snow Boure
        /// adds 1.5 more. Missing UNAVA adds half its percent, and missing ST and WARM add a
        /// quarter each, all divided by 100. Example: UNAVA 50%, ST 100%, WARM 80% on a clear
        /// non-snow day gives 1 + 0.25 + 0 + 0.05 = 1.3.
        /// </summary>
        void UpdateMovement()
        {
            MotorDampingPostihRate = 1f;
            if (!CORE.WEATHER.insideInterier)
            {
                if (CORE.BIOME == A_Core_Logic.Biome.SNOW) MotorDampingPostihRate += 0.1f;
                if (CORE.BIOME == A_Core_Logic.Biome.SNOW && CORE.WEATHER.Weather == A_Core_Logic.WeatherType.Boure) MotorDampingPostihRate += 1.5f;
            }

            MotorDampingPostihRate += (100 - GetCorrectPercentVallue(SKILLS.UNAVA, SKILLS.maxUNAVA)) / 2 / 100f;
            MotorDampingPostihRate += (100 - GetCorrectPercentVallue(SKILLS.ST, SKILLS.maxST)) / 4 / 100f;
            MotorDampingPostihRate += (100 - GetCorrectPercentVallue(SKILLS.WARM, SKILLS.maxWARM)) / 4 / 100f;
            CORE.PlayerController.vpController.MotorDampingRate = MotorDampingPostihRate;
        }

        /// <summary>
        /// Converts a per-day amount to a per-real-second rate by dividing by the day length in
        /// seconds. HLAD_perDay 30 on a 60-minute day gives 30/3600, about 0.0083 per second. The
        /// Teplota flag doubles it, and otherwise the plain flag multiplies it by 25.
        /// </summary>
        float UpdateStats(float var, bool _postih, bool _postihTeplota, bool _useWarm)
        {
            if (_postihTeplota) var *= 2;
            else if (_postih) var *= 25;

            return (var / (CORE.A_CORE.TOD_TIME.DayLengthInMinutes * 60));
        }

        /// <summary>
        /// Enemy damage is cut by ARMOR_CurArmor percent: 40 damage against 25 armor becomes 40 -
        /// 0.4 * 25 = 30. Armor then loses half of the reduced damage, 15, as durability.
        /// </summary>
        public void SetDamageToUFPS(float damage, bool _fromEnemyAttack, Transform _fromAttacker)
        {
            if (_fromEnemyAttack)
            {
                damage = damage - ((damage / 100) * ARMOR_CurArmor);
                A_DamageIndicator_System.CreateIndicator(_fromAttacker, true);
            }
            _dmgFromEnemy = true;
            // Only SKILLS.HP is lowered here. Update pushes it to the handler and detects the hit
            // on the next frame.
            SKILLS.HP -= damage;
            if (_fromEnemyAttack) CORE.AMMO.DoArmorDurability(damage / 2);
        }
        /// <summary>
        /// Clamps to maxHP only. A result at or below 0 is left for Update's death check.
        /// </summary>
        void UpdateHP(float value)
        {
            SKILLS.HP = SKILLS.HP + value;
            SKILLS.HP = Mathf.Min(SKILLS.HP, SKILLS.maxHP);

            _fpDamageHandler.CurrentHealth = SKILLS.HP;
        }
        /// <summary>
        /// Passes the value straight on, so a positive value heals and a negative one hurts.
        /// </summary>
        public void SetDMG(float value)
        {
            UpdateHP(value);
        }

        public float GetCurHP()
        {
            return SKILLS.HP;
        }
        public float GetMaxHP()
        {
            return SKILLS.maxHP;
        }

        /// <summary>
        /// The low-HP indicator and the bandage prompt each use their own percent threshold from
        /// GAME_SETUP. The prompt also needs some first aid to be available.
        /// </summary>
        void ItsLowHp()
        {
            if (GetCorrectPercentVallue(SKILLS.HP, SKILLS.maxHP) < CORE.GAME_SETUP.ShowHPIndicator && !_die)
            {
                CORE.UI.INDICATOR_LOW_HP.Show(0.2f);
            }
            else
            {
                CORE.UI.INDICATOR_LOW_HP.Hide();
            }

            if (GetCorrectPercentVallue(SKILLS.HP, SKILLS.maxHP) < CORE.GAME_SETUP.ShowUseBangageFromHP && !_die && CORE.GAME_SETUP.AnyFirstAid())
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI.UI_USE_BANDAGE_CONTAINER);
            }
            else
            {
                RenroRix_tool_vars.ActiveObject(CORE.UI.UI_USE_BANDAGE_CONTAINER, false);
            }

           
        }

        /// <summary>
        /// Applies only the positive parts of a consumable's bonus. Negative parts are handled by
        /// Poison, which is rolled only when Poison is above 0.
        /// </summary>
        public void UpdateBaseStats(SO_ItemMaterialBonus _data)
        {
            if (_data == null) return;

            if (_data.HP > 0)
            {
                UpdateHP(_data.HP);
            }

            // Healing over time first cancels pending damage over time. With a down pool of 5 and
            // a bonus of 8, the down pool becomes -3 and 3 goes to the up pool.
            if (_data.HP_OverTime > 0)
            {
                if (_hpDOWNOverTime > 0)
                {
                    _hpDOWNOverTime -= _data.HP_OverTime;
                    if (_hpDOWNOverTime < 0)
                    {
                        _hpUPOverTime += Mathf.Abs(_hpDOWNOverTime);
                    }
                }
                else
                {
                    _hpUPOverTime += _data.HP_OverTime;
                }
            }

            if (_data.Hlad > 0)
            {
                UpdateHlad(_data.Hlad);
            }
            if (_data.Zizen > 0)
            {
                UpdateZizen(_data.Zizen);
            }
            if (_data.Unava > 0)
            {
                UpdateUnava(_data.Unava);
            }

            // poison
            if (_data.Poison > 0)
            {
                Poison(_data, _data.Poison);
            }
        }

        /// <summary>
        /// _chance is a percentage rolled against Random.Range(0, 100): a chance of 30 succeeds
        /// about 30% of the time, and 100 or more always succeeds. Negative HP over time first eats
        /// into pending healing, mirroring UpdateBaseStats.
        /// </summary>
        public void Poison(SO_ItemMaterialBonus _data, float _chance)
        {
            if (_chance >= Random.Range(0f, 100f))
            {
                if (_data.HP < 0)
                {
                    UpdateHP(_data.HP);
                }

                if (_data.HP_OverTime < 0)
                {
                    if (_hpUPOverTime > 0)
                    {
                        _hpUPOverTime -= Mathf.Abs(_data.HP_OverTime);
                        if (_hpUPOverTime < 0)
                        {
                            _hpDOWNOverTime += Mathf.Abs(_hpUPOverTime);
                        }
                    }
                    else
                    {
                        _hpDOWNOverTime += Mathf.Abs(_data.HP_OverTime);
                    }
                }

                if (_data.Unava < 0)
                {
                    UpdateUnava(_data.Unava);
                }

                if (_data.Hlad < 0)
                {
                    UpdateHlad(_data.Hlad);
                }
                if (_data.Zizen < 0)
                {
                    UpdateZizen(_data.Zizen);
                }
            }
        }

        /// <summary>
        /// Public entry to UpdateZizen, so outside callers also get the sound and the ZIZEN grace
        /// restart.
        /// </summary>
        public void UpdateZizenDirectly(float value)
        {
            UpdateZizen(value);
        }
        /// <summary>
        /// Adds and caps at maxHLAD, plays the eat sound, and restarts the 60 s HLAD grace. Poison
        /// also calls it with negative values, which still plays the sound and pauses the drain.
        /// </summary>
        void UpdateHlad(float value)
        {
            SKILLS.HLAD += value;
            SKILLS.HLAD = Mathf.Min(SKILLS.HLAD, SKILLS.maxHLAD);

            CORE.A_CORE.MASTER_AUDIO._eat.Play();
            _waitToHLADRun = true;
            if (_hladWaitCo != null) StopCoroutine(_hladWaitCo);
            _hladWaitCo = StartCoroutine(WaitForStartHLAD());
        }
        /// <summary>
        /// Same pattern as UpdateHlad, with the drink sound and a 45 s ZIZEN grace.
        /// </summary>
        void UpdateZizen(float value)
        {
            SKILLS.ZIZEN += value;
            SKILLS.ZIZEN = Mathf.Min(SKILLS.ZIZEN, SKILLS.maxZIZEN);

            CORE.A_CORE.MASTER_AUDIO._drink.Play();
            _waitToZIZENRun = true;
            if (_zizenWaitCo != null) StopCoroutine(_zizenWaitCo);
            _zizenWaitCo = StartCoroutine(WaitForStartZIZEN());
        }
        /// <summary>
        /// Same pattern without a sound. It restarts the 60 s UNAVA grace.
        /// </summary>
        void UpdateUnava(float value)
        {
            SKILLS.UNAVA += value;
            SKILLS.UNAVA = Mathf.Min(SKILLS.UNAVA, SKILLS.maxUNAVA);

            _waitToUNAVARun = true;
            if (_unavaWaitCo != null) StopCoroutine(_unavaWaitCo);
            _unavaWaitCo = StartCoroutine(WaitForStartUNAVA());
        }
        IEnumerator WaitForStartHLAD()
        {
            yield return new WaitForSeconds(60f);
            _waitToHLADRun = false;
        }
        IEnumerator WaitForStartZIZEN()
        {
            yield return new WaitForSeconds(45f);
            _waitToZIZENRun = false;
        }
        IEnumerator WaitForStartUNAVA()
        {
            yield return new WaitForSeconds(60f);
            _waitToUNAVARun = false;
        }

        /// <summary>
        /// Derives the water state from the height of PLAYER_INTERACT relative to the current
        /// weather's water level. It then handles entering, diving, surfacing and leaving, and
        /// finally updates O2 and the camera effects.
        /// </summary>
        void SwimmingClimbing()
        {
            _climbing = CORE.PlayerController.vpPlayer.Climb.Active;

            if (_SafeUnderWater)
            {
                _onWater = false;
                _swimming = false;
                _underWater = false;
            }
            else
            {
                if (!inVehicle)
                {
                    // With a water level of 10: on water at y 9.95 or below, swimming at 8.6 or
                    // below, under water at 8 or below. Leaving water needs y above 10.4.
                    _onWater = CORE.PLAYER_INTERACT.transform.position.y <= CORE.GAME_SETUP.GetActualWeather_waterLv() - 0.05f; // plus postih velikosti colliderKolecek
                    _swimming = CORE.PLAYER_INTERACT.transform.position.y <= CORE.GAME_SETUP.GetActualWeather_waterLv() - 1.4f;
                }
                else
                {
                    _onWater = false;
                    // In a vehicle, 0.4 below the water level already counts as swimming, which
                    // forces the exit a few steps later.
                    _swimming = CORE.PLAYER_INTERACT.transform.position.y <= CORE.GAME_SETUP.GetActualWeather_waterLv() - 0.4f;
                    _swimmingOnHladina = false;
                }
            }

            if (_swimming)
            {
                // On the first swimming frame, the surface hold is disabled for 0.5 s.
                if (!_swimmingBefore)
                {
                    _swimmingDisableHladinaHold = true;
                    StartCoroutine(_swimmingDisableHladinaHoldWait());
                }

                _swimmingBefore = true;

                if (!_climbing)
                {
                    CORE.PlayerController.vpPlayer.SetState("Swimming", true);
                }
                _swimmingEndOK = false;

                // A vehicle that sinks to swim depth has its engine and radio stopped and is
                // exited. The underwater checks are skipped for that frame.
                if (inVehicle)
                {
                    CORE.CurVehicle._controller.KillEngine();
                    CORE.CurVehicle._radioPlayer.Stop();
                    CORE.PLAYER_INTERACT.ExitVehicle();
                    return;
                }
                else
                {
                    // underwater ?
                    if (CORE.PLAYER_INTERACT.transform.position.y <= CORE.GAME_SETUP.GetActualWeather_waterLv() - 2f)
                    {
                        // Sets the player flag and the audio flag together, and switches the biome
                        // to UNDERWATER.
                        CORE.A_CORE.MASTER_AUDIO.AUDIO._underWater = _underWater = true;

                        _swimmingOnHladina = false;

                        CORE.BIOME = A_Core_Logic.Biome.UNDERWATER;
                    }
                    else
                    {
                        CORE.A_CORE.MASTER_AUDIO.AUDIO._underWater = _underWater = false;

                        // Coming up from underwater depth plays the 0.2 s water-drop camera
                        // effect.
                        if (CORE.BIOME == A_Core_Logic.Biome.UNDERWATER)
                        {
                            StopCoroutine(_endUnderwater());
                            StartCoroutine(_endUnderwater());
                        }

                        // The saved biome is applied first, then replaced by the active biome
                        // trigger's biome, or by the global world biome when no trigger is active.
                        CORE.BIOME = _beforeUnderwaterBiome;
                        if (CORE.ACTIVE_BIOME_TRIGGER == null) CORE.BIOME = CORE.GLOBAL_WORLD_BIOME;
                        if (CORE.ACTIVE_BIOME_TRIGGER != null) CORE.BIOME = CORE.ACTIVE_BIOME_TRIGGER.ENTERED_BIOME;
                    }
                }
            }
            else
            {
                // Runs until the swim state is closed. Rising above swim depth while still
                // airborne keeps the player swimming.
                if (!_swimmingEndOK)
                {
                    // Staying afloat needs: was swimming, not grounded, not climbing, and not in a
                    // safe underwater interior. Any of these failing closes the swim state.
                    if (!_swimming && _swimmingBefore && !_grounded && !_climbing && !_SafeUnderWater)
                    {
                        _swimming = true;
                        if (!_swimmingDisableHladinaHold)
                        {
                            _swimmingOnHladina = true;
                            Vector3 VV = CORE.PlayerController.vpPlayer.Position.Get();
                            // Snaps the player to 1.45 below the water level, so with a level of
                            // 10 they are held at 8.55.
                            VV.y = CORE.GAME_SETUP.GetActualWeather_waterLv() - 1.45f;
                            CORE.PlayerController.vpPlayer.Position.Set(VV);
                        }
                        else _swimmingOnHladina = false;
                    }
                    else
                    {
                        _swimmingDisableHladinaHold = false;
                        _swimmingOnHladina = false;
                        _swimmingBefore = false;
                        _swimmingEndOK = true;

                        CORE.PlayerController.vpPlayer.SetState("Swimming", false);
                        CORE.PlayerController.vpPlayer.SetState("Default", true);
                        CORE.A_CORE.MASTER_AUDIO.AUDIO._underWater = _underWater = false;
                        if (!_SafeUnderWater)
                            CORE.BIOME = _beforeUnderwaterBiome;
                    }

                    // Climbing out above the water level plus 0.4 closes the swim state even if
                    // the surface hold would still apply.
                    if (CORE.PLAYER_INTERACT.transform.position.y > CORE.GAME_SETUP.GetActualWeather_waterLv() + 0.4f)
                    {
                        _swimmingDisableHladinaHold = false;
                        _swimmingOnHladina = false;
                        _swimmingBefore = false;
                        _swimmingEndOK = true;

                        CORE.PlayerController.vpPlayer.SetState("Swimming", false);
                        CORE.PlayerController.vpPlayer.SetState("Default", true);
                        CORE.A_CORE.MASTER_AUDIO.AUDIO._underWater = _underWater = false;
                        if (!_SafeUnderWater)
                            CORE.BIOME = _beforeUnderwaterBiome;
                    }
                }

                // The biome is captured only while fully out of water, so the underwater biome is
                // never saved as the one to restore.
                if (_swimmingEndOK)
                {
                    if (!_SafeUnderWater)
                        _beforeUnderwaterBiome = CORE.BIOME;
                    if (CORE.PlayerController.vpController.MotorFreeFly) CORE.PlayerController.vpController.MotorFreeFly = false;
                }
            }

            // O2 drains O2_basePostih per second under water, or a quarter of that with the oxygen
            // bonus. Otherwise it refills at ten times the base rate, capped at maxO2.
            if (_underWater && !CORE.AMMO._oxygenFree)
            {
                SKILLS.O2 -= CORE.AMMO._oxygenBonus ? (CORE.GAME_SETUP.O2_basePostih / 4f) * Time.deltaTime : CORE.GAME_SETUP.O2_basePostih * Time.deltaTime;
                SKILLS.O2 = Mathf.Max(0, SKILLS.O2);
            }
            else
            {
                SKILLS.O2 += CORE.GAME_SETUP.O2_basePostih * 10f * Time.deltaTime;
                SKILLS.O2 = Mathf.Min(SKILLS.maxO2, SKILLS.O2);
            }

            // O2 at 0 turns on the 25x HP drain in Update.
            _OxygenPostih = SKILLS.O2 <= 0 ? true : false;


            // The water collider is enabled only while swimming. The water interaction object is
            // shown only while grounded.
            if (CORE.WATER_collider != null) CORE.WATER_collider.enabled = _swimming;
            if (CORE.WATER_interact != null) if (_grounded) RenroRix_tool_vars.ActiveObject(CORE.WATER_interact.gameObject); else RenroRix_tool_vars.ActiveObject(CORE.WATER_interact.gameObject, false);

            // A smaller near clip plane under water, 0.01 instead of 0.1.
            CORE.PLAYER_CAMERA.nearClipPlane = _underWater ? 0.01f : 0.1f;
            CORE.FX_CAMERA_underWater.enabled = _underWater || _SafeUnderWater ? true : false;
            if (_SafeUnderWater)
                RenroRix_tool_vars.ActiveObject(CORE.PLAYER_CAMERA_UnderwaterInteriors.gameObject);
            else
                RenroRix_tool_vars.ActiveObject(CORE.PLAYER_CAMERA_UnderwaterInteriors.gameObject, false);
            CORE.FX_CAMERA_UnderwaterInteriorFog.enabled = _SafeUnderWater ? true : false;
        }

        IEnumerator _endUnderwater()
        {
            CORE.FX_CAMERA_waterDrop.enabled = true;
            yield return RenroRix_tool_vars.WAIT_0_2_SEC;
            CORE.FX_CAMERA_waterDrop.enabled = false;
        }

        IEnumerator _swimmingDisableHladinaHoldWait()
        {
            yield return new WaitForSeconds(0.5f);
            _swimmingDisableHladinaHold = false;
        }

        /// <summary>
        /// Sleeping on an item uses up durability: an interactable loses DurabilityCoef times 8
        /// outdoors or 4 indoors, and an item-data bed loses it times 4. A durability of 0 or less
        /// shows a warning and cancels the sleep. Both costs apply if both are given.
        /// </summary>
        public void CallSleep(vp_Interactable _interact, A_ItemData _itemData = null)
        {
            if (_interact != null && _interact.ITEM.ITEM_DATA.consumeDurability)
            {
                if (_interact.ITEM.Durability <= 0)
                {
                    CORE.UI.Warning_ItemIsTotalyDamaged();
                    return;
                }

                _interact.ITEM.Durability -= _interact.ITEM.ITEM_DATA.MAT_Bonus.DurabilityCoef * (!CORE.WEATHER.insideInterier ? 8f : 4f);
            }

            if (_itemData != null && _itemData.AID_ITEM_DATA.consumeDurability)
            {
                if (_itemData.AID_Durability <= 0)
                {
                    CORE.UI.Warning_ItemIsTotalyDamaged();
                    return;
                }

                _itemData.AID_Durability -= _itemData.AID_ITEM_DATA.MAT_Bonus.DurabilityCoef * 4f;
            }

            Sleep(_curSleepHours);
        }

        /// <summary>
        /// Stops the vehicle engine or raft, reuses the handler's Die to take the player down,
        /// blocks actions, and counts hours from 0 to _sleepHours in Update. CORE.SetSleepTime is
        /// undone by WakeUp's SetNormalTime.
        /// </summary>
        void Sleep(float _sleepHours = 8f)
        {
            if (inVehicle)
            {
                CORE.CurVehicle._controller.KillEngine();
            }
            if (inRaft)
            {
                CORE.PLAYER_INTERACT.StopDriveRaft();
            }

            _sleep = true;
            _fpDamageHandler.Die();
            CORE.PlayerController.canAction = false;
            _hours = 0f;
            _sleepTime = _hours + _sleepHours;

            CORE.UI.DarkOverlay.Show(1f);

            CORE.UI.ShowSleep();
            CORE.SetSleepTime();
        }

        /// <summary>
        /// Refills UNAVA and ST and restarts the UNAVA grace, so the player does not immediately
        /// tire again. It revives the handler, then either heals 5 to 25 HP or applies the tired
        /// penalty.
        /// </summary>
        public void WakeUp()
        {
            CORE.SetNormalTime();
            CORE.UI.HideSleep();
            SKILLS.UNAVA = SKILLS.maxUNAVA;
            SKILLS.ST = SKILLS.maxST;
            _waitToUNAVARun = true;
            if (_unavaWaitCo != null) StopCoroutine(_unavaWaitCo);
            _unavaWaitCo = StartCoroutine(WaitForStartUNAVA());

            _hours = 0f;
            _sleepTime = 0f;

            _fpDamageHandler.Revive();
            CORE.PlayerController.canAction = true;

            // StandUpWait clears _sleep again after 1 s, which also covers callers that did not
            // clear it first.
            StandUp();

            if (!_tired)
            {
                UpdateHP(Random.Range(5f, 25f));
            }

            if (_tired)
            {
                TiredWakeUp();
            }
        }

        /// <summary>
        /// Forced sleep of the default 8 hours. It cannot be entered again while _tired stays set.
        /// </summary>
        void Tired()
        {
            vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_Unaven);
            _tired = true;
            Sleep();
        }

        /// <summary>
        /// Costs a random 1 to 10% of maxHP, rounded up, without ever taking positive HP to 0. With
        /// HP 6 and a roll of 8, 6 - 8 is not above 0, so min(2, 3) = 2 is taken and HP ends at 4.
        /// With HP 3 and a roll of 9, min(6, 1.5) leaves 1.5.
        /// </summary>
        void TiredWakeUp()
        {
            _tired = false;
            float _allDmgFromTired = Mathf.Ceil(Random.Range(1, GetCorrectVallueViaPercent(10f, SKILLS.maxHP))); // % HP MAX
            _allDmgFromTired = SKILLS.HP - _allDmgFromTired > 0 ? _allDmgFromTired : Mathf.Min(_allDmgFromTired - SKILLS.HP, SKILLS.HP / 2f);
            UpdateHP(-_allDmgFromTired);
        }

        /// <summary>
        /// Clears both HP pools, leaves any vehicle or raft, takes the player down, and stops time
        /// progress. Permadeath zones show the game over screen instead of the death screen. After
        /// 3 s, ReviveCall continues.
        /// </summary>
        void Die()
        {
            if (_sleep) return;

            vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_Die);
            _fpDamageHandler.CurrentHealth = 0;
            SKILLS.HP = 0;

            _hpUPOverTime = 0f;
            _hpDOWNOverTime = 0f;

            if (inVehicle)
            {
                CORE.PLAYER_INTERACT.ExitVehicle();
            }
            if (inRaft)
            {
                CORE.PLAYER_INTERACT.StopDriveRaft();
            }

            _fpDamageHandler.Die();
            CORE.PlayerController.canAction = false;

            CORE.UI.DarkOverlay.Show(1f);

            if (!CORE.ZONE_SETUP.PermaDeath)
                CORE.UI.ShowDie();
            else
                CORE.UI.ShowGameOver();
            CORE.A_CORE.TOD_TIME.ProgressTime = false;

            // Dying underground also exits the underground area and any active garage.
            if (CORE._PlayerInUndeground)
            {
                if (CORE._Undeground != null) CORE._Undeground.ExitFromUndeground(true);
                if (CORE.GARAGE._activeGarage != null) CORE.GARAGE.ExitGarageFinalize(true, false);
            }

            CORE.A_CORE.STEAM.STATandACHI.SteamStaticAchiActive(SteamAchi.ACHI_FIRST_DIE);

            StartCoroutine(ReviveCall());
        }

        /// <summary>
        /// After 3 s, a long trip is ended through CORE.LongTrip(false) instead of reviving in
        /// place.
        /// </summary>
        IEnumerator ReviveCall()
        {
            yield return RenroRix_tool_vars.WAIT_3_SEC;

            if (CORE.ZONE_SETUP.itsLongTrip)
            {
                CORE.LongTrip(false);
                yield return false;
            }
            else
            {
                Revive();
                yield return true;
            }
        }

        /// <summary>
        /// Runs only for a dead player and not after the demo has ended. Permadeath returns to the
        /// main menu after 5 s. Otherwise the player is moved to a revive point, all stats are
        /// refilled, grace periods restart and items are penalised.
        /// </summary>
        public void Revive()
        {
            if (!_die) return;
            if (_demoEnded) return;

            if (CORE.ZONE_SETUP.PermaDeath)
            {
                StartCoroutine(GameOver());
                return;
            }

            // Closes any swim state the same way SwimmingClimbing does, so the player is not
            // revived stuck in the swim state.
            if (_swimming)
            {
                _swimming = false;
                _swimmingDisableHladinaHold = false;
                _swimmingOnHladina = false;
                _swimmingBefore = false;
                _swimmingEndOK = true;

                CORE.PlayerController.vpPlayer.SetState("Swimming", false);
                CORE.PlayerController.vpPlayer.SetState("Default", true);
                CORE.A_CORE.MASTER_AUDIO.AUDIO._underWater = _underWater = false;
                if (!_SafeUnderWater)
                    CORE.BIOME = _beforeUnderwaterBiome;
                if (!_SafeUnderWater)
                    _beforeUnderwaterBiome = CORE.BIOME;
                if (CORE.PlayerController.vpController.MotorFreeFly) CORE.PlayerController.vpController.MotorFreeFly = false;
            }
            
            CORE.PLAYER.transform.position = CORE.ENV.FindPosibleRevivePoint();

            SKILLS.HP = SKILLS.maxHP;
            SKILLS.ST = SKILLS.maxST;
            SKILLS.HLAD = SKILLS.maxHLAD;
            SKILLS.ZIZEN = SKILLS.maxZIZEN;
            SKILLS.UNAVA = SKILLS.maxUNAVA;
            SKILLS.O2 = SKILLS.maxO2;
            SKILLS.WARM = SKILLS.maxWARM;

            _hpUPOverTime = 0f;
            _hpDOWNOverTime = 0f;

            // AllStatsWaiting stops every coroutine, so it runs before StandUp starts its own
            // coroutine.
            AllStatsWaiting();

            _die = false;

            _fpDamageHandler.Revive();
            CORE.PlayerController.canAction = true;

            CORE.UI.HideDie();
            CORE.A_CORE.TOD_TIME.ProgressTime = true;


            // inventory
            if (!CORE.ZONE_SETUP.DisableStats)
            {
                // Items are gathered first and removed afterwards, so the backpack list is not
                // changed while it is being enumerated. Each item has a 75% chance to be picked.
                List<A_ItemData> MailBoxToDel = new List<A_ItemData>();
                foreach (A_ItemData _item in CORE.UI.PlayerBackpack.DATA)
                {
                    if (UnityEngine.Random.Range(0f, 100f) > 25f)
                    {
                        MailBoxToDel.Add(_item);
                    }
                }

                foreach (A_ItemData _item in MailBoxToDel)
                {
                    // The integer Random.Range excludes the upper bound, so a stack of 5 loses 1
                    // to 4 units. A stack of 1 gets 1.
                    int _numToDelete = UnityEngine.Random.Range(1, _item.AID_Units);
                    // A compass loses units only without the DontLoseCompass perk. Every other
                    // family always loses them.
                    if (!CORE.GAME_PERKS_LIST.ExistPerk(_perks.DontLoseCompass) && _item.AID_ITEM_DATA._itemFamily == _item_Family.Compass)
                    {
                        CORE.UI.PlayerBackpack.RemoveItem(true, _item, 0, _numToDelete);
                    }
                    if (_item.AID_ITEM_DATA._itemFamily != _item_Family.Compass)
                    {
                        CORE.UI.PlayerBackpack.RemoveItem(true, _item, 0, _numToDelete);
                    }
                }

                foreach (A_ItemData _item in CORE.UI.WeaponList.DATA)
                {
                    if (_item.AID_Equiped && _item.AID_ITEM_DATA._itemFamily == _item_Family.weapon && _item.AID_weaponSlotData._durability > 0)
                    {
                        // Each equipped weapon and armor piece with durability left loses 25, but
                        // not below 5: 20 becomes 5, and 60 becomes 35.
                        float _miex = _item.AID_weaponSlotData._durability - 25f;
                        _item.AID_weaponSlotData._durability = Mathf.Max(5, _miex);
                        _item.AID_Durability = _item.AID_weaponSlotData._durability;
                    }
                }

                foreach (A_ItemData _item in CORE.UI.ArmorList.DATA)
                {
                    if (_item.AID_Equiped && _item.AID_Durability > 0)
                    {
                        float _miex = _item.AID_Durability - 25f;
                        _item.AID_Durability = Mathf.Max(5, _miex);
                    }
                }
            }

            StandUp();
            // The revived state is saved straight away.
            CORE.A_CORE.AutoSave();
        }

        /// <summary>
        /// Restarts all three drain grace periods and clears every cooldown and ground-check flag.
        /// StopAllCoroutines also cancels their coroutines, which would otherwise leave the flags
        /// stuck on true.
        /// </summary>
        void AllStatsWaiting()
        {
            _waitToHLADRun = true; _waitToZIZENRun = true; _waitToUNAVARun = true;
            StopAllCoroutines();
            _waitToHLADAudioReplay = _waitToZIZENAudioReplay = _waitToUNAVAAudioReplay = _waitToVYCERPANplay = false;
            _waitToStopMove = _waitToUnderwaterHitAudioReplay = _checkingGround = false;
            _hladWaitCo = StartCoroutine(WaitForStartHLAD());
            _zizenWaitCo = StartCoroutine(WaitForStartZIZEN());
            _unavaWaitCo = StartCoroutine(WaitForStartUNAVA());
        }

        /// <summary>
        /// After 2 s, the handler is synced to the loaded HP and maxHP and revived, and the player
        /// is unfrozen. HP_cache is set at the same time so the first frame shows no hit.
        /// </summary>
        IEnumerator WaitForStartGame()
        {
            yield return new WaitForSeconds(2f);
            _fpDamageHandler.CurrentHealth = HP_cache = SKILLS.HP;
            _fpDamageHandler.MaxHealth = SKILLS.maxHP;
            _fpDamageHandler.Revive();
            _waitToStartGame = false;
            FreezePlayer(false);
            StartCoroutine(FinalWaitForStartGame());
        }
        /// <summary>
        /// After another 0.5 s, the start collider object is destroyed, the compass check is
        /// queued, CORE.GameREADY is set, and the dark overlay is hidden.
        /// </summary>
        IEnumerator FinalWaitForStartGame()
        {
            yield return RenroRix_tool_vars.WAIT_0_5_SEC;
            Destroy(CORE.PLAYER_START_GO_collider.gameObject);
            CheckForCompass();
            CORE.GameREADY = true;
            CORE.UI.DarkOverlay.Hide();
        }

        /// <summary>
        /// Crouches immediately. StandUpWait stands the player up after 1 s.
        /// </summary>
        void StandUp()
        {
            CORE.PlayerController.vpPlayer.SetState("Crouch", true);
            StartCoroutine(StandUpWait());
        }
        /// <summary>
        /// Also hides the dark overlay and clears _sleep, so waking, revival and the fall rescue
        /// all end the same way.
        /// </summary>
        IEnumerator StandUpWait()
        {
            CORE.ProbesUpdateInstant();
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            CORE.UI.DarkOverlay.Hide();
            CORE.PlayerController.vpPlayer.SetState("Crouch", false);
            _sleep = false;
        }

        public void FreezePlayer(bool _freeze = true)
        {
            CORE.PlayerController.vpPlayer.SetState("Freeze", _freeze);
        }

        public int GetCredits()
        {
            return Credits;
        }
        public void SetCredits(int value)
        {
            Credits = value;
        }
        /// <summary>
        /// Unlike SetCredits, this also marks the notes UI for a rebuild. A negative value
        /// subtracts.
        /// </summary>
        public void UpdateCredits(int value)
        {
            Credits += value;
            CORE.UI.UI_NOTES._rebuild = true;
        }

        public void CheckForCompass()
        {
            StopCoroutine(CheckForCompassRun());
            StartCoroutine(CheckForCompassRun());
        }
        /// <summary>
        /// Sets haveCompass 1 s later from a backpack scan.
        /// </summary>
        public IEnumerator CheckForCompassRun()
        {
            yield return new WaitForSeconds(1f);
            SKILLS.haveCompass = HaveCompass();
        }

        /// <summary>
        /// True if any backpack item belongs to the Compass family. An empty backpack gives false.
        /// </summary>
        bool HaveCompass()
        {
            foreach (A_ItemData _item in CORE.UI.PlayerBackpack.DATA)
                if (_item.AID_ITEM_DATA._itemFamily == _item_Family.Compass)
                    return true;

            return false;
        }

        /// <summary>
        /// Only the cold branch, TEPLOTA at 0 or below, drains WARM. Above 0, WARM refills at four
        /// times WARM_perDay per day.
        /// </summary>
        void WarmInput()
        {
            if (CORE.ZONE_SETUP.DisableStats) return;

            if (CORE.GAME_SETUP.GAME_useBodyWarm)
            {
                _warmBonus = 0;
                _warmPostih = 0;
                _warmResist = 0;
                _warmFinale = 0;

                // Colder air increases the loss: WARM_perDay 100 at TEPLOTA -20 gives a base of
                // 120.
                _warmBase = _WARM_perDayReal = WARM_perDay + Mathf.Abs(TEPLOTA);

                if (TEPLOTA <= 0)
                {
                    if (!CORE.WEATHER.insideInterier)
                    {
                        _warmPostih += 10;
                    }
                    if (_sleep && _tired)
                    {
                        _warmPostih += 10;
                    }
                    if (CORE.WEATHER.Weather == A_Core_Logic.WeatherType.Boure && CORE.BIOME == A_Core_Logic.Biome.SNOW)
                    {
                        _warmPostih += 25;
                    }
                    // Penalties are added first and bonuses subtracted after. Sleeping when not
                    // tired subtracts 100, which can make the total negative, and then the drain
                    // below raises WARM instead.
                    _WARM_perDayReal += _warmPostih;

                    if (inVehicle)
                    {
                        _warmBonus -= (WARM_perDay);
                    }
                    if (CORE.WEATHER.insideInterier)
                    {
                        _warmBonus -= 10;
                    }
                    if (_sleep && !_tired)
                    {
                        _warmBonus -= 100;
                    }
                    if (CORE.AMMO._warmBonus) _warmBonus -= 25;
                    _WARM_perDayReal += _warmBonus;

                    // TEPLOTA_CurResist
                    _warmResist -= _WARM_perDayReal / 100f * TEPLOTA_CurResist;
                    // Resistance removes its percentage of the running total. Example: base 120,
                    // +10 outdoors = 130, -25 warm bonus = 105, and 40% resistance removes 42,
                    // leaving 63 per day.
                    _WARM_perDayReal += _warmResist;
                    _warmFinale = _WARM_perDayReal;
                    // TEPLOTA_CurResist .END

                    SKILLS.WARM -= UpdateStats(_WARM_perDayReal, false, false, false) * Time.deltaTime;
                    SKILLS.WARM = Mathf.Max(0, SKILLS.WARM);
                }
                else
                {
                    SKILLS.WARM += UpdateStats(WARM_perDay * 4, false, false, false) * Time.deltaTime;
                    SKILLS.WARM = Mathf.Min(SKILLS.WARM, SKILLS.maxWARM);
                }
            }
        }


        // --------------------------------- * * * SKILLS * * * ---------------------------------
        public void UpdateSkill(SO_Item_Data fromITEM, _skills _s, float _value, int _units = 1, bool _skillUpPlayerLv = true)
        {
            // Experience is value times units times Skill_SkillRate, and times the perk level plus
            // 1 for player level: value 2, 3 units, rate 1.5 gives 9. Gather, Craft and Combat
            // also pass the unscaled value times Skill_PlayerLVEXPcoef to player level, and the
            // nested call applies units and rate again.
            if (CORE.ZONE_SETUP.DisableLevelSystem) return;

            _origSkillValue = _value;
            _value *= _units;

            _value *= CORE.GAME_SETUP.Skill_SkillRate;

            if (_s == _skills.PlayerLV && CORE.GAME_PERKS_LIST.ExistPerk(_perks.FastedPlayerLevelExperience))
            {
                float _LV = CORE.GAME_PERKS_LIST.GetPerkData(_perks.FastedPlayerLevelExperience).LV + 1;
                _value *= _LV;
                _origSkillValue *= _LV;
            }

            if (fromITEM != null)
            {
                CORE.GAME_COLLECTIBLES_LIST.CompileGetItemCollectibles(fromITEM, _units); // COLLECTIBLES!
            }

            // Player experience stops once Player_LV reaches PlayerMaxLV. The other skills have no
            // cap here.
            if (_s == _skills.PlayerLV && SKILLS.Player_LV < CORE.GAME_SETUP.PlayerMaxLV)
            {
                SKILLS.PlayerEXP += _value;
                CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Exp, SkillSOPlayerLV, null, null, _value);
                CheckSkillLVPosibleUp(_s, SKILLS.Player_LV, SKILLS.PlayerEXP);
            }
            if (_s == _skills.Gather)
            {
                SKILLS.GatherEXP += _value;
                CheckSkillLVPosibleUp(_s, SKILLS.Gather_LV, SKILLS.GatherEXP);
                if (_skillUpPlayerLv)
                {
                    UpdateSkill(null, _skills.PlayerLV, _origSkillValue * CORE.GAME_SETUP.Skill_PlayerLVEXPcoef, _units);
                }
                CORE.A_CORE.STEAM.STATandACHI.SteamStateUpInt(SteamState.STAT_GATHER, CORE.A_CORE.STEAM.CreateOrGetAchiStat(SteamState.STAT_GATHER)._value, 1);
            }
            if (_s == _skills.Craft)
            {
                SKILLS.CraftEXP += _value;
                CheckSkillLVPosibleUp(_s, SKILLS.Craft_LV, SKILLS.CraftEXP);
                if (_skillUpPlayerLv)
                {
                    UpdateSkill(null, _skills.PlayerLV, _origSkillValue * CORE.GAME_SETUP.Skill_PlayerLVEXPcoef, _units);
                }
                CORE.A_CORE.STEAM.STATandACHI.SteamStateUpInt(SteamState.STAT_CRAFT, CORE.A_CORE.STEAM.CreateOrGetAchiStat(SteamState.STAT_CRAFT)._value, 1);
            }
            if (_s == _skills.Combat)
            {
                SKILLS.CombatEXP += _value;
                CheckSkillLVPosibleUp(_s, SKILLS.Combat_LV, SKILLS.CombatEXP);
                if (_skillUpPlayerLv)
                {
                    UpdateSkill(null, _skills.PlayerLV, _origSkillValue * CORE.GAME_SETUP.Skill_PlayerLVEXPcoef, _units);
                }
                // reputation
                SetReputationValue(GetWorldFaction(), _value);
                // Combat experience also counts as reputation with the current biome's faction.
                // Awards of 100 or more raise the kill stat.
                if (_value >= 100f)
                {
                    CORE.A_CORE.STEAM.STATandACHI.SteamStateUpInt(SteamState.STAT_KILL, CORE.A_CORE.STEAM.CreateOrGetAchiStat(SteamState.STAT_KILL)._value, 1);
                }
            }
            if (_s == _skills.Drive)
            {
                SKILLS.DriveEXP += _value;
                CheckSkillLVPosibleUp(_s, SKILLS.Drive_LV, SKILLS.DriveEXP);
            }
        }

        /// <summary>
        /// The _skills argument wins when given. Otherwise the item subfamily picks the level.
        /// Anything unmatched reports level 1.
        /// </summary>
        public int GetSkillValue(_item_subFamily _s, _skills _ss = _skills.None)
        {
            if (_ss != _skills.None)
            {
                if (_ss == _skills.PlayerLV) return SKILLS.Player_LV;
                if (_ss == _skills.Gather) return SKILLS.Gather_LV;
                if (_ss == _skills.Craft) return SKILLS.Craft_LV;
                if (_ss == _skills.Combat) return SKILLS.Combat_LV;
                if (_ss == _skills.Drive) return SKILLS.Drive_LV;
            }

            if (_s == _item_subFamily.skillPlayerLV) return SKILLS.Player_LV;
            if (_s == _item_subFamily.skillGather) return SKILLS.Gather_LV;
            if (_s == _item_subFamily.skillCraft) return SKILLS.Craft_LV;
            if (_s == _item_subFamily.skillCombat) return SKILLS.Combat_LV;
            if (_s == _item_subFamily.skillDrive) return SKILLS.Drive_LV;

            return 1;
        }

        /// <summary>
        /// Experience needed at the current level: base times level times Skill_EXPcoef. With base
        /// 100 and coef 1.2, level 3 needs 360.
        /// </summary>
        public float RequiredExpToNextLV(_skills _s, int _curLv)
        {
            return ((_s == _skills.PlayerLV) ? CORE.GAME_SETUP.Skill_PlayerLVBaseEXP : CORE.GAME_SETUP.Skill_BaseEXP) * _curLv * CORE.GAME_SETUP.Skill_EXPcoef;
        }

        /// <summary>
        /// Gains at most one level per call and keeps the overflow. 400 experience at level 3
        /// needing 360 becomes level 4 with 40. The result is always written back to SKILLS.
        /// </summary>
        void CheckSkillLVPosibleUp(_skills _s, int _curLv, float _skillValue)
        {
            // EXP * LV
            float _reqToNextLV = RequiredExpToNextLV(_s, _curLv);

            if (_skillValue >= _reqToNextLV)
            {
                _curLv++;
                _skillValue -= _reqToNextLV;

                if (_s == _skills.PlayerLV) CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Skill, SkillSOPlayerLV, null, null, _curLv);
                if (_s == _skills.Gather) CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Skill, SkillSOGather, null, null, _curLv);
                if (_s == _skills.Craft) CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Skill, SkillSOCraft, null, null, _curLv);
                if (_s == _skills.Combat) CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Skill, SkillSOCombat, null, null, _curLv);
                if (_s == _skills.Drive) CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.Skill, SkillSODrive, null, null, _curLv);

                CORE.UI.UI_NOTES._rebuild = true;

                if (_s == _skills.PlayerLV) PlayerLvUp(_curLv);
            }

            if (_s == _skills.PlayerLV)
            {
                SKILLS.Player_LV = _curLv;
                SKILLS.PlayerEXP = _skillValue;
            }
            if (_s == _skills.Gather)
            {
                SKILLS.Gather_LV = _curLv;
                SKILLS.GatherEXP = _skillValue;
            }
            if (_s == _skills.Craft)
            {
                SKILLS.Craft_LV = _curLv;
                SKILLS.CraftEXP = _skillValue;
            }
            if (_s == _skills.Combat)
            {
                SKILLS.Combat_LV = _curLv;
                SKILLS.CombatEXP = _skillValue;
            }
            if (_s == _skills.Drive)
            {
                SKILLS.Drive_LV = _curLv;
                SKILLS.DriveEXP = _skillValue;
            }
        }

        /// <summary>
        /// Each player level adds craft and perk points, raises maxHP and maxST, refills every
        /// stat, and replaces both HP pools with a 5 HP regeneration.
        /// </summary>
        bool PlayerLvUp(int _newLV)
        {
            SKILLS.CraftPoints += CORE.GAME_SETUP.CraftPointsPerLv;
            SKILLS.PerkPoints += CORE.GAME_SETUP.PerksPointsPerLv;
            CORE.UI.UI_ItemNotify.AddToNotify(A_notifyType.AquirePerks, null, null, null, CORE.GAME_SETUP.PerksPointsPerLv, true, null, null, _worldMapIconType.Default, A_notifyTypePerkType.fromPlayerLV);

            // Boost after LvUp
            SKILLS.maxHP += CORE.GAME_SETUP.PlayerLvUpHPincrerease;
            _fpDamageHandler.MaxHealth = SKILLS.maxHP;
            SKILLS.maxST += CORE.GAME_SETUP.PlayerLvUpSTAMINAincrerease;

            SKILLS.HP = SKILLS.maxHP;
            SKILLS.ST = SKILLS.maxST;
            SKILLS.HLAD = SKILLS.maxHLAD;
            SKILLS.ZIZEN = SKILLS.maxZIZEN;
            SKILLS.UNAVA = SKILLS.maxUNAVA;
            SKILLS.O2 = SKILLS.maxO2;
            SKILLS.WARM = SKILLS.maxWARM;
            _hpUPOverTime = 0f;
            _hpDOWNOverTime = 0f;
            _hpUPOverTime = 5f;

            CORE.UI.Craft.RefreshCraftPoinst();
            // The level stat is raised by 1 only when Steam's stored value is below the new level.
            if (CORE.A_CORE.STEAM.CreateOrGetAchiStat(SteamState.STAT_PLAYER_LEVEL)._value < _newLV)
            {
                CORE.A_CORE.STEAM.STATandACHI.SteamStateUpInt(SteamState.STAT_PLAYER_LEVEL, CORE.A_CORE.STEAM.CreateOrGetAchiStat(SteamState.STAT_PLAYER_LEVEL)._value, 1);
            }
            return true;
        }

        /// <summary>
        /// True when the level divided by 2, 3 or 4 is a whole number, so the float remainder mod 2
        /// is exactly 0 or 1. Backpack: even levels, so 6 gives 3 % 2 = 1 and passes, while 5 gives
        /// 0.5 and fails. Weapons: multiples of 3. Armor: multiples of 4.
        /// </summary>
        public bool CheckInventoryExpandLV(int _LV, _inventoryType _forInv)
        {
            if (_forInv == _inventoryType.BackPack)
            {
                if (_LV / 2f % 2 == 0 || _LV / 2f % 2 == 1)
                {
                    return true;
                }
            }
            if (_forInv == _inventoryType.WeaponsList)
            {
                if (_LV / 3f % 2 == 0 || _LV / 3f % 2 == 1)
                {
                    return true;
                }
            }
            if (_forInv == _inventoryType.ArmorsList)
            {
                if (_LV / 4f % 2 == 0 || _LV / 4f % 2 == 1)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Steps up one level at a time from _LV to the first expanding level. Level 7 for weapons
        /// returns 9.
        /// </summary>
        public int ReturnInventoryExpandNextLV(int _LV, _inventoryType _forInv)
        {
            if (CheckInventoryExpandLV(_LV, _forInv))
            {
                return _LV;
            }
            else
            {
                return ReturnInventoryExpandNextLV(_LV + 1, _forInv);
            }
        }

        //********************************** OWN FACTION ****************************************
        public _faction GetWorldFaction()
        {
            // Forest, Snow and Desert map to their factions. Every other biome gives None, which
            // SetReputationValue ignores.
            if (CORE.BIOME == A_Core_Logic.Biome.FOREST) return _faction.Forest;
            if (CORE.BIOME == A_Core_Logic.Biome.SNOW) return _faction.Snow;
            if (CORE.BIOME == A_Core_Logic.Biome.DESERT) return _faction.Desert;

            return _faction.None;
        }

        /// <summary>
        /// Finds the entry for the faction and adds the value, then checks for a level-up. If no
        /// entry matches, a new one is created at level 1 with the value.
        /// </summary>
        public bool SetReputationValue(_faction _Faction, float _value, bool _lvUP = false, int _lv = 0)
        {
            if (_Faction == _faction.None) return true;

            foreach (A_PlayerReputationData _data in SKILLS.Reputation)
            {
                // An entry whose faction object is not linked ends the search. The call then falls
                // through to creating a new entry.
                if (_data.FACTION_OBJECT == null) break;

                if (_data.FACTION_OBJECT.FACTION == _Faction)
                {
                    bool _add = true;
                    // Ordinary factions above Reputation_MaxLevel stop gaining. Their value is
                    // held at the capped requirement.
                    if (!_data.FACTION_OBJECT._itsRewardCraftFactionData && _data.LV > CORE.GAME_SETUP.Reputation_MaxLevel)
                    {
                        _add = false;
                        _data.VALUE = (CORE.GAME_SETUP.Reputation_BaseEXP * CORE.GAME_SETUP.Reputation_MaxLevel) * CORE.GAME_SETUP.Reputation_EXPcoef;
                    }
                    // A reward faction wrapping back to level 1 restarts at value 0.
                    if (_data.FACTION_OBJECT._itsRewardCraftFactionData && _lvUP && _lv == 1)
                    {
                        _add = false;
                        _data.LV = 1;
                        _data.VALUE = 0;
                        CORE.A_CORE.MASTER_AUDIO._anyOK.Play();
                    }

                    // Level-up calls pass _lvUP with a value of 0, which only sets the level and
                    // skips the level check.
                    if (_add)
                    {
                        _data.VALUE += _value;
                        if (_lvUP) _data.LV = _lv;
                        if (!_lvUP)
                        {
                            CheckReputationLVPosibleUp(_data.FACTION_OBJECT, _data.LV, _data.VALUE);
                        }
                    }
                    return true;
                }
            }
            return CreateReputationFaction(_Faction, _value);
        }
        /// <summary>
        /// Returns true even when no faction in the list matches, and in that case adds nothing.
        /// </summary>
        public bool CreateReputationFaction(_faction _Faction, float _value)
        {
            if (_Faction == _faction.None) return true;

            foreach (SO_Faction _faction in CORE.GAME_FACTIONS_LIST.FactionList)
            {
                if (_faction.FACTION == _Faction)
                {
                    A_PlayerReputationData _rep = new A_PlayerReputationData();
                    _rep.FACTION_ID = _faction.FACTION_ID;
                    _rep.FACTION_OBJECT = _faction;
                    _rep.VALUE = _value;
                    _rep.LV = 1;

                    SKILLS.Reputation.Add(_rep);

                    return true;
                }
            }

            return true;
        }
        public float GetReputationValue(_faction _Faction)
        {
            if (_Faction == _faction.None) return 0;

            foreach (A_PlayerReputationData _data in SKILLS.Reputation)
            {
                if (_data.FACTION_OBJECT.FACTION == _Faction)
                {
                    return _data.VALUE;
                }
            }
            return 0;
        }
        /// <summary>
        /// A faction with no entry counts as level 1; None counts as 0.
        /// </summary>
        public int GetReputationLv(_faction _Faction)
        {
            if (_Faction == _faction.None) return 0;

            foreach (A_PlayerReputationData _data in SKILLS.Reputation)
            {
                if (_data.FACTION_OBJECT.FACTION == _Faction)
                {
                    return _data.LV;
                }
            }
            return 1;
        }
        public SO_Faction GetReputationSOobject(_faction _Faction)
        {
            if (_Faction == _faction.None) return null;

            foreach (SO_Faction _faction in CORE.GAME_FACTIONS_LIST.FactionList)
            {
                if (_faction.FACTION == _Faction)
                {
                    return _faction;
                }
            }
            return null;
        }

        /// <summary>
        /// After loading, entries hold only FACTION_ID, so each one is relinked to its faction
        /// object by ID. Entries without a match keep a null object.
        /// </summary>
        public bool CompileLoadedReputationData()
        {
            foreach (A_PlayerReputationData _data in SKILLS.Reputation)
            {
                foreach (SO_Faction _faction in CORE.GAME_FACTIONS_LIST.FactionList)
                {
                    if (_faction.FACTION_ID == _data.FACTION_ID)
                    {
                        _data.FACTION_OBJECT = _faction;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reward factions use their own per-level amount times the level. Ordinary factions need
        /// base times level times coef, held at the Reputation_MaxLevel amount above that level.
        /// </summary>
        public float RequiredReputationExpToNextLV(SO_Faction _fact, int _curLv)
        {
            if (_fact._itsRewardCraftFactionData)
            {
                return (_fact.GetFactionSpecialLvExp(_curLv) * _curLv);
            }
            else
            {
                if (_curLv > CORE.GAME_SETUP.Reputation_MaxLevel)
                {
                    return (CORE.GAME_SETUP.Reputation_BaseEXP * CORE.GAME_SETUP.Reputation_MaxLevel) * CORE.GAME_SETUP.Reputation_EXPcoef;
                }
                else
                {
                    return (CORE.GAME_SETUP.Reputation_BaseEXP * _curLv) * CORE.GAME_SETUP.Reputation_EXPcoef;
                }
            }
        }

        /// <summary>
        /// The stored value is not reduced on a level-up, so each threshold is compared with the
        /// running total. With base 100 and coef 1, level 1 goes up at 100 and level 2 at 200.
        /// </summary>
        void CheckReputationLVPosibleUp(SO_Faction _fact, int _curLv, float _value)
        {
            // EXP * LV
            float _reqToNextLV = RequiredReputationExpToNextLV(_fact, _curLv);

            if (_value >= _reqToNextLV)
            {
                _curLv++;

                if (_fact._itsRewardCraftFactionData)
                {
                    CORE.A_CORE.MASTER_AUDIO._anyOK.Play();
                    if (_fact.ReputationsRewards != null)
                    {
                        // Rewards are counted from 1, so reaching level n grants every possible
                        // item of the (n-1)th reward entry into the mailbox. Reaching level 2
                        // grants the first entry.
                        int _index = 0;
                        bool _giveit = false;
                        foreach (_randomStorageData _item in _fact.ReputationsRewards._data)
                        { 
                            _index++;
                            foreach (_wo_interact_required_item _i in _item._resources._posibleItems)
                            {
                                if (_index == (_curLv - 1))
                                {
                                    _giveit = true;
                                    CORE.UI.MailBox.AddToInventory(true, _i._item.CreateNewItemDataFromSO(CORE, _liquidType.None), 0, _i._units, true);
                                }
                            }
                            if (_giveit) break;
                        }
                    }

                    // A reward faction that goes past its own maximum level wraps back to 1.
                    if (_curLv > _fact.Reputation_MaxLevel) _curLv = 1;
                }

                CORE.UI.UI_NOTES._rebuild = true;

                // Applies the new level once for each list entry with the same faction.
                foreach (SO_Faction _faction in CORE.GAME_FACTIONS_LIST.FactionList)
                {
                    if (_fact.FACTION == _faction.FACTION)
                    {
                        SetReputationValue(_fact.FACTION, 0, true, _curLv);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a temporary noise amount that expires after time seconds. New noise is refused once
        /// the total is 30 or more, so the total can overshoot: 25 plus 20 gives 45.
        /// </summary>
        public void SetNoise(float value, float time)
        {
            if (_noiseCache >= 30f) return;
            _noiseCache += value;
            StartCoroutine(RevertNoise(value, time));
        }
        /// <summary>
        /// The floor at 0 covers reverts that arrive after NoiseReset has already cleared the
        /// total.
        /// </summary>
        IEnumerator RevertNoise(float value, float time)
        {
            yield return new WaitForSeconds(time);
            _noiseCache -= value;
            if (_noiseCache < 0) _noiseCache = 0f;
        }
        public void NoiseReset()
        {
            _noiseCache = 0f;
        }
        void NoiseUpdate()
        {
            _noise = _noiseCache;

            if (inVehicle && CORE.CurVehicle != null && CORE.CurVehicle._controller.engineRunning) _noise += 10f;
        }

        /// <summary>
        /// Only the snow subfamily is recognised. It is true in the snow biome outdoors and not in
        /// a vehicle.
        /// </summary>
        public bool GetAroundPlayerValue(_item_subFamily _s)
        {
            bool _valueB = false;
            if (_s == _item_subFamily.snow)
            {
                if (CORE.BIOME == A_Core_Logic.Biome.SNOW && !CORE.WEATHER.insideInterier && !inVehicle)
                {
                    _valueB = true;
                }
            }

            return _valueB;
        }

        /// <summary>
        /// Leaves travel counting off if the core is both ready and still waiting after 0.2 s.
        /// Otherwise it turns counting on and can unpause the weapon logic.
        /// </summary>
        public IEnumerator canCalculateTraveledWait(bool _requipWeapon = false)
        {
            yield return RenroRix_tool_vars.WAIT_0_2_SEC;
            if (CORE.A_CORE.READY && CORE.A_CORE.READY_Waiting) yield break;
            canCalculateTraveled = true;

            if (_requipWeapon)
            {
                CORE.AMMO._pause = false;
            }    
        }

        /// <summary>
        /// After 0.5 s, tries to re-equip the last weapon. On success, the stored weapon is cleared
        /// and the weapon logic unpaused.
        /// </summary>
        IEnumerator FinalRequipWeapon()
        {
            yield return RenroRix_tool_vars.WAIT_0_5_SEC;
            if (CORE.A_CORE.READY && CORE.A_CORE.READY_Waiting) yield return false;

            if (CORE.PlayerController.vpPlayer.SetWeapon.TryStart<int>(CORE.AMMO.m_LastWeaponEquipped))
            {
                CORE.AMMO.m_LastWeaponEquipped = 0;
                CORE.AMMO._pause = false;
            }
        }

        /// <summary>
        /// Each warning sound coroutine plays once and then holds its cooldown flag until its wait
        /// ends.
        /// </summary>
        IEnumerator PlayUnavaAudio()
        {
            vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_Unaven);
            yield return new WaitForSeconds(45f);
            _waitToUNAVAAudioReplay = false;
        }
        IEnumerator PlayVycerpanAudio()
        {
            vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_Vycerpan);
            yield return RenroRix_tool_vars.WAIT_20_SEC;
            _waitToVYCERPANplay = false;
        }
        IEnumerator PlayHladAudio()
        {
            vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_Hladovy, CORE.A_CORE.MASTER_AUDIO.SoundsPitch);
            yield return new WaitForSeconds(45f);
            _waitToHLADAudioReplay = false;
        }
        IEnumerator PlayZizenAudio()
        {
            vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS, CORE.A_CORE.MASTER_AUDIO.MALE_PL_Ziznivy);
            yield return new WaitForSeconds(45f);
            _waitToZIZENAudioReplay = false;
        }
        IEnumerator PlayUnderwaterHitAudio()
        {
            vp_AudioUtility.PlayRandomSound(CORE.A_CORE.MASTER_AUDIO._specialPlayerAS2, CORE.A_CORE.MASTER_AUDIO.MALE_PL_Underwater, CORE.A_CORE.MASTER_AUDIO.SoundsPitch);
            yield return new WaitForSeconds(30f);
            _waitToUnderwaterHitAudioReplay = false;
        }
        /// <summary>
        /// Ends the exhaustion hold with 1 stamina, so the ST at 0 check does not restart it on the
        /// next frame.
        /// </summary>
        IEnumerator StopMoveWait()
        {
            yield return new WaitForSeconds(2f);
            SKILLS.ST = 1;
            _waitToStopMove = false;
        }

        /// <summary>
        /// Percentage of _max: 30 of 120 gives 25. A _max of 0 makes the float division give
        /// infinity or NaN instead of throwing.
        /// </summary>
        public float GetCorrectPercentVallue(float _cur, float _max)
        {
            return (_cur / (_max / 100));
        }
        /// <summary>
        /// Inverse of the percentage: 10% of 150 gives 15.
        /// </summary>
        public float GetCorrectVallueViaPercent(float _value, float _max)
        {
            return (_max / 100) * _value;
        }

        public bool UsingABandage()
        {
            return _usingBandageNow;
        }

        /// <summary>
        /// The flag stays on for 0.1 s, enough for callers in the next frames to see it.
        /// </summary>
        public void StartUsingBangaeNow()
        {
            _usingBandageNow = true;
            StartCoroutine(StartUsingBangaeNowWait());
        }
        IEnumerator StartUsingBangaeNowWait()
        {
            yield return RenroRix_tool_vars.WAIT_0_1_SEC;
            _usingBandageNow = false;
        }

        #region Fall Debug
        /// <summary>
        /// When the player has just left the ground outside a vehicle, a one-second ground check
        /// starts. Only one check runs at a time.
        /// </summary>
        void FallDebug()
        {
            if (inVehicle)
            {
                _checkingGround = false;
                return;
            }

            if (!_grounded && !_checkingGround)
            {
                _checkingGround = true;
                _checkGroundPos = CORE.PLAYER.transform.position;
                StartCoroutine(CheckGround());
            }
        }

        bool _checkingGround; Vector3 _checkGroundPos;
        /// <summary>
        /// After 1 s, a downward ray from the current position that finds ground means nothing is
        /// wrong. Otherwise a ray from 1000 above the point where the fall began looks for ground
        /// there.
        /// </summary>
        IEnumerator CheckGround()
        {
            yield return RenroRix_tool_vars.WAIT_1_SEC;

            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast((CORE.PLAYER.transform.position), -Vector3.up, out hit, Mathf.Infinity, RenroRix_tool_vars.GetCore().GAME_SETUP.snapToGroundLayerMask))
            {
                _checkingGround = false;

            }
            else if (Physics.Raycast((_checkGroundPos + Vector3.up * 1000f), -Vector3.up, out hit, Mathf.Infinity, RenroRix_tool_vars.GetCore().GAME_SETUP.snapToGroundLayerMask))
            {
                // Only a hit from the second ray moves the player. If neither ray hits, the player
                // is left where they are.
                ReviveAfterFallBug(hit.point);
            }

            _checkingGround = false;
        }

        /// <summary>
        /// Closes swimming like Revive, moves the player, clears death, revives the handler,
        /// resumes time, and stands the player up, without changing any stat.
        /// </summary>
        public void ReviveAfterFallBug(Vector3 WHERE)
        {
            if (_swimming)
            {
                _swimming = false;
                _swimmingDisableHladinaHold = false;
                _swimmingOnHladina = false;
                _swimmingBefore = false;
                _swimmingEndOK = true;

                CORE.PlayerController.vpPlayer.SetState("Swimming", false);
                CORE.PlayerController.vpPlayer.SetState("Default", true);
                CORE.A_CORE.MASTER_AUDIO.AUDIO._underWater = _underWater = false;
                if (!_SafeUnderWater)
                    CORE.BIOME = _beforeUnderwaterBiome;
                if (!_SafeUnderWater)
                    _beforeUnderwaterBiome = CORE.BIOME;
                if (CORE.PlayerController.vpController.MotorFreeFly) CORE.PlayerController.vpController.MotorFreeFly = false;
            }

            CORE.PLAYER.transform.position = WHERE;

            _die = false;

            _fpDamageHandler.Revive();
            
            CORE.PlayerController.canAction = true;
            CORE.A_CORE.TOD_TIME.ProgressTime = true;

            StandUp();
        }
        #endregion

        #region DEV
        /// <summary>
        /// Shows or hides the debug panel every frame, and rebuilds its text only while debugging
        /// is on.
        /// </summary>
        void DebugStats()
        {
            if (_debugStats)
            {
                RenroRix_tool_vars.ActiveObject(_debugStatsGO);
            }
            else
            {
                RenroRix_tool_vars.ActiveObject(_debugStatsGO, false);
            }

            if (!_debugStats) return;

            _debugStatsText.text = "";

            _debugStatsText.text += "Teplota: " + TEPLOTA_OUTSIDE + " # " + TEPLOTA + " Cloth resist: " + TEPLOTA_CurResist + " Player Teplota: " + (TEPLOTA + TEPLOTA_CurResist) + "\n";
            _debugStatsText.text += "Warm per day: " + _WARM_perDayReal + " Weather: " + CORE.WEATHER.Weather + " (" + CORE.WEATHER.PocasiCurInt + ")" + "\n";
            _debugStatsText.text += "Biome: " + CORE.BIOME_BEFORE_DUNGEON + "/" + CORE.BIOME + " in iterier: " + CORE.WEATHER.insideInterier.ToString() + "\n";
            _debugStatsText.text += "Invisible: " + (!CORE.PlayerAI_TAG.enabled).ToString() + " Noise: " + _noise + " (" + _noiseCache + ") " +"Free Cam:" + AdminFreeCamera.ToString() + "\n";
            _debugStatsText.text += "ENEMIES n: " + CORE.ENV.ANIMAL_AI.Count + " CARS AI: "+CORE.ENV.ENEMY_CAR_AI.Count + " POI event:"+ CORE.ENV.POI_EVENTS_ACTIVE.Count + "\n";
            _debugStatsText.text += "CORPSES n: "+CORE.ENV.CORPSES.Count+" FREE CARS: "+CORE.ENV.FREE_CARS.Count + "\n";
        }
        #endregion

        #region DEMO
        /// <summary>
        /// Outside admin mode, the demo ends on day 4. Zeroed HP lets Update's death check run Die,
        /// while _demoEnded makes Revive refuse, and EndDemo returns to the main menu after 5 s.
        /// </summary>
        void EndDemoCheck()
        {
            if (_demoEnded) return;
            if (CORE.GetAdmin()) return;

            if (CORE.A_CORE.Day >= 4)
            {
                _demoEnded = true;
                CORE.UI.DieText.text = "";
                _fpDamageHandler.CurrentHealth = SKILLS.HP = 0;
                CORE.UI.ShowEndDemo();
                StartCoroutine(EndDemo());
            }
        }

        IEnumerator EndDemo()
        {
            yield return RenroRix_tool_vars.WAIT_5_SEC;
            CORE.A_CORE.OPTIONS.BTN_BackToMainMenuBtnClick();
        }
        #endregion

        #region GAME OVER
        /// <summary>
        /// Permadeath path: after 5 s, returns to the main menu through the game-over button
        /// handler.
        /// </summary>
        IEnumerator GameOver()
        {
            yield return RenroRix_tool_vars.WAIT_5_SEC;
            if (CORE.A_CORE.OPTIONS.SAVED_VARS.Debuging) Debug.Log("-------------- GAME OVER BACK TO MAIN MENU ----------------");
            CORE.A_CORE.OPTIONS.BTN_GameOverBackToMainMenuBtnClick();
        }
        #endregion

        #region NEXT VALUES
        public A_PlayerNextValues CreateNextValue(A_PlayerNextValuesTypes _type, int _ID, string _value)
        {
            return new A_PlayerNextValues { SAVE_Type = _type, SAVE_ID = _ID, SAVE_Values = _value };
        }

        /// <summary>
        /// Returns the first saved entry of the given type, or null if there is none.
        /// </summary>
        public A_PlayerNextValues GetNextValue(A_PlayerNextValuesTypes _type)
        {
            foreach (A_PlayerNextValues _data in SKILLS.SAVE_NextData)
            {
                if (_data.SAVE_Type == _type)
                {
                    return _data;
                }
            }

            return null;
        }
        #endregion
    }
}
