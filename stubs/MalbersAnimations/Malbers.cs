// Stand-in for the MalbersAnimations asset (third-party, not in this repository; its enums and
// interfaces are the copies in src/MalbersAnimations): tags (an enabled holder of tags is one the
// AI's look can find), stats with their modifier, float references, the animal controller, its AI
// control, brain and waypoints, and the material changer (it keeps the chosen material index per
// slot). The brain looks for an enabled holder of its tag within its sight and makes it the AI's
// target (back to the one before once it is lost); the AI control walks the animal on the flat to
// its target at its agent's speed and stops within its stopping distance; standing there, the brain
// plays the animal's attack mode every AttackInterval seconds, whose start the animal announces by
// OnModeStart (the mode's ID). A dead animal (its Health stat empty) does nothing. Nothing animates
// or is rendered. The game's own members of MAnimalAIControl and MAnimalBrain are the other halves
// in src/MalbersAnimations/.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using MalbersAnimations.Scriptables;

namespace MalbersAnimations
{
    public class Tag : ScriptableObject { }

    public class Tags : MonoBehaviour, ITag
    {
        // The enabled holders of tags in the loaded scenes.
        public static List<Tags> TagsHolders = new List<Tags>();
        public List<Tag> tags = new List<Tag>();

        void OnEnable() { TagsHolders.Add(this); }

        void OnDisable() { TagsHolders.Remove(this); }

        public bool HasTag(Tag tag) { return tags.Contains(tag); }

        public bool HasTag(int key) { return tags.Exists(t => t != null && t.GetInstanceID() == key); }
    }

    [Serializable]
    public class Stat
    {
        public string Name;
        public float MinValue, MaxValue = 100f;
        [SerializeField] float value = 100f;

        public float Value
        {
            get { return value; }
            set { this.value = Mathf.Clamp(value, MinValue, MaxValue); }
        }
    }

    public class Stats : MonoBehaviour
    {
        public List<Stat> stats = new List<Stat>();

        internal Stat Find(string name) { return stats.Find(s => s.Name == name); }
    }

    [Serializable]
    public class StatModifier
    {
        public string ID;
        public StatOption modify = StatOption.SubstractValue;
        public FloatReference Value = new FloatReference();

        public void ModifyStat(Stats stats)
        {
            if (stats == null || modify == StatOption.None) return;
            Stat stat = string.IsNullOrEmpty(ID) ? (stats.stats.Count > 0 ? stats.stats[0] : null) : stats.Find(ID);
            if (stat == null) return;
            switch (modify)
            {
                case StatOption.AddValue: stat.Value += Value.Value; break;
                case StatOption.SetValue: stat.Value = Value.Value; break;
                case StatOption.SubstractValue: stat.Value -= Value.Value; break;
                case StatOption.ModifyMaxValue: stat.MaxValue += Value.Value; break;
                case StatOption.SetMaxValue: stat.MaxValue = Value.Value; break;
                case StatOption.Reset: stat.Value = stat.MaxValue; break;
            }
        }
    }
}

namespace MalbersAnimations.Scriptables
{
    [Serializable]
    public class FloatReference
    {
        public float Value;
    }
}

namespace MalbersAnimations.Events
{
    [Serializable]
    public class IntEvent : UnityEngine.Events.UnityEvent<int> { }
}

namespace MalbersAnimations.Controller
{
    public class MAnimal : MonoBehaviour, IMDamage
    {
        public Vector3 HitDirection { get; set; }
        public Events.IntEvent OnModeStart = new Events.IntEvent();

        internal bool Dead => GetComponent<Stats>()?.Find("Health") is Stat health && health.Value <= health.MinValue;

        public void Damage() { }

        public bool Mode_Activate(int ModeID)
        {
            if (Dead) return false;
            OnModeStart.Invoke(ModeID);
            return true;
        }
    }

    public class MWayPoint : MonoBehaviour
    {
        public List<Transform> NextTargets = new List<Transform>();
    }
}

namespace MalbersAnimations.Controller.AI
{
    public partial class MAnimalAIControl : MonoBehaviour
    {
        public float StoppingDistance = 2f;
        public Transform Target { get; private set; }

        public bool HasArrived => Target != null && Flat(Target.position - transform.position).magnitude <= StoppingDistance;

        public void SetTarget(Transform target) { Target = target; }

        static Vector3 Flat(Vector3 v) { v.y = 0f; return v; }

        void Update()
        {
            var agent = GetComponent<NavMeshAgent>();
            if (Target == null || HasArrived || agent == null || !agent.enabled || GetComponent<MAnimal>().Dead) return;
            agent.SetDestination(Target.position);
            transform.position += Vector3.ClampMagnitude(Flat(Target.position - transform.position), agent.speed * Time.deltaTime);
        }
    }

    public partial class MAnimalBrain : MonoBehaviour
    {
        public Transform Target { get; set; }
        public Tag LookFor;
        public float LookRange = 15f;
        public int AttackMode = 1;
        public float AttackInterval = 2f;
        Tags m_Seen;
        Transform m_Before;
        float m_NextAttack;

        void Update()
        {
            var animal = GetComponent<MAnimal>();
            var ai = GetComponent<MAnimalAIControl>();
            if (animal.Dead) return;
            Tags seen = Tags.TagsHolders.Find(h => h != null && h.HasTag(LookFor) && Vector3.Distance(h.transform.position, transform.position) <= LookRange);
            if (seen != m_Seen)
            {
                if (m_Seen == null) m_Before = ai.Target;
                m_Seen = seen;
                Target = seen != null ? seen.transform : m_Before;
                ai.SetTarget(Target);
            }
            if (m_Seen != null && ai.HasArrived && Time.time >= m_NextAttack)
            {
                m_NextAttack = Time.time + AttackInterval;
                animal.Mode_Activate(AttackMode);
            }
        }
    }
}

namespace MalbersAnimations.Utilities
{
    public class MaterialChanger : MonoBehaviour
    {
        readonly Dictionary<int, int> current = new Dictionary<int, int>();

        public void SetMaterial(int index, int materialIndex) { current[index] = materialIndex; }

        public int CurrentMaterialIndex(int index = 0)
        {
            int materialIndex;
            return current.TryGetValue(index, out materialIndex) ? materialIndex : 0;
        }
    }
}
