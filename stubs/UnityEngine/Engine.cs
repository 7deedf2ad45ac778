// The host's side of the Unity stand-in: the scene, the frame step that calls the scripts'
// messages (Start, Update, coroutines, Invoke timers, LateUpdate, destructions), and the log.
// Engine scenes are not written: the host (example/ or a test) builds the objects itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Timer { public MonoBehaviour owner; public string name; public float due, repeat; }

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

        // Everything logged: Debug.Log, sounds, the phone bridge's calls, exceptions in scripts.
        public static readonly List<string> Log = new List<string>();
        public static IEnumerable<GameObject> Scene { get { return scene.Where(g => !g.destroyed).ToList(); } }

        public static void Reset()
        {
            scene.Clear(); timers.Clear(); coroutines.Clear(); destroys.Clear(); Log.Clear();
            Time.Reset();
            Application.Reset();
        }

        // Makes go and its children an asset: out of the scene, no messages; its clones are live.
        public static GameObject Prefab(GameObject go) { MakeAsset(go); return go; }

        // One frame of the given length.
        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            var objects = scene.ToList();
            ForEachBehaviour(objects, c =>
            {
                if (c.started) return;
                c.started = true;
                var routine = Call(c, "Start", null, out bool found) as IEnumerator;
                if (routine != null) StartCoroutine((MonoBehaviour)c, routine, null);
            });
            Physics.Simulate(); // after Start, as the engine's physics step follows initialisation
            ForEachBehaviour(objects, c => { if (c.started) Call(c, "Update", null, out bool found); });
            foreach (var co in coroutines.ToList())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { StopCoroutine(co); continue; }
                if (co.frame != Time.frameCount && Ready(co)) Advance(co);
            }
            foreach (var t in timers.ToList())
            {
                if (!timers.Contains(t) || Time.time < t.due) continue;
                if (!t.owner) { timers.Remove(t); continue; }
                if (t.repeat < 0f) timers.Remove(t); else t.due = Math.Max(t.due + t.repeat, Time.time + 1e-6f);
                Call(t.owner, t.name, null, out bool found);
            }
            ForEachBehaviour(objects, c => { if (c.started) Call(c, "LateUpdate", null, out bool found); });
            foreach (var d in destroys.ToList())
                if (Time.time >= d.Value) { destroys.Remove(d); DestroyNow(d.Key); }
        }

        // Steps frames of frameSeconds until the given time has passed.
        public static void Run(float seconds, float frameSeconds = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += frameSeconds) Step(frameSeconds);
        }

        static void ForEachBehaviour(List<GameObject> objects, Action<Component> action)
        {
            foreach (var go in objects)
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour && c && c.awoken && ((MonoBehaviour)c).enabled && go.activeInHierarchy && !go.isAsset)
                        action(c);
        }

        internal static void AddToScene(GameObject go) { scene.Add(go); }
        internal static void MakeAsset(GameObject go)
        {
            foreach (var g in Hierarchy(go)) { g.isAsset = true; scene.Remove(g); }
        }
        internal static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Hierarchy(child.gameObject)) yield return g;
        }

        // Activation: Awake and OnEnable for what became active, OnDisable for what did not stay.
        internal static void ChangeActive(GameObject go, Action change)
        {
            var all = Hierarchy(go).ToList();
            var before = all.Select(g => g.activeInHierarchy).ToList();
            change();
            if (go.isAsset) return;
            for (int i = 0; i < all.Count; i++)
            {
                bool now = all[i].activeInHierarchy;
                if (now == before[i]) continue;
                foreach (var c in all[i].components.ToList())
                    if (now) Wake(c); else Sleep(c);
            }
        }
        internal static void Activate(GameObject root)
        {
            foreach (var g in Hierarchy(root).ToList())
                if (g.activeInHierarchy) foreach (var c in g.components.ToList()) Wake(c);
        }
        internal static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Call(c, "Awake", null, out bool found); }
            var b = c as Behaviour;
            if (c && !c.enableCalled && c.gameObject.activeInHierarchy && (b == null || b.enabled))
            {
                c.enableCalled = true;
                Call(c, "OnEnable", null, out bool found);
            }
        }
        static void Sleep(Component c)
        {
            foreach (var co in coroutines.Where(co => co.owner == c).ToList()) StopCoroutine(co);
            if (!c.enableCalled) return;
            c.enableCalled = false;
            Call(c, "OnDisable", null, out bool found);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.gameObject.isAsset || !b.gameObject.activeInHierarchy) return;
            if (b.enabled != b.enableCalled)
            {
                b.enableCalled = b.enabled;
                Call(b, b.enabled ? "OnEnable" : "OnDisable", null, out bool found);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                // Destroying a Transform here takes down its whole GameObject, while Unity refuses
                // to destroy a Transform and logs an error.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                Sleep(c);
                timers.RemoveAll(t => t.owner == c);
                if (c.awoken) Call(c, "OnDestroy", null, out bool found);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var all = Hierarchy(go).ToList();
            foreach (var g in all)
                foreach (var c in g.components.ToList()) if (g.activeInHierarchy) Sleep(c);
            foreach (var g in all)
            {
                foreach (var c in g.components.ToList())
                {
                    timers.RemoveAll(t => t.owner == c);
                    if (c.awoken) Call(c, "OnDestroy", null, out bool found);
                    c.destroyed = true;
                }
                g.destroyed = true;
                scene.Remove(g);
            }
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
        }

        // Messages: found by name on the component's class and its bases, private ones included.
        static MethodInfo FindMethod(Type type, string name, object value)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
                methods[key] = found = list.ToArray();
            }
            if (found.Length <= 1) return found.FirstOrDefault();
            return found.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? found.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? found[0];
        }

        internal static object Call(Component c, string name, object value, out bool found)
        {
            var m = FindMethod(c.GetType(), name, value);
            found = m != null;
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                var pt = ps[0].ParameterType;
                object arg = value;
                if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                else if (!pt.IsInstanceOfType(arg))
                {
                    try { arg = Convert.ChangeType(arg, pt); }
                    catch (Exception) { Debug.LogError("SendMessage " + c.GetType().Name + "." + name + " can't take a " + value.GetType().Name); return null; }
                }
                args = new[] { arg };
            }
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        internal static void LogException(Exception e)
        {
            var frame = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
            Log.Add("Exception: " + e.GetType().Name + ": " + e.Message + " " + frame);
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool any = false;
            if (go.activeInHierarchy)
                foreach (var c in go.components.ToList())
                    if (c) { Call(c, name, value, out bool found); any |= found; }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // Invoke timers, on the scaled clock; they fire on inactive objects too (only CancelInvoke or
        // destruction stops them).
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, name = name, due = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name) { timers.RemoveAll(t => t.owner == owner && (name == null || t.name == name)); }
        internal static bool IsInvoking(MonoBehaviour owner, string name) { return timers.Any(t => t.owner == owner && t.name == name); }

        // Coroutines: run to their first yield at once, then resume as what they yielded allows.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in coroutines.Where(co => co.owner == owner && (name == null || co.methodName == name)).ToList()) StopCoroutine(co);
        }
        static void StopCoroutine(Coroutine co) { co.done = true; coroutines.Remove(co); }
        static bool Ready(Coroutine co)
        {
            if (co.waitingFor is WaitForSeconds) return Time.time >= co.resumeAt;
            if (co.waitingFor is AsyncOperation) return ((AsyncOperation)co.waitingFor).isDone;
            if (co.waitingFor is Coroutine) return ((Coroutine)co.waitingFor).done;
            // Any other yielded value, null included, resumes on the next Step, while in Unity a
            // WaitForEndOfFrame resumes later in the same frame.
            return true;
        }
        static void Advance(Coroutine co)
        {
            co.frame = Time.frameCount;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { StopCoroutine(co); return; }
            co.waitingFor = co.routine.Current;
            if (co.waitingFor is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)co.waitingFor).seconds;
            else if (co.waitingFor is IEnumerator) co.waitingFor = StartCoroutine(co.owner, (IEnumerator)co.waitingFor, null);
        }
    }
}
