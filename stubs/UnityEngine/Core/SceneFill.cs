// Stand-in for what UnityEngine's scene deserializer leaves in a script's serialized fields (engine,
// not rebuilt; no scene files exist here). A reference that the scene does not set stays null: a
// GameObject, a component of the engine or of the game, an asset (a ScriptableObject). What is a value
// gets its blank form: a list or array becomes empty, a string "", a [Serializable] class a new
// instance (filled the same way), a listed [Serializable] element is filled like a field, art (Sprite,
// AudioClip, Material, ...) a blank placeholder. The fill creates no component. A scene builder may
// name the game's types of which its scene holds one (Link): a null field of such a type points at
// that one object when the scene holds exactly one. Engine stand-in components are left as they are.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class SceneFill
    {
        public static bool Enabled { get; set; } = true;
        const int MaxDepth = 7;

        // Set by a scene builder: the component types whose one object in its scene the scene's fields
        // of that type point at. Fields of other component types stay null.
        public static HashSet<Type> Link { get; set; }

        // A prefab-like GameObject: in no scene, never sent messages; Instantiate makes live copies of it.
        public static GameObject Prefab(string name) => new GameObject(name, true);

        public static void Fill(Component c)
        {
            if (!Enabled || Object.IsNull(c)) return;
            bool opened = Life.BeginBatch();
            try { FillInternal(c); }
            finally { Life.EndBatch(opened); }
        }

        internal static void ResetCaches() { Link = null; }

        internal static void FillInternal(Component c)
        {
            if (!Enabled || c.m_GameObject == null) return;
            var ctx = new Ctx { Asset = c.m_GameObject.IsAsset, Scene = c.m_GameObject.m_Transform.root.gameObject.m_Scene };
            try { FillObject(c, c.GetType(), ctx, 0); }
            catch (Exception e) { EngineLoop.Report(e); }
        }

        sealed class Ctx { public bool Asset; public SceneData Scene; }

        static void FillObject(object target, Type type, Ctx ctx, int depth)
        {
            foreach (FieldInfo f in Serialized.Fields(type))
            {
                if (Serialized.IsEngineType(f.DeclaringType)) continue;
                object v = f.GetValue(target);
                Type ft = f.FieldType;
                if (v == null)
                {
                    // A snapshot that a script lists belongs to the mixer the same script holds (named as its field).
                    v = ft == typeof(Audio.AudioMixerSnapshot) && MixerOf(target) is Audio.AudioMixer m ? m.FindSnapshot(f.Name) : Make(ft, ctx, depth);
                    if (v != null) f.SetValue(target, v);
                }
                else if (v is System.Collections.IList list && depth < MaxDepth)
                {
                    // Elements that a scene lists are filled the same way as the fields that hold them.
                    foreach (object e in list)
                        if (e != null && !(e is Object) && !e.GetType().IsValueType && Serialized.IsPlain(e.GetType()) && !Serialized.IsEngineType(e.GetType()))
                            FillObject(e, e.GetType(), ctx, depth + 1);
                }
                else if (!(v is Object) && Serialized.IsPlain(v.GetType()) && !Serialized.IsEngineType(v.GetType()) && depth < MaxDepth)
                {
                    if (v.GetType().IsValueType)
                    {
                        object box = System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(v);
                        FillObject(box, v.GetType(), ctx, depth + 1);
                        f.SetValue(target, box);
                    }
                    else FillObject(v, v.GetType(), ctx, depth + 1);
                }
            }
        }

        static Audio.AudioMixer MixerOf(object target)
        {
            foreach (FieldInfo f in Serialized.Fields(target.GetType()))
                if (f.FieldType == typeof(Audio.AudioMixer) && f.GetValue(target) is Audio.AudioMixer m) return m;
            return null;
        }

        static object Make(Type t, Ctx ctx, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray || Serialized.IsList(t)) return Serialized.DefaultFor(t, 0);
            if (t == typeof(GameObject)) return null;
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t.IsInterface || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || typeof(ScriptableObject).IsAssignableFrom(t)) return null;
                if (typeof(Component).IsAssignableFrom(t)) return MakeComponent(t, ctx);
                var art = (Object)Life.NewInstance(t);
                art.m_NoNative = false;
                return art;
            }
            if (!t.IsValueType && Serialized.IsPlain(t) && depth < MaxDepth)
            {
                object o = Life.NewInstance(t);
                if (!Serialized.IsEngineType(t)) FillObject(o, t, ctx, depth + 1);
                return o;
            }
            return null;
        }

        static Component MakeComponent(Type t, Ctx ctx)
        {
            if (ctx.Asset || Link == null || !Link.Contains(t)) return null;
            Component one = null;
            foreach (Object o in Life.FindAll(t, true))
            {
                var c = (Component)o;
                if (c.m_GameObject.m_Transform.root.gameObject.m_Scene != ctx.Scene) continue;
                if (one != null) return null;
                one = c;
            }
            return one;
        }

    }
}
