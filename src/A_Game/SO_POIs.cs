/*
 * Describes one point of interest as a designer-set asset: its type and map icon, display names,
 * completion and daily rewards, and a management profile of eight resource values. GetName picks
 * the label for the point. GetManagmentInfoForBuildInteract lists its resource supplies and costs
 * on one line. GetManagmentResourcesInfoForMapIcon builds a multi-line map tooltip that checks
 * each cost against the stock in a save record and then adds a status section. The tooltip uses
 * Unity rich-text color tags, so it needs a text component with rich text enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace A_Game
{
    [CreateAssetMenu(fileName = "A_GAME_POI_DATA", menuName = "GAME Scriptable Objects/Game POI data", order = 1)]
    public class SO_POIs : ScriptableObject
    {
        public int ID;
        public _worldPOIMainType MAIN;
        public _worldPOIType TYPE;
        public _worldMapIconType WORLD_MAP_ICO_TYPE;

        public string Name;
        public string ShortName;
        public string Description;
        
        public bool SendNotifyExploreToPlayer = true;

        // REWARD HANLDING

        public List<_wo_interact_required_item> Q_REWARDS = new List<_wo_interact_required_item>();

        [Header("Reward After Done")]
        public bool Q_RewardToMailbox;

        public float Q_RewardPlayerExp;
        public _faction Q_RewardForFaction;
        public float Q_RewardFactionValue;
        
        [Header(" - Daily Rewards")]
        public List<_wo_interact_required_item> DAILY_REWARD = new List<_wo_interact_required_item>();

        // MANAGMENT
        // ////////////////////////////////////////////

        [Header("Managment")]
        public bool haveManagment;
        /// <summary>
        /// The text methods read only the resource values below, not these two flags.
        /// </summary>
        public bool produce;
        public bool consume;
        /// <summary>
        /// Limited to -10..10 in the inspector. In both text methods a positive value is shown as
        /// supply, a negative one as a daily cost, and zero is left out.
        /// </summary>
        [Range(-10, 10)]
        public int FOOD;
        [Range(-10, 10)]
        public int WATER;
        [Range(-10, 10)]
        public int MATERIALS;
        [Range(-10, 10)]
        public int ENERGY;
        [Range(-10, 10)]
        public int FUEL;
        [Range(-10, 10)]
        public int AMMO;
        [Range(-10, 10)]
        public int MEDS;
        [Range(-10, 10)]
        public int BEDS;
        public bool ManagmentRequireDoneNext;
        public int ManagmentRequireIndex;
        // MANAGMENT
        // ////////////////////////////////////////////


        // BUILD PROCESS // UNBUILD PROCESS // FOR MAP ICON OR INTERACT DISPLAY

        public string GetName(bool _short = false)
        {
            // A blank or whitespace-only Name falls back to the generic label for
            // WORLD_MAP_ICO_TYPE; in both branches a non-empty ShortName wins when _short is true.
            // Example: Name "  " with ShortName "" gives the icon's base name even with _short.
            if (Name.Trim() == "")
            {
                if (ShortName != "" & _short)
                {
                    return ShortName;
                }
                return A_WorldMapIcons.GetCorrectBaseMapIcoName(WORLD_MAP_ICO_TYPE);
            }
            else
            {
                if (ShortName != "" & _short)
                {
                    return ShortName;
                }
                return Name;
            }
        }

        /// <summary>
        /// Supplies come first and costs after, each followed by a space. A cost keeps its minus
        /// sign, so FOOD = -2 adds "Daily Food Cost -2 ". All values at zero give an empty string.
        /// </summary>
        public string GetManagmentInfoForBuildInteract()
        {
            string _result = "";

            if (FOOD > 0)
            {
                _result += "Food Supply +" + FOOD + " ";
            }
            if (WATER > 0)
            {
                _result += "Water Supply +" + WATER + " ";
            }
            if (MATERIALS > 0)
            {
                _result += "Materials Supply +" + MATERIALS + " ";
            }
            if (ENERGY > 0)
            {
                _result += "Power Supply +" + ENERGY + " ";
            }
            if (FUEL > 0)
            {
                _result += "Fuel Supply +" + FUEL + " ";
            }
            if (AMMO > 0)
            {
                _result += "Ammo Supply +" + AMMO + " ";
            }
            if (MEDS > 0)
            {
                _result += "Meds Supply +" + MEDS + " ";
            }
            if (BEDS > 0)
            {
                _result += "Beds Supply +" + BEDS + " ";
            }

            if (FOOD < 0)
            {
                _result += "Daily Food Cost " + FOOD + " ";
            }
            if (WATER < 0)
            {
                _result += "Daily Water Cost " + WATER + " ";
            }
            if (MATERIALS < 0)
            {
                _result += "Daily Materials Cost " + MATERIALS + " ";
            }
            if (ENERGY < 0)
            {
                _result += "Daily Power Cost " + ENERGY + " ";
            }
            if (FUEL < 0)
            {
                _result += "Daily Fuel Cost " + FUEL + " ";
            }
            if (AMMO < 0)
            {
                _result += "Daily Ammo Cost " + AMMO + " ";
            }
            if (MEDS < 0)
            {
                _result += "Daily Meds Cost " + MEDS + " ";
            }
            if (BEDS < 0)
            {
                _result += "Daily Beds Cost " + BEDS + " ";
            }

            return _result;
        }

        /// <summary>
        /// A missing CUR_MATERIALS on the passed record is replaced with a new instance, so this
        /// call changes the caller's save data. Supplies and compared costs come first, one per
        /// line, then a status block decided by POIManagmentDone on the core's POI list.
        /// </summary>
        public string GetManagmentResourcesInfoForMapIcon(A_WorldPOIDataForSave have)
        {
            if(have.CUR_MATERIALS == null)
            {
                have.CUR_MATERIALS = new A_PlayerOutpostMaterials();
            }

            string _result = "";

            if (FOOD > 0)
            {
                _result += "Food Supply +" + FOOD + "\n";
            }
            if (WATER > 0)
            {
                _result += "Water Supply +" + WATER + "\n";
            }
            if (MATERIALS > 0)
            {
                _result += "Materials Supply +" + MATERIALS + "\n";
            }
            if (ENERGY > 0)
            {
                _result += "Power Supply +" + ENERGY + "\n";
            }
            if (FUEL > 0)
            {
                _result += "Fuel Supply +" + FUEL + "\n";
            }
            if (AMMO > 0)
            {
                _result += "Ammo Supply +" + AMMO + "\n";
            }
            if (MEDS > 0)
            {
                _result += "Meds Supply +" + MEDS + "\n";
            }
            if (BEDS > 0)
            {
                _result += "Beds Supply +" + BEDS + "\n";
            }

            // Each cost is checked against the matching stock in have.CUR_MATERIALS instead of
            // being printed raw.
            if (FOOD < 0)
            {
                _result += ManagmentConsumeCompare(have.CUR_MATERIALS.FOOD, FOOD, "Food") + "\n";
            }
            if (WATER < 0)
            {
                _result += ManagmentConsumeCompare(have.CUR_MATERIALS.WATER, WATER, "Water") + "\n";
            }
            if (MATERIALS < 0)
            {
                _result += ManagmentConsumeCompare(have.CUR_MATERIALS.MATERIALS, MATERIALS, "Materials") + "\n";
            }
            if (ENERGY < 0)
            {
                _result += ManagmentConsumeCompare(have.CUR_MATERIALS.ENERGY, ENERGY, "Power") + "\n";
            }
            if (FUEL < 0)
            {
                _result += ManagmentConsumeCompare(have.CUR_MATERIALS.FUEL, FUEL, "Fuel") + "\n";
            }
            if (AMMO < 0)
            {
                _result += ManagmentConsumeCompare(have.CUR_MATERIALS.AMMO, AMMO, "Ammo") + "\n";
            }
            if (MEDS < 0)
            {
                _result += ManagmentConsumeCompare(have.CUR_MATERIALS.MEDS, MEDS, "Meds") + "\n";
            }
            if (BEDS < 0)
            {
                _result += ManagmentConsumeCompare(have.CUR_MATERIALS.BEDS, BEDS, "Beds") + "\n";
            }

            // A done point reports its attack state, a liberated or occupied label and whether
            // management is running; any other point shows how it can be taken.
            if (RenroRix_tool_vars.GetCore().GAME_ALL_POIS.POIManagmentDone(have))
            {
                if (have.underAttack)
                {
                    _result += "<color=#"+RenroRix_tool_vars.StringColorRED+">UNDER ATTACK!</color>\n";
                }
                // Chosen by the save record's TYPE: Outpost gets the liberated wording, and every
                // other icon type gets the occupied wording.
                if (have.TYPE == _worldMapIconType.Outpost)
                {
                    _result += "\n<color=#" + RenroRix_tool_vars.StringColorGREEN + ">LIBERATED!</color>\n";
                }
                else
                {
                    _result += "\n<color=#" + RenroRix_tool_vars.StringColorGREEN + ">OCCUPIED!</color>\n";
                }
                if (have.Managment_Run)
                {
                    _result += "\n<color=#" + RenroRix_tool_vars.StringColorGREEN + ">Everything works OK.</color>\n";
                }
                else
                {
                    _result += "\n<color=#" + RenroRix_tool_vars.StringColorREDLight + ">Not enough resources...</color>\n";
                }
            }
            else
            {
                if (have.TYPE == _worldMapIconType.Outpost)
                {
                    _result += "\nCan be liberated.\n";
                }
                else
                {
                    _result += "\nCan be occupied\n";
                    _result += "for 15 Stripes.\n";
                }
            }
            return _result;
        }

        /// <summary>
        /// Compares stock with the size of the cost. Example: have 3 against need -2 gives a green
        /// (OK), have 1 gives a light-red (!), and both print the cost as 2.
        /// </summary>
        string ManagmentConsumeCompare(int have, int need, string text)
        {
            if (have >= Mathf.Abs(need))
            {
                return "<color=#"+ RenroRix_tool_vars.StringColorGREEN + ">(OK)</color> - Daily " + text + " Cost " + Mathf.Abs(need) + "";
            }
            else
            {
                return "<color=#"+ RenroRix_tool_vars.StringColorREDLight + ">(!)</color> - Daily " + text + " Cost " + Mathf.Abs(need) + "";
            }
        }

    }

}
