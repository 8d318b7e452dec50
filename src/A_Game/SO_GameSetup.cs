/*
 * Holds game-wide tuning values as a ScriptableObject asset: start positions, the world list,
 * weather levels, stat penalties, skill and reputation EXP curves, AI, spawn rates, supply drops
 * and POI attacks. It also has helper methods that turn those values into game actions. The two
 * loot methods roll one random number per call and compare it with each entry's percent chance
 * scaled by a global rate, appending items or prefabs to a list the caller supplies. Weapon
 * helpers copy a material bonus into shooter and melee components and choose per-state pose and
 * recoil values. Many other helpers reach the live game through RenroRix_tool_vars.GetCore() to
 * change player stats, UI, inventories and audio, and of these only the resource spawner checks
 * for a null core.
 */
using UnityEngine;

using System.Collections.Generic;

using System.Linq;

using System;

namespace A_Game
{
    /// <summary>
    /// Lets the asset be created from Unity's Create menu under the given path with the given
    /// default file name. The Range attributes below only shape the Inspector sliders; values
    /// assigned from code are not clamped by them.
    /// </summary>
    [CreateAssetMenu(fileName = "A_GAME_SETUP", menuName = "GAME Scriptable Objects/GameSetup", order = 1)]
    public class SO_GameSetup : ScriptableObject
    {


        public SO_SkillUp SCRAP_SkillUp_BASE;

        [Header(" - Reward Kill Tags")]
        public SO_Item_Data REWARD_TAG_Zombie;
        public SO_Item_Data REWARD_TAG_Humanoid;
        public SO_Item_Data REWARD_TAG_Animal;

        [Header("Others")]
        public LayerMask snapToGroundLayerMask;

        [Header(" - Car")]
        [Header("UPGRADES")]
        public SO_Item_Data UPGRADE_CAR_COLOR_ITEM;

        [Header("RenroRix Specific Setting GAMES")]
        public SO_GameName GAME;
        public string GAME_version;
        public int SAVE_version;
        public bool GAME_useCars;
        public bool GAME_useBodyWarm;
        public bool GAME_useChladPostih;
        public bool GAME_useHorkoPostih;

        [Header(" - Logos")]
        public Sprite GameLogo_Color;
        public Sprite GameLogo_BW;
        public Sprite GameLogo_Picto;
        public List<Sprite> GameLoadingArts;
        public Sprite GameCretisArt;



        /// <summary>
        /// Fallback start position that GetCorrectStartPlayerPos returns when no entry in
        /// GAME_WORLDS has the requested WORLD_ID. Unity serialization means this initializer only
        /// seeds new or reset assets; the value saved on an existing asset wins.
        /// </summary>
        public Vector3 PL_POS_newGame = new Vector3(-1039f, 48f, -496f);
        public Vector3 CAR_LONGTRIP_START_POS = new Vector3(240f, 73f, 330f);
        public Vector3 CAR_DEVZONE_START_POS = new Vector3(-580f, 103f, -50f);


        //--- Game WORLDS 
        [Header("Game Worlds")]
        public List<SO_GameWorlds> GAME_WORLDS = new List<SO_GameWorlds>();



        [Range(0, 30000)] public int WorldSectorEnableRange = 200;

        [Header("Weather")]
        [Range(-100, 300)] public float Weather_waterLv = 42f;
        /// <summary>
        /// Default deep water level, used only when the zone's value is not above zero. Unlike the
        /// shallow level, no modifier is added.
        /// </summary>
        [Range(-100, 300)] public float Weather_deepWaterLv = 61f;

        [Range(1, 100)] public float Weather_NormalDayLenght = 24;
        [Range(0.1f, 1)] public float Weather_SleepDayLenght = 0.24f;


        [Header("Store")]
        [Range(0.1f, 10f)] public float Trader_priceSellReduce = 3f;


        [Header("Stats")]
        [Range(0.1f, 10f)] public float STAMINA_basePostih = 1.6f;
        [Range(0.1f, 10f)] public float O2_basePostih = 1.6f;


        [Range(-100f, 1f)] public float TeplotaHladPostih = -25f;
        [Range(1f, 100f)] public float TeplotaZizenPostih = 25f;
        [Range(1f, 100)] public float WarmPostih = 25;
        [Range(0, 10)] public float TeplotaCarTopeniKoef = 1;



        [Header("SkillUp & Skills")]
        [Range(1, 10)] public int CraftPointsPerLv = 5;
        [Range(1, 10)] public int PerksPointsPerLv = 2;

        [Range(1, 100)] public int PlayerMaxLV = 40;

        [Range(0.1f, 10f)] public float PlayerLvUpHPincrerease = 2.5f;
        [Range(0.1f, 10f)] public float PlayerLvUpSTAMINAincrerease = 1f;

        [Range(1f, 1000f)] public float Skill_PlayerLVBaseEXPForCommonAction = 25f;
        [Range(1f, 10000f)] public float Skill_PlayerLVBaseEXP = 1000f;
        [Range(0.1f, 10f)] public float Skill_PlayerLVEXPcoef = 0.5f;


