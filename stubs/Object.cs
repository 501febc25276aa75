// Stand-in for the game engine's scene objects (UnityEngine): Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform and RectTransform. Only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Object's == and bool treat destroyed objects as null, as the engine does; a GameObject keeps
    /// its Transform first in its component list and registers itself in Engine.scene, and
    /// SetActive, enabled, SetParent and AddComponent hand the change to Engine so the matching
    /// Awake, OnEnable and OnDisable calls run.
    /// </summary>
    public class Object
    {
        internal string nm = "";
        internal bool dead;
        internal virtual bool Dead => dead;
        public virtual string name { get => nm; set => nm = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Dead;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
            g.transform.root.gameObject.keep = true;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Engine.scene.ToArray())
                if (g.activeInHierarchy) found.AddRange(g.comps.OfType<T>());
            return found.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool self = true, keep;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag is not defined in its tag
        /// list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            nm = name;
            Transform t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.go = this;
            comps.Add(t);
            Engine.scene.Add(this);
            foreach (Type c in components)
                if (!typeof(Transform).IsAssignableFrom(c)) AddComponent(c);
        }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.par == null || transform.par.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            Engine.Activation(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (!Engine.loading && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.par)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Walk(this, g => found.AddRange(g.comps.OfType<T>()));
            return found.ToArray();
        }
        internal static void Walk(GameObject g, Action<GameObject> act)
        {
            if (!g.self) return;
            act(g);
            foreach (Transform k in g.transform.kids.ToArray()) Walk(k.gameObject, act);
        }

        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        public void SendMessage(string method, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool got = false;
            foreach (Behaviour b in comps.OfType<Behaviour>().ToArray())
                if (Engine.Has(b, method)) { got = true; Engine.Call(b, method, value); }
            if (!got && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            for (int i = Engine.scene.Count - 1; i >= 0; i--)
            {
                GameObject g = Engine.scene[i];
                if (g.nm != parts[0] || !g.activeInHierarchy) continue;
                for (int p = 1; g != null && p < parts.Length; p++)
                    g = g.transform.kids.Select(k => k.gameObject).FirstOrDefault(k => k.nm == parts[p] && k.self);
                if (g != null) return g;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        internal override bool Dead => dead || go.dead;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.nm; set => go.nm = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool on = true, awoken, isOn, started, queued;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && go.activeInHierarchy) { if (value) Engine.Wake(this); else Engine.Sleep(this); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, where Unity's StartCoroutine returns a Coroutine that can be
        /// yielded or stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
        public void StartCoroutine(string method) => Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, method), method);
        public void StopCoroutine(string method) => Engine.StopRoutine(this, method);
    }

    public class Transform : Component
    {
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);
        public Vector3 position
        {
            get => par == null ? localPosition : par.position + par.rotation * Vector3.Scale(par.lossyScale, localPosition);
            set => localPosition = par == null ? value : Vector3.Divide(Quaternion.Inverse(par.rotation) * (value - par.position), par.lossyScale);
        }
        public Quaternion rotation
        {
            get => par == null ? localRotation : par.rotation * localRotation;
            set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Transform root => par == null ? this : par.root;
        public int childCount => kids.Count;
        public Transform GetChild(int i) => kids[i];
        public Transform parent { get => par; set => SetParent(value); }
        public int GetSiblingIndex() => par == null ? 0 : par.kids.IndexOf(this);
        public void SetSiblingIndex(int i)
        {
            // A root object keeps its place here, whereas Unity also reorders root objects in the
            // scene.
            if (par == null) return;
            par.kids.Remove(this);
            par.kids.Insert(Math.Max(0, Math.Min(i, par.kids.Count)), this);
        }

        public void SetParent(Transform p)
        {
            bool was = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(p);
            position = pos;
            rotation = rot;
            localScale = par == null ? scale : Vector3.Divide(scale, par.lossyScale);
            Engine.Activation(go, was);
        }
        internal void Attach(Transform p)
        {
            par?.kids.Remove(this);
            par = p;
            p?.kids.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
