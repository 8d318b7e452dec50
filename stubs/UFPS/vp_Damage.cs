// Stand-in for the UFPS asset's damage handling (third-party, not in this repository): the damage
// info, the damage handler (health; Damage lowers it and calls Die at 0; impact damage from
// collisions; Die plays the death sound, spawns the death objects and deactivates the object) and
// the FP player's handler (Die only marks the player dead, Revive restores health).
using System.Collections.Generic;
using UnityEngine;

public class vp_DamageInfo
{
    public enum DamageType { Unknown, Impact }

    public float Damage;
    public Transform Source;
    public Transform OriginalSource;
    public DamageType Type;

    public vp_DamageInfo(float damage, Transform source) : this(damage, source, DamageType.Unknown) { }
    public vp_DamageInfo(float damage, Transform source, DamageType type) { Damage = damage; Source = OriginalSource = source; Type = type; }
}

public partial class vp_DamageHandler : MonoBehaviour
{
    public float MaxHealth = 100f;
    public float CurrentHealth;
    public List<GameObject> DeathSpawnObjects = new List<GameObject>();
    public AudioClip DeathSound;
    public float ImpactDamageThreshold = 10f;
    public float ImpactDamageMultiplier;
    public AudioSource m_Audio;
    public Transform Source { get; protected set; }
    public Transform OriginalSource { get; protected set; }
    protected bool m_InstaKill;
    protected Transform Transform => transform;

    protected virtual void Awake()
    {
        CurrentHealth = MaxHealth;
        if (m_Audio == null) m_Audio = GetComponent<AudioSource>();
        Source = OriginalSource = transform;
    }

    public virtual void Damage(float damage) => Damage(new vp_DamageInfo(damage, null));

    public virtual void Damage(vp_DamageInfo damageInfo)
    {
        if (damageInfo == null || !enabled || CurrentHealth <= 0f) return;
        if (damageInfo.Source != null) Source = damageInfo.Source;
        if (damageInfo.OriginalSource != null) OriginalSource = damageInfo.OriginalSource;
        CurrentHealth = m_InstaKill ? 0f : Mathf.Min(CurrentHealth - damageInfo.Damage, MaxHealth);
        // Die runs at once when health reaches 0 in this stub. UFPS waits a random time between
        // MinDeathDelay and MaxDeathDelay first.
        if (CurrentHealth <= 0f) Die();
    }

    public virtual void Die()
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        if (m_Audio != null && DeathSound != null) m_Audio.PlayOneShot(DeathSound);
        foreach (var obj in DeathSpawnObjects)
            if (obj != null)
            {
                var spawn = (GameObject)vp_Utility.Instantiate(obj, Transform.position, Transform.rotation);
                vp_TargetEvent<Transform>.Send(spawn.transform, "SetSource", OriginalSource, vp_TargetEventOptions.DontRequireReceiver);
            }
        gameObject.SetActive(false);
    }

    protected virtual void OnCollisionEnter(Collision collision)
    {
        float impact = collision.relativeVelocity.sqrMagnitude * 0.1f;
        if (impact > ImpactDamageThreshold && ImpactDamageMultiplier > 0f)
            Damage(new vp_DamageInfo(impact * ImpactDamageMultiplier, collision.collider != null ? collision.collider.transform : null, vp_DamageInfo.DamageType.Impact));
    }
}

public class vp_FPPlayerDamageHandler : vp_DamageHandler
{
    protected bool m_Dead;

    /// <summary>
    /// Unlike UFPS, this Die starts no Dead activity on the player event handler, so code listening
    /// for that activity never hears of the death.
    /// </summary>
    public override void Die()
    {
        if (m_Dead) return;
        m_Dead = true;
        if (m_Audio != null && DeathSound != null) m_Audio.PlayOneShot(DeathSound);
    }

    public virtual void Revive()
    {
        m_Dead = false;
        CurrentHealth = MaxHealth;
    }
}
