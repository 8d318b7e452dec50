// The game's own half of vp_DamageHandler (the stock half stands in stubs/UFPS): the members the game
// added. itsAI/FromAI_dmgHander link the handler to the arena enemy's A_AI_DmgHandler, _die marks
// the enemy dead (further damage is ignored), ME_ROOT and _updateWhenOffscreenAfterDie are read when
// the body is left behind, _debug turns on hit logs. Damage(info, from) is the game's entry for a
// hit; DamageFinalToDie finishes a handler whose AI has no health left.
using UnityEngine;

public partial class vp_DamageHandler
{
    [Header("Game")]
    public bool itsAI;
    public A_AI_DmgHandler FromAI_dmgHander;
    public bool _die;
    public GameObject ME_ROOT;
    public bool _updateWhenOffscreenAfterDie;
    public bool _debug;

    public virtual void Damage(vp_DamageInfo damageInfo, Object _from)
    {
        if (_die) return;
        Damage(damageInfo);
    }

    public void DamageFinalToDie()
    {
        CurrentHealth = 0f;
        if (!_die) Die();
    }
}
