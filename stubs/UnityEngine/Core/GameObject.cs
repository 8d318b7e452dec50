// Stand-in for UnityEngine's GameObject (engine, not rebuilt): name/tag/layer, active state with the
// OnEnable/OnDisable/Awake messages it triggers, its component list (GetComponent*, AddComponent),
// SendMessage by method name, Find by name or path and by tag, and the scene it belongs to.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_ActiveH = true;     // active in hierarchy (cached)
        internal bool m_Asset;              // a prefab-like root: in no scene, never active in hierarchy
        internal SceneData m_Scene;
        string m_Name;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            if (components != null) foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            m_Name = name ?? "";
            m_Asset = asset;
            m_ActiveH = !asset;
            m_Transform = (Transform)Life.NewComponent(typeof(Transform));
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) { m_Scene = SceneManager.SceneForNewObjects(); Life.AllGameObjects.Add(this); }
        }

        internal override string GetName() => m_Name;
        internal override void SetName(string v) => m_Name = v ?? "";

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is stored as the tag in this stub, unlike Unity, whose tag setter throws for
        /// a tag that is not defined in the tag manager; CompareTag below also just compares
        /// strings, where Unity logs an error for an undefined tag.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is accepted as the layer here, while Unity logs an error for a layer outside the
        /// range 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public bool CompareTag(string tag) => this.tag == tag;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveH;
        public bool isStatic { get; set; }
        public Scene scene { get { var r = m_Transform.root.gameObject; return new Scene(r.m_Asset ? null : r.m_Scene); } }

        internal bool IsAsset => m_Transform.root.gameObject.m_Asset;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Life.RefreshActive(this);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Life.AddComponent(this, componentType);

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t && !c.m_Destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_Components) if (c is T t && !c.m_Destroyed) results.Add(t);
        }
        public Component[] GetComponents(Type type)
        {
            var l = new List<Component>();
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) l.Add(c);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l, true);
            return l.Count > 0 ? l[0] : default;
        }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            foreach (Component c in GetComponentsInChildren<Component>(includeInactive)) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l, false);
            return l.ToArray();
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            Collect(this, includeInactive, results, false);
        }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>();
            foreach (Component c in GetComponentsInChildren<Component>(includeInactive)) if (type.IsInstanceOfType(c)) l.Add(c);
            return l.ToArray();
        }

        static bool Collect<T>(GameObject go, bool includeInactive, List<T> into, bool firstOnly)
        {
            if (!includeInactive && !go.m_ActiveH) return false;
            foreach (Component c in go.m_Components)
                if (c is T t && !c.m_Destroyed) { into.Add(t); if (firstOnly) return true; }
            foreach (Transform ch in go.m_Transform.m_Children.ToArray())
                if (Collect(ch.gameObject, includeInactive, into, firstOnly) && firstOnly) return true;
            return false;
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.gameObject.m_ActiveH) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (t.gameObject.m_ActiveH) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || t.gameObject.m_ActiveH) l.AddRange(t.gameObject.GetComponents<T>());
            return l.ToArray();
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.SendToObject(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent) any |= Messages.SendToObject(t.gameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = Broadcast(this, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        static bool Broadcast(GameObject go, string m, object p)
        {
            bool any = Messages.SendToObject(go, m, p);
            foreach (Transform ch in go.m_Transform.m_Children.ToArray()) any |= Broadcast(ch.gameObject, m, p);
            return any;
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rootOnly = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Life.AllGameObjects)
            {
                if (go.m_Destroyed || !go.m_ActiveH || go.name != parts[0] || go.IsAsset) continue;
                if (rootOnly && go.m_Transform.m_Parent != null) continue;
                if (parts.Length == 1) return go;
                Transform t = go.m_Transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.m_ActiveH) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined finds nothing here and gives null, unlike Unity, which throws
        /// a UnityException for an undefined tag; FindGameObjectsWithTag below differs in the same
        /// way and gives an empty array.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Life.AllGameObjects)
                if (!go.m_Destroyed && go.m_ActiveH && go.tag == tag && !go.IsAsset) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (GameObject go in Life.AllGameObjects)
                if (!go.m_Destroyed && go.m_ActiveH && go.tag == tag && !go.IsAsset) l.Add(go);
            return l.ToArray();
        }
    }
}