        [Range(1, 10)] public int PlayerMaxSKILLSLV = 5;

        [Range(1f, 10000f)] public float Skill_BaseEXP = 10000f;
        [Range(0.1f, 100f)] public float Skill_EXPcoef = 1.255f;
        [Range(0.1f, 10f)] public float Skill_SkillRate = 1f;


        [Range(1, 10000f)] public float Notify_SkillexpNotifyFrom = 1000f;

        [Range(1, 100)] public float SkillDriveTraveledRate = 10f;
        [Range(0.1f, 10)] public float TraveledRateReduce = 2f;

        [Range(0.1f, 10f)] public float LitruVodyNaDen = 2.4f;


        [Range(1, 100f)] public float ShowHPIndicator = 10f;
        [Range(1, 100f)] public float ShowUseBangageFromHP = 25f;
        [Range(-100, 100)] public float ShowCOLDIndicator = -20;


        [Header("Reputation & Factions")]
        [Range(1, 100)] public int Reputation_MaxLevel = 6;

        [Range(1, 10000f)] public float Reputation_BaseEXPForCommonAction = 100f;
        [Range(1f, 10000f)] public float Reputation_BaseEXP = 10000f;
        [Range(0.1f, 100f)] public float Reputation_EXPcoef = 1.255f;


        [Header("Player")]
        [Range(0f, 10f)] public float PlayerGetFallDMGFromImpact = 0.7f;

        [Header("Tags")]
        public string TAG_Player = "Player";
        public string TAG_RevivePoint = "RevivePoint";
        /// <summary>
        /// The initial value 1 sets only bit 0, so a fresh asset masks layer 0 alone until it is
        /// edited in the Inspector.
        /// </summary>
        public LayerMask Car_Camera_ObstacleLayer = 1;

        [Header("Items")]
        public bool _useCredits = true;
        /// <summary>
        /// Lower bound for UsedWeaponDurability. In a scenario zone it is doubled, so the defaults
        /// 30 and 80 give a range of 60 to 80 there and 30 to 80 elsewhere.
        /// </summary>
        [Range(0.1f, 100f)] public float ItemWeaponUsedDurabilityFrom = 30;
        [Range(0.1f, 100f)] public float ItemWeaponUsedDurabilityTo = 80;


        [Header("AI")]
        public LayerMask AI_Look_ObstacleLayer = 1;
        [Range(1f, 100f)] public float EnemyRangedAIMissPercent = 50;

        [Range(1f, 100f)] public float EnemyDetectNoiseFrom = 10;

        [Header("- Car AI")]
        [Range(0.01f, 5f)] public float CarAI_VolumeRate = 1;
        [Range(1, 100)] public float MaxEnemyCarAI = 10;

        [Range(250f, 10000f)] public float CarAI_DistanceToRemove_AloneCar = 500f;
        [Range(250f, 10000f)] public float CarAI_DistanceToRemove_CarWithEnemy = 2500f;

        [Range(8000f, 90000f)] public float CarPushForce = 8000f;


        [Header("Spawn Rate")]
        [Range(0.01f, 3f)] public float RandomSpawnLootRate = 1;
        /// <summary>
        /// Plays the same multiplier role for CreateRandomSpawnResources as RandomSpawnLootRate
        /// does for storage content.
        /// </summary>
        [Range(0.01f, 3f)] public float RandomSpawnResourcesRate = 1;

        [Header("Building System")]
        public LayerMask BuildingRaycastLayerMask = 1;


        [Header("AUDIO")]
        public List<AudioClip> BulletHitCarSound = new List<AudioClip>();
        public List<AudioClip> CarFleshHitSound = new List<AudioClip>();

        [Header("Supply Drops")]
        [Range(1, 100)] public float SupplyDropFromMinutes = 15f;
        [Range(1, 100)] public float SupplyDropToMinutes = 20f;

        /// <summary>
        /// Because this Range attribute stands above the header, it applies to POIAttackTime, the
        /// first field declared after both attributes.
        /// </summary>
        [Range(1, 1000f)]
        [Header("POI Attacks")]
        public float POIAttackTime = 600;
        [Range(1, 100f)] public float POIAttackChance = 40;
        [Range(1, 100)] public float POIAttackFromMinutes = 15f;
        [Range(1, 100)] public float POIAttackToMinutes = 20f;

        [Header("UFPS Config")]
        public float UFPS_ExplosionToPlayerForceKoef = 0.2f;
        public float UFPS_ExplosionToPlayerDamageKoef = 0.2f;



