// Stand-in for the Unity engine: GameObject, its components, active state, tags, layers and lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NoClone] internal readonly List<Component> m_Components = new List<Component>();
        [NoClone] internal Transform m_Transform;
        [NoClone] internal bool m_DontDestroyOnLoad;
        /// <summary>Stand-in only: an asset (a prefab) lives outside the scene and gets no messages.</summary>
        [NoClone] internal bool m_IsAsset;
        internal bool m_ActiveSelf = true;
        string m_Tag = "Untagged";
        int m_Layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset, Transform transform = null)
        {
            this.name = name;
            m_IsAsset = asset;
            m_Transform = transform ?? new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.Register(this);
        }

        /// <summary>Stand-in only: a prefab asset, kept out of the scene (no messages, not found by Find).</summary>
        public static GameObject CreateAsset(string name)
        {
            return new GameObject(name, true);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is stored as the tag in this stub and any int as the layer, unlike Unity,
        /// which throws when the tag is not defined in the project and logs an error when the layer
        /// is outside 0 to 31.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }

        public int layer { get { return m_Layer; } set { m_Layer = value; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset || !m_ActiveSelf) return false;
                var p = m_Transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            var before = activeInHierarchy;
            m_ActiveSelf = value;
            var after = activeInHierarchy;
            if (before != after) EngineLoop.ActiveChanged(this, after);
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                // A RectTransform replaces the plain Transform, as in the engine.
                var rt = (Transform)Activator.CreateInstance(type, true);
                m_Transform.CopyTo(rt);
                rt.m_GameObject = this;
                m_Components[m_Components.IndexOf(m_Transform)] = rt;
                m_Transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            }
            EngineLoop.ComponentAdded(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            return m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var result = new List<Component>();
            Collect(this, type, includeInactive, result);
            return result.ToArray();
        }

        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset) return;
            if (!includeInactive && !go.m_ActiveSelf) return;
            result.AddRange(go.GetComponents(type));
            foreach (var child in go.m_Transform.m_Children.ToArray()) Collect(child.gameObject, type, includeInactive, result);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public Component GetComponentInParent(Type type)
        {
            for (var t = m_Transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        /// <summary>
        /// This stub ignores includeInactive and collects from every object up the parent chain, so
        /// components on inactive GameObjects are returned as well, unlike Unity, which by default
        /// leaves out inactive GameObjects.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (var t = m_Transform; t != null; t = t.parent) result.AddRange(t.gameObject.GetComponents<T>());
            return result.ToArray();
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var root in EngineLoop.LiveObjects().Where(g => g.transform.parent == null && g.activeInHierarchy && g.name == parts[0]))
                {
                    var t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return root;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return EngineLoop.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineLoop.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.CompareTag(tag));
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.LiveObjects().Where(g => g.activeInHierarchy && g.CompareTag(tag)).ToArray();
        }
    }
}
