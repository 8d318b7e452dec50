// Stand-in for the UFPS asset's inventory (third-party, not in this repository): item types and
// unit-bank types (ScriptableObjects), the item identifier on a weapon, the item pickup, and the
// player inventory kept in memory: counts of plain items, unit-bank instances (a weapon with the
// units loaded in it), the instance that backs a weapon, and the rule that a weapon can only be
// wielded while the inventory holds its item (removing the item unwields it), and a reload, which
// fills the weapon's bank up to its capacity from the units of its ammo (the bank type's Unit).
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_ItemType : ScriptableObject
{
    public string DisplayName = "";
}

public class vp_UnitBankType : vp_ItemType
{
    public int Capacity = 10;
    public vp_ItemType Unit;
}

public class vp_ItemIdentifier : MonoBehaviour
{
    public vp_ItemType Type;
    public int ID;
}

public class vp_ItemInstance
{
    public vp_ItemType Type;
    public int ID;
    public vp_ItemInstance(vp_ItemType type, int id) { Type = type; ID = id; }
}

public class vp_UnitBankInstance : vp_ItemInstance
{
    public int Count;
    public vp_UnitBankInstance(vp_UnitBankType type, int id, int count) : base(type, id) { Count = count; }
}

public class vp_ItemPickup : MonoBehaviour
{
    public int Amount = 1;

    // Gives this pickup's item (its vp_ItemIdentifier) to the inventory of the collider's owner;
    // a given pickup is used up: hidden and removed (none respawns).
    public bool TryGiveTo(Collider col)
    {
        var id = GetComponent<vp_ItemIdentifier>();
        var inv = col != null ? col.GetComponentInParent<vp_PlayerInventory>() : null;
        if (id == null || id.Type == null || inv == null || Amount <= 0) return false;
        bool given;
        if (id.Type is vp_UnitBankType bank) given = inv.TryGiveUnitBank(bank, Amount, id.ID);
        else { inv.SetItemCount(id.Type, inv.GetItemCount(id.Type) + Amount); given = true; }
        if (given)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
        return given;
    }
}

public class vp_PlayerInventory : MonoBehaviour
{
    readonly Dictionary<vp_ItemType, int> m_Counts = new Dictionary<vp_ItemType, int>();
    readonly Dictionary<vp_ItemType, vp_ItemInstance> m_Instances = new Dictionary<vp_ItemType, vp_ItemInstance>();
    readonly List<vp_UnitBankInstance> m_UnitBanks = new List<vp_UnitBankInstance>();
    vp_PlayerEventHandler m_Player;

    protected vp_PlayerEventHandler Player => m_Player != null ? m_Player : (m_Player = GetComponent<vp_PlayerEventHandler>());

    protected virtual void Awake()
    {
        if (Player != null)
            Player.SetWeapon.StartConditions.Add(a => { int i = Convert.ToInt32(a); return i <= 0 || GetItemInstanceOfWeapon(Player.WeaponAt(i)) != null; });
    }

    public vp_ItemIdentifier CurrentWeaponIdentifier
    {
        get
        {
            var w = Player != null ? Player.WeaponAt(Player.CurrentWeaponIndex.Get()) : null;
            return w != null ? w.GetComponent<vp_ItemIdentifier>() : null;
        }
    }

    public int GetItemCount(vp_ItemType type)
    {
        if (type == null) return 0;
        if (type is vp_UnitBankType) return m_UnitBanks.FindAll(b => b.Type == type).Count;
        return m_Counts.TryGetValue(type, out int n) ? n : 0;
    }

    public void SetItemCount(vp_ItemType type, int amount)
    {
        if (type == null) return;
        amount = Mathf.Max(0, amount);
        if (type is vp_UnitBankType bank)
        {
            while (GetItemCount(type) < amount) TryGiveUnitBank(bank, 0, 0);
            while (GetItemCount(type) > amount) TryRemoveItem(type, 0);
        }
        else m_Counts[type] = amount;
    }

    public bool TryGiveItem(vp_ItemType type, int id)
    {
        if (type == null) return false;
        if (type is vp_UnitBankType bank) return TryGiveUnitBank(bank, 0, id);
        m_Counts[type] = GetItemCount(type) + 1;
        return true;
    }

    public bool TryGiveUnitBank(vp_UnitBankType type, int units, int id)
    {
        if (type == null) return false;
        units = Mathf.Max(0, units);
        if (type.Capacity > 0) units = Mathf.Min(units, type.Capacity);
        m_UnitBanks.Add(new vp_UnitBankInstance(type, id, units));
        return true;
    }

    // Removing the item of the wielded weapon unwields it.
    public bool TryRemoveItem(vp_ItemType type, int id)
    {
        if (type == null) return false;
        if (type is vp_UnitBankType)
        {
            int i = m_UnitBanks.FindIndex(b => b.Type == type && (id == 0 || b.ID == id));
            if (i < 0) return false;
            m_UnitBanks.RemoveAt(i);
        }
        else
        {
            int n = GetItemCount(type);
            if (n <= 0) return false;
            m_Counts[type] = n - 1;
        }
        var wielded = Player != null ? Player.WeaponAt(Player.CurrentWeaponIndex.Get()) : null;
        if (wielded != null && GetItemInstanceOfWeapon(wielded) == null) Player.SetWeapon.TryStart(0);
        return true;
    }

    public bool DoRemoveUnits(vp_UnitBankInstance bank, int amount)
    {
        if (bank == null || amount < 0) return false;
        bank.Count = Mathf.Max(0, bank.Count - amount);
        return true;
    }

    public vp_ItemInstance GetItemInstanceOfWeapon(vp_FPWeapon weapon)
    {
        var ident = weapon != null ? weapon.GetComponent<vp_ItemIdentifier>() : null;
        if (ident == null || ident.Type == null) return null;
        if (ident.Type is vp_UnitBankType)
            return m_UnitBanks.Find(b => b.Type == ident.Type && (ident.ID == 0 || b.ID == 0 || b.ID == ident.ID));
        if (GetItemCount(ident.Type) <= 0) return null;
        if (!m_Instances.TryGetValue(ident.Type, out var inst)) m_Instances[ident.Type] = inst = new vp_ItemInstance(ident.Type, ident.ID);
        return inst;
    }

    // How many units a reload of the weapon moves from its ammo into its bank.
    internal int ReloadUnits(vp_FPWeapon weapon)
    {
        var bank = GetUnitBankInstanceOfWeapon(weapon);
        var type = bank != null ? (vp_UnitBankType)bank.Type : null;
        return type == null || type.Unit == null ? 0 : Mathf.Min(GetItemCount(type.Unit), type.Capacity - bank.Count);
    }

    public bool TryReload(vp_FPWeapon weapon)
    {
        int units = ReloadUnits(weapon);
        if (units <= 0) return false;
        var bank = GetUnitBankInstanceOfWeapon(weapon);
        vp_ItemType unit = ((vp_UnitBankType)bank.Type).Unit;
        SetItemCount(unit, GetItemCount(unit) - units);
        bank.Count += units;
        return true;
    }

    public vp_UnitBankInstance GetUnitBankInstanceOfWeapon(vp_FPWeapon weapon) => GetItemInstanceOfWeapon(weapon) as vp_UnitBankInstance;
    public int GetAmmoInWeapon(vp_FPWeapon weapon) { var b = GetUnitBankInstanceOfWeapon(weapon); return b != null ? b.Count : 0; }
    public int GetAmmoInCurrentWeapon() => Player != null ? GetAmmoInWeapon(Player.WeaponAt(Player.CurrentWeaponIndex.Get())) : 0;
}