        /// <summary>
        /// Rolls a single value for the whole call, so entries are not independent: every entry
        /// whose scaled chance is at least that roll adds an item. For example, with entries at 20
        /// and 60 percent and rate 1, a roll of 0.5 yields only the 60 entry, while a roll of 0.1
        /// yields both. Items are appended to DATA without clearing it, and the method returns true
        /// in every case.
        /// </summary>
        public bool CreateRandomStorageContent(A_GameCore CORE, List<_randomStorageData> LIST, List<A_ItemData> DATA)
        {
            float RV_CHANCE = UnityEngine.Random.Range(0f, 1f);
            float GV_RATE = RandomSpawnLootRate;

            foreach (_randomStorageData DT in LIST)
            {
                // Converts the percent value to a fraction: 50 becomes 0.5. Unity's float
                // Random.Range includes both ends, so a scaled chance of 1 or more always passes.
                float _ch = DT._chance / 100f;

                if (RV_CHANCE <= _ch * GV_RATE)
                {
                    // Picks one candidate uniformly. Int Random.Range excludes its upper bound, so
                    // the index stays below Count. Each entry must list at least one possible
                    // item, otherwise the index 0 used on an empty list throws.
                    int RV = UnityEngine.Random.Range(0, DT._resources._posibleItems.Count);
                    int _useUnits = 1;

                    // When _unitsAll is set, the exact _units count is used, capped at StackLimit
                    // for stackable items. For example, _units 50 with StackLimit 20 gives 20, and
                    // a non-stackable item keeps 50.
                    if (DT._resources._posibleItems[RV]._unitsAll == true)
                    {
                        _useUnits = DT._resources._posibleItems[RV]._units;

                        //--- if true mayby need decrease on max stack 
                        if (DT._resources._posibleItems[RV]._item.CanStatck)
                        {
                            _useUnits = Mathf.Min(DT._resources._posibleItems[RV]._units, DT._resources._posibleItems[RV]._item.StackLimit);
                        }
                    }
                    else
                    {
                        // Handles a non-positive _units. Non-stackable items get 1. Stackable
                        // items get Random.Range(1, ceil(StackLimit/3)), which excludes the top:
                        // StackLimit 30 gives 1 to 9, and any StackLimit of 3 or less gives
                        // exactly 1.
                        if (DT._resources._posibleItems[RV]._units <= 0)
                        {
                            _useUnits = 1;

                            if (DT._resources._posibleItems[RV]._item.CanStatck)
                            {
                                _useUnits = UnityEngine.Random.Range(1, Mathf.CeilToInt(DT._resources._posibleItems[RV]._item.StackLimit / 3f));
                            }
                        }
                        else
                        {
                            // Handles a positive _units. Non-stackable items keep it as is.
                            // Stackable items re-roll from 1 to _units minus 1, since the int
                            // upper bound is exclusive: _units 10 gives 1 to 9, and _units 1 gives
                            // 1.
                            _useUnits = DT._resources._posibleItems[RV]._units;

                            //--- can be more  items from random inv 
                            if (DT._resources._posibleItems[RV]._item.CanStatck)
                            {
                                _useUnits = UnityEngine.Random.Range(1, DT._resources._posibleItems[RV]._units);
                            }






                            //--- if is global resource randomize 
                            if (DT._resources._posibleItems[RV]._item._itemFamily == _item_Family.globalResource)
                            {
                                _useUnits = UnityEngine.Random.Range(1, DT._resources._posibleItems[RV]._units);
                            }

                            if (DT._resources._posibleItems[RV]._item._itemFamily == _item_Family.credits)
                            {
                                _useUnits = UnityEngine.Random.Range(1, DT._resources._posibleItems[RV]._units);
                            }
                        }
                    }

                    // The Max(1, ...) guarantees every created item carries at least one unit
                    // whatever branch ran above. The entry's liquid setting is passed along with
                    // the chosen unit count.
                    A_ItemData _NEW = DT._resources._posibleItems[RV]._item.CreateNewItemDataFromSO(CORE, DT._resources._posibleItems[RV]._Liquid, null, null, Mathf.Max(1, _useUnits), true);

                    DATA.Add(_NEW);
                }
            }

            return true;
        }

