/*
 * Keeps the player stat bars, the vehicle dashboard and the backpack stats panel in step with
 * UI.CORE, refreshing them each frame once the core reports GameREADY. Update fills the
 * always-present bars and applies their show/hide rules. It then calls CarUI while a vehicle is
 * current and BackPackUIShowed while showed is set. Private caches hold the last written credits,
 * EXP, speed, unit and gear values, so text is only rewritten when they change. The _waitShowHide
 * and _waiting flags, with the WaitForShowHide coroutine, keep the main bars visible for a delay
 * after the player starts moving, before threshold-based hiding takes over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace A_Game {
    public class A_UI_Stats : MonoBehaviour {

        /// <summary>
        /// Backing field for RCCSettings; stays null until the property is first read.
        /// </summary>
        private RCC_Settings RCCSettingsInstance;
        /// <summary>
        /// Fetches RCC_Settings.Instance lazily on first use and reuses it afterwards, fetching
        /// again only while the cached value is still null.
        /// </summary>
        RCC_Settings RCCSettings {
            get {
                if(RCCSettingsInstance == null)
                    RCCSettingsInstance = RCC_Settings.Instance;

                return RCCSettingsInstance;
            }
        }

        /// <summary>
        /// Sibling A_UI component found in Start; every Update and helper reads game state through
        /// UI.CORE, so this component must sit on the same GameObject as an A_UI.
        /// </summary>
        private A_UI UI;

        /// <summary>
        /// Fill bars on the main screen, updated every ready frame by Update.
        /// </summary>
        [Header(" - UI Elemets")]
        public A_UI_FillBar PLAYER_LV;
        public A_UI_FillBar HP;
        public A_UI_FillBar ST;
        public A_UI_FillBar HLAD;
        public A_UI_FillBar ZIZEN;
        public A_UI_FillBar UNAVA;
        public A_UI_FillBar O2;
        public A_UI_FillBar WARM;
        public A_UI_FillBar CHLAD;
        public A_UI_FillBar HORKO;
        public A_UI_FillBar RESIST;
        public GameObject CREDITS_Container;
        public Text CREDIST;

        [Header("Base UI")]
        public List<GameObject> HIDE_WHEN_DISABLE_LV_SYSTEM = new List<GameObject>();

        [Header(" - Logic")]
        [Range(0, 100)] public float HP_ShowUIFrom = 99;
        /// <summary>
        /// Percent thresholds: a bar is shown when its value's percentage is at or below the
        /// threshold and hidden above it. With ST at 75, 80% hides the bar and 75% shows it.
        /// </summary>
        [Range(0, 100)] public float ST_ShowUIFrom = 75;
        [Range(0, 100)] public float HLAD_ShowUIFrom = 75;
        [Range(0, 100)] public float ZIZEN_ShowUIFrom = 75;
        [Range(0, 100)] public float UNAVA_ShowUIFrom = 75;
        [Range(0, 100)] public float WARM_ShowUIFrom = 99;
        [Range(0, 100)] public float O2_ShowUIFrom = 99;
        /// <summary>
        /// CHLAD_ShowUIFrom and HORKO_ShowUIFrom are compared with TEPLOTA directly, not with a
        /// percentage, which is why their range allows negatives.
        /// </summary>
        [Range(-100, 100)] public float CHLAD_ShowUIFrom = -15;
        [Range(-100, 100)] public float HORKO_ShowUIFrom = 15;

        /// <summary>
        /// Last PlayerEXP written to PLAYER_LV; starts at -100 so the first comparison differs for
        /// any other EXP value and the bar is filled on the first ready frame.
        /// </summary>
        private float _cachePlayerLvValues = -100;

        [Header("CAR UI")]
        public Canvas CAR_UI_CANVAS;
        public A_CanvasAlpha CAR_UI;
        public A_UI_FillBar CAR_FUEL;
        public Image CAR_FuelICO;
        public A_UI_FillBar CAR_DAMAGE;
        public A_UI_FillBar CAR_HEAT;
        public A_UI_FillBar CAR_NITRO;
        public Text CAR_SPEED;
        public Text CAR_SPEED_info;
        public A_UI_FillBar CAR_OTACKY;
        public Text CAR_GEAR_n;
        public GameObject CAR_ABS;
        public GameObject CAR_ESP;
        public GameObject CAR_HANDBRAKE;
        public GameObject CAR_LIGHT;
        public GameObject CAR_LIGHT_LONG;

        /// <summary>
        /// The showed flag below is read by Update: while it is true, BackPackUIShowed refreshes
        /// the whole backpack panel every frame.
        /// </summary>
        [Header("BackPack UI")]
        public bool showed = false;

        [Header(" - Stats")]
        public A_UI_FillBar BP_PLAYER_LV;
        public A_UI_FillBar BP_HP;
        public A_UI_FillBar BP_HLAD;
        public A_UI_FillBar BP_ZIZEN;
        public A_UI_FillBar BP_UNAVA;
        public A_UI_FillBar BP_WARM;
        public A_UI_FillBar BP_CHLAD;
        public A_UI_FillBar BP_HORKO;
        public A_UI_FillBar BP_RESIST;
        public A_UI_FillBar BP_ARMOR;

        [Header(" - Skills")]
        public A_UI_FillBar BP_GATHER;
        public A_UI_FillBar BP_CRAFT;
        public A_UI_FillBar BP_COMBAT;
        public A_UI_FillBar BP_DRIVE;

        [Header(" - Reputations")]
        public A_UI_FillBar BP_REP_HOME;
        public A_UI_FillBar BP_REP_FOREST;
        public A_UI_FillBar BP_REP_MAIN;
        public A_UI_FillBar BP_REP_LONGTRIP_SNOW;

        [Header(" - Next")]
        public Text BP_CurBackPackSlot;
        public Text BP_TraveledOnFoot;
        public Text BP_TraveledInVehicle;

        [Header(" - Vehicle")]
        public Text BP_VehicleName;
        public A_UI_FillBar BP_VehicleFuel;
        public A_UI_FillBar BP_VehicleHeadEngine;
        public A_UI_FillBar BP_VehicleDamage;
        public Text BP_VehicleStorageValue;

        /// <summary>
        /// True while the one-second grace period after starting to move has not yet elapsed; set
        /// again every frame the player stands still.
        /// </summary>
        private bool _waitShowHide;
        /// <summary>
        /// True while a WaitForShowHide coroutine is running, so Update does not start another one
        /// each frame.
        /// </summary>
        private bool _waiting;

        /// <summary>
        /// Starts at 0, and a zero balance never reaches the text branch, so the first positive
        /// credit value always differs and is written.
        /// </summary>
        private int _cacheCredits;
        /// <summary>
        /// 0 for KMH, 1 for anything else; -1 guarantees the unit label is written the first time
        /// the speed changes.
        /// </summary>
        private int _cacheCarSpeedInfo = -1;
        /// <summary>
        /// Gear shown last: currentGear+1 for forward, -99 for reverse, 99 while shifting; -9
        /// forces the first write.
        /// </summary>
        private int _cacheCarGear = -9;
        private float _cacheCarSpeed;

        /// <summary>
        /// Finds the A_UI component and, when the zone disables the level system, deactivates each
        /// object in HIDE_WHEN_DISABLE_LV_SYSTEM once.
        /// </summary>
        void Start() {
            UI = GetComponent<A_UI>();

            if(RenroRix_tool_vars.GetCore().ZONE_SETUP.DisableLevelSystem) {

                foreach(GameObject game in HIDE_WHEN_DISABLE_LV_SYSTEM) {
                    RenroRix_tool_vars.ActiveObject(game, false);
                }
            }
        }

        /// <summary>
        /// Does nothing until the core is ready, because every read below goes through UI.CORE and
        /// its stats objects.
        /// </summary>
        void Update() {
            if(!UI.CORE.GameREADY) {
                return;
            }

            #region BASE

            // The credits box appears only when credits are enabled and the balance is positive;
            // the label text is touched only when the balance differs from _cacheCredits.
            if(RenroRix_tool_vars.GetCore().GAME_SETUP._useCredits) {
                if(UI.CORE.PlayerStats.GetCredits() > 0) {
                    if(this._cacheCredits != UI.CORE.PlayerStats.GetCredits()) {
                        this._cacheCredits = UI.CORE.PlayerStats.GetCredits();
                        CREDIST.text = UI.CORE.PlayerStats.GetCredits().ToString();
                    }
                    RenroRix_tool_vars.ActiveObject(CREDITS_Container, true);
                } else {
                    RenroRix_tool_vars.ActiveObject(CREDITS_Container, false);
                }
            } else {
                RenroRix_tool_vars.ActiveObject(CREDITS_Container, false);
            }

            // Percent fill is EXP divided by one hundredth of the EXP needed for the next level.
            // For example, 250 EXP with 1000 required gives 250 / 10 = 25.
            if(this._cachePlayerLvValues != UI.CORE.PlayerStats.SKILLS.PlayerEXP) {// to save some overhead
                this._cachePlayerLvValues = UI.CORE.PlayerStats.SKILLS.PlayerEXP;
                PLAYER_LV.UpdateFillBar(UI.CORE.PlayerStats.SKILLS.PlayerEXP / (UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.PlayerLV, UI.CORE.PlayerStats.SKILLS.Player_LV) / 100), true, "Level " + UI.CORE.PlayerStats.SKILLS.Player_LV.ToString() + "     Exp: " + UI.CORE.PlayerStats.SKILLS.PlayerEXP.ToString("F0") + " | " + UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.PlayerLV, UI.CORE.PlayerStats.SKILLS.Player_LV).ToString("F0"));
            }
            // Each bar computes its own displayed value from current and max through
            // GetCorrectCurValue; visibility is decided separately further down.
            HP.UpdateFillBar(HP.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.HP, UI.CORE.PlayerStats.SKILLS.maxHP));
            ST.UpdateFillBar(ST.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.ST, UI.CORE.PlayerStats.SKILLS.maxST));
            HLAD.UpdateFillBar(HLAD.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.HLAD, UI.CORE.PlayerStats.SKILLS.maxHLAD));
            ZIZEN.UpdateFillBar(ZIZEN.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.ZIZEN, UI.CORE.PlayerStats.SKILLS.maxZIZEN));
            UNAVA.UpdateFillBar(UNAVA.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.UNAVA, UI.CORE.PlayerStats.SKILLS.maxUNAVA));
            WARM.UpdateFillBar(WARM.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.WARM, UI.CORE.PlayerStats.SKILLS.maxWARM));
            O2.UpdateFillBar(O2.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.O2, UI.CORE.PlayerStats.SKILLS.maxO2));

            // CHLAD and HORKO both fill from the absolute TEPLOTA. Below, CHLAD shows only when
            // TEPLOTA is at or below CHLAD_ShowUIFrom and at most 1, and HORKO only when it is at
            // or above HORKO_ShowUIFrom and at least 1. RESIST shows when either holds, so with
            // defaults -20 shows CHLAD and RESIST, 0 shows neither, and 20 shows HORKO and RESIST.
            CHLAD.UpdateFillBar(Mathf.Abs(UI.CORE.PlayerStats.TEPLOTA));
            HORKO.UpdateFillBar(Mathf.Abs(UI.CORE.PlayerStats.TEPLOTA));
            RESIST.UpdateFillBar(Mathf.Abs(UI.CORE.PlayerStats.TEPLOTA_CurResist));

            //LOGIC

            //ST
            ST._group.ShowOrHide(UI.CORE.PlayerStats.GetCorrectPercentVallue(UI.CORE.PlayerStats.SKILLS.ST, UI.CORE.PlayerStats.SKILLS.maxST) > ST_ShowUIFrom ? false : true);

            //O2
            O2._group.ShowOrHide(UI.CORE.PlayerStats.GetCorrectPercentVallue(UI.CORE.PlayerStats.SKILLS.O2, UI.CORE.PlayerStats.SKILLS.maxO2) > O2_ShowUIFrom ? false : true);

            //CHLAD
            CHLAD._group.ShowOrHide(UI.CORE.PlayerStats.TEPLOTA <= CHLAD_ShowUIFrom && UI.CORE.PlayerStats.TEPLOTA <= 1 ? true : false);

            //HORKO
            HORKO._group.ShowOrHide(UI.CORE.PlayerStats.TEPLOTA >= HORKO_ShowUIFrom && UI.CORE.PlayerStats.TEPLOTA >= 1 ? true : false);

            //RESIST
            RESIST._group.ShowOrHide((UI.CORE.PlayerStats.TEPLOTA <= CHLAD_ShowUIFrom && UI.CORE.PlayerStats.TEPLOTA <= 1) || (UI.CORE.PlayerStats.TEPLOTA >= HORKO_ShowUIFrom && UI.CORE.PlayerStats.TEPLOTA >= 1) ? true : false);

            // Without body warmth the bar is disabled once; the activeSelf check keeps this from
            // repeating every frame, and nothing in this code re-enables it.
            if(UI.CORE.GAME_SETUP.GAME_useBodyWarm) {
                //WARM
                WARM._group.ShowOrHide(UI.CORE.PlayerStats.GetCorrectPercentVallue(UI.CORE.PlayerStats.SKILLS.WARM, UI.CORE.PlayerStats.SKILLS.maxWARM) > WARM_ShowUIFrom ? false : true);
            } else {
                if(WARM.gameObject.activeSelf) {
                    WARM.gameObject.SetActive(false);
                    WARM._group.ShowOrHide(false);
                }
            }

            // Moving or driving switches the main bars to threshold-based hiding after a grace
            // delay; standing still forces them all visible.
            if(UI.CORE.PlayerController.isMoving || UI.CORE.PlayerStats.inVehicle) {

                // StopAllCoroutines cancels any earlier wait, so an older coroutine from a
                // previous start of movement cannot clear the flags early.
                if(this._waitShowHide && !this._waiting) {
                    this._waiting = true;
                    StopAllCoroutines();
                    StartCoroutine(WaitForShowHide());
                }

                // Reached only after WaitForShowHide has cleared _waitShowHide. The level bar is
                // then always hidden, and the others follow their percent thresholds.
                if(!this._waitShowHide) {
                    PLAYER_LV._group.Hide();
                    HP._group.ShowOrHide(UI.CORE.PlayerStats.GetCorrectPercentVallue(UI.CORE.PlayerStats.SKILLS.HP, UI.CORE.PlayerStats.SKILLS.maxHP) > HP_ShowUIFrom ? false : true);
                    HLAD._group.ShowOrHide(UI.CORE.PlayerStats.GetCorrectPercentVallue(UI.CORE.PlayerStats.SKILLS.HLAD, UI.CORE.PlayerStats.SKILLS.maxHLAD) > HLAD_ShowUIFrom ? false : true);
                    ZIZEN._group.ShowOrHide(UI.CORE.PlayerStats.GetCorrectPercentVallue(UI.CORE.PlayerStats.SKILLS.ZIZEN, UI.CORE.PlayerStats.SKILLS.maxZIZEN) > ZIZEN_ShowUIFrom ? false : true);
                    UNAVA._group.ShowOrHide(UI.CORE.PlayerStats.GetCorrectPercentVallue(UI.CORE.PlayerStats.SKILLS.UNAVA, UI.CORE.PlayerStats.SKILLS.maxUNAVA) > UNAVA_ShowUIFrom ? false : true);
                }

            } else {
                // Re-arms the grace period so the next time movement begins a fresh one-second
                // wait is started.
                this._waitShowHide = true;
                this._waiting = false;

                PLAYER_LV._group.Show();
                HP._group.Show();
                HLAD._group.Show();
                ZIZEN._group.Show();
                UNAVA._group.Show();
            }

            #endregion

            #region CAR UI

            // The car canvas and its A_CanvasAlpha are toggled only on the transition between
            // having and not having a current vehicle, so ShowOrHide runs once per change rather
            // than every frame.
            if(UI.CORE.GAME_SETUP.GAME_useCars) {
                if(UI.CORE.CurVehicle != null) {

                    if(!CAR_UI_CANVAS.gameObject.activeSelf) {
                        CAR_UI.ShowOrHide(true);
                        CAR_UI_CANVAS.gameObject.SetActive(true);
                    }

                    CarUI();
                } else {
                    if(CAR_UI_CANVAS.gameObject.activeSelf) {
                        CAR_UI.ShowOrHide(false);
                        CAR_UI_CANVAS.gameObject.SetActive(false);
                    }
                }
            }

            #endregion

            #region BACKPACK UI

            if(showed) {
                BackPackUIShowed();
            }

            #endregion
        }

        /// <summary>
        /// Refreshes the dashboard from the current vehicle's controller each frame; Update calls
        /// it only while UI.CORE.CurVehicle is set.
        /// </summary>
        public void CarUI() {

            // Speed is rounded up before caching, so 42.1 displays as 43, and small changes within
            // the same whole number skip the text write.
            if(_cacheCarSpeed != Mathf.Ceil(UI.CORE.CurVehicle._controller.speed)) {// update values when changes
                _cacheCarSpeed = Mathf.Ceil(UI.CORE.CurVehicle._controller.speed);
                CAR_SPEED.text = _cacheCarSpeed.ToString("F0");

                // The unit label is checked only inside this branch, so a unit change appears on
                // the next frame where the shown speed changes.
                if(this._cacheCarSpeedInfo != (RCCSettings.units == RCC_Settings.Units.KMH ? 0 : 1)) {
                    this._cacheCarSpeedInfo = (RCCSettings.units == RCC_Settings.Units.KMH ? 0 : 1);
                    CAR_SPEED_info.text = RCCSettings.units == RCC_Settings.Units.KMH ? "KMH" : "MPH";
                }
            }

            //engine rmp 
            CAR_OTACKY.UpdateFillBar(UI.CORE.CurVehicle._controller.engineRPM / 100);

            if(!UI.CORE.CurVehicle._controller.changingGear) {// not change gear, poor mixing code with short if for cache values
                // Forward gears display as index plus one, so currentGear 0 shows "1". Any
                // direction other than 1 caches -99 and shows "R".
                if(this._cacheCarGear != (UI.CORE.CurVehicle._controller.direction == 1 ? (UI.CORE.CurVehicle._controller.currentGear + 1) : -99)) {
                    this._cacheCarGear = UI.CORE.CurVehicle._controller.direction == 1 ? (UI.CORE.CurVehicle._controller.currentGear + 1) : -99;
                    CAR_GEAR_n.text = UI.CORE.CurVehicle._controller.direction == 1 ? ((UI.CORE.CurVehicle._controller.currentGear + 1).ToString("0")) : "R";
                }
            } else {
                // 99 marks the shifting state so "N" is written once per shift instead of every
                // frame.
                if(this._cacheCarGear != 99) {
                    this._cacheCarGear = 99;
                    CAR_GEAR_n.text = "N";
                }
            }

            // fuel
            CAR_FUEL.UpdateFillBar(UI.CORE.CurVehicle._controller.fuelTank / (UI.CORE.CurVehicle._controller.fuelTankCapacity / 100));
            // Uses the same percentage as the fuel bar: 30 in a 60 tank gives 30 / 0.6 = 50. The
            // icon takes CAR_FUEL.C_OK at 10 or below and white otherwise.
            CAR_FuelICO.color = (UI.CORE.CurVehicle._controller.fuelTank / (UI.CORE.CurVehicle._controller.fuelTankCapacity / 100)) <= 10 ? CAR_FUEL.C_OK : Color.white;

            // Damage is shown only above 1.
            CAR_DAMAGE._group.ShowOrHide(UI.CORE.CurVehicle.curDamage > 1 ? true : false);
            CAR_DAMAGE.UpdateFillBar(UI.CORE.CurVehicle.curDamage);

            // Heat is divided by 1.2 before use, so a raw 96 becomes 80 and shows the bar, which
            // appears only for raw values above 90.
            CAR_HEAT._group.ShowOrHide(UI.CORE.CurVehicle.curEngineHeat / 1.2f > 75 ? true : false);
            CAR_HEAT.UpdateFillBar(UI.CORE.CurVehicle.curEngineHeat / 1.2f);

            // The nitro bar stays visible while NoS is below 100 and hides when full; its
            // GameObject is disabled only when the car has no NOS and it is still active.
            if(UI.CORE.CurVehicle._controller.useNOS) {
                RenroRix_tool_vars.ActiveObject(CAR_NITRO.gameObject, true);
                CAR_NITRO._group.ShowOrHide((UI.CORE.CurVehicle._controller.NoS < 100) ? true : false);
                CAR_NITRO.UpdateFillBar(UI.CORE.CurVehicle._controller.NoS);
            } else if(CAR_NITRO.gameObject.activeSelf) {
                RenroRix_tool_vars.ActiveObject(CAR_NITRO.gameObject, false);
            }

            if(UI.CORE.CurVehicle._controller.ABSAct) {
                RenroRix_tool_vars.ActiveObject(CAR_ABS, true);
            } else {
                RenroRix_tool_vars.ActiveObject(CAR_ABS, false);
            }

            if(UI.CORE.CurVehicle._controller.ESPAct) {
                RenroRix_tool_vars.ActiveObject(CAR_ESP, true);
            } else {
                RenroRix_tool_vars.ActiveObject(CAR_ESP, false);
            }

            // The handbrake icon lights only above 0.1 input, so a small residual input does not
            // show it.
            if(UI.CORE.CurVehicle._controller.handbrakeInput > 0.1f) {
                RenroRix_tool_vars.ActiveObject(CAR_HANDBRAKE, true);
            } else {
                RenroRix_tool_vars.ActiveObject(CAR_HANDBRAKE, false);
            }

            if(UI.CORE.CurVehicle._controller.lowBeamHeadLightsOn) {
                RenroRix_tool_vars.ActiveObject(CAR_LIGHT, true);
            } else {
                RenroRix_tool_vars.ActiveObject(CAR_LIGHT, false);
            }

            if(UI.CORE.CurVehicle._controller.highBeamHeadLightsOn) {
                RenroRix_tool_vars.ActiveObject(CAR_LIGHT_LONG, true);
            } else {
                RenroRix_tool_vars.ActiveObject(CAR_LIGHT_LONG, false);
            }
        }

        /// <summary>
        /// Rebuilds every backpack panel value from current stats each call without caching. Update
        /// calls it every frame while showed is true.
        /// </summary>
        public void BackPackUIShowed() {

            //PLAYER LV BAR
            BP_PLAYER_LV.UpdateFillBar(
            UI.CORE.PlayerStats.SKILLS.PlayerEXP / (UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.PlayerLV, UI.CORE.PlayerStats.SKILLS.Player_LV) / 100),
            true, "Player",
            true, "Level " + UI.CORE.PlayerStats.SKILLS.Player_LV.ToString(),
            true, UI.CORE.PlayerStats.SKILLS.PlayerEXP.ToString("F0") + " | " + UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.PlayerLV, UI.CORE.PlayerStats.SKILLS.Player_LV).ToString("F0")
            );

            //STATS
            this.BP_HP.UpdateFillBar(BP_HP.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.HP, UI.CORE.PlayerStats.SKILLS.maxHP), true, UI.CORE.PlayerStats.SKILLS.HP.ToString("F0") + " | " + UI.CORE.PlayerStats.SKILLS.maxHP);
            // Unlike the main screen bars, these also pass a "current | max" label, with current
            // rounded to a whole number.
            this.BP_HLAD.UpdateFillBar(BP_HLAD.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.HLAD, UI.CORE.PlayerStats.SKILLS.maxHLAD), true, UI.CORE.PlayerStats.SKILLS.HLAD.ToString("F0") + " | " + UI.CORE.PlayerStats.SKILLS.maxHLAD);
            this.BP_ZIZEN.UpdateFillBar(BP_ZIZEN.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.ZIZEN, UI.CORE.PlayerStats.SKILLS.maxZIZEN), true, UI.CORE.PlayerStats.SKILLS.ZIZEN.ToString("F0") + " | " + UI.CORE.PlayerStats.SKILLS.maxZIZEN);
            this.BP_UNAVA.UpdateFillBar(BP_UNAVA.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.UNAVA, UI.CORE.PlayerStats.SKILLS.maxUNAVA), true, UI.CORE.PlayerStats.SKILLS.UNAVA.ToString("F0") + " | " + UI.CORE.PlayerStats.SKILLS.maxUNAVA);
            // The temperature bars fill from the absolute value but label the signed TEPLOTA with
            // a ℃ suffix.
            this.BP_CHLAD.UpdateFillBar(Mathf.Abs(UI.CORE.PlayerStats.TEPLOTA), true, UI.CORE.PlayerStats.TEPLOTA + " ℃");
            this.BP_HORKO.UpdateFillBar(Mathf.Abs(UI.CORE.PlayerStats.TEPLOTA), true, UI.CORE.PlayerStats.TEPLOTA + " ℃");
            this.BP_RESIST.UpdateFillBar(Mathf.Abs(UI.CORE.PlayerStats.TEPLOTA_CurResist));
            BP_WARM.UpdateFillBar(WARM.GetCorrectCurValue(UI.CORE.PlayerStats.SKILLS.WARM, UI.CORE.PlayerStats.SKILLS.maxWARM), true, UI.CORE.PlayerStats.SKILLS.WARM.ToString("F0") + " | " + UI.CORE.PlayerStats.SKILLS.maxWARM);
            // Armor is measured against a fixed max of 100 and labelled as a percentage.
            BP_ARMOR.UpdateFillBar(BP_ARMOR.GetCorrectCurValue(UI.CORE.PlayerStats.ARMOR_CurArmor, 100), true, UI.CORE.PlayerStats.ARMOR_CurArmor.ToString("F0") + "%");

            //HIDE OR SHOW TEMP STATES
            BP_CHLAD._group.ShowOrHide(UI.CORE.PlayerStats.TEPLOTA <= CHLAD_ShowUIFrom && UI.CORE.PlayerStats.TEPLOTA <= 1 ? true : false, 0.1f);
            // Same rules as the main screen CHLAD, HORKO and RESIST bars, but with an extra 0.1f
            // argument to ShowOrHide.
            BP_HORKO._group.ShowOrHide(UI.CORE.PlayerStats.TEPLOTA >= HORKO_ShowUIFrom && UI.CORE.PlayerStats.TEPLOTA >= 1 ? true : false, 0.1f);
            BP_RESIST._group.ShowOrHide((UI.CORE.PlayerStats.TEPLOTA <= CHLAD_ShowUIFrom && UI.CORE.PlayerStats.TEPLOTA <= 1) || (UI.CORE.PlayerStats.TEPLOTA >= HORKO_ShowUIFrom && UI.CORE.PlayerStats.TEPLOTA >= 1) ? true : false, 0.1f);

            // Mirrors the main screen: disables BP_WARM once when body warmth is off.
            if(!UI.CORE.GAME_SETUP.GAME_useBodyWarm) {

                if(BP_WARM.gameObject.activeSelf) {
                    BP_WARM.gameObject.SetActive(false);
                    BP_WARM._group.ShowOrHide(false);
                }
            }

            //SKILLS
            BP_GATHER.UpdateFillBar(UI.CORE.PlayerStats.SKILLS.GatherEXP / (UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.Gather, UI.CORE.PlayerStats.SKILLS.Gather_LV) / 100), true, "Gather", true, "Level " + UI.CORE.PlayerStats.SKILLS.Gather_LV.ToString(), true, UI.CORE.PlayerStats.SKILLS.GatherEXP.ToString("F0") + " | " + UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.Gather, UI.CORE.PlayerStats.SKILLS.Gather_LV).ToString("F0"));
            // Each skill fill uses EXP over one hundredth of that skill's next-level requirement,
            // like the player level bar.
            BP_CRAFT.UpdateFillBar(UI.CORE.PlayerStats.SKILLS.CraftEXP / (UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.Craft, UI.CORE.PlayerStats.SKILLS.Craft_LV) / 100), true, "Craft", true, "Level " + UI.CORE.PlayerStats.SKILLS.Craft_LV.ToString(), true, UI.CORE.PlayerStats.SKILLS.CraftEXP.ToString("F0") + " | " + UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.Craft, UI.CORE.PlayerStats.SKILLS.Craft_LV).ToString("F0"));
            BP_COMBAT.UpdateFillBar(UI.CORE.PlayerStats.SKILLS.CombatEXP / (UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.Combat, UI.CORE.PlayerStats.SKILLS.Combat_LV) / 100), true, "Combat", true, "Level " + UI.CORE.PlayerStats.SKILLS.Combat_LV.ToString(), true, UI.CORE.PlayerStats.SKILLS.CombatEXP.ToString("F0") + " | " + UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.Combat, UI.CORE.PlayerStats.SKILLS.Combat_LV).ToString("F0"));
            BP_DRIVE.UpdateFillBar(UI.CORE.PlayerStats.SKILLS.DriveEXP / (UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.Drive, UI.CORE.PlayerStats.SKILLS.Drive_LV) / 100), true, "Drive", true, "Level " + UI.CORE.PlayerStats.SKILLS.Drive_LV.ToString(), true, UI.CORE.PlayerStats.SKILLS.DriveEXP.ToString("F0") + " | " + UI.CORE.PlayerStats.RequiredExpToNextLV(_skills.Drive, UI.CORE.PlayerStats.SKILLS.Drive_LV).ToString("F0"));

            //REPUTATIONS
            UpdateRepFillBar(BP_REP_HOME, _faction.Home);
            // Each backpack reputation bar is bound to one _faction value; UpdateRepFillBar does
            // the lookup and colouring.
            UpdateRepFillBar(BP_REP_FOREST, _faction.Forest);
            UpdateRepFillBar(BP_REP_MAIN, _faction.Snow);
            UpdateRepFillBar(BP_REP_LONGTRIP_SNOW, _faction.Desert);

            // Shows the item count, then the current slot count from SKILLS, then the backpack's
            // _maxAvailableSlots.
            BP_CurBackPackSlot.text = UI.PlayerBackpack.DATA.Count + " | " + UI.CORE.PlayerStats.SKILLS.curPlayerInvBackpackSlots + " | Upgradable to " + UI.PlayerBackpack._maxAvailableSlots;
            BP_TraveledOnFoot.text = UI.CORE.PlayerStats.SKILLS.TraveledOnFoot.ToString("F1") + " km";
            BP_TraveledInVehicle.text = UI.CORE.PlayerStats.SKILLS.TraveledInVehicle.ToString("F1") + " km";

            //VEHICLE
            if(UI.CORE.GAME_SETUP.GAME_useCars) {

                // reset is true only when a vehicle is current, selecting real values; otherwise
                // the panel shows placeholder text and empty bars.
                bool reset = true;

                if(UI.CORE.CurVehicle == null)
                    reset = false;

                if(reset) {
                    BP_VehicleName.text = UI.CORE.A_CORE.OPTIONS.LANGUAGE.GetItemTranslate(UI.CORE.CurVehicle.CAR_ITEM.ITEM_DATA, true, UI.CORE.A_CORE.OPTIONS.LNG).ToUpper();
                    // If the garage has an active car whose script is not the current vehicle, a
                    // warning line is appended. If the garage has none, the current vehicle is
                    // labelled as not owned.
                    if(UI.CORE.GARAGE._activeSlotCar.VehicleGO != null) {
                        BP_VehicleName.text += UI.CORE.GARAGE._activeSlotCar.VehicleScript != UI.CORE.CurVehicle ? "\nYou're not in your car right now!" : "";
                    } else {
                        BP_VehicleName.text += "\nThis is not your car.";
                    }
                    // The label computes 100 - (capacity - fuel) / (capacity / 100). With 60
                    // capacity and 30 fuel that is 100 - 30 / 0.6 = 50, the same as the bar.
                    BP_VehicleFuel.UpdateFillBar(UI.CORE.CurVehicle._controller.fuelTank / (UI.CORE.CurVehicle._controller.fuelTankCapacity / 100), true, (100 - (UI.CORE.CurVehicle._controller.fuelTankCapacity - UI.CORE.CurVehicle._controller.fuelTank) / (UI.CORE.CurVehicle._controller.fuelTankCapacity / 100)).ToString("F0") + " %");
                    // Heat is scaled against a max of 120 for the bar and divided by 1.2 for the
                    // label, so a raw 60 reads 50 %.
                    BP_VehicleHeadEngine.UpdateFillBar(BP_VehicleHeadEngine.GetCorrectCurValue(UI.CORE.CurVehicle.curEngineHeat, 120), true, (UI.CORE.CurVehicle.curEngineHeat / 1.2f).ToString("F0") + " %");
                    // Damage above 100 is capped for both bar and label, so 130 shows 100 %.
                    BP_VehicleDamage.UpdateFillBar(Mathf.Min(UI.CORE.CurVehicle.curDamage, 100), true, Mathf.Min(UI.CORE.CurVehicle.curDamage, 100).ToString("F0") + " %");
                    BP_VehicleStorageValue.text = UI.CORE.CurVehicle.STORAGE_ITEM.DATA.Count + " | " + UI.CORE.CurVehicle.STORAGE_ITEM.StorageCurCapacity + " | Upgradable to " + UI.CORE.CurVehicle.STORAGE_ITEM.ITEM_DATA.StorageMaxCapacity;
                } else {
                    BP_VehicleName.text = "You have no active your owned vehicle...";
                    BP_VehicleFuel.UpdateFillBar(0, true, "0%");
                    BP_VehicleHeadEngine.UpdateFillBar(0, true, "0%");
                    BP_VehicleDamage.UpdateFillBar(0, true, "0%");
                    BP_VehicleStorageValue.text = "...";
                }

            }

            //RAFT
            if(UI.CORE.Raft != null) {

                // Runs after the vehicle block, so whenever a raft exists these fields are
                // overwritten with raft fuel and placeholders, even if a car was just written.
                BP_VehicleName.text = "YOUR SHIP";
                BP_VehicleFuel.UpdateFillBar(UI.CORE.Raft.fuel / (UI.CORE.Raft.fuelMaxCapacity / 100), true, (100 - (UI.CORE.Raft.fuelMaxCapacity - UI.CORE.Raft.fuel) / (UI.CORE.Raft.fuelMaxCapacity / 100)).ToString("F0") + " %");
                BP_VehicleHeadEngine.UpdateFillBar(0, true, "0%");
                BP_VehicleDamage.UpdateFillBar(0, true, "0%");
                BP_VehicleStorageValue.text = "...";
            }
        }

        /// <summary>
        /// Clears both flags after RenroRix_tool_vars.WAIT_1_SEC, ending the grace period so Update
        /// may start hiding bars.
        /// </summary>
        IEnumerator WaitForShowHide() {
            yield return RenroRix_tool_vars.WAIT_1_SEC;
            this._waitShowHide = false;
            this._waiting = false;
        }

        /// <summary>
        /// Fills one reputation bar for a faction: level, faction asset and state come from
        /// PlayerStats, then fill, labels and bar colour are set.
        /// </summary>
        void UpdateRepFillBar(A_UI_FillBar _WHERE, _faction _curFaction) {

            // The level picks both the state shown and the requirement used as the percentage
            // base.
            int curFaction = UI.CORE.PlayerStats.GetReputationLv(_curFaction);
            SO_Faction curFactionSO = UI.CORE.PlayerStats.GetReputationSOobject(_curFaction);
            _reputation curEnumState = curFactionSO.GetFactionStateViaLv(curFaction);

            // The fill is reputation over one hundredth of the next-level requirement. The middle
            // label wraps the state name in a rich-text color tag built from the faction's hex for
            // that state.
            _WHERE.UpdateFillBar(UI.CORE.PlayerStats.GetReputationValue(_curFaction) / (UI.CORE.PlayerStats.RequiredReputationExpToNextLV(curFactionSO, curFaction) / 100), true, curFactionSO.GetName(), true, "<color=#" + curFactionSO.GetFactionColorViaLv(curEnumState) + ">" + curEnumState + "</color>", true, UI.CORE.PlayerStats.GetReputationValue(_curFaction).ToString("F0") + " | " + UI.CORE.PlayerStats.RequiredReputationExpToNextLV(curFactionSO, curFaction).ToString("F0"));

            // ToHtmlStringRGB gives the hex without "#", so it is compared with the faction value
            // directly, and the colour is parsed and assigned only when they differ.
            if(!string.Equals(ColorUtility.ToHtmlStringRGB(_WHERE.FillBar.color), curFactionSO.GetFactionColorViaLv(curEnumState))) {// update logic
                Color _parsedColor;
                ColorUtility.TryParseHtmlString("#" + curFactionSO.GetFactionColorViaLv(curEnumState), out _parsedColor);
                _WHERE.FillBar.color = _parsedColor;
            }
        }
    }
}
