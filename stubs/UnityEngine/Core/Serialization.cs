// Stand-in for UnityEngine's serializer as Instantiate uses it (engine, not rebuilt): which fields
// are serialized (public or [SerializeField], not [NonSerialized]/static/readonly, of a serializable
// type) and the copy of a GameObject hierarchy, a component or a ScriptableObject through them.
// References into the copied hierarchy point at the clones; other objects are kept; lists and arrays
// are new containers; [Serializable] classes are new instances; other fields keep their defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialized
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> typeCache = new Dictionary<Type, bool>();

        internal static bool IsEngineType(Type t) => t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine."));
        static bool IsCoreBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
            || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(ScriptableObject) || t == typeof(object);

        // The fields the serializer keeps for an object of type t. Engine stand-in types keep all their
        // state but [NonSerialized] fields and delegates (their state is native in the engine).
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var r)) return r;
            var l = new List<FieldInfo>();
            for (Type t = type; t != null && !IsCoreBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (IsEngineType(t)) { if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) l.Add(f); continue; }
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (IsSerializableType(f.FieldType, true)) l.Add(f);
                }
            return fieldCache[type] = l.ToArray();
        }

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static bool IsSerializableType(Type t, bool allowCollections)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return allowCollections && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            if (IsList(t)) return allowCollections && IsSerializableType(t.GetGenericArguments()[0], false);
            return IsPlain(t);
        }

        // A [Serializable] class or struct (or any engine value type).
        internal static bool IsPlain(Type t)
        {
            if (typeCache.TryGetValue(t, out bool b)) return b;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsPointer || t.IsByRef || t.ContainsGenericParameters
                || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsArray)
                b = false;
            else if (t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."))) b = false;
            else if (IsEngineType(t) && t.IsValueType) b = true;
            else b = t.IsSerializable;
            return typeCache[t] = b;
        }

        // Unity gives a serialized field that holds null (string, list, array, [Serializable] class) a value.
        internal static object DefaultFor(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return t.GetArrayRank() == 1 ? Array.CreateInstance(t.GetElementType(), 0) : null;
            if (IsList(t)) return Activator.CreateInstance(t);
            if (!t.IsValueType && IsPlain(t) && depth < 10)
            {
                object o = Life.NewInstance(t);
                if (!IsEngineType(t))
                    foreach (FieldInfo f in Fields(t))
                        if (f.GetValue(o) == null) f.SetValue(o, DefaultFor(f.FieldType, depth + 1));
                return o;
            }
            return null;
        }

        // ---- copy ----
        internal static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth, bool fillNulls)
        {
            if (v == null) return fillNulls ? DefaultFor(declared, depth) : null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (depth > 10) return null;
            if (t.IsArray)
            {
                var a = (Array)v;
                if (a.Rank != 1) return v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1, false), i);
                return n;
            }
            if (IsList(t))
            {
                var n = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object e in (IList)v) n.Add(CopyValue(e, et, map, depth + 1, false));
                return n;
            }
            if (t.IsValueType)
            {
                if (IsEngineType(t) || !IsPlain(t)) return v;
                object box = System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(v);
                CopyFields(v, box, t, map, depth + 1);
                return box;
            }
            // A plain class value is copied as its runtime type, so a [Serializable] subclass
            // instance held in a field declared as its base class stays that subclass in the
            // clone. Unity serializes such a field by its declared type, so its clone gets a
            // base-class instance without the subclass's fields.
            if (!IsPlain(t)) return v;
            object c = Life.NewInstance(t);
            CopyFields(v, c, t, map, depth + 1);
            return c;
        }

        internal static void CopyFields(object from, object to, Type t, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(t))
            {
                bool engine = IsEngineType(f.DeclaringType);
                object val = f.GetValue(from);
                if (engine && val != null && !(val is Object) && !IsSerializableType(val.GetType(), true)) { f.SetValue(to, val); continue; }
                f.SetValue(to, CopyValue(val, f.FieldType, map, depth, !engine));
            }
        }
    }

    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            switch (original)
            {
                case GameObject go: return CloneTree(go, parent, worldSpace, pos, rot, null);
                case Component c:
                    Component result = null;
                    CloneTree(c.m_GameObject, parent, worldSpace, pos, rot, map => result = (Component)map[c]);
                    return result;
                case ScriptableObject so:
                    var copy = (ScriptableObject)Life.NewInstance(so.GetType());
                    copy.m_NoNative = false;
                    Serialized.CopyFields(so, copy, so.GetType(), new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
                    copy.name = so.name + "(Clone)";
                    ScriptableObject.Register(copy);
                    return copy;
                default:
                    Object o = original.ShallowCopy();
                    o.name = original.name + "(Clone)";
                    return o;
            }
        }

        static GameObject CloneTree(GameObject src, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot, Action<Dictionary<Object, Object>> pick)
        {
            bool opened = Life.BeginBatch();
            try
            {
                var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
                var pairs = new List<(Component from, Component to)>();
                GameObject root = CopyObject(src, null, map, pairs);
                root.name = src.name + "(Clone)";
                Transform rt = root.m_Transform, st = src.m_Transform;
                if (parent != null) rt.SetParent(parent, false);
                if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
                else if (parent == null || worldSpace) { rt.position = st.position; rt.rotation = st.rotation; }
                foreach (var (from, to) in pairs)
                {
                    Serialized.CopyFields(from, to, from.GetType(), map, 0);
                    if (from is Behaviour bf) ((Behaviour)to).m_Enabled = bf.m_Enabled;
                }
                pick?.Invoke(map);
                return root;
            }
            finally { Life.EndBatch(opened); }
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            Transform st = src.m_Transform;
            if (st.GetType() != typeof(Transform)) go.AddComponent(st.GetType());
            Transform t = go.m_Transform;
            if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            go.m_ActiveH = go.m_ActiveSelf && (parent == null || parent.gameObject.m_ActiveH);
            map[st] = t;
            if (st.GetType() != typeof(Transform)) pairs.Add((st, t));
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = Life.Attach(go, c.GetType(), 2);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform ch in st.m_Children.ToArray())
                if (!ch.m_Destroyed) CopyObject(ch.gameObject, t, map, pairs);
            return go;
        }
    }
}