        /// <summary>
        /// Method for Randomizing RESOURCES ON SCENE - AS SPAWN OBJECTS 
        /// </summary>
        public bool CreateRandomSpawnResources(A_GameCore CORE, List<_randomStorageData> LIST, List<_spawnResourcesList> DATA, bool _disableSnowPrefab = false)
        {
            // Uses the same single shared roll as CreateRandomStorageContent, but scales by
            // RandomSpawnResourcesRate and appends prefab entries, with their enemy flag and
            // special vector, instead of item data.
            float RV_CHANCE = UnityEngine.Random.Range(0f, 1f);
            float GV_RATE = RandomSpawnResourcesRate;

            foreach (_randomStorageData DT in LIST)
            {
                float _ch = DT._chance / 100f;

                // Enemy entries get a zero chance while a core exists and its quest states contain
                // DontSpawnEnemy. Non-enemy entries in the same list are unaffected.
                if (DT._itsEnemy == true && RenroRix_tool_vars.GetCore() != null && RenroRix_tool_vars.GetCore().QUESTS.Q_STATES.Contains(_questSystemStates.DontSpawnEnemy))
                {
                    _ch = 0f;
                }

                if (RV_CHANCE <= _ch * GV_RATE)
                {
                    int RV = UnityEngine.Random.Range(0, DT._resources._posibleItems.Count);

                    // With a core present in the SNOW biome, and unless _disableSnowPrefab is set,
                    // the snow prefab is used when one is assigned and the normal prefab
                    // otherwise. In every other biome the normal prefab is used.
                    if (RenroRix_tool_vars.GetCore() != null)
                    {
                        _spawnResourcesList _NEW = new _spawnResourcesList(

                            RenroRix_tool_vars.GetCore().BIOME == A_Core_Logic.Biome.SNOW && !_disableSnowPrefab ?
                            (DT._resources._posibleItems[RV].or_prefab_Snow != null ? DT._resources._posibleItems[RV].or_prefab_Snow : DT._resources._posibleItems[RV].or_prefab)
                            :
                            DT._resources._posibleItems[RV].or_prefab

                            , DT._itsEnemy, DT._resources._posibleItems[RV]._specialVector);

                        DATA.Add(_NEW);
                    }
                    else
                    {

                        // Without a core the biome cannot be read, so the normal prefab is always
                        // used.
                        _spawnResourcesList _NEW = new _spawnResourcesList(DT._resources._posibleItems[RV].or_prefab, DT._itsEnemy, DT._resources._posibleItems[RV]._specialVector);
                        DATA.Add(_NEW);
                    }
                }
            }

            return true;
        }



        /// <summary>
        /// Needs a live core to read SCENARIO_ZONE. Returns a random durability between the
        /// configured bounds, with the lower bound doubled in scenario zones (see
        /// ItemWeaponUsedDurabilityFrom).
        /// </summary>
        public float UsedWeaponDurability()
        {
            if (RenroRix_tool_vars.GetCore().SCENARIO_ZONE) return UnityEngine.Random.Range(ItemWeaponUsedDurabilityFrom * 2f, ItemWeaponUsedDurabilityTo);
            else return UnityEngine.Random.Range(ItemWeaponUsedDurabilityFrom, ItemWeaponUsedDurabilityTo);
        }


        /// <summary>
        /// Returns the PLAYER_START_POS of the first world whose WORLD_ID matches, or
        /// PL_POS_newGame when none does. For example, asking for ID 3 with no world 3 in the list
        /// gives the fallback position.
        /// </summary>
        public Vector3 GetCorrectStartPlayerPos(int WORLD_ID)
        {

            Vector3 ret = PL_POS_newGame;

            foreach (SO_GameWorlds world in GAME_WORLDS)
            {
                if (world.WORLD_ID == WORLD_ID)
                {
                    ret = world.PLAYER_START_POS;
                    break;
                }
            }

            return ret;
        }





        /// <summary>
        /// Ignored until the core reports GameREADY. After that, it sets the player's RADIACE flag
        /// and starts the radiation audio.
        /// </summary>
        public void EneteredRadiationZone()
        {
            if (RenroRix_tool_vars.GetCore().GameREADY == false) return;

            RenroRix_tool_vars.GetCore().PlayerStats.RADIACE = true;
            RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO.PlayRadiations();
        }

        /// <summary>
        /// Has no GameREADY check, so the flag is cleared and the audio stopped even before the
        /// game is ready.
        /// </summary>
        public void LeaveRadiationZone()
        {
            RenroRix_tool_vars.GetCore().PlayerStats.RADIACE = false;
            RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO.StopRadiations();
        }

        /// <summary>
        /// Special Text in Upper Left Corner
        /// </summary> 
        public void SpecialTextShow(string _text)
        {
            // Skips the update until GameREADY. The text is upper-cased before display, so a null
            // _text throws here.
            if (RenroRix_tool_vars.GetCore().GameREADY == false) return;

            RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY_Info.text = _text.ToUpper();
            RenroRix_tool_vars.ActiveObject(RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY.gameObject, true);
        }

        /// <summary>
        /// Clears the label and hides the overlay, with no GameREADY check.
        /// </summary>
        public void SpecialTextHide()
        {
            RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY_Info.text = "";
            RenroRix_tool_vars.ActiveObject(RenroRix_tool_vars.GetCore().UI.SPECIAL_OVERLAY.gameObject, false);
        }


        public void ReloadThisWorld()
        {
            //--- for BlackOuts 
            RenroRix_tool_vars.GetCore().PlayerController.vpPlayer.SetState("Freeze", true, true, false); //--- hold it
            // Passes the current zone's own WORLD_ID to Travel, so the target is the world already
            // loaded. The freeze state is set before this call.
            RenroRix_tool_vars.GetCore().Travel(RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID, 0);
        }


        /// <summary>
        /// Returns true only when the player's perk list contains EnemyOnCompas.
        /// </summary>
        public bool CanShowEnemyOnCompass()
        {
            if (RenroRix_tool_vars.GetCore().GAME_PERKS_LIST.ExistPerk(_perks.EnemyOnCompas)) return true;
            else return false;
        }

