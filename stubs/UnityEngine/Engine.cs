// Stand-in for the Unity player loop: runs the scripts headless, frame by frame, in Unity's order
// (Awake/OnEnable on activation, Start before the first Update, FixedUpdate, Update, Invoke, coroutines,
// LateUpdate, OnGUI, end of frame, deferred Destroy). Not part of Unity's API: the example and the tests
// drive it through RunFrame, RegisterScene and CreatePrefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Action m_Complete;
        internal int m_DueFrame;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Only 0 or 1 here, while Unity reports fractional progress while a load runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal object m_Wait;
        internal float m_WaitUntil;
        internal int m_YieldFrame;
        internal bool m_Done;
    }

    public static class Engine
    {
        class Invocation { public MonoBehaviour Target; public string Method; public float Due; }
        class Scene { public string Name; public Action<GameObject> Build; }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<Object> s_ToDestroy = new List<Object>();
        static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        static readonly Dictionary<int, Scene> s_Scenes = new Dictionary<int, Scene>();
        static readonly List<Action> s_Posted = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static int s_Loading;
        static float s_FixedAccumulator;

        public static int FrameCount { get; private set; }

        #region frames

        /// <summary>Runs one frame of <paramref name="deltaTime"/> seconds of real time.</summary>
        public static void RunFrame(float deltaTime)
        {
            FrameCount++;
            Time.Advance(deltaTime);

            List<Action> posted = s_Posted.ToList();
            s_Posted.Clear();
            foreach (Action a in posted) Guard(a);

            foreach (AsyncOperation op in s_Operations.Where(o => o.m_DueFrame <= FrameCount).ToList())
            {
                s_Operations.Remove(op);
                op.m_Complete?.Invoke();
                op.isDone = true;
            }

            CallStarts();
            // This runs at most five FixedUpdates a frame and drops any backlog over one step,
            // while Unity bounds catch-up through Time.maximumDeltaTime. A 0.05 s frame gives two
            // steps and keeps 0.01 s. A 0.2 s frame gives five steps, and the 0.1 s left over is
            // reset to 0.
            if (Time.fixedDeltaTime > 0f)
            {
                s_FixedAccumulator += Time.deltaTime;
                for (int i = 0; s_FixedAccumulator >= Time.fixedDeltaTime && i < 5; i++)
                {
                    s_FixedAccumulator -= Time.fixedDeltaTime;
                    Broadcast("FixedUpdate");
                }
                if (s_FixedAccumulator > Time.fixedDeltaTime) s_FixedAccumulator = 0f;
            }
            Broadcast("Update");
            RunInvokes();
            StepCoroutines(false);
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            StepCoroutines(true);
            Input.EndFrame();

            foreach (Object d in s_ToDestroy.ToList())
            {
                s_ToDestroy.Remove(d);
                DestroyNow(d);
            }
        }

        /// <summary>Runs an action at the start of the next frame (used by the backend stand-in to answer later).</summary>
        public static void Post(Action action) { s_Posted.Add(action); }

        static void CallStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> pending = Behaviours().Where(b => !b.m_Started && b.m_Awoken && b.m_Enabled && b.gameObject.activeInHierarchy).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour b in pending)
                {
                    if (b.m_Destroyed || b.m_Started) continue;
                    b.m_Started = true;
                    object r = CallMessage(b, "Start");
                    if (r is IEnumerator e) StartCoroutine(b, e);
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours().ToList())
            {
                if (!b.m_Destroyed && b.m_Started && b.m_Enabled && b.gameObject.activeInHierarchy) CallMessage(b, message);
            }
        }

        /// <summary>Sends an application message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit) to every active script.</summary>
        public static void SendApplicationMessage(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours().ToList())
            {
                if (!b.m_Destroyed && b.m_Enabled && b.gameObject.activeInHierarchy) Call(b, message, args, false);
            }
        }

        /// <summary>
        /// The phone leaves the app and comes back <paramref name="seconds"/> later: OnApplicationPause(true), the real-time
        /// clock moves on with no frame run, OnApplicationPause(false).
        /// </summary>
        public static void PauseApplication(float seconds)
        {
            SendApplicationMessage("OnApplicationPause", true);
            Time.Sleep(seconds);
            SendApplicationMessage("OnApplicationPause", false);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return s_Objects.Where(g => !g.m_Destroyed).SelectMany(g => g.m_Components).OfType<MonoBehaviour>().Where(b => !b.m_Destroyed);
        }

        internal static IEnumerable<GameObject> LiveObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToList(); }

        #endregion

        #region messages

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name + "/" + argCount);
            if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition)
                    .OrderBy(m => m.GetParameters().Length == argCount ? 0 : 1)
                    .FirstOrDefault(m => m.GetParameters().Length <= argCount || m.GetParameters().Skip(argCount).All(p => p.IsOptional));
                if (found != null) break;
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a message the way Unity does: by name, whatever its access; exceptions are logged.</summary>
        public static object CallMessage(Object target, string name) { return Call(target, name, new object[0], false); }

        internal static object Call(Object target, string name, object[] args, bool required)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null)
            {
                if (required) Debug.LogError("Method " + name + " not found on " + target);
                return null;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] actual = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) actual[i] = i < args.Length ? args[i] : ps[i].DefaultValue;
            try
            {
                return m.Invoke(target, actual);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static bool SendMessage(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name, value == null ? 0 : 1) ?? FindMethod(target.GetType(), name, 1);
            if (m == null) return false;
            Call(target, name, m.GetParameters().Length == 0 ? new object[0] : new[] { value }, false);
            return true;
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { LogException(e); }
        }

        static void LogException(Exception e) { Debug.LogException(e); }

        #endregion

        #region objects

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static bool IsAsset(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.m_Parent) if (t.gameObject.m_IsPrefab) return true;
            return false;
        }

        /// <summary>Creates an object that stands for a prefab asset: it is in no scene and gets no messages
        /// until it is instantiated.</summary>
        public static GameObject CreatePrefab(string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.m_IsPrefab = true;
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            int first = go.transform.m_Children.Count;
            FillPlaceholders(c, 0, new List<Type> { type });
            if (s_Loading == 0 && go.activeInHierarchy)
            {
                foreach (Transform placeholder in go.transform.m_Children.Skip(first).ToList()) Refresh(placeholder.gameObject);
                if (c is MonoBehaviour mb) Activate(mb);
            }
            return c;
        }

        /// <summary>A field that a scene or prefab would have filled (a public or [SerializeField] field of a
        /// GameObject or component type) gets a blank child object; lists and arrays get an empty one.</summary>
        static void FillPlaceholders(Component c, int depth, List<Type> chain)
        {
            // Unity leaves an unassigned object field null. Here it gets a blank child object, so
            // reading it gives an object, not null. This goes at most three levels deep and skips
            // a type already in the chain.
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    if (f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if ((ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)) && depth < 3 && !chain.Contains(ft))
                    {
                        GameObject child = new GameObject(f.Name);
                        child.transform.m_Parent = c.transform;
                        c.transform.m_Children.Add(child.transform);
                        if (ft == typeof(GameObject)) { f.SetValue(c, child); continue; }
                        if (ft == typeof(Transform)) { f.SetValue(c, child.transform); continue; }
                        s_Loading++;
                        Component placeholder = AddComponent(child, ft);
                        s_Loading--;
                        chain.Add(ft);
                        FillPlaceholders(placeholder, depth + 1, chain);
                        chain.RemoveAt(chain.Count - 1);
                        f.SetValue(c, placeholder);
                    }
                }
            }
        }

        /// <summary>Awake (once) and OnEnable for a script whose object is active.</summary>
        static void Activate(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallMessage(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.m_Enabled && !mb.m_OnEnableCalled && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                CallMessage(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                CallMessage(mb, "OnDisable");
            }
        }

        static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> all = new List<GameObject> { go };
            foreach (Transform c in go.transform.m_Children.ToList()) all.AddRange(Subtree(c.gameObject));
            return all;
        }

        /// <summary>Runs Awake/OnEnable or OnDisable for every script under <paramref name="go"/> whose state changed.</summary>
        static void Refresh(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                bool active = g.activeInHierarchy;
                foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.m_Destroyed) continue;
                    if (active) Activate(mb);
                    else if (mb.m_OnEnableCalled) { Deactivate(mb); StopCoroutines(mb, c => true); }
                }
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_ActiveSelf == value) return;
            go.m_ActiveSelf = value;
            if (s_Loading == 0) Refresh(go);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_Enabled == value) return;
            b.m_Enabled = value;
            if (b is MonoBehaviour mb && s_Loading == 0 && b.gameObject.activeInHierarchy)
            {
                if (value) Activate(mb); else Deactivate(mb);
            }
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            t.m_Parent?.m_Children.Remove(t);
            t.m_Parent = parent;
            parent?.m_Children.Add(t);
            if (s_Loading == 0) Refresh(t.gameObject);
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            s_Loading++;
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList()) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) { clone.transform.m_Parent = parent; parent.m_Children.Add(clone.transform); }
            s_Loading--;
            if (s_Loading == 0) Refresh(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.m_Components.Where(c => !(c is Transform) && !c.m_Destroyed))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children.Where(t => !t.m_Destroyed).ToList())
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cc.transform);
            }
            return go;
        }

        /// <summary>Copies field values the way Unity's serializer does for Instantiate: references into the
        /// copied hierarchy point at the copies; lists, arrays and the stand-ins' serializable classes are copied, other references are shared.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields declared in this assembly's UnityEngine types are skipped. A clone
                    // therefore gets defaults for things like an AudioSource's volume, a
                    // BoxCollider's size or a TextAsset's text, all of which Unity's Instantiate
                    // copies. A Behaviour's enabled flag is copied separately in CloneTree.
                    if (f.IsInitOnly || f.DeclaringType.Assembly == typeof(Engine).Assembly && f.DeclaringType.Namespace == "UnityEngine") continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            // A serializable class of the stand-ins (NGUI's EventDelegate and its Parameter) is copied by value.
            Type type = value?.GetType();
            if (type != null && type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(Engine).Assembly && !(value is Delegate))
            {
                object copy = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(copy, Remap(f.GetValue(value), map));
                }
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            s_ToDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in Subtree(go))
                {
                    foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToList()) DestroyComponent(mb);
                }
                foreach (GameObject g in Subtree(go))
                {
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                    g.m_Destroyed = true;
                    s_Objects.Remove(g);
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c);
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                Deactivate(mb);
                if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                s_Invokes.RemoveAll(i => i.Target == mb);
            }
            c.m_Destroyed = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }

        #endregion

        #region scenes

        /// <summary>Registers what a build index holds: <paramref name="build"/> fills the scene's root object,
        /// which is named and tagged with the scene's name (objects it makes without a parent are roots of
        /// the scene too).</summary>
        public static void RegisterScene(int buildIndex, string name, Action<GameObject> build)
        {
            s_Scenes[buildIndex] = new Scene { Name = name, Build = build };
        }

        internal static AsyncOperation LoadLevel(int index, bool additive, bool async)
        {
            // An async load always completes at the start of the next frame, while in Unity it can
            // take several frames.
            AsyncOperation op = new AsyncOperation { m_DueFrame = FrameCount + 1 };
            op.m_Complete = () => LoadNow(index, additive);
            if (async) s_Operations.Add(op);
            else { op.m_Complete(); op.isDone = true; }
            return op;
        }

        static void LoadNow(int index, bool additive)
        {
            if (!s_Scenes.TryGetValue(index, out Scene scene))
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (!additive)
            {
                foreach (GameObject g in LiveObjects().Where(g => g.transform.parent == null && !g.m_DontDestroy && !g.m_IsPrefab)) DestroyNow(g);
            }
            Time.OnLevelLoaded();
            int first = s_Objects.Count;
            // Unity scenes have no such root object; this stub makes one on every load, named and
            // tagged with the scene name. Unity throws on a tag that isn't defined, but here any
            // name is accepted.
            GameObject root = new GameObject(scene.Name) { tag = scene.Name };
            s_Loading++;
            try { scene.Build(root); }
            finally { s_Loading--; }
            if (s_Loading == 0)
            {
                foreach (GameObject g in s_Objects.Skip(first).Where(g => g.transform.parent == null && !g.m_IsPrefab).ToList()) Refresh(g);
            }
        }

        #endregion

        #region coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine };
            if (routine == null) { co.m_Done = true; return co; }
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in s_Coroutines.Where(c => c.m_Owner == (object)owner && which(c)).ToList()) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
            foreach (Coroutine parent in s_Coroutines.Where(p => p.m_Wait == co).ToList()) Step(parent);
        }

        static void Step(Coroutine co)
        {
            if (co.m_Done) return;
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || co.m_Owner.m_Destroyed) { Finish(co); return; }
            object wait = co.m_Routine.Current;
            if (wait is IEnumerator nested && !(wait is CustomYieldInstruction)) wait = StartCoroutine(co.m_Owner, nested);
            co.m_Wait = wait;
            co.m_YieldFrame = FrameCount;
            if (wait is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
            if (wait is Coroutine child && child.m_Done) Step(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is Coroutine child) return child.m_Done;
            if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
            if (w is AsyncOperation op) return op.isDone;
            if (w is WWW www) return www.isDone;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            return FrameCount > co.m_YieldFrame;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToList())
            {
                if (co.m_Done || !s_Coroutines.Contains(co)) continue;
                if (co.m_Owner.m_Destroyed) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            s_Invokes.Add(new Invocation { Target = target, Method = method, Due = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            s_Invokes.RemoveAll(i => i.Target == target && i.Method == method);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in s_Invokes.Where(i => i.Due <= Time.time).ToList())
            {
                if (!s_Invokes.Contains(i)) continue;
                s_Invokes.Remove(i);
                if (!i.Target.m_Destroyed) Call(i.Target, i.Method, new object[0], true);
            }
        }

        #endregion
    }
}
