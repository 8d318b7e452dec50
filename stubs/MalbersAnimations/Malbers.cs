// Stand-in for the MalbersAnimations asset (third-party, not in this repository; its enums and
// interfaces are the copies in src/MalbersAnimations): tags, stats with their modifier, float
// references, the animal controller with its AI control, brain and waypoints, and the material
// changer keep what is set (the changer keeps the chosen material index per slot); nothing
// animates, moves or is rendered. The game's own members of MAnimalAIControl
// and MAnimalBrain are the other halves in src/MalbersAnimations/.
using System;
using System.Collections.Generic;
using UnityEngine;
using MalbersAnimations.Scriptables;

namespace MalbersAnimations
{
    public class Tag : ScriptableObject { }

    public class Tags : MonoBehaviour, ITag
    {
        public List<Tag> tags = new List<Tag>();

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

namespace MalbersAnimations.Controller
{
    public class MAnimal : MonoBehaviour, IMDamage
    {
        public Vector3 HitDirection { get; set; }

        public void Damage() { }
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
        public Transform Target { get; private set; }

        public void SetTarget(Transform target) { Target = target; }
    }

    public partial class MAnimalBrain : MonoBehaviour
    {
        public Transform Target { get; set; }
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
