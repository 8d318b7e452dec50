// Stand-in for the UFPS asset's weapon components (third-party, not in this repository): the
// tuning values the game reads and writes on the FP weapon, its shooter and its melee attack.
// Firing, recoil and animation are not simulated.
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
}
