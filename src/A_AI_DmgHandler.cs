/*
 * Applies impact damage to an arena enemy and runs its death, on top of the UFPS damage handler it
 * extends. OnCollisionEnter filters out harmless contacts, turns relative speed into damage and
 * scales it by the player's vehicle speed for car hits. Fatal car hits can throw the body with a
 * random impulse and count a kill. Die runs once: it strips the AI's trigger, tags, waypoint and
 * rigidbody, then DieFinish waits half a second. DieFinish then snaps the body to the ground and,
 * if a reward drops, plays the death sound, spawns death objects and deactivates the enemy.
 */
using System.Collections;
using MalbersAnimations;
using UnityEngine;

public class A_AI_DmgHandler : vp_DamageHandler
{
    /// <summary>
    /// Paired AI: it receives the tags in Awake, its teardown runs in Die, and it receives hit
    /// reactions.
    /// </summary>
    public A_Game.A_AI_Base AI;

    /// <summary>
    /// Destroyed on death, so vehicles stop meeting this enemy's trigger.
    /// </summary>
    public Collider Ai_Car_Trigger;

    public Tags AI_Tags;

    /// <summary>
    /// Guards Die so the teardown and coroutine start only once, even when several hits land.
    /// </summary>
    private bool dieDone;

    protected override void Awake()
    {
        itsAI = true;
        FromAI_dmgHander = this;
        // Gives the AI the same Tags component before base.Awake runs; Die later destroys it.
        AI.AI_Tags = AI_Tags;
        base.Awake();
    }

    /// <summary>
    /// A hit from the player's weapon counts for the player: the AI's hit and, when it is fatal,
    /// its kill (skill up, quests, collectibles and reward).
    /// </summary>
    public override void Damage(vp_DamageInfo damageInfo)
    {
        if (damageInfo != null && damageInfo.OriginalSource != null && damageInfo.OriginalSource.CompareTag(RenroRix_tool_vars.TAG_Player) && CurrentHealth > 0f)
        {
            AI._fromPlayerHit = true;
            if (CurrentHealth - damageInfo.Damage <= 0f) AI._fromPlayerKill = true;
        }
        base.Damage(damageInfo);
    }

    public override void Die()
    {
        if (dieDone) return;
        dieDone = true;

        _die = true;

        if (Ai_Car_Trigger != null)
            vp_Utility.Destroy(Ai_Car_Trigger.gameObject);
        
        if (AI_Tags != null)
            vp_Utility.Destroy(AI_Tags);

        if (AI._waypoint != null && AI._waypoint.gameObject != null)
            vp_Utility.Destroy(AI._waypoint.gameObject);
        
        // The rigidbody goes before AI.SetDie, so the body no longer reacts to physics after
        // death.
        vp_Utility.Destroy(AI._rb);
        
        AI.SetDie();

        StartCoroutine(DieFinish());
    }

    /// <summary>
    /// Runs after Die has removed the rigidbody and the AI is set dead.
    /// </summary>
    private IEnumerator DieFinish()
    {
        yield return RenroRix_tool_vars.WAIT_0_5_SEC;

        if (RenroRix_tool_vars.GetCore() != null)
        {
            // Casts down from 5 units above the enemy so a body slightly sunk into the ground
            // still finds the surface.
            if (Physics.Raycast(gameObject.transform.position + Vector3.up * 5.0f, -Vector3.up, out RaycastHit hit,
                float.PositiveInfinity, RenroRix_tool_vars.GetCore().GAME_SETUP.snapToGroundLayerMask))
            {
                gameObject.transform.position = hit.point;
                var rot = Quaternion.FromToRotation(Vector3.up, hit.normal);
                // Runs once with a factor of 10 × deltaTime, about 0.17 at 60 fps, so the body
                // tilts only part of the way toward the surface normal.
                gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, rot * gameObject.transform.rotation, 10f * Time.deltaTime);
            }
        }

        // When RewardDrop returns false, the sound, spawns and deactivation are all skipped.
        if (AI.RewardDrop())
        {
            if (m_Audio != null && DeathSound != null)
            {
                m_Audio.pitch = Time.timeScale;
                m_Audio.PlayOneShot(DeathSound);
            }

            foreach (var obj in DeathSpawnObjects)
            {
                if (obj != null)
                {
                    // Spawned 1 unit above the enemy; each spawn is told the original damage
                    // source, and none is required to handle it.
                    var spwn = (GameObject) vp_Utility.Instantiate(obj, Transform.position + Vector3.up * 1.0f,
                        Transform.rotation);
                    if (Source != null && spwn != null)
                        vp_TargetEvent<Transform>.Send(spwn.transform, "SetSource", OriginalSource,
                            vp_TargetEventOptions.DontRequireReceiver);
                }
            }

            if (ME_ROOT != null && _updateWhenOffscreenAfterDie)
            {
                var meshes = ME_ROOT.transform.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (var mesh in meshes)
                {
                    mesh.updateWhenOffscreen = true;
                }
            }

            gameObject.SetActive(false);
        }
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        if (_debug)
        {

            Debug.Log("DMG from: " + collision.gameObject.name + " TO: " + gameObject.name);
            Debug.Log(collision.gameObject.tag + " " + collision.gameObject.layer);

            Debug.Log("----------");
        }

