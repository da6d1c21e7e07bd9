// Stand-in for the engine's player loop (internal): the live objects, the lifecycle messages found
// by reflection, the frame (FixedUpdate, Update, coroutines, Invokes, LateUpdate, end of frame with
// pending Destroys, then scene loads), Destroy, Instantiate's hierarchy clone and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        internal string name = "";
        internal int buildIndex = -1;
        internal bool loaded = true;
        internal readonly int handle = ++s_Handles;
        static int s_Handles;
    }

    internal static class Engine
    {
        internal sealed class InvokeEntry { internal MonoBehaviour owner; internal string name; internal float time, rate; }
        sealed class LoadRequest { internal string name; internal int index; internal LoadSceneMode mode; internal AsyncOperation op; }

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<Object> s_PendingDestroys = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_TimedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<LoadRequest> s_Loads = new List<LoadRequest>();
        static readonly List<LoadRequest> s_AsyncLoads = new List<LoadRequest>();
        internal static readonly List<string> s_BuildScenes = new List<string>();
        internal static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        internal static readonly List<SceneData> s_Scenes = new List<SceneData>();
        internal static SceneData s_Active = NewUntitled();
        internal static SceneData s_Ddol = new SceneData { name = "DontDestroyOnLoad" };
        static SceneData s_Loading;
        internal static bool s_InFrame, s_InEndOfFrame;

        static SceneData NewUntitled() { var s = new SceneData(); s_Scenes.Add(s); return s; }
        internal static SceneData SceneForNewObjects => s_Loading ?? s_Active;
        internal static bool IsLoading => s_Loads.Count > 0 || s_AsyncLoads.Count > 0;

        internal static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear(); s_Scripts.Clear(); s_Coroutines.Clear(); s_Invokes.Clear();
            s_PendingDestroys.Clear(); s_TimedDestroys.Clear(); s_Loads.Clear(); s_AsyncLoads.Clear();
            s_Scenes.Clear();
            s_Active = NewUntitled();
            s_Loading = null;
            s_InFrame = s_InEndOfFrame = false;
        }

        // ---- messages ---------------------------------------------------------------------
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The most-derived declarations of that name, looking through base classes (private ones too).
        static MethodInfo[] Methods(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            found = Array.Empty<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var list = new List<MethodInfo>();
                foreach (MethodInfo m in t.GetMethods(Declared))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
                if (list.Count > 0) { found = list.ToArray(); break; }
            }
            s_Methods[(type, name)] = found;
            return found;
        }

        internal static bool HasMethod(MonoBehaviour mb, string name) => Methods(mb.GetType(), name).Length > 0;

        // Calls a message on one script; exceptions are logged as the engine does. A method that
        // returns IEnumerator is started as a coroutine when startCoroutine is set.
        internal static object Call(MonoBehaviour mb, string name, bool hasArg, object arg, bool startCoroutine, out bool found)
        {
            MethodInfo pick = null;
            object[] args = null;
            MethodInfo[] ms = Methods(mb.GetType(), name);
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { pick = m; args = new[] { arg }; break; }
            }
            if (pick == null) foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) { pick = m; break; }
            if (pick == null) foreach (MethodInfo m in ms)
                {
                    Type pt = m.GetParameters()[0].ParameterType;
                    if (!hasArg) { pick = m; args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null }; break; }
                }
            found = pick != null;
            if (pick == null) return null;
            object r;
            try { r = pick.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); return null; }
            if (startCoroutine && r is IEnumerator routine && !mb.m_Destroyed) StartCoroutine(mb, routine, name);
            return r;
        }

        static void Send(Component c, string name)
        {
            if (c is MonoBehaviour mb && !mb.m_Destroyed) Call(mb, name, false, null, true, out _);
        }

        static bool SendTo(GameObject go, string name, bool hasArg, object arg)
        {
            bool any = false;
            if (go.m_Destroyed || !go.activeInHierarchy) return false;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    Call(mb, name, hasArg, arg, true, out bool found);
                    any |= found;
                }
            return any;
        }

        static void NoReceiver(GameObject go, string name, bool any, SendMessageOptions options)
        {
            if (!any && options == SendMessageOptions.RequireReceiver && go.activeInHierarchy)
                Debug.LogError("SendMessage " + name + " has no receiver!", go);
        }

        internal static void SendMessage(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options) =>
            NoReceiver(go, name, SendTo(go, name, hasArg, arg), options);

        internal static void BroadcastMessage(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options)
        {
            bool any = false;
            foreach (GameObject g in Subtree(go)) any |= SendTo(g, name, hasArg, arg);
            NoReceiver(go, name, any, options);
        }

        static List<GameObject> Subtree(GameObject go)
        {
            var r = new List<GameObject>();
            void Walk(Transform t) { r.Add(t.m_GameObject); foreach (Transform c in t.m_Children) Walk(c); }
            Walk(go.transform);
            return r;
        }

        // ---- components and activation ------------------------------------------------------
        static bool IsEnabled(Component c) => !(c is Behaviour b) || b.m_Enabled;

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.m_Destroyed || type == null) return null;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.transform is RectTransform)) return ToRectTransform(go);
                return type.IsInstanceOfType(go.transform) ? go.transform : null;
            }
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent asking for invalid type " + type.Name);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (need != null && !need.IsAbstract && go.GetComponent(need) == null) AddComponent(go, need);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb) { s_Scripts.Add(mb); SerializedDefaults(mb, type, 0); }
            if (go.activeInHierarchy) Wake(c);
            return c;
        }

        static RectTransform ToRectTransform(GameObject go)
        {
            Transform old = go.transform;
            var rt = (RectTransform)Activator.CreateInstance(typeof(RectTransform), true);
            rt.m_GameObject = go;
            rt.m_Awoken = true;
            rt.m_LocalPosition = old.m_LocalPosition; rt.m_LocalRotation = old.m_LocalRotation; rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            foreach (Transform ch in old.m_Children) { ch.m_Parent = rt; rt.m_Children.Add(ch); }
            go.m_Components[0] = rt;
            old.m_Destroyed = true;
            return rt;
        }

        // Awake once, then OnEnable when the object is active and the component enabled.
        static void Wake(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken) { c.m_Awoken = true; Send(c, "Awake"); }
            if (!c.m_EnableSent && !c.m_Destroyed && IsEnabled(c) && c.m_GameObject.activeInHierarchy)
            {
                c.m_EnableSent = true;
                Send(c, "OnEnable");
            }
        }

        static void Sleep(Component c)
        {
            if (!c.m_EnableSent) return;
            c.m_EnableSent = false;
            Send(c, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_Destroyed || b.m_GameObject == null || !b.m_Awoken) return;
            if (b.m_Enabled) Wake(b); else Sleep(b);
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (active) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Wake(c);
            }
            foreach (Transform ch in go.transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf && go.activeInHierarchy) Activate(ch.m_GameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) Sleep(c);
            StopCoroutines(co => ReferenceEquals(co.m_Owner.m_GameObject, go));
            foreach (Transform ch in go.transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf) Deactivate(ch.m_GameObject);
        }

        // ---- destroy ---------------------------------------------------------------------
        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            if (t > 0f) s_TimedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!s_PendingDestroys.Contains(obj)) s_PendingDestroys.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.Dead(obj)) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = Subtree(go);
                foreach (GameObject g in all) foreach (Component c in g.m_Components.ToArray()) Sleep(c);
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                        if (c.m_Awoken && !c.m_Destroyed && c is MonoBehaviour) Send(c, "OnDestroy");
                Transform t = go.transform;
                if ((object)t.m_Parent != null) { t.m_Parent.m_Children.Remove(t); t.m_Parent = null; }
                foreach (GameObject g in all)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) Forget(c);
                }
                s_Objects.RemoveAll(g => g.m_Destroyed);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { QueueDestroy(c, 0f); return; }
                Sleep(c);
                if (c.m_Awoken && !c.m_Destroyed) Send(c, "OnDestroy");
                Forget(c);
                c.m_GameObject?.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                s_Scripts.Remove(mb);
                StopCoroutines(co => ReferenceEquals(co.m_Owner, mb));
                s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, mb));
            }
        }

        static void ApplyDestroys()
        {
            for (int i = s_TimedDestroys.Count - 1; i >= 0; i--)
                if (s_TimedDestroys[i].Value <= Time.time)
                {
                    if (!s_PendingDestroys.Contains(s_TimedDestroys[i].Key)) s_PendingDestroys.Add(s_TimedDestroys[i].Key);
                    s_TimedDestroys.RemoveAt(i);
                }
            for (int pass = 0; pass < 100 && s_PendingDestroys.Count > 0; pass++)
            {
                Object[] now = s_PendingDestroys.ToArray();
                s_PendingDestroys.Clear();
                foreach (Object o in now) DestroyNow(o);
            }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
            if (Object.Dead(go)) return;
            if ((object)go.transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_Scene = s_Ddol;
        }

        // ---- look-ups ----------------------------------------------------------------------
        internal static List<Object> FindAll(Type type)
        {
            var r = new List<Object>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                foreach (Component c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
            }
            return r;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject go in s_Objects)
                {
                    if (go.m_Destroyed || (object)go.transform.m_Parent != null || go.name != parts[0]) continue;
                    Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
                    if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
                return null;
            }
            foreach (GameObject go in s_Objects)
                if (!go.m_Destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        // ---- coroutines and invokes ------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("Coroutine couldn't be started: the routine is null.", mb); return null; }
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!", mb);
                return null;
            }
            var co = new Coroutine(mb, routine, methodName);
            s_Coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines) if (which(c)) c.m_Done = true;
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void ResumeCoroutines(bool fixedPhase, bool endPhase)
        {
            foreach (Coroutine c in s_Coroutines.ToArray()) if (c.Ready(fixedPhase, endPhase)) c.Step();
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            if (!HasMethod(mb, name)) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.", mb); return; }
            s_Invokes.Add(new InvokeEntry { owner = mb, name = name, time = Time.time + Math.Max(0f, time), rate = rate });
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.time > Time.time || !s_Invokes.Contains(e)) continue;
                if (e.rate > 0f) e.time += e.rate;
                else s_Invokes.Remove(e);
                if (!e.owner.m_Destroyed) Call(e.owner, e.name, false, null, false, out _);
            }
        }

        // ---- the frame -------------------------------------------------------------------------
        static bool Runs(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_EnableSent && mb.m_GameObject.activeInHierarchy;

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Scripts.ToArray())
                    if (!mb.m_Started && Runs(mb)) { mb.m_Started = true; any = true; Send(mb, "Start"); }
                if (!any) return;
            }
        }

        static void RunMessage(string name)
        {
            foreach (MonoBehaviour mb in s_Scripts.ToArray())
                if (mb.m_Started && Runs(mb)) Send(mb, name);
        }

        internal static void RunFrame()
        {
            ApplyLoads(false);
            s_InFrame = true;
            try
            {
                Time.Advance();
                Input.NewFrame();
                // An async load's progress jumps to 0.9 on the first frame after it was requested,
                // whatever the scene holds. In Unity, progress grows while the scene data actually
                // loads.
                foreach (LoadRequest r in s_AsyncLoads)
                    if (Time.frameCount >= r.op.m_ReadyFrame && r.op.progress < 0.9f) r.op.progress = 0.9f;
                RunStarts();
                // FixedUpdate and the fixed-phase coroutines run exactly once per frame whenever
                // timeScale is above zero. Unity runs them zero, one or several times per frame to
                // keep pace with the fixed timestep.
                if (Time.timeScale > 0f)
                {
                    Time.AdvanceFixed();
                    Time.s_InFixed = true;
                    try { RunMessage("FixedUpdate"); ResumeCoroutines(true, false); }
                    finally { Time.s_InFixed = false; }
                }
                RunStarts();
                RunMessage("Update");
                ResumeCoroutines(false, false);
                RunInvokes();
                RunMessage("LateUpdate");
                s_InEndOfFrame = true;
                ResumeCoroutines(false, true);
                s_InEndOfFrame = false;
                ApplyDestroys();
                ApplyLoads(true);
            }
            finally { s_InFrame = s_InEndOfFrame = false; }
        }

        // ---- scenes ------------------------------------------------------------------------------
        static bool Resolve(string name, int index, out string sceneName, out int buildIndex)
        {
            sceneName = name; buildIndex = -1;
            if (name == null)
            {
                if (index >= 0 && index < s_BuildScenes.Count) { sceneName = s_BuildScenes[index]; buildIndex = index; return true; }
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            buildIndex = s_BuildScenes.IndexOf(name);
            if (buildIndex < 0) buildIndex = s_BuildScenes.FindIndex(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
            if (buildIndex >= 0) { sceneName = s_BuildScenes[buildIndex]; return true; }
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        internal static bool InBuild(string name) => name != null && s_BuildScenes.Exists(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));

        internal static AsyncOperation RequestLoad(string name, int index, LoadSceneMode mode, bool async)
        {
            if (!Resolve(name, index, out string sceneName, out int buildIndex)) return null;
            var r = new LoadRequest { name = sceneName, index = buildIndex, mode = mode };
            if (!async) { s_Loads.Add(r); return null; }
            r.op = new AsyncOperation { m_ReadyFrame = Time.frameCount + 1 };
            s_AsyncLoads.Add(r);
            return r.op;
        }

        // Outside a frame only the plain loads apply; at the end of a frame also the first async
        // load that has reached 0.9 and may activate.
        static void ApplyLoads(bool endOfFrame)
        {
            while (s_Loads.Count > 0)
            {
                LoadRequest r = s_Loads[0];
                s_Loads.RemoveAt(0);
                Load(r);
            }
            if (endOfFrame && s_AsyncLoads.Count > 0)
            {
                LoadRequest r = s_AsyncLoads[0];
                if (r.op.progress >= 0.9f && r.op.allowSceneActivation)
                {
                    s_AsyncLoads.RemoveAt(0);
                    Load(r);
                    r.op.Finish();
                }
            }
        }

        static void Load(LoadRequest r)
        {
            var data = new SceneData { name = r.name, buildIndex = r.index };
            if (r.mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in s_Objects.ToArray())
                    if (!go.m_Destroyed && (object)go.transform.m_Parent == null && go.m_Scene != s_Ddol) DestroyNow(go);
                foreach (SceneData s in s_Scenes) s.loaded = false;
                s_Scenes.Clear();
                s_Active = data;
            }
            s_Scenes.Add(data);
            // A scene's contents come only from the Action registered under its name in
            // s_Builders, and objects made during it land in this scene through s_Loading. With no
            // builder, the loaded scene stays empty, unlike Unity, which builds the scene from its
            // saved asset.
            if (s_Builders.TryGetValue(r.name, out Action build))
            {
                s_Loading = data;
                try { build(); }
                catch (Exception e) { Debug.LogException(e); }
                finally { s_Loading = null; }
            }
            foreach (MonoBehaviour mb in s_Scripts.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
                    Call(mb, "OnLevelWasLoaded", true, r.index, true, out _);
            SceneManager.RaiseSceneLoaded(new Scene(data), r.mode);
        }

        // ---- Instantiate ---------------------------------------------------------------------------
        internal static Object Clone(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 pos, Quaternion rot)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if ((object)src == null)
            {
                ConstructorInfo copy = original.GetType().GetConstructor(new[] { original.GetType() });
                Object o = copy != null ? (Object)copy.Invoke(new object[] { original }) : original.ShallowCopy();
                o.m_Destroyed = false;
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject dst = CloneTree(src, map);
            // Every field of each cloned component is copied over the freshly constructed one,
            // through CopyFields and Remap. This includes private fields without SerializeField
            // and fields marked NonSerialized. In Unity, Instantiate copies only serialized
            // fields, so the others keep the values the new instance's constructor and
            // initializers gave them.
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, sc.GetType(), map);
            dst.name = src.name + "(Clone)";
            Transform t = dst.transform, st = src.transform;
            if ((object)parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            if (hasPose) { t.position = pos; t.rotation = rot; }
            else if ((object)parent == null || worldStays) { t.position = st.position; t.rotation = st.rotation; }
            if (dst.activeInHierarchy) Activate(dst);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            Transform st = src.transform;
            var dst = new GameObject(src.name, st.GetType(), true) { tag = src.tag, layer = src.layer, hideFlags = src.hideFlags };
            dst.m_ActiveSelf = src.m_ActiveSelf;
            Transform t = dst.transform;
            t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
            if (st is RectTransform) CopyFields(st, t, st.GetType(), map);
            map[src] = dst;
            map[st] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = dst;
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                dst.m_Components.Add(n);
                if (n is MonoBehaviour mb) s_Scripts.Add(mb);
                map[c] = n;
            }
            foreach (Transform ch in st.m_Children)
            {
                Transform ct = CloneTree(ch.m_GameObject, map).transform;
                ct.m_Parent = t;
                t.m_Children.Add(ct);
            }
            return dst;
        }

        // As the engine's serializer leaves them: serialized fields that are null become "", an empty
        // array or list, or a new instance of a [Serializable] class (UnityEvent among them).
        static void SerializedDefaults(object o, Type type, int depth)
        {
            // Nested [Serializable] objects are filled in only while depth is 0 to 6, so seven
            // levels below the script. Unity's serializer goes down to ten levels.
            if (depth > 6) return;
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (f.GetValue(o) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
                    else if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && ft.IsDefined(typeof(SerializableAttribute), false) && !IsSystem(ft.Assembly) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object v = Activator.CreateInstance(ft);
                        f.SetValue(o, v);
                        SerializedDefaults(v, ft, depth + 1);
                    }
                }
        }

        static bool IsEngineBase(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!f.IsLiteral) f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        // References into the cloned hierarchy point into the copy; arrays, lists and the scripts'
        // own [Serializable] data classes are copied; anything else is shared.
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Object) return v;
            Type t = v.GetType();
            if (t.IsValueType || typeof(Delegate).IsAssignableFrom(t)) return v;
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                Array c = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = c;
                for (int i = 0; i < a.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var c = (IList)Activator.CreateInstance(t);
                map[v] = c;
                foreach (object item in (IList)v) c.Add(Remap(item, map));
                return c;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !IsSystem(t.Assembly))
            {
                object c = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = c;
                CopyFields(v, c, t, map);
                return c;
            }
            return v;
        }

        static bool IsSystem(Assembly a)
        {
            string n = a.GetName().Name;
            return n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard";
        }
    }
}
