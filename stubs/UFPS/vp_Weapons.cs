// Stand-in for the UFPS asset's weapon components (third-party, not in this repository): the
// tuning values the game reads and writes on the FP weapon, its shooter, reloader and melee attack,
// and the hitscan bullet. While the player attacks with the melee weapon in hand, it swings every
// SwingRate seconds: SwingDelay later, the first solid collider within DamageRange in front of it
// takes Damage from the player. While the player attacks with a shooting weapon in hand whose unit
// bank holds a unit, it fires every ProjectileFiringRate seconds: a unit goes, the FP shooter plays
// its fire clip on the weapon's Animation, and ProjectileCount copies of its projectile leave the
// weapon, told their source (the player). On the Reload button the FP reloader of the weapon in hand
// plays its reload clip and, ReloadDuration later, the inventory fills the weapon's bank from its
// ammo. A bullet, at its Start, flies up to Range ahead: the first solid collider takes Damage from
// its source; the bullet snaps there and, as the game's bow bullet does, drops its arrow
// (A_BulletArrowDrop), then is gone. Recoil, spread and the look of it are not simulated.
using System.Collections;
using UnityEngine;

public class vp_FPWeapon : vp_Component
{
    public Vector3 PositionPivot;
    public Vector3 PositionOffset;
    public Vector3 RotationOffset;
}

public class vp_WeaponShooter : vp_Component
{
    public float ProjectileFiringRate = 0.3f;
    public float ProjectileTapFiringRate = 0.1f;
    public int ProjectileCount = 1;
    public float ProjectileSpread;
    public Vector3 MotionPositionRecoil;
    public Vector3 MotionRotationRecoil;
    public GameObject ProjectilePrefab;
    float m_NextShot;

    protected virtual void Update()
    {
        var player = GetComponentInParent<vp_PlayerEventHandler>();
        var weapon = GetComponent<vp_FPWeapon>();
        if (player == null || !player.Attack.Active || Time.time < m_NextShot || player.WeaponAt(player.CurrentWeaponIndex.Get()) != weapon) return;
        var inventory = player.GetComponent<vp_PlayerInventory>();
        vp_UnitBankInstance bank = inventory.GetUnitBankInstanceOfWeapon(weapon);
        if (bank == null || bank.Count <= 0) return;
        m_NextShot = Time.time + ProjectileFiringRate;
        inventory.DoRemoveUnits(bank, 1);
        Fire(player.transform);
    }

    protected virtual void Fire(Transform source)
    {
        for (int i = 0; i < ProjectileCount && ProjectilePrefab != null; i++)
        {
            var projectile = (GameObject)vp_Utility.Instantiate(ProjectilePrefab, transform.position, transform.rotation);
            vp_TargetEvent<Transform>.Send(projectile.transform, "SetSource", source);
        }
    }
}

public class vp_FPWeaponShooter : vp_WeaponShooter
{
    public AnimationClip AnimationFire;

    protected override void Fire(Transform source)
    {
        if (AnimationFire != null) GetComponent<Animation>().Play(AnimationFire.name);
        base.Fire(source);
    }
}

public class vp_FPWeaponReloader : vp_Component
{
    public AnimationClip AnimationReload;
    public float ReloadDuration = 1f;

    protected virtual void Update()
    {
        var player = GetComponentInParent<vp_PlayerEventHandler>();
        if (player == null || player.Reload.Active || player.StateEnabled("Freeze") || !vp_Input.GetButtonDown("Reload")) return;
        var weapon = GetComponent<vp_FPWeapon>();
        var inventory = player.GetComponent<vp_PlayerInventory>();
        if (player.WeaponAt(player.CurrentWeaponIndex.Get()) != weapon || inventory.ReloadUnits(weapon) <= 0) return;
        player.Reload.TryStart();
        if (AnimationReload != null) GetComponent<Animation>().Play(AnimationReload.name);
        StartCoroutine(Refill(player, inventory, weapon));
    }

    IEnumerator Refill(vp_PlayerEventHandler player, vp_PlayerInventory inventory, vp_FPWeapon weapon)
    {
        yield return new WaitForSeconds(ReloadDuration);
        inventory.TryReload(weapon);
        player.Reload.TryStop();
    }
}

public class vp_HitscanBullet : MonoBehaviour
{
    public float Range = 100f;
    public float Damage = 1f;
    Transform m_Source;

    public void SetSource(Transform source) { m_Source = source; }

    protected virtual void Start()
    {
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, Range, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore))
        {
            transform.position = hit.point;
            var target = hit.collider.GetComponentInParent<vp_DamageHandler>();
            if (target != null) target.Damage(new vp_DamageInfo(Damage, m_Source));
            GetComponent<A_Game.A_BulletArrowDrop>()?.SpawnArrow(hit.point);
        }
        vp_Utility.Destroy(gameObject);
    }
}

public class vp_FPWeaponMeleeAttack : vp_Component
{
    public float SwingDelay = 0.5f;
    public float SwingDuration = 0.5f;
    public float SwingRate = 1f;
    public float DamageRange = 2f;
    public float Damage = 50f;
    float m_NextSwing;

    protected virtual void Update()
    {
        var player = GetComponentInParent<vp_PlayerEventHandler>();
        if (player == null || !player.Attack.Active || Time.time < m_NextSwing) return;
        if (player.WeaponAt(player.CurrentWeaponIndex.Get()) != GetComponent<vp_FPWeapon>()) return;
        m_NextSwing = Time.time + SwingRate;
        StartCoroutine(Swing(player.transform));
    }

    IEnumerator Swing(Transform attacker)
    {
        yield return new WaitForSeconds(SwingDelay);
        if (!Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, DamageRange, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore)) yield break;
        var target = hit.collider.GetComponentInParent<vp_DamageHandler>();
        if (target != null) target.Damage(new vp_DamageInfo(Damage, attacker));
    }
}