        // Contacts with these tags, the water layer or untagged objects never deal damage.
        if (collision.gameObject.CompareTag(RenroRix_tool_vars.TAG_DontHitEnemy)) return;
        if (collision.gameObject.CompareTag(RenroRix_tool_vars.TAG_Terrain)) return;
        if (collision.gameObject.CompareTag(RenroRix_tool_vars.TAG_Enemy)) return;
        if (collision.gameObject.CompareTag(RenroRix_tool_vars.TAG_Road)) return;
        if (collision.gameObject.CompareTag(RenroRix_tool_vars.TAG_Untagged)) return;
        if (collision.gameObject.layer == RenroRix_tool_vars.LAYER_Water) return;
        if (collision.gameObject.CompareTag(RenroRix_tool_vars.TAG_Water)) return;

        // Squared relative speed × 0.1: a 10 m/s hit gives 100 × 0.1 = 10. It must exceed
        // ImpactDamageThreshold, or the damage is 0.
        float velocity = collision.relativeVelocity.sqrMagnitude * 0.1f;
        var damage = velocity > ImpactDamageThreshold ? velocity * ImpactDamageMultiplier : 0;

        if (_debug)
        {
            Debug.Log("DMG from: " + collision.gameObject.name + " TO: " + gameObject.name + " Damage: " + damage + " // Force:" + velocity + " " + ImpactDamageMultiplier);
        }

        if (damage <= 0) return;

        if (collision.gameObject.layer == RenroRix_tool_vars.LAYER_Car)
        {
            if (_debug)
            {
                Debug.Log("A - DMG FROM CAR");
            }

            // While the current vehicle moves, car damage becomes velocity × speed (at least ×1),
            // replacing the multiplier: 10 × 30 = 300.
            if (RenroRix_tool_vars.GetCore().CurVehicle != null && RenroRix_tool_vars.GetCore().CurVehicle._controller.speed > 0)
                damage = velocity * Mathf.Max(1.0f, RenroRix_tool_vars.GetCore().CurVehicle._controller.speed);
        }

        // Movable or interactable objects only trigger a hit reaction and apply no damage.
        if (collision.gameObject.layer == RenroRix_tool_vars.LAYER_MovableObject || collision.gameObject.CompareTag(RenroRix_tool_vars.TAG_Interact))
        {
            AI.GetHit();
            return;
        }
        
        if (collision.gameObject.layer != RenroRix_tool_vars.LAYER_Car)
        {
            // This log is written whether or not _debug is on.
            Debug.Log("ENEMY - GET DMG from: " + collision.gameObject.name + " (TAG:" + collision.gameObject.tag + " LAYER:" + 
                           collision.gameObject.layer + ") TO: " + gameObject.name + " Damage: " + damage + " // Force:" + velocity + " " + ImpactDamageMultiplier);
        }

        if (collision.gameObject.layer == RenroRix_tool_vars.LAYER_Car)
        {
            if (_debug)
            {
                Debug.Log("B - DMG FROM CAR");
            }

            if (_debug) Debug.Log("ENEMY - GET DMG from CAR: " + collision.gameObject.name + " (TAG:" + collision.gameObject.tag + " LAYER:" + 
                                  collision.gameObject.layer + ") TO: " + gameObject.name + " Damage: " + damage + " // Force:" + velocity + " " + ImpactDamageMultiplier);

            // Only fatal car hits reach this branch; non-fatal hits play the hit reaction and
            // still take damage below.
            if (CurrentHealth - damage <= 0)
            {
                if (RenroRix_tool_vars.GetCore().CurVehicle != null)
                {
                    if (collision.gameObject.CompareTag(RenroRix_tool_vars.TAG_VehiclePlayer))
                    {
                        RenroRix_tool_vars.GetCore().GAME_COLLECTIBLES_LIST.UpdateCollectibles(A_Game._collectibles.Kill_WithCar, 1.0f);
                        AI._fromPlayerKill = true;
                    }
                    
                    // Above speed 10 the agent is switched off and the body is thrown. At 10 or
                    // below, or with no current vehicle, m_InstaKill is set instead.
                    if (RenroRix_tool_vars.GetCore().CurVehicle._controller.speed > 10f)
                    {
                        AI._agent.enabled = false;

                        // Caps the impulse: damage above 200 drops to 100, then each axis gets
                        // 0.5–2 times that.
                        var force = damage > 200 ? 100 : damage;

                        AI._rb.AddForce(
                            Random.Range(0.5f, 2.0f) * force, 
                            Random.Range(0.5f, 2.0f) * force,
                            Random.Range(0.5f, 2.0f) * force,
                            ForceMode.Impulse);

                        AI.SetSkillUpHit();
                        AI.PlayAudio(AI.DMGSounds);
                    }
                    else m_InstaKill = true;
                }
                else m_InstaKill = true;
            }
            else AI.GetHit();
        }
        else AI.GetHit();

        // Every path that passed the filters ends here, including car damage.
        Damage(new vp_DamageInfo(damage, collision.collider.transform,
            vp_DamageInfo.DamageType.Impact), null);
    }

}