        /// <summary>
        /// EQUIPMENT 
        /// </summary>
        public float GetWeaponDamage(SO_ItemMaterialBonus MAT, float _origDMG)
        {
            // Starts from the material's Damage and multiplies it by the ammo material's Damage
            // bonus when ammo is set. A result of zero or less falls back to _origDMG. For
            // example, 20 with a 1.5 bonus gives 30, while a material Damage of 0 or an ammo bonus
            // of 0 returns the original damage.
            float RETURN = 0;

            RETURN += MAT.Damage;

            if (MAT.Ammo != null) RETURN *= MAT.Ammo.MAT_Bonus.Damage;

            if (RETURN <= 0) RETURN = _origDMG;

            return RETURN;
        }


        /// <summary>
        /// Update Weapon Stats 
        /// </summary>
        public bool ModifyCurWeaponData(vp_FPWeapon where, vp_WeaponShooter whereShotter, vp_FPWeaponMeleeAttack whereMelle, SO_ItemMaterialBonus MAT)
        {

            // Leaves the weapon untouched and still returns true when the shooter or the material
            // bonus is missing.
            if (whereShotter == null) { return true; }
            if (MAT == null) { return true; }



            // Reduces to 1/RateOfFire seconds with a floor of 0.1. RateOfFire 5 gives 0.2, and
            // RateOfFire 20 gives 0.05, which is clamped to 0.1. The tap rate is twice the result,
            // so 0.2 becomes 0.4.
            whereShotter.ProjectileFiringRate = Mathf.Max(0.1f, (10f / (MAT.RateOfFire) / 10f));//-> original fire rate FIRST and regulator 10 = 1 sec 
            whereShotter.ProjectileTapFiringRate = Mathf.Max(0.1f, (whereShotter.ProjectileFiringRate * 2)); // -> Second is iss double from first

            // The projectile count per shot is taken directly from PocetKulet.
            whereShotter.ProjectileCount = MAT.PocetKulet;

            // Spread is 10 minus Accuracy, floored at 1, and halved while zoomed. Accuracy 6 gives
            // 4 normally and 2 zoomed. Accuracy 9 gives 1 normally, and its zoomed 0.5 is clamped
            // back to 1. Accuracy above 9 always ends at 1.
            if (RenroRix_tool_vars.GetCore().PlayerController.weaponZoom)
            {
                whereShotter.ProjectileSpread = Mathf.Max(1f, (10f - MAT.Accuracy) / 2);
            }
            else
            {
                whereShotter.ProjectileSpread = Mathf.Max(1f, (10f - MAT.Accuracy));
            }


            // The swing timing values are copied only when a melee component is passed.
            // Shooter-only weapons skip this step.
            if (whereMelle != null)
            {
                whereMelle.SwingDelay = MAT.SwingDelay;
                whereMelle.SwingDuration = MAT.SwingDuration;
                whereMelle.SwingRate = MAT.SwingRate;
            }


            return true;
        }

