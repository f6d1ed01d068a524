// Not Unity's: the engine stand-in's frame loop, lifecycle calls, coroutines, Invoke, Destroy, Instantiate and
// scene switching, and the host's handle on them (build scenes, run frames, feed input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Every frame here is exactly 0.02 s of unscaled time; in Unity the frame time varies from
        /// frame to frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        /// <summary>Builds the named scene's objects (set by the host).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>The scenes in the build (set by the host); others can't be loaded, as in Unity.</summary>
        public static readonly HashSet<string> SceneNames = new HashSet<string>();
        public static bool QuitRequested;

        internal static bool BuildingAsset;
        static bool buildingScene;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly HashSet<Component> awoken = new HashSet<Component>(), enabledOnes = new HashSet<Component>(), started = new HashSet<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static string pendingScene;
        static AsyncOperation pendingAsync;
        static double fixedAccumulator;

        class InvokeCall { public MonoBehaviour owner; public string method; public float time, rate; }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed).ToList();
        public static IEnumerable<GameObject> Roots => LiveObjects().Where(g => g.transform.parent == null);

        // ---------- lifecycle ----------
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && t != typeof(Object) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
            return methodCache[(type, name)] = m;
        }

        /// <summary>Calls a message method by name, as Unity does; an exception is logged and play goes on.</summary>
        internal static bool Call(object target, string name, object arg = null)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            Guard(() =>
            {
                var parameters = m.GetParameters();
                // A string argument is converted to the method's parameter type here, by name for
                // an enum and otherwise with the invariant culture, so "3" reaches an int
                // parameter as 3. Unity passes the value as given.
                if (parameters.Length == 1 && arg is string text && parameters[0].ParameterType != typeof(string) && parameters[0].ParameterType != typeof(object))
                    arg = parameters[0].ParameterType.IsEnum ? Enum.Parse(parameters[0].ParameterType, text) : Convert.ChangeType(text, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                object result = m.Invoke(target, parameters.Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, name);
            });
            return true;
        }

        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                // Only the first line of the stack trace is logged, where Unity logs the whole
                // trace.
                Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
            }
        }

        static bool IsEnabled(Component c) => !(c is Behaviour b) || b.enabled;
        static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        internal static void Added(Component c)
        {
            components.Add(c);
            if (!buildingScene && c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (awoken.Add(c)) Call(c, "Awake");
            if (!c.destroyed && IsEnabled(c) && c.gameObject.activeInHierarchy && enabledOnes.Add(c)) Call(c, "OnEnable");
        }

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));

        /// <summary>The object has just become active in the hierarchy: Awake and OnEnable down its tree.</summary>
        internal static void Activate(GameObject go)
        {
            if (buildingScene || go.isAsset) return;
            foreach (Transform t in Tree(go.transform))
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components.ToArray())
                    if (!(c is Transform) && !c.destroyed && t.gameObject.activeInHierarchy) Wake(c);
            }
        }

        /// <summary>The object is about to leave the active hierarchy: OnDisable and its coroutines end.</summary>
        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset) return;
            foreach (Transform t in Tree(go.transform))
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
                    if (enabledOnes.Remove(c)) Call(c, "OnDisable");
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!awoken.Contains(b)) return;
            if (value ? enabledOnes.Add(b) : enabledOnes.Remove(b)) Call(b, value ? "OnEnable" : "OnDisable");
        }

        // ---------- destroy ----------
        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroyQueue.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform t in Tree(go.transform).Reverse())
                    foreach (Component c in t.gameObject.components.ToArray()) Finish(c);
                go.transform.parentTransform?.children.Remove(go.transform);
                foreach (Transform t in Tree(go.transform)) t.gameObject.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (enabledOnes.Remove(c)) Call(c, "OnDisable");
                Finish(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Finish(Component c)
        {
            if (c.destroyed) return;
            if (awoken.Contains(c)) Call(c, "OnDestroy");
            if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
            c.destroyed = true;
            awoken.Remove(c); enabledOnes.Remove(c); started.Remove(c);
        }

        // ---------- coroutines and Invoke ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more = false;
                Guard(() => more = top.MoveNext());
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
                co.frame = Time.frameCount;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        static bool Ready(object wait) => wait switch
        {
            float until => Time.time >= until - 1e-5f,
            Coroutine other => other.done,
            AsyncOperation op => op.isDone,
            WWW www => www.isDone,
            _ => true,
        };

        static void ResumeCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (Time.frameCount > co.frame && Ready(co.waitFor)) Advance(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && which(c)).ToArray())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeCall { owner = owner, method = method, time = Time.time + time, rate = rate });
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (!invokes.Contains(call) || Time.time < call.time - 1e-5f) continue;
                if (call.owner.destroyed) { invokes.Remove(call); continue; }
                if (call.rate > 0) call.time += call.rate; else invokes.Remove(call);
                if (!Call(call.owner, call.method)) Debug.LogError("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
            }
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject nor a Component is returned as the same
            // instance, where Unity's Instantiate makes a copy.
            if (source == null) return original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool saved = BuildingAsset;
            BuildingAsset = true;
            GameObject copy;
            try { copy = CloneTree(source, map); }
            finally { BuildingAsset = saved; }
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Transform t in Tree(copy.transform))
            {
                t.gameObject.isAsset = false;
                Register(t.gameObject);
                foreach (Component c in t.gameObject.components) if (!(c is Transform)) components.Add(c);
            }
            if (copy.activeInHierarchy) Activate(copy);
            return map[original] as Object ?? copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            foreach (Component c in source.components)
            {
                if (c.destroyed) continue;
                Component d;
                if (c is Transform t)
                {
                    d = t.GetType() == typeof(Transform) ? copy.transform : copy.AddComponent(t.GetType());
                    var dt = (Transform)d;
                    dt.localPosition = t.localPosition; dt.localRotation = t.localRotation; dt.localScale = t.localScale;
                    if (t is RectTransform rt) ((RectTransform)dt).sizeDelta = rt.sizeDelta;
                }
                else
                {
                    d = (Component)Activator.CreateInstance(c.GetType(), true);
                    d.gameObject = copy;
                    copy.components.Add(d);
                    if (c is Behaviour b && !b.enabled) ((Behaviour)d).enabled = false;
                }
                map[c] = d;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes: for engine types all their state, for scripts public and [SerializeField] fields.</summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // IsSerializable accepts any value type, so custom structs without
                    // [Serializable] are copied here, where Unity leaves them out.
                    if (!engineType && f.IsPublic && !IsSerializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static bool IsSerializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) ||
            (t.IsArray && IsSerializable(t.GetElementType())) ||
            (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0])) ||
            t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            Type type = value.GetType();
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false) || value is Delegate) return value;
            object clone = Activator.CreateInstance(type, true);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(clone, CopyValue(f.GetValue(value), map));
            return clone;
        }

        // ---------- scenes ----------
        internal static bool RequestScene(string name, AsyncOperation op)
        {
            if (!SceneNames.Contains(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return false;
            }
            pendingScene = name;
            pendingAsync = op;
            return true;
        }

        /// <summary>Destroys the scene's objects (all but DontDestroyOnLoad ones) and builds the named scene.</summary>
        public static void LoadSceneNow(string name)
        {
            pendingScene = null; pendingAsync = null;
            foreach (GameObject root in Roots.ToList()) if (!root.keepOnLoad) DestroyNow(root);
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            int first = objects.Count;
            buildingScene = true;
            try { SceneBuilder?.Invoke(name); }
            finally { buildingScene = false; }
            Debug.Log("Scene loaded: " + name);
            foreach (GameObject go in objects.Skip(first).Where(g => g.transform.parent == null).ToList())
                if (go.activeInHierarchy) Activate(go);
        }

        // ---------- the frame ----------
        static void ForEachLive(string method)
        {
            foreach (Component c in components.ToArray())
                if (started.Contains(c) && Live(c) && IsEnabled(c)) Call(c, method);
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (Component c in components.ToArray())
                    if (awoken.Contains(c) && !started.Contains(c) && Live(c) && IsEnabled(c))
                    {
                        started.Add(c);
                        any = true;
                        Call(c, "Start");
                    }
            }
        }

        /// <summary>One frame: Start, FixedUpdate and physics, Update, Invoke and coroutines, LateUpdate, OnGUI, then destroys and scene switches.</summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += FrameTime * Time.timeScale;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                // Time.time moves only here, by whole fixed steps, so during Update it is the time
                // of the last fixed step; Unity advances it by the frame's deltaTime.
                Time.time += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                ForEachLive("FixedUpdate");
                Physics.Step();
                Time.inFixedStep = false;
            }
            ForEachLive("Update");
            RunInvokes();
            ResumeCoroutines();
            ForEachLive("LateUpdate");
            if (Event.current != null) ForEachLive("OnGUI");
            Input.EndFrame();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var item in destroyQueue.ToArray())
                if (Time.time >= item.time - 1e-5f) { destroyQueue.Remove(item); DestroyNow(item.obj); }
            pendingAsync?.Tick();
            if (pendingScene != null && (pendingAsync == null || pendingAsync.ReadyToActivate()))
            {
                AsyncOperation op = pendingAsync;
                LoadSceneNow(pendingScene);
                op?.Complete();
            }
            if (objects.Count > 2 * (objects.Count(g => !g.destroyed) + 64)) objects.RemoveAll(g => g.destroyed);
            if (components.Count > 2 * (components.Count(c => !c.destroyed) + 64)) components.RemoveAll(c => c.destroyed);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Forgets every object, timer and input, as a new run of the program would start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); components.Clear(); awoken.Clear(); enabledOnes.Clear(); started.Clear();
            coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            pendingScene = null; pendingAsync = null; fixedAccumulator = 0; QuitRequested = false;
            Time.Reset(); Input.Reset(); Resources.Reset(); PlayerPrefs.Reset(); Physics.Reset();
        }
    }
}
