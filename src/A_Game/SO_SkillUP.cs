/*
 * Asset pairing one skill with a float skill-up amount.
 */
using UnityEngine;

namespace A_Game
{
    [CreateAssetMenu (fileName = "SU_", menuName = "GAME Scriptable Objects/SkillUp", order = 1)]
    public class SO_SkillUp : ScriptableObject
    {
        public _skills _skill;
        public float _skillUp;
    }
}
