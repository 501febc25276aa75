// Stand-in for the game engine's player loop (UnityEngine): the scene list, the life cycle of
// components, coroutines on simulated time, Instantiate's copy, deferred Destroy, trigger events,
// layout and scene loading. The host (example/) builds scenes and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Runs a simulated player loop: Build wakes a scene's objects, and each Frame advances
    /// Time.time by one fixed step, then runs Start, physics, Update, input, coroutines, tweens,
    /// LateUpdate, layout, deferred destruction and any queued level load, in that order; Frame
    /// calls no FixedUpdate.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static int frame;
        internal static bool loading;
        internal static string nextLevel;
        class Routine { public MonoBehaviour owner; public IEnumerator e; public string name; public float wake; public int stepped; public bool done; }
        static List<Routine> routines = new List<Routine>();
        static List<Behaviour> toStart = new List<Behaviour>();
        static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Forgets every object and all engine state, as a fresh start of the player.</summary>
        public static void Reset()
        {
            scene.Clear(); routines.Clear(); toStart.Clear(); doomed.Clear(); touching.Clear();
            frame = 0; Time.time = 0; nextLevel = null; loading = false;
            Application.loadedLevelName = "";
            Debug.lines.Clear();
            PlayerPrefs.Forget();
            ETCInput.Reset();
            EasyTouch.Reset();
            Holoville.HOTween.HOTween.tweens.Clear();
        }

        /// <summary>Runs a scene builder; the objects wake only once all fields are set, as on a scene load.</summary>
        public static void Build(Action build)
        {
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (GameObject g in scene.ToArray())
                if (g.activeInHierarchy) foreach (Component c in g.comps.ToArray()) Wake(c);
        }

        public static void Frame(Action input = null)
        {
            frame++;
            Time.time += Time.deltaTime;
            RunStarts();
            Physics();
            Each("Update");
            if (input != null) Guard(input);
            foreach (Routine r in routines.ToArray()) Resume(r);
            routines.RemoveAll(r => r.done);
            Holoville.HOTween.HOTween.Tick(Time.deltaTime);
            Each("LateUpdate");
            foreach (HorizontalLayoutGroup h in Object.FindObjectsOfType<HorizontalLayoutGroup>()) h.Layout();
            foreach (var d in doomed.Where(d => d.at <= Time.time + 1e-4f).ToList()) { doomed.Remove(d); Kill(d.obj); }
            if (nextLevel != null) Load();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
        }

        static void Load()
        {
            string level = nextLevel;
            nextLevel = null;
            foreach (GameObject g in scene.ToArray())
                if (g.transform.par is null && !g.keep) Kill(g);
            touching.Clear();
            Application.loadedLevelName = level;
            if (scenes.TryGetValue(level, out Action build)) Build(build);
            else Debug.LogError("Level '" + level + "' is not in the build");
        }

        static void RunStarts()
        {
            while (toStart.Count > 0)
            {
                Behaviour[] now = toStart.ToArray();
                toStart.Clear();
                foreach (Behaviour b in now)
                {
                    b.queued = false;
                    if (b.Dead || !b.isOn || b.started) continue;
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e && b is MonoBehaviour m) StartRoutine(m, e, "Start");
                }
            }
        }

        static void Each(string method)
        {
            foreach (GameObject g in scene.ToArray())
                if (!g.dead && g.activeInHierarchy)
                    foreach (Behaviour b in g.comps.OfType<Behaviour>().ToArray())
                        if (b.isOn && b.started && !b.Dead) Call(b, method);
        }

        static void Physics()
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (rb.moveTo.HasValue) { rb.transform.position = rb.moveTo.Value; rb.moveTo = null; }
                // A non-kinematic body only drifts by its velocity here; the engine's Rigidbody
                // also falls under gravity, which this stub does not apply.
                if (!rb.isKinematic) rb.transform.position += rb.velocity * Time.deltaTime;
            }
            Collider[] cols = Object.FindObjectsOfType<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // Any overlapping pair with a trigger counts, even with no Rigidbody, and only
                    // OnTriggerEnter is sent; in Unity one of the two must carry a Rigidbody, and
                    // OnTriggerStay and OnTriggerExit follow.
                    if (!(a.isTrigger || b.isTrigger) || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (!a.Dead && !b.Dead) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    if (!a.Dead && !b.Dead) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
            touching = now;
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.Dead) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.on && !b.isOn && b.go.activeInHierarchy)
            {
                b.isOn = true;
                Call(b, "OnEnable");
                if (!b.started && !b.queued) { b.queued = true; toStart.Add(b); }
            }
        }

        internal static void Sleep(Component c)
        {
            if (c is Behaviour b && b.isOn) { b.isOn = false; Call(b, "OnDisable"); }
        }

        internal static void Activation(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (now == was || (loading && now)) return;
            List<Component> all = new List<Component>(g.comps);
            foreach (Transform k in g.transform.kids) GameObject.Walk(k.gameObject, o => all.AddRange(o.comps));
            foreach (Component c in all)
                if (now) Wake(c); else Sleep(c);
        }

        internal static bool Has(Behaviour b, string name) => Method(b.GetType(), name) != null;

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a callback by name, private ones too; an exception is logged and the frame goes on.</summary>
        internal static object Call(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Guard(Action act)
        {
            try { act(); } catch (Exception e) { Debug.LogException(e); }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator e, string name)
        {
            if (e == null) return;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return;
            }
            Routine r = new Routine { owner = owner, e = e, name = name };
            routines.Add(r);
            Step(r);
        }

        internal static void StopRoutine(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
                if (ReferenceEquals(r.owner, owner) && r.name == name) r.done = true;
        }

        static void Resume(Routine r)
        {
            if (r.done) return;
            if (r.owner.Dead || !r.owner.go.activeInHierarchy) { r.done = true; return; }
            if (r.stepped == frame || Time.time + 1e-4f < r.wake) return;
            Step(r);
        }

        static void Step(Routine r)
        {
            r.stepped = frame;
            try
            {
                if (!r.e.MoveNext()) { r.done = true; return; }
            }
            catch (Exception ex) { Debug.LogException(ex); r.done = true; return; }
            // Only WaitForSeconds delays a coroutine; any other yielded value, a nested coroutine
            // included, resumes on the next frame, whereas Unity waits for a yielded coroutine to
            // finish.
            r.wake = r.e.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add((obj, Time.time + t));
        }

        static void Kill(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(g, tree);
                if (g.activeInHierarchy) foreach (GameObject o in tree) foreach (Component c in o.comps.ToArray()) Sleep(c);
                foreach (GameObject o in tree)
                    foreach (Behaviour b in o.comps.OfType<Behaviour>().ToArray())
                        if (b.awoken) Call(b, "OnDestroy");
                g.transform.Attach(null);
                foreach (GameObject o in tree) { o.dead = true; scene.Remove(o); }
            }
            else if (obj is Component c && !(c is Transform))
            {
                Sleep(c);
                if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
                c.dead = true;
                c.go.comps.Remove(c);
            }
        }

        static void Collect(GameObject g, List<GameObject> tree)
        {
            tree.Add(g);
            foreach (Transform k in g.transform.kids) Collect(k.gameObject, tree);
        }

        /// <summary>
        /// Instantiate: copies the object, its children and their components; public fields are
        /// copied, and a reference into the copied hierarchy points at its copy.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool was = loading;
            loading = true;
            GameObject copy = CopyTree(src, map);
            foreach (KeyValuePair<Object, Object> p in map.ToArray())
                if (p.Key is Component from && !(from is Transform)) CopyFields(from, p.Value, map);
            copy.nm = src.nm + "(Clone)";
            copy.transform.localPosition = position ?? src.transform.position;
            copy.transform.localRotation = rotation ?? src.transform.rotation;
            loading = was;
            if (!loading) foreach (Component c in copy.GetComponentsInChildren<Component>()) Wake(c);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            Transform st = src.transform;
            GameObject g = st is RectTransform ? new GameObject(src.nm, typeof(RectTransform)) : new GameObject(src.nm);
            g.tag = src.tag;
            g.self = src.self;
            g.transform.localPosition = st.localPosition;
            g.transform.localRotation = st.localRotation;
            g.transform.localScale = st.localScale;
            if (st is RectTransform rs) ((RectTransform)g.transform).sizeDelta = rs.sizeDelta;
            map[src] = g;
            map[st] = g.transform;
            foreach (Component c in src.comps.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                if (c is Behaviour b) ((Behaviour)n).on = b.on;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (Transform k in st.kids) CopyTree(k.gameObject, map).transform.Attach(g.transform);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Only public fields are copied; Unity's Instantiate also copies private fields marked
            // SerializeField.
            foreach (FieldInfo f in to.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!f.IsNotSerialized && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && t.IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in l) n.Add(CopyValue(e, map));
                return n;
            }
            if (!t.IsSerializable || t.Assembly == typeof(object).Assembly) return v;
            object c = Activator.CreateInstance(t, true);
            CopyFields(v, c, map);
            return c;
        }
    }
}
