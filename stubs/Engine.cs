// Stand-in for the Unity engine's player loop: frames, messages by name, coroutines, Invoke,
// Destroy, Instantiate and prefabs. Own code written from how src/ calls it, not Unity's.
// Engine, Hold, Release, Prefab, Step, Run and Reset are the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Frame = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour script, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static int frame;
        static double time;

        public static void Hold(params KeyCode[] keys) => Input.toHold.UnionWith(keys);
        public static void Release(params KeyCode[] keys) => Input.toRelease.UnionWith(keys);

        /// <summary>Takes the object and its children out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (var o in Tree(root)) { o.inScene = false; objects.Remove(o); }
            return root;
        }

        public static void Reset()
        {
            objects.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear();
            Input.held.Clear(); Input.down.Clear(); Input.toHold.Clear(); Input.toRelease.Clear();
            Physics2D.Reset();
            frame = 0; time = 0;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Step();
        }

        public static void Step()
        {
            frame++;
            time = frame * (double)Frame;
            Input.NextFrame();
            foreach (var s in Scripts())
            {
                if (s.started || !s.enabled || !Live(s)) continue;
                // Awake is never sent, and OnEnable and Start come only on the first Step after a
                // script is added, whereas Unity sends Awake and OnEnable as soon as the component
                // is added or instantiated, before any frame runs.
                if (!s.awake) { s.awake = true; Send(s, "OnEnable"); }
                s.started = true;
                Send(s, "Start");
            }
            // FixedUpdate runs exactly once per Step here, whereas Unity runs it as many times as
            // fixed steps fit into the elapsed frame time, which can be zero or several.
            foreach (var s in Scripts()) if (s.started && s.enabled && Live(s)) Send(s, "FixedUpdate");
            Physics2D.Step();
            foreach (var s in Scripts()) if (s.started && s.enabled && Live(s)) Send(s, "Update");

            foreach (var c in routines.ToList()) if (routines.Contains(c) && Ready(c)) Advance(c);
            foreach (var i in invokes.Where(i => i.at <= time + 1e-6).ToList())
            {
                invokes.Remove(i);
                if (i.script) Send(i.script, i.method);
            }
            foreach (var d in destroys.Where(d => d.at <= time + 1e-6).ToList())
            {
                destroys.Remove(d);
                Kill(d.target);
            }
        }

        static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        static bool Live(MonoBehaviour s) => s && s.gameObject.activeInHierarchy;
        internal static IEnumerable<GameObject> Tree(GameObject root) => new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static void Send(GameObject target, string method, object arg, bool hasArg = true)
        {
            foreach (var s in target.components.OfType<MonoBehaviour>().ToList()) Send(s, method, arg, hasArg);
        }

        /// <summary>Calls the named method of the script's class or its bases, private ones too, if it has one.</summary>
        internal static void Send(MonoBehaviour script, string method, object arg = null, bool hasArg = false)
        {
            var key = (script.GetType(), method, hasArg);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = key.Item1; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == method && x.GetParameters().Length <= (hasArg ? 1 : 0))
                        .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            // A method name that no script has is skipped in silence, so GameObject.SendMessage
            // does nothing when there is no receiver, whereas Unity's SendMessage logs an error by
            // default in that case.
            if (m == null) return;
            try { m.Invoke(script, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Sends OnEnable or OnDisable when a script's enabled state in the scene changed.</summary>
        internal static void Sync(MonoBehaviour s)
        {
            bool on = s.gameObject.inScene && s.enabled && s.gameObject.activeInHierarchy && !s.destroyed;
            if (on == s.awake) return;
            s.awake = on;
            Send(s, on ? "OnEnable" : "OnDisable");
        }

        internal static void Refresh(GameObject root)
        {
            foreach (var s in Tree(root).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) Sync(s);
            routines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            Physics2D.Forget();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c) => routines.Remove(c);

        static bool Ready(Coroutine c) =>
            c.wait is WaitForSeconds w ? time >= c.since + w.seconds - 1e-6
            : c.wait is WaitUntil u ? u.test()
            : frame > c.frame;

        /// <summary>Runs the coroutine to its next yield; a yielded IEnumerator runs to its end first.</summary>
        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0 && routines.Contains(c))
            {
                var top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = top.Current;
                c.since = time;
                c.frame = frame;
                return;
            }
            routines.Remove(c);
        }

        internal static void Invoke(MonoBehaviour script, string method, float seconds) => invokes.Add((script, method, time + seconds));

        internal static void Destroy(Object target, float seconds) => destroys.Add((target, time + seconds));

        static void Kill(Object target)
        {
            if (!target) return;
            if (target is GameObject root)
            {
                root.transform.parent?.children.Remove(root.transform);
                foreach (var o in Tree(root).ToList())
                {
                    o.destroyed = true;
                    objects.Remove(o);
                    foreach (var c in o.components.ToList()) Kill(c);
                }
            }
            else if (target is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is Collider2D) Physics2D.Forget();
                if (c is MonoBehaviour s)
                {
                    Sync(s);
                    routines.RemoveAll(r => r.owner == null);
                }
            }
        }

        /// <summary>Copies the object and its children into the scene: scripts get their public fields,
        /// built-in components their settings, and references inside the copy point into the copy.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            if (!original.activeSelf) copy.SetActive(false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.SetParent(parent);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType());
                made.go = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (var child in original.transform.children.ToList()) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool script = t.Assembly != typeof(Engine).Assembly;
                    // Script fields are chosen by visibility alone, so a private field marked
                    // SerializeField is skipped although Unity would copy it, and public fields of
                    // types Unity does not serialize are still assigned.
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || script && !f.IsPublic) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            // A List or other collection that is not an array keeps the original's reference, so
            // the copy shares it, while Unity gives the clone its own serialized list.
            if (!(value is Array array)) return value;
            var copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
            return copy;
        }
    }
}
