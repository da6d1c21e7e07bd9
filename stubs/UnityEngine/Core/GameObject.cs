// Stand-in for the engine's GameObject: a named, tagged, layered holder of components with a
// Transform; activation sends OnEnable/OnDisable through the hierarchy; look-up by name;
// messages by reflection (see Engine).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal SceneData m_Scene;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform), true) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, Type transformType, bool register)
        {
            this.name = name;
            m_Scene = Engine.SceneForNewObjects;
            var t = (Transform)Activator.CreateInstance(transformType, true);
            t.m_GameObject = this;
            t.m_Awoken = true;
            m_Components.Add(t);
            if (register) Engine.s_Objects.Add(this);
        }

        public Transform transform => (Transform)m_Components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return !m_Destroyed;
            }
        }
        /// <summary>
        /// Any int is accepted here, whereas Unity only takes layers 0 to 31 and reports an error
        /// otherwise.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any tag is stored here, and null becomes "Untagged"; Unity throws when a tag is set that
        /// is not defined in the project's tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        public Scene scene => new Scene(transform.root.m_GameObject.m_Scene);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() => Cast<T>(GetComponents(typeof(T)));
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public Component[] GetComponents(Type type)
        {
            var r = new List<Component>();
            Collect(type, r);
            return r.ToArray();
        }
        void Collect(Type type, List<Component> r)
        {
            foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component[] all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var r = new List<Component>();
            CollectDown(type, includeInactive, r);
            return r.ToArray();
        }
        void CollectDown(Type type, bool includeInactive, List<Component> r)
        {
            if (!includeInactive && !activeInHierarchy) return;
            Collect(type, r);
            foreach (Transform child in transform.m_Children) child.m_GameObject.CollectDown(type, includeInactive, r);
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public Component GetComponentInParent(Type type)
        {
            Component[] all = GetComponentsInParent(type, false);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive) => Cast<T>(GetComponentsInParent(typeof(T), includeInactive));
        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            var r = new List<Component>();
            for (Transform t = transform; (object)t != null; t = t.m_Parent)
                if (includeInactive || t.m_GameObject.activeInHierarchy) t.m_GameObject.Collect(type, r);
            return r.ToArray();
        }

        static T[] Cast<T>(Component[] all)
        {
            var r = new T[all.Length];
            for (int i = 0; i < all.Length; i++) r[i] = (T)(object)all[i];
            return r;
        }

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, false, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, true, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, true, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => Engine.SendMessage(this, methodName, false, null, options);
        public void BroadcastMessage(string methodName) => Engine.BroadcastMessage(this, methodName, false, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => Engine.BroadcastMessage(this, methodName, true, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) => Engine.BroadcastMessage(this, methodName, true, parameter, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Engine.BroadcastMessage(this, methodName, false, null, options);

        /// <summary>
        /// Tag look-ups are absent here: this stub has no FindWithTag, FindGameObjectsWithTag or
        /// CompareTag, all of which Unity's GameObject has.
        /// </summary>
        public static GameObject Find(string name) => Engine.FindGameObject(name);
    }
}
