// The engine stand-in's player loop (see README). Not Unity's API: the host (example/, tests/) registers
// scene builders in Scenes, marks prefabs with MakeAsset and drives the loop with RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's player, frames take a fixed time step, there is no FixedUpdate or physics
    /// pass, and each lifecycle message is found by name through reflection and cached per type.
    /// Awake and OnEnable are held back while a scene is built or an object cloned, then sent once
    /// the whole hierarchy exists and its fields are copied.
    /// </summary>
    public static class EngineHost
    {
        /// <summary>The builders of the scenes, by name: each makes a scene's objects and sets their fields.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static string pendingLevel;
        internal static double time;
        internal static int frame;
        private static int suspended;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
        }

        /// <summary>A prefab: an asset outside the scene, never updated nor found, until Instantiate copies it in.</summary>
        public static GameObject MakeAsset(GameObject prefab)
        {
            prefab.isAsset = true;
            return prefab;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray()) if (go.inScene) yield return go;
        }

        /// <summary>Runs one frame: Start, Update, coroutines and timers, LateUpdate, cameras, OnGUI, the
        /// stand-in components' own work, then the frame's destructions and a requested scene load.</summary>
        public static void RunFrame()
        {
            // Each frame lasts exactly 1/captureFramerate seconds, or 1/60 when that is zero or
            // less, whatever the wall-clock time; Unity uses the real time between frames unless
            // captureFramerate is set.
            float dt = Time.captureFramerate > 0 ? 1f / Time.captureFramerate : 1f / 60f;
            frame++;
            time += dt;
            Time.deltaTime = dt;
            Time.time = (float)time;
            var live = new List<Component>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy) live.AddRange(go.components);
            foreach (Component c in live)
                if (Running(c) && !c.started)
                {
                    c.started = true;
                    if (Send(c, "Start") is IEnumerator e) StartRoutine((MonoBehaviour)c, e);
                }
            Each(live, "Update");
            foreach (Coroutine r in routines.ToArray())
                if (!r.done && frame >= r.readyFrame && time >= r.readyTime) Step(r);
            routines.RemoveAll(r => r.done || !r.owner || !r.owner.gameObject.activeInHierarchy);
            foreach (Timer t in timers.ToArray())
            {
                if (!t.owner) { timers.Remove(t); continue; }
                if (time + 1e-6 < t.at) continue;
                if (t.rate > 0f) t.at += t.rate; else timers.Remove(t);
                Call(t.owner, FindMethod(t.owner.GetType(), t.method), null);
            }
            Each(live, "LateUpdate");
            var cameras = new List<Camera>(Camera.allCameras);
            cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
            foreach (Camera cam in cameras)
                foreach (string message in new[] { "OnPreCull", "OnPreRender", "OnPostRender" })
                    foreach (Component c in cam.gameObject.components.ToArray())
                        if (c is MonoBehaviour) Send(c, message);
            // OnGUI runs once a frame, whereas Unity calls it once per GUI event, so several times
            // a frame.
            Each(live, "OnGUI");
            foreach (Component c in live)
                if (!c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) c.Tick(dt);
            foreach (var d in doomed.ToArray())
                if (d.Value <= time + 1e-6)
                {
                    doomed.Remove(d);
                    DestroyNow(d.Key);
                }
            Input.EndFrame();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadNow(level);
            }
        }

        private static bool Running(Component c)
        {
            return c is Behaviour b && b.enabled && !c.destroyed && c.awoken && c.gameObject.activeInHierarchy;
        }

        private static void Each(List<Component> live, string message)
        {
            foreach (Component c in live) if (Running(c) && c.started) Send(c, message);
        }

        private static void LoadNow(string level)
        {
            if (!Scenes.TryGetValue(level, out Action build))
            {
                Debug.LogError("Scene '" + level + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.persistent) DestroyNow(go);
            objects.RemoveAll(go => !go.inScene);
            Application.loadedLevelName = level;
            suspended++;
            try { build(); }
            finally { suspended--; }
            foreach (GameObject go in SceneObjects()) if (go.transform.parent == null) Refresh(go);
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsDead(o)) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c.enableSent) { c.enableSent = false; Send(c, "OnDisable"); }
                // OnDestroy is sent even to a component whose object was never active, unlike
                // Unity, which sends it only to objects that had previously been active.
                Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>Wakes and enables, or disables, the components of an object and its children to match
        /// whether they are active in the scene.</summary>
        internal static void Refresh(GameObject go)
        {
            if (suspended > 0 || go.destroyed) return;
            foreach (Component c in go.components.ToArray()) RefreshComponent(c);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void RefreshComponent(Component c)
        {
            if (suspended > 0 || c.destroyed) return;
            GameObject go = c.gameObject;
            bool active = go.inScene && go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            bool enable = active && c is Behaviour b && b.enabled && !c.destroyed;
            if (enable && !c.enableSent)
            {
                c.enableSent = true;
                Send(c, "OnEnable");
            }
            else if (!enable && c.enableSent)
            {
                c.enableSent = false;
                Send(c, "OnDisable");
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            routines.Add(r);
            Step(r);
            return r;
        }

        private static void Step(Coroutine r)
        {
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { r.done = true; return; }
            r.readyFrame = frame + 1;
            // Every yielded value other than WaitForSeconds, a Coroutine included, resumes on the
            // next frame, whereas Unity waits for a yielded Coroutine to finish. The small margin
            // lets a wait end on time despite rounding in the summed frame times.
            r.readyTime = r.routine.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : 0;
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float delay, float rate)
        {
            timers.Add(new Timer { owner = owner, method = method, at = time + delay, rate = rate });
        }

        /// <summary>The method of that name, public or private, declared on the type or a base class.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(flags))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static object Send(Component c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            return m == null || m.GetParameters().Length > 0 ? null : Call(c, m, null);
        }

        /// <summary>Calls a script's method; an exception is logged, as the engine does, and the loop goes on.</summary>
        internal static object Call(Component c, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            suspended++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            finally { suspended--; }
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            Refresh(copy);
            return original is Component ? map[original] : copy;
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (!source.activeSelf) copy.SetActive(false);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>Copies the serialized fields of a script (public or [SerializeField]), and all fields of a
        /// stand-in component; references into the copied hierarchy point at the copies.</summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Component).Assembly;
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (!engine && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) n.Add(CopyValue(item, map));
                return n;
            }
            // Any other reference, such as a plain class instance or a Dictionary, is shared by
            // the original and the copy; Unity would give the copy its own copy of a
            // [Serializable] class and would not copy a Dictionary at all.
            return value;
        }
    }
}
