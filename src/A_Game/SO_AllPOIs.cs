/*
 * Keeps the list of POI definition assets and runs the daily outpost economy for the current
 * world. Saved POI records are first linked to their definitions by ID. Each daily pass then
 * copies the player's materials into a scratch pool, applies POI production and consumption to it
 * in a fixed order, and writes the result back to the player. Daily rewards from the managed,
 * completed POIs are merged by item and handed out only when the net change leaves no resource
 * negative. Every pass reads the shared save list and filters it to the zone's current world ID.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    /// <summary>
    /// Adds this asset type to Unity's Create menu with a default file name.
    /// </summary>
    [CreateAssetMenu(fileName = "A_GAME_POIS_LIST", menuName = "GAME Scriptable Objects/Game POI sList", order = 1)]
    public class SO_AllPOIs : ScriptableObject
    {
        public List<SO_POIs> POIsList;

        bool anyMainPoiNotWorks;

        /// <summary>
        /// Returns the name of the first definition whose ID matches. _type is used only for the
        /// fallback name when no definition has that ID, which includes an empty list.
        /// </summary>
        public string GetName(int _id, _worldMapIconType _type)
        {
            foreach (SO_POIs q in POIsList)
            {
                if (q.ID == _id)
                {
                    return q.GetName();
                }
            }

            return A_WorldMapIcons.GetCorrectBaseMapIcoName(_type);
        }

        /// <summary>
        /// Runs the day's produce/consume pass. The merged daily rewards are distributed only if
        /// the player's materials plus every managed POI's signed deltas stay at zero or above in
        /// all eight resources.
        /// </summary>
        public void GetDailyRewards()
        {
            if (POICompileProduceAndConsume())
            {
                RenroRix_tool_vars.GetCore().GAME_SETUP.DistributeRewards(POICompileDailyRewards(), false);
            }
        }

        /// <summary>
        /// Returns the day's affordability result and, along the way, commits the ordered
        /// produce/consume result to the player.
        /// </summary>
        bool POICompileProduceAndConsume()
        {
            // Scratch copy of the player's current materials, so PlayerStats is not changed while
            // the totals are summed.
            A_PlayerOutpostMaterials cache = new A_PlayerOutpostMaterials();
            cache = RenroRix_tool_vars.GetCore().GAME_ALL_POIS.CreateCachePlayerMaterial(cache);

            foreach (A_WorldPOIDataForSave p in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {
                if (p.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    // Entries with no linked definition, or with an unfinished management
                    // requirement, are skipped.
                    if (POIManagmentDone(p))
                    {
                        if (p.POI_DATA.haveManagment == true)
                        {
                            // Signed deltas are added here with no pass order and no affordability
                            // check, so this pool is the plain net change. Example: FOOD 5 with
                            // POIs at +2 and -9 ends at -2.
                            cache = RenroRix_tool_vars.GetCore().GAME_ALL_POIS.UpdateMaterial(cache, p.POI_DATA, false, false);
                        }
                    }
                }
            }

            // Replaces the player's materials with the ordered, checked result.
            // CompileCurrentPOIsProgress reads PlayerStats.MATERIALS before this assignment, so it
            // starts from the old values.
            RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS = CompileCurrentPOIsProgress();



            // Fails if any of the eight totals in the unconditional pool went below zero.
            bool res = CheckMaterial(cache);

            return res;
        }

        /// <summary>
        /// Sums the DAILY_REWARD entries of every managed, completed POI in the current world. The
        /// result holds newly created entries, so adding to _units never alters a definition's own
        /// list. Example: one POI gives 2 of an item and another gives 3 of the same item, which
        /// yields one entry with 5.
        /// </summary>
        public List<_wo_interact_required_item> POICompileDailyRewards()
        {
            List<_wo_interact_required_item> rewards = new List<_wo_interact_required_item>();
            rewards.Clear();

            foreach (A_WorldPOIDataForSave p in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {
                if (p.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    if (POIManagmentDone(p))
                    {
                        if (p.POI_DATA.haveManagment == true)
                        {
                            foreach (_wo_interact_required_item d in p.POI_DATA.DAILY_REWARD)
                            {
                                bool found = false;

                                foreach (_wo_interact_required_item s in rewards)
                                {
                                    // Matching is by _item only, so entries that differ only in
                                    // _Liquid merge into the first one seen and keep its _Liquid.
                                    if (s._item == d._item)
                                    {
                                        s._units += d._units;
                                        found = true;
                                        break;
                                    }
                                }

                                if (found == false)
                                {
                                    _wo_interact_required_item rew = new _wo_interact_required_item();
                                    rew._item = d._item;
                                    rew._Liquid = d._Liquid;
                                    rew._units = d._units;

                                    rewards.Add(rew);
                                }
                            }
                        }
                    }
                }
            }

            return rewards;
        }

        /// <summary>
        /// Links each saved POI record of the current world to its definition by ID, then
        /// recomputes management state. It must run before the other passes, because
        /// POIManagmentDone treats a record with a null POI_DATA as not done. If two definitions
        /// share an ID, the later one in POIsList wins.
        /// </summary>
        public void CompileDataAfterGameStart()
        {
            foreach (SO_POIs p in POIsList)
            {
                foreach (A_WorldPOIDataForSave s in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
                {
                    if (s.ID == p.ID && s.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                    {
                        s.POI_DATA = p;
                    }
                }
            }

            // The returned pool is discarded. The call is made for its effect on each record's
            // Managment_Run and CUR_MATERIALS and on ME_POI.
            CompileCurrentPOIsProgress();
        }

        /// <summary>
        /// Resources PRODUCE / CONSUME
        /// </summary>
        public A_PlayerOutpostMaterials CompileCurrentPOIsProgress()
        {
            // Three passes start from a copy of the player's materials. Pure producers always run,
            // then producer-consumers, then pure consumers; each of the last two runs in full only
            // if the pool covers all its deltas. Producers therefore feed consumers,
            // producer-consumers get first claim on scarce resources, and within one pass the
            // save-list order decides. POIs flagged neither produce nor consume are never touched.
            A_PlayerOutpostMaterials cache = new A_PlayerOutpostMaterials();
            cache = CreateCachePlayerMaterial(cache);

            // PRODUCE
            foreach (A_WorldPOIDataForSave p in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {
                if (p.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    if (POIManagmentDone(p))
                    {
                        if (p.POI_DATA.haveManagment == true)
                        {
                            if (p.POI_DATA.produce == true && p.POI_DATA.consume == false)
                            {
                                // Producers need no input, so they are always marked as running.
                                p.Managment_Run = true;

                                cache = UpdateMaterial(cache, p.POI_DATA, false, false);
                            }
                        }
                    }
                }
            }

            // CONSUME
            foreach (A_WorldPOIDataForSave v in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {
                if (v.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    if (POIManagmentDone(v))
                    {
                        if (v.POI_DATA.haveManagment == true)
                        {
                            if (v.POI_DATA.produce == true && v.POI_DATA.consume == true)
                            {
                                // A full run happens only if no resource would drop below zero
                                // after this POI's signed deltas. Example: pool FOOD 4 with FOOD
                                // -3 runs; with FOOD -5 it does not.
                                v.Managment_Run = CompareMaterial(cache, v.POI_DATA);

                                if (v.Managment_Run == true)
                                {
                                    cache = UpdateMaterial(cache, v.POI_DATA, false, false);
                                    // On a full run, CUR_MATERIALS is reset and then receives the
                                    // magnitude of each negative delta, which is what this POI
                                    // consumed. Positive deltas are left out.
                                    v.CUR_MATERIALS = UpdateMaterial(ResetMaterials(v.CUR_MATERIALS), v.POI_DATA, false, true);
                                }

                                if (v.Managment_Run == false)
                                {
                                    // On a failed check, only resources the pool can cover one by
                                    // one are applied. The record is filled first, from the pool
                                    // before any deduction; swapping these two calls would test
                                    // the record step against the already reduced pool.
                                    v.CUR_MATERIALS = UpdateMaterialOnlyPart(cache, v.CUR_MATERIALS, v.POI_DATA, true);
                                    cache = UpdateMaterialOnlyPart(cache, v.CUR_MATERIALS, v.POI_DATA, false);
                                }

                                if (v.ME_POI != null)
                                {
                                    // Lets the live POI object react to the new Managment_Run and
                                    // CUR_MATERIALS when one exists.
                                    v.ME_POI.CompileManagmentResult();
                                }
                            }
                        }
                    }
                }
            }

            foreach (A_WorldPOIDataForSave y in RenroRix_tool_vars.GetCore().A_CORE.OPTIONS.SAVED_VARS.SAVE_WORLD_POIS_DATA)
            {
                if (y.WorldID == RenroRix_tool_vars.GetCore().ZONE_SETUP.WORLD_ID)
                {
                    if (POIManagmentDone(y))
                    {
                        if (y.POI_DATA.haveManagment == true)
                        {
                            // Pure consumers go last, so they see only what producers and
                            // producer-consumers left in the pool.
                            if (y.POI_DATA.produce == false && y.POI_DATA.consume == true)
                            {
                                y.Managment_Run = CompareMaterial(cache, y.POI_DATA);

                                if (y.Managment_Run == true)
                                {
                                    cache = UpdateMaterial(cache, y.POI_DATA, false, false);
                                    y.CUR_MATERIALS = UpdateMaterial(ResetMaterials(y.CUR_MATERIALS), y.POI_DATA, false, true);
                                }

                                if (y.Managment_Run == false)
                                {
                                    y.CUR_MATERIALS = UpdateMaterialOnlyPart(cache, y.CUR_MATERIALS, y.POI_DATA, true);
                                    cache = UpdateMaterialOnlyPart(cache, y.CUR_MATERIALS, y.POI_DATA, false);
                                }

                                if (y.ME_POI != null)
                                {
                                    y.ME_POI.CompileManagmentResult();
                                }
                            }
                        }
                    }
                }
            }

            return cache;
        }

        /// <summary>
        /// Applies a POI's deltas resource by resource. A resource is skipped when the pool is
        /// zero, the delta is zero, or the pool is smaller than the delta's magnitude. With
        /// _onlyForSave false, the signed delta goes into _to and _to is returned. With true,
        /// _savedToPoi is reset, receives the magnitude and is returned. Example: pool AMMO 4 with
        /// AMMO -3 passes and drops to 1, while AMMO -6 is skipped. A +2 delta adds nothing while
        /// the pool holds 0 or 1.
        /// </summary>
        A_PlayerOutpostMaterials UpdateMaterialOnlyPart(A_PlayerOutpostMaterials _to, A_PlayerOutpostMaterials _savedToPoi, SO_POIs _poi,  bool _onlyForSave)
        {
            if(_onlyForSave == true)
            {
                _savedToPoi = ResetMaterials(_savedToPoi);
            }


            if (_to == null)
            {
                _to = new A_PlayerOutpostMaterials();
            }

            if (_to.FOOD >= Mathf.Abs(_poi.FOOD) && (_to.FOOD != 0) && (_poi.FOOD != 0))
            {
                if (_onlyForSave == false)
                {
                    _to.FOOD += _poi.FOOD;
                }
                if (_onlyForSave == true)
                {
                    _savedToPoi.FOOD += Mathf.Abs(_poi.FOOD);
                }
            }
            if (_to.WATER >= Mathf.Abs(_poi.WATER) && (_to.WATER != 0) && (_poi.WATER != 0))
            {
                if (_onlyForSave == false)
                {
                    _to.WATER += _poi.WATER;
                }
                if (_onlyForSave == true)
                {
                    _savedToPoi.WATER = Mathf.Abs(_poi.WATER);
                }
            }
            if (_to.MATERIALS >= Mathf.Abs(_poi.MATERIALS) && (_to.MATERIALS != 0) && (_poi.MATERIALS != 0))
            {
                if (_onlyForSave == false)
                {
                    _to.MATERIALS += _poi.MATERIALS;
                }
                if (_onlyForSave == true)
                {
                    _savedToPoi.MATERIALS += Mathf.Abs(_poi.MATERIALS);
                }
            }
            if (_to.ENERGY >= Mathf.Abs(_poi.ENERGY) && (_to.ENERGY != 0) && (_poi.ENERGY != 0))
            {
                if (_onlyForSave == false)
                {
                    _to.ENERGY += _poi.ENERGY;
                }
                if (_onlyForSave == true)
                {
                    _savedToPoi.ENERGY += Mathf.Abs(_poi.ENERGY);
                }
            }
            if (_to.FUEL >= Mathf.Abs(_poi.FUEL) && (_to.FUEL != 0) && (_poi.FUEL != 0))
            {
                if (_onlyForSave == false)
                {
                    _to.FUEL += _poi.FUEL;
                }
                if (_onlyForSave == true)
                {
                    _savedToPoi.FUEL += Mathf.Abs(_poi.FUEL);
                }
            }
            if (_to.AMMO >= Mathf.Abs(_poi.AMMO) && (_to.AMMO != 0) && (_poi.AMMO != 0))
            {
                if (_onlyForSave == false)
                {
                    _to.AMMO += _poi.AMMO;
                }
                if (_onlyForSave == true)
                {
                    _savedToPoi.AMMO += Mathf.Abs(_poi.AMMO);
                }
            }
            if (_to.MEDS >= Mathf.Abs(_poi.MEDS) && (_to.MEDS != 0) && (_poi.MEDS != 0))
            {
                if (_onlyForSave == false)
                {
                    _to.MEDS += _poi.MEDS;
                }
                if (_onlyForSave == true)
                {
                    _savedToPoi.MEDS += Mathf.Abs(_poi.MEDS);
                }
            }
            if (_to.BEDS >= Mathf.Abs(_poi.BEDS) && (_to.BEDS != 0) && (_poi.BEDS != 0))
            {
                if (_onlyForSave == false)
                {
                    _to.BEDS += _poi.BEDS;
                }
                if (_onlyForSave == true)
                {
                    _savedToPoi.BEDS += Mathf.Abs(_poi.BEDS);
                }
            }

            if (_onlyForSave == true)
            {
                return _savedToPoi;
            }
            else
            {
                return _to;
            }
        }

        /// <summary>
        /// Adds a POI's values to _to, using a new pool if it is null. The default adds signed
        /// deltas, onlyProduce adds only the positive ones, and onlyConsume adds the magnitude of
        /// only the negative ones; onlyProduce wins if both flags are set. Example with FOOD -3 and
        /// WATER +2: default gives -3/+2, onlyProduce gives 0/+2, onlyConsume gives +3/0.
        /// </summary>
        public A_PlayerOutpostMaterials UpdateMaterial(A_PlayerOutpostMaterials _to, SO_POIs _poi, bool onlyProduce = false, bool onlyConsume = false)
        {

            if (_to == null)
            {
                _to = new A_PlayerOutpostMaterials();
            }


            if (onlyProduce == true)
            {
                _to.FOOD += _poi.FOOD > 0 ? _poi.FOOD : 0;
                _to.WATER += _poi.WATER > 0 ? _poi.WATER : 0;
                _to.MATERIALS += _poi.MATERIALS > 0 ? _poi.MATERIALS : 0;
                _to.ENERGY += _poi.ENERGY > 0 ? _poi.ENERGY : 0;
                _to.FUEL += _poi.FUEL > 0 ? _poi.FUEL : 0;
                _to.AMMO += _poi.AMMO > 0 ? _poi.AMMO : 0;
                _to.MEDS += _poi.MEDS > 0 ? _poi.MEDS : 0;
                _to.BEDS += _poi.BEDS > 0 ? _poi.BEDS : 0;
            }
            else if(onlyConsume == true)
            {
                _to.FOOD += _poi.FOOD < 0 ? Mathf.Abs(_poi.FOOD) : 0;
                _to.WATER += _poi.WATER < 0 ? Mathf.Abs(_poi.WATER) : 0;
                _to.MATERIALS += _poi.MATERIALS < 0 ? Mathf.Abs(_poi.MATERIALS) : 0;
                _to.ENERGY += _poi.ENERGY < 0 ? Mathf.Abs(_poi.ENERGY) : 0;
                _to.FUEL += _poi.FUEL < 0 ? Mathf.Abs(_poi.FUEL) : 0;
                _to.AMMO += _poi.AMMO < 0 ? Mathf.Abs(_poi.AMMO) : 0;
                _to.MEDS += _poi.MEDS < 0 ? Mathf.Abs(_poi.MEDS) : 0;
                _to.BEDS += _poi.BEDS < 0 ? Mathf.Abs(_poi.BEDS) : 0;
            }
            else
            {
                _to.FOOD += _poi.FOOD;
                _to.WATER += _poi.WATER;
                _to.MATERIALS += _poi.MATERIALS;
                _to.ENERGY += _poi.ENERGY;
                _to.FUEL += _poi.FUEL;
                _to.AMMO += _poi.AMMO;
                _to.MEDS += _poi.MEDS;
                _to.BEDS += _poi.BEDS;
            }

            return _to;
        }

        /// <summary>
        /// True only if every one of the eight resources stays at zero or above after adding the
        /// POI's signed delta. It returns at the first resource that would go negative. A null pool
        /// is replaced by a fresh instance.
        /// </summary>
        public bool CompareMaterial(A_PlayerOutpostMaterials _to, SO_POIs _poi)
        {
            if (_to == null)
            {
                _to = new A_PlayerOutpostMaterials();
            }

            if ((_to.FOOD + _poi.FOOD) < 0)
            {
                return false;
            }

            if ((_to.WATER + _poi.WATER) < 0)
            {
                return false;
            }

            if ((_to.MATERIALS + _poi.MATERIALS) < 0)
            {
                return false;
            }

            if ((_to.ENERGY + _poi.ENERGY) < 0)
            {
                return false;
            }

            if ((_to.FUEL + _poi.FUEL) < 0)
            {
                return false;
            }

            if ((_to.AMMO + _poi.AMMO) < 0)
            {
                return false;
            }

            if ((_to.MEDS + _poi.MEDS) < 0)
            {
                return false;
            }

            if ((_to.BEDS + _poi.BEDS) < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True when none of the eight totals is negative. It expects a non-null pool.
        /// </summary>
        public bool CheckMaterial(A_PlayerOutpostMaterials _to)
        {
            if (_to.FOOD < 0)
            {
                return false;
            }

            if (_to.WATER < 0)
            {
                return false;
            }

            if (_to.MATERIALS < 0)
            {
                return false;
            }

            if (_to.ENERGY < 0)
            {
                return false;
            }

            if (_to.FUEL < 0)
            {
                return false;
            }

            if (_to.AMMO < 0)
            {
                return false;
            }

            if (_to.MEDS < 0)
            {
                return false;
            }

            if (_to.BEDS < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the player's eight current totals into _to, or into a new instance if _to is
        /// null, so passes can work on a scratch pool.
        /// </summary>
        public A_PlayerOutpostMaterials CreateCachePlayerMaterial(A_PlayerOutpostMaterials _to)
        {
            if (_to == null)
            {
                _to = new A_PlayerOutpostMaterials();
            }

            _to.FOOD = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.FOOD;
            _to.WATER = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.WATER;
            _to.MATERIALS = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.MATERIALS;
            _to.ENERGY = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.ENERGY;
            _to.FUEL = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.FUEL;
            _to.AMMO = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.AMMO;
            _to.MEDS = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.MEDS;
            _to.BEDS = RenroRix_tool_vars.GetCore().PlayerStats.MATERIALS.BEDS;


            return _to;
        }

        /// <summary>
        /// Zeroes all eight totals in place and returns the same object, or a new one if null, so
        /// the call can be chained into UpdateMaterial.
        /// </summary>
        public A_PlayerOutpostMaterials ResetMaterials(A_PlayerOutpostMaterials _to)
        {
            if (_to == null)
            {
                _to = new A_PlayerOutpostMaterials();
            }

            _to.FOOD = 0;
            _to.WATER = 0;
            _to.MATERIALS = 0; 
            _to.ENERGY = 0;
            _to.FUEL = 0;
            _to.AMMO = 0;
            _to.MEDS = 0;
            _to.BEDS = 0;


            return _to;
        }

        /// <summary>
        /// Decides whether a saved POI counts as finished for management. With
        /// ManagmentRequireDoneNext set, the follow-up step at ManagmentRequireIndex must exist and
        /// be DONE. Otherwise the record's own DONE flag decides. A record with no linked
        /// definition never counts.
        /// </summary>
        public bool POIManagmentDone(A_WorldPOIDataForSave _saved)
        {
            if (_saved.POI_DATA == null)
            {
                return false;
            }


            if (_saved.POI_DATA.ManagmentRequireDoneNext == true)
            {

                // Bounds check: for example, index 2 needs at least 3 entries in NEXT_DATA.
                if (_saved.NEXT_DATA.Count < (_saved.POI_DATA.ManagmentRequireIndex + 1))
                {
                    return false;
                }

                return _saved.NEXT_DATA[_saved.POI_DATA.ManagmentRequireIndex].DONE;
            }
            else
            {
                return _saved.DONE;
            }
        }
    }
}