        /// <summary>
        /// STATE MODIFIER AND UPDATER
        /// </summary>
        public bool UpdateCurWeaponData(vp_FPWeapon where, vp_FPWeaponShooter whereShotter)
        {
            // Each guard returns true, as does every other exit, so the return value never tells
            // the caller whether a state was applied.
            if (where == null) return true;
            if (!RenroRix_tool_vars.GetCore().GameREADY) return true;

            if (RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon == null) return true; // SLOT IS EMPTY 
            if (RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon._WeaponListData == null) return true;

            if (!RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon._WeaponListData._active) return true;

            //check only for active state
            if (RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon._WeaponListData._data.MAT_Bonus == null) return true;


            // Walks the weapon's states in order. The first enabled, unblocked state whose name
            // matches any configured entry in MAT_Bonus.WeaponStates gets its pose applied, and
            // the method returns at once. At most one state is applied per call, so the order of
            // where.States decides priority.
            foreach (vp_State S in where.States)
            {
                if (!S.Blocked)
                {
                    if (S.Enabled)
                    {
                        foreach (SO_WepoanStates CD in RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon._WeaponListData._data.MAT_Bonus.WeaponStates)
                        {
                            // Zoom and Default also set recoil, scaled by the handling factor. Run
                            // and Reload only set pivot and offsets and leave the recoil as it
                            // was.
                            if (CD.State == WepoanStates.Zoom && S.Name == "Zoom")
                            {
                                where.PositionPivot = CD.PositionPivot;
                                where.PositionOffset = CD.PositionOffset;
                                where.RotationOffset = CD.RotationOffset;

                                if (whereShotter != null)
                                {
                                    // The recoil vectors from the state config are multiplied by
                                    // GetHandligForWespon, so higher Handling reduces recoil.
                                    whereShotter.MotionPositionRecoil = CD.MotionPositionRecoil * GetHandligForWespon(RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon._WeaponListData._data.MAT_Bonus.Handling);
                                    whereShotter.MotionRotationRecoil = CD.MotionRotationRecoil * GetHandligForWespon(RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon._WeaponListData._data.MAT_Bonus.Handling);
                                }

                                return true;
                            }

                            if (CD.State == WepoanStates.Run && S.Name == "Run")
                            {
                                where.PositionPivot = CD.PositionPivot;
                                where.PositionOffset = CD.PositionOffset;
                                where.RotationOffset = CD.RotationOffset;

                                return true;
                            }


                            if (CD.State == WepoanStates.Reload && S.Name == "Reload")
                            {
                                where.PositionPivot = CD.PositionPivot;
                                where.PositionOffset = CD.PositionOffset;
                                where.RotationOffset = CD.RotationOffset;

                                return true;
                            }


                            if (CD.State == WepoanStates.Default && S.Name == "Default")
                            {
                                where.PositionPivot = CD.PositionPivot;
                                where.PositionOffset = CD.PositionOffset;
                                where.RotationOffset = CD.RotationOffset;

                                if (whereShotter != null)
                                {
                                    whereShotter.MotionPositionRecoil = CD.MotionPositionRecoil * GetHandligForWespon(RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon._WeaponListData._data.MAT_Bonus.Handling);
                                    whereShotter.MotionRotationRecoil = CD.MotionRotationRecoil * GetHandligForWespon(RenroRix_tool_vars.GetCore().AMMO._curActiveWeapon._WeaponListData._data.MAT_Bonus.Handling);
                                }

                                return true;
                            }

                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// returns R < 1 for div 
        /// </summary> 
        private float GetHandligForWespon(float _handling)
        {
            // Computes max(1, 11 - handling) / 10. Handling 1 gives 1.0, handling 6 gives 0.5, and
            // handling 10 or more gives 0.1. Handling 0 gives 1.1, above 1, because the inner Max
            // only bounds the value from below.
            return Mathf.Max(0.1f, Mathf.Max(1f, (11f - _handling)) / 10f);
        }




        /// <summary> 
        /// ARMOUR - REPAIR 
        /// </summary>
        public int CalculateWeaponArmorRepaiResources(float durability, int unitsNeed)
        {
            // Charges unitsNeed for each started block of 10 missing durability. For example,
            // durability 75 leaves 25 missing, which rounds up to 3 blocks; with unitsNeed 4 the
            // result is 12. Durability 95 still costs one block, and durability 100 costs 0.
            int RESULT = Mathf.CeilToInt((100 - durability) / 10f) * unitsNeed;

            return RESULT;
        }

        /// <summary>
        /// Returns the first inventory action whose system name is Repair, or null when the item
        /// has none, so callers must handle null.
        /// </summary>
        public _inventory_object_action GetRepairAction(A_ItemData ITEM)
        {
            foreach (_inventory_object_action INV in ITEM.AID_ITEM_DATA.Inventory_Action)
            {
                if (INV._sysName == _inv_actionSystemName.Repair)
                {
                    return INV;
                }
            }

            return null;
        }


        /// <summary>
        /// Compares item assets by reference and sums AID_Units over every matching entry, so a
        /// stack split across slots is counted as one total. An empty inventory gives 0.
        /// </summary>
        public int CountItems(SO_Item_Data item, A_Inventory where)
        {
            int RV = 0;

            for (int i = 0; i < where.DATA.Count; i++)
            {
                if (where.DATA[i].AID_ITEM_DATA == item) RV += where.DATA[i].AID_Units;
            }

            return RV;
        }


        /// <summary>
        /// Takes units from matching entries in list order until the request is met. For example,
        /// stacks of 3 and 5 with 6 requested end at 0 and 2. Entries reduced to zero stay in DATA.
        /// The method returns true even when fewer units existed than were asked for, so check with
        /// CountItems first.
        /// </summary>
        public bool RemoveItemsUnits(SO_Item_Data item, A_Inventory where, int units)
        {

            for (int i = 0; i < where.DATA.Count; i++)
            {
                if (where.DATA[i].AID_ITEM_DATA == item)
                {
                    int _take = Mathf.Min(units, where.DATA[i].AID_Units);
                    where.DATA[i].AID_Units -= _take;
                    units -= _take;

                    if (units <= 0) break;
                }
            }

            return true;
        }




        /// <summary>
        /// WEATHER 
        /// </summary>
        public float GetActualWeather_waterLv()
        {
            // A positive zone value overrides the asset default, and the modifier is added in
            // either case. For example, zone level 50 with modifier -2 gives 48, while zone level
            // 0 gives the default 42 plus -2, which is 40.
            if (RenroRix_tool_vars.GetCore().ZONE_SETUP.Weather_waterLv > 0)
                return RenroRix_tool_vars.GetCore().ZONE_SETUP.Weather_waterLv + RenroRix_tool_vars.GetCore().WeatherWaterLvModifier;

            return Weather_waterLv + RenroRix_tool_vars.GetCore().WeatherWaterLvModifier;
        }

        public float GetActualWeather_deepWaterLv()
        {
            // Follows the same override rule as the shallow level, but without the weather
            // modifier.
            if (RenroRix_tool_vars.GetCore().ZONE_SETUP.Weather_deepWaterLv > 0)
                return RenroRix_tool_vars.GetCore().ZONE_SETUP.Weather_deepWaterLv;

            return Weather_deepWaterLv;
        }




        /// <summary>
        /// FIIRST AID 
        /// </summary>
        public bool AnyFirstAid()
        {
            // Returns true on the first backpack entry in the firstAid family. The unit count is
            // not checked.
            foreach (A_ItemData DT in RenroRix_tool_vars.GetCore().UI.PlayerBackpack.DATA)
            {
                if (DT.AID_ITEM_DATA._itemFamily == _item_Family.firstAid) return true;
            }

            return false;
        }


        /// <summary>
        /// Applies the first first-aid item's MAT_Bonus to the player's stats and then removes one
        /// unit from the backpack. It returns straight after RemoveItem, so the loop never
        /// continues over the backpack list after the removal.
        /// </summary>
        public bool UseAnyFirstAid()
        { 
            foreach (A_ItemData DT in RenroRix_tool_vars.GetCore().UI.PlayerBackpack.DATA)
            {
                if (DT.AID_ITEM_DATA._itemFamily == _item_Family.firstAid)
                {
                    RenroRix_tool_vars.GetCore().PlayerStats.UpdateBaseStats(DT.AID_ITEM_DATA.MAT_Bonus);
                    RenroRix_tool_vars.GetCore().UI.PlayerBackpack.RemoveItem(true, DT, 0, 1, false);
                    return true;
                }
            }

            return false;
        }





        /// <summary>
        /// Handles each reward by item family in turn. Credits go to the credit total with a
        /// notification, and outpost resources raise one MATERIALS counter. Weapons, ammo and armor
        /// go to their list or to the mailbox, and global resources go to their own inventory.
        /// Inventory expansions add slots, and everything else goes to the backpack or the mailbox.
        /// An empty list does nothing, and the method always returns true.
        /// </summary>
        public bool DistributeRewards(List<_wo_interact_required_item> REWARDS, bool _toMailbox)
        {



            if (REWARDS.Count > 0)
            {
                foreach (_wo_interact_required_item IT in REWARDS)
                {
                    // The item is created with 0 units. Each branch then passes IT._units
                    // separately to its destination.
                    A_ItemData _NEW = IT._item.CreateNewItemDataFromSO(RenroRix_tool_vars.GetCore(), IT._Liquid, null, null, 0, false);

                    if (_NEW.AID_ITEM_DATA._itemFamily == _item_Family.credits)
                    {
                        RenroRix_tool_vars.GetCore().PlayerStats.UpdateCredits(IT._units);
                        RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify(A_notifyType.Credits, _NEW.AID_ITEM_DATA, _NEW, null, IT._units, true, null, null, _worldMapIconType.Default, A_notifyTypePerkType.none);
                    }
                    else
                    {
                        // Only the eight listed subfamilies change a counter. An outpost resource
                        // with any other subfamily is created and then dropped.
                        if (_NEW.AID_ITEM_DATA._itemFamily == _item_Family.OutpostResource)
                        {
                            if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.OR_Food) RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.FOOD += IT._units;
                            if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.OR_Water) RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.WATER += IT._units;
                            if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.OR_Energy) RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.ENERGY += IT._units;
                            if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.OR_Fuel) RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.FUEL += IT._units;

                            if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.OR_Materials) RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.MATERIALS += IT._units;
                            if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.OR_Ammo) RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.AMMO += IT._units;

                            if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.OR_Meds) RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.MEDS += IT._units;
                            if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.OR_Beds) RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.BEDS += IT._units;

                        }
                        else
                        {
                            if (_NEW.AID_ITEM_DATA._itemFamily == _item_Family.weapon || _NEW.AID_ITEM_DATA._itemFamily == _item_Family.ammo || _NEW.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                            {
                                if (_NEW.AID_ITEM_DATA._itemFamily == _item_Family.weapon)
                                {
                                    // The weapon goes to the mailbox when the weapon list has no
                                    // free space or _toMailbox is set. The warning appears only
                                    // when lack of space caused the redirect. On the direct path
                                    // AddWeapon receives just the item asset, so IT._units is not
                                    // used there.
                                    if (RenroRix_tool_vars.GetCore().UI.WeaponList.itsFreeSpace(_NEW, IT._units) == false || _toMailbox == true)
                                    {
                                        if (_toMailbox == false) RenroRix_tool_vars.GetCore().UI.Warning_CraftItemSendToMailbox(_inventoryType.WeaponsList);
                                        RenroRix_tool_vars.GetCore().UI.MailBox.AddToInventory(true, _NEW, 0, IT._units, true);
                                    }
                                    else RenroRix_tool_vars.GetCore().AMMO.AddWeapon(_NEW.AID_ITEM_DATA, false, false);
                                }

                                if (_NEW.AID_ITEM_DATA._itemFamily == _item_Family.ammo)
                                {
                                    // Ammo follows the same space-or-mailbox rule but is added to
                                    // the weapon list with its unit count.
                                    if (RenroRix_tool_vars.GetCore().UI.WeaponList.itsFreeSpace(_NEW, IT._units) == false || _toMailbox == true)
                                    {
                                        if (_toMailbox == false) RenroRix_tool_vars.GetCore().UI.Warning_CraftItemSendToMailbox(_inventoryType.WeaponsList);
                                        RenroRix_tool_vars.GetCore().UI.MailBox.AddToInventory(true, _NEW, 0, IT._units);
                                    }
                                    else RenroRix_tool_vars.GetCore().UI.WeaponList.AddToInventory(true, _NEW, 0, IT._units);
                                }

                                if (_NEW.AID_ITEM_DATA._itemFamily == _item_Family.armor)
                                {
                                    // Armor follows the same rule against the armor list's free
                                    // space.
                                    if (RenroRix_tool_vars.GetCore().UI.ArmorList.itsFreeSpace(_NEW, IT._units) == false || _toMailbox == true)
                                    {
                                        if (_toMailbox == false) RenroRix_tool_vars.GetCore().UI.Warning_CraftItemSendToMailbox(_inventoryType.ArmorsList);
                                        RenroRix_tool_vars.GetCore().UI.MailBox.AddToInventory(true, _NEW, 0, IT._units);
                                    }
                                    else RenroRix_tool_vars.GetCore().UI.ArmorList.AddToInventory(true, _NEW, 0, IT._units);
                                }
                            }
                            else
                            {
                                if (_NEW.AID_ITEM_DATA._itemFamily == _item_Family.globalResource)
                                {
                                    // Global resources skip the space check and the _toMailbox
                                    // flag altogether.
                                    RenroRix_tool_vars.GetCore().UI.GlobalResources.AddToInventory(true, _NEW, 0, IT._units);
                                }
                                else
                                {
                                    if (_NEW.AID_ITEM_DATA._itemFamily == _item_Family.expand_inventory)
                                    {
                                        // Each expansion reward adds a single slot whatever
                                        // IT._units is. At the maximum the slot is not added, and
                                        // the warning is shown with its flag set to true.
                                        if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.backpack_slot)
                                        {
                                            if (RenroRix_tool_vars.GetCore().UI.PlayerBackpack._curAvailableSlots < RenroRix_tool_vars.GetCore().UI.PlayerBackpack._maxAvailableSlots)
                                            {
                                                RenroRix_tool_vars.GetCore().UI.PlayerBackpack._curAvailableSlots++;
                                                RenroRix_tool_vars.GetCore().UI.Warning_ExpandingInventorySlot(_inventoryType.BackPack, false);
                                            }
                                            else RenroRix_tool_vars.GetCore().UI.Warning_ExpandingInventorySlot(_inventoryType.BackPack, true);
                                        }

                                        if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.weapon_slot)
                                        {
                                            if (RenroRix_tool_vars.GetCore().UI.WeaponList._curAvailableSlots < RenroRix_tool_vars.GetCore().UI.WeaponList._maxAvailableSlots)
                                            {
                                                RenroRix_tool_vars.GetCore().UI.WeaponList._curAvailableSlots++;
                                                RenroRix_tool_vars.GetCore().UI.Warning_ExpandingInventorySlot(_inventoryType.WeaponsList, false);
                                            }
                                            else RenroRix_tool_vars.GetCore().UI.Warning_ExpandingInventorySlot(_inventoryType.WeaponsList, true);
                                        }

                                        if (_NEW.AID_ITEM_DATA._itemSubFamily == _item_subFamily.armor_slot)
                                        {
                                            if (RenroRix_tool_vars.GetCore().UI.ArmorList._curAvailableSlots < RenroRix_tool_vars.GetCore().UI.ArmorList._maxAvailableSlots)
                                            {
                                                RenroRix_tool_vars.GetCore().UI.ArmorList._curAvailableSlots++;
                                                RenroRix_tool_vars.GetCore().UI.Warning_ExpandingInventorySlot(_inventoryType.ArmorsList, false);
                                            }
                                            else RenroRix_tool_vars.GetCore().UI.Warning_ExpandingInventorySlot(_inventoryType.ArmorsList, true);
                                        }
                                    }
                                    else //--- normal item to loot list 
                                    {

                                        // Any other item goes to the backpack, or to the mailbox
                                        // when the backpack lacks space for IT._units or
                                        // _toMailbox is set.
                                        if (RenroRix_tool_vars.GetCore().UI.PlayerBackpack.itsFreeSpace(_NEW, IT._units) == false || _toMailbox == true)
                                        {
                                            if (_toMailbox == false) RenroRix_tool_vars.GetCore().UI.Warning_CraftItemSendToMailbox(_inventoryType.BackPack);
                                            RenroRix_tool_vars.GetCore().UI.MailBox.AddToInventory(true, _NEW, 0, IT._units);
                                        }
                                        else RenroRix_tool_vars.GetCore().UI.PlayerBackpack.AddToInventory(true, _NEW, 0, IT._units);
                                    }

                                }


                            }
                        }
                    }
                }
            }

            return true;
        }

    }


}
