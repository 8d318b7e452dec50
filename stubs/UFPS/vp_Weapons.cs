// Stand-in for the UFPS asset's weapon components (third-party, not in this repository): the
// tuning values the game reads and writes on the FP weapon, its shooter and its melee attack. While
// the player attacks with the melee weapon in hand, it swings every SwingRate seconds: SwingDelay
// later, the first solid collider within DamageRange in front of it takes Damage from the player.
// Firing, recoil and animation are not simulated.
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
}

public class vp_FPWeaponShooter : vp_WeaponShooter
{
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
