// Stand-in for the engine's Object: identity and names; == and bool treat a destroyed object as null;
// Destroy (applied at the end of the frame), Instantiate (clones a hierarchy, see Engine.Clone),
// DontDestroyOnLoad and the FindObjectOfType look-ups over the live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        static int s_NextId;
        /// <summary>
        /// Unity exposes this id through GetInstanceID(), which this stub does not have.
        /// </summary>
        internal int m_InstanceId = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value ?? "";
        public HideFlags hideFlags { get; set; }

        internal static bool Dead(Object o) => (object)o == null || o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_Destroyed;
        public override int GetHashCode() => m_InstanceId;
        public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

        internal Object ShallowCopy() { var c = (Object)MemberwiseClone(); c.m_InstanceId = ++s_NextId; return c; }

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (!Dead(obj)) Engine.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!Dead(obj)) Engine.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored; Unity refuses to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);

        public static Object Instantiate(Object original) => Engine.Clone(original, null, false, false, default, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, null, false, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Engine.Clone(original, parent, false, true, position, rotation);
        public static Object Instantiate(Object original, Transform parent) => Engine.Clone(original, parent, false, false, default, default);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Engine.Clone(original, parent, instantiateInWorldSpace, false, default, default);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var all = Engine.FindAll(typeof(T));
            var r = new T[all.Count];
            for (int i = 0; i < r.Length; i++) r[i] = (T)all[i];
            return r;
        }
        public static Object FindObjectOfType(Type type) { var all = Engine.FindAll(type); return all.Count > 0 ? all[0] : null; }
        public static Object[] FindObjectsOfType(Type type) => Engine.FindAll(type).ToArray();
    }
}
