/*
 * Holds the perk definition assets and tracks the player's perk progress against them. After load,
 * saved perk records are linked to their definitions by ID. The UI perk list is then rebuilt from
 * the definitions, and each entry is pointed at its saved record. Buying goes through
 * CanAquireThisPerk and then AquireThisPerk, which creates or levels the record, moves perk points
 * and applies the perk's one-off effect.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu(fileName = "A_GAME_PERKS_LIST", menuName = "GAME Scriptable Objects/Game PerkssList", order = 1)]
    public class SO_AllPerks : ScriptableObject
    {
        public List<SO_Perks> PerksList;

        /// <summary>
        /// Resolves each saved record's PERKS_OBJECT by PERKS_ID. This must come before the UI
        /// rebuild, which matches records by that object reference, so unresolved records stay
        /// detached from the UI. Always returns true.
        /// </summary>
        public bool CompileLoadedPerksData()
        {
            foreach (A_PlayerPerksData i in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Perks)
            {
                foreach (SO_Perks p in PerksList)
                {
                    if(p.PERKS_ID == i.PERKS_ID)
                    {
                        i.PERKS_OBJECT = p;
                    }
                }
            }

            FillInvPerkData();

            return true;
        }

        bool FillInvPerkData()
        {
            // Clearing first means a repeat call rebuilds the list instead of adding duplicates.
            RenroRix_tool_vars.GetCore().UI.PlayerPerks.DATA.Clear();

            foreach (SO_Perks p in PerksList)
            {
                // Adds one UI entry per definition, in PerksList order, whether or not the player
                // owns it.
                RenroRix_tool_vars.GetCore().UI.PlayerPerks.AddToInventory(false, p.PERK_ITEM.CreateNewItemDataFromSO(RenroRix_tool_vars.GetCore(), _liquidType.None), 0, 0);
            }

            return UI_UpdatePerksData();
        }

        /// <summary>
        /// A perk can be bought only if it is not at its max level, its parent (if any) is at the
        /// parent's max level, and the next price fits in the available points. Example: price 4
        /// passes with 4 points and fails with 3.
        /// </summary>
        public bool CanAquireThisPerk(A_ItemData ITEM_DATA)
        {
            if (PerkIsAquired(ITEM_DATA))
            {
                return false;
            }

            if (ITEM_DATA.AID_ITEM_DATA.PERK.Parent != null)
            {
                if (PerkIsAquired(GetMeParentPerkData(ITEM_DATA.AID_ITEM_DATA.PERK)) == false)
                {
                    return false;
                }
            }

            if (CurrentPerkPrice(ITEM_DATA.AID_ITEM_DATA.PERK, ITEM_DATA.PLAYER_PERK_DATA) <= AvailablePerkPoints())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates a record on the first purchase, or raises LV, and then charges the price; it
        /// makes no checks itself. The charge is computed after the increment as Cost × LV, which
        /// equals the Cost × (LV + 1) shown before buying. The same amount is subtracted from
        /// PerkPoints and added to usedPerkPoints.
        /// </summary>
        public bool AquireThisPerk(A_ItemData ITEM_DATA)
        {
            if (ITEM_DATA.PLAYER_PERK_DATA == null)
            {
                A_PlayerPerksData d = new A_PlayerPerksData();
                d.LV++;
                d.PERKS_ID = ITEM_DATA.AID_ITEM_DATA.PERK.PERKS_ID;
                d.PERKS_OBJECT = ITEM_DATA.AID_ITEM_DATA.PERK;

                // The new record is added to the player's skills and attached to the UI item, so
                // later price and level checks see it.
                RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Perks.Add(d);

                ITEM_DATA.PLAYER_PERK_DATA = d;
            }
            else
            {
                ITEM_DATA.PLAYER_PERK_DATA.LV++;
            }

            RenroRix_tool_vars.GetCore().A_CORE.MASTER_AUDIO._lvUp.Play();
            RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.PerkPoints -= CurrentPerkPrice(ITEM_DATA.AID_ITEM_DATA.PERK, ITEM_DATA.PLAYER_PERK_DATA, true);
            RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.usedPerkPoints += CurrentPerkPrice(ITEM_DATA.AID_ITEM_DATA.PERK, ITEM_DATA.PLAYER_PERK_DATA, true);

            return AquireThisPerkFinalize(ITEM_DATA.PLAYER_PERK_DATA);
        }

        public int AvailablePerkPoints()
        {
            return RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.PerkPoints;
        }

        /// <summary>
        /// Gives the price of the next level. Non-repeatable perks and first purchases cost Cost.
        /// For a repeatable owned perk, the shown price is Cost × (LV + 1) and the pay price is
        /// Cost × LV. Example: Cost 3 at LV 2 shows 9, and after the level-up to 3 it charges 9.
        /// The float product is truncated to an int.
        /// </summary>
        public int CurrentPerkPrice(SO_Perks perk, A_PlayerPerksData playerData, bool itsForPay = false)
        {

            if (perk.CanRepeat == true)
            {
                if (playerData == null)
                {
                    return perk.Cost;
                }
                else
                {
                    if (itsForPay)
                    {
                        return (int)((float)perk.Cost * (float)playerData.LV);
                    }
                    else
                    {
                        return (int)((float)perk.Cost * ((float)playerData.LV + 1f));
                    }
                }
            }

            return perk.Cost;
        }

        /// <summary>
        /// Label that matches CurrentPerkPrice: "Upgrade Cost" only for a repeatable perk the
        /// player already owns.
        /// </summary>
        public string CurrentPerkPriceTextInfo(SO_Perks perk, A_PlayerPerksData playerData)
        {

            if (perk.CanRepeat == true)
            {
                if (playerData == null)
                {
                    return "Cost";
                }
                else
                {
                    return "Upgrade Cost";
                }
            }

            return "Cost";
        }

        /// <summary>
        /// True only once LV reaches the definition's MaxRepeat, so a repeatable perk below its cap
        /// still counts as not acquired and stays purchasable. No record means false.
        /// </summary>
        public bool PerkIsAquired(A_ItemData ITEM_DATA)
        {
            if (ITEM_DATA.PLAYER_PERK_DATA != null)
            {
                if (ITEM_DATA.PLAYER_PERK_DATA.LV >= ITEM_DATA.PLAYER_PERK_DATA.PERKS_OBJECT.MaxRepeat)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches the player's records by perk kind and skips records with no linked definition.
        /// </summary>
        public bool ExistPerk(_perks perk)
        {

            foreach (A_PlayerPerksData q in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Perks)
            {
                if (q.PERKS_OBJECT != null)
                {
                    if (q.PERKS_OBJECT.PERKS == perk)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first record of that kind, or null.
        /// </summary>
        public A_PlayerPerksData GetPerkData(_perks perk)
        {

            foreach (A_PlayerPerksData q in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Perks)
            {
                if (q.PERKS_OBJECT != null && q.PERKS_OBJECT.PERKS == perk)
                {
                    return q;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the UI perk list, so it finds nothing until FillInvPerkData has filled it.
        /// Returns null when the parent is absent.
        /// </summary>
        public A_ItemData GetMeParentPerkData(SO_Perks perk)
        {
            foreach (A_ItemData q in RenroRix_tool_vars.GetCore().UI.PlayerPerks.DATA)
            {
                if (q.AID_ITEM_DATA.PERK == perk.Parent)
                {
                    return q;
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as above, for the Child reference.
        /// </summary>
        public A_ItemData GetChildrenPerkData(SO_Perks perk)
        {
            foreach (A_ItemData q in RenroRix_tool_vars.GetCore().UI.PlayerPerks.DATA)
            {
                if (q.AID_ITEM_DATA.PERK == perk.Child)
                {
                    return q;
                }
            }

            return null;
        }

        /// <summary>
        /// Points each UI entry at the player's record for the same definition object. Entries
        /// without a matching record are left unchanged. Always returns true.
        /// </summary>
        public bool UI_UpdatePerksData()
        {
            foreach (A_ItemData i in RenroRix_tool_vars.GetCore().UI.PlayerPerks.DATA)
            {
                foreach (A_PlayerPerksData q in RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Perks)
                {
                    if (i.AID_ITEM_DATA.PERK == q.PERKS_OBJECT)
                    {
                        i.PLAYER_PERK_DATA = q;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Applies the one-off effect of a newly bought level by perk kind. Backpack gains 4 slots
        /// and the weapon and armor lists 3 each, all capped at their max; for example, 18 of 20
        /// backpack slots becomes 20. Other effects are 5 craft points, or one craft level with a
        /// notification and a notes rebuild flag. Other kinds have no effect here.
        /// </summary>
        bool AquireThisPerkFinalize(A_PlayerPerksData PL_DATA)
        {
            if (PL_DATA.PERKS_OBJECT.PERKS == _perks.ExpandPlayerBackpack)
            {
                RenroRix_tool_vars.GetCore().UI.PlayerBackpack._curAvailableSlots = Mathf.Min(RenroRix_tool_vars.GetCore().UI.PlayerBackpack._curAvailableSlots + 4, RenroRix_tool_vars.GetCore().UI.PlayerBackpack._maxAvailableSlots);
                RenroRix_tool_vars.GetCore().UI.Warning_ExpandingInventorySlot(_inventoryType.BackPack);
            }
            if (PL_DATA.PERKS_OBJECT.PERKS == _perks.ExpandWeaponBackPack)

            {
                RenroRix_tool_vars.GetCore().UI.WeaponList._curAvailableSlots = Mathf.Min(RenroRix_tool_vars.GetCore().UI.WeaponList._curAvailableSlots + 3, RenroRix_tool_vars.GetCore().UI.WeaponList._maxAvailableSlots);
                RenroRix_tool_vars.GetCore().UI.Warning_ExpandingInventorySlot(_inventoryType.WeaponsList);
            }
            if (PL_DATA.PERKS_OBJECT.PERKS == _perks.ExpandArmorBackPack)

            {
                RenroRix_tool_vars.GetCore().UI.ArmorList._curAvailableSlots = Mathf.Min(RenroRix_tool_vars.GetCore().UI.ArmorList._curAvailableSlots + 3, RenroRix_tool_vars.GetCore().UI.ArmorList._maxAvailableSlots);
                RenroRix_tool_vars.GetCore().UI.Warning_ExpandingInventorySlot(_inventoryType.ArmorsList);
            }
            if (PL_DATA.PERKS_OBJECT.PERKS == _perks.AddCraftPoint)
            {
                RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.CraftPoints += 5;
                RenroRix_tool_vars.GetCore().UI.Craft.RefreshCraftPoinst();
            }
            if (PL_DATA.PERKS_OBJECT.PERKS == _perks.IncrereaseCraftLevel)
            {
                RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Craft_LV++;
                RenroRix_tool_vars.GetCore().UI.UI_ItemNotify.AddToNotify(A_notifyType.Skill, RenroRix_tool_vars.GetCore().PlayerStats.SkillSOCraft, null, null, RenroRix_tool_vars.GetCore().PlayerStats.SKILLS.Craft_LV, true);
                RenroRix_tool_vars.GetCore().UI.UI_NOTES._rebuild = true;
            }
            return true;
        }
    }
}
