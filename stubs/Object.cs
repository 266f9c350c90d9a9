// Stand-in for the Unity engine's object model (Object, Component, Behaviour, MonoBehaviour,
// GameObject, Transform): own code written from how src/ calls it, not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int next;
        [NonSerialized] internal readonly int id = ++next;
        [NonSerialized] internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object is equal to null and false, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (bool)a && (bool)b ? ReferenceEquals(a, b) : (bool)a == (bool)b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && !this;
        public override int GetHashCode() => id;

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        /// <summary>
        /// Only a GameObject can be copied: any other original becomes null through the as cast,
        /// while Unity also clones a component's whole object and returns the matching component of
        /// the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.Instantiate(original as GameObject, position, rotation);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m) Engine.Sync(m);
                if (this is Collider2D) Physics2D.Forget();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started, awake;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool inScene = true;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        /// <summary>Host: a new object is in the scene, active, at the origin.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        /// <summary>Host.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            return c;
        }

        /// <summary>Host: an animation event or a UI call on this object's scripts.</summary>
        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value, value != null);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    /// <summary>Position, scale and rotation; a child's position is its parent's plus localPosition
    /// scaled by the parent's world scale. Rotation is the object's own and is not inherited.</summary>
    public class Transform : Component
    {
        [NonSerialized] Transform up;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// World rotation here never combines with a parent's, unlike Unity, where a child's
        /// rotation is relative to its parent.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent => up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 right => rotation * Vector3.right;
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        internal Vector3 lossyScale => up is null ? localScale : Vector3.Scale(up.lossyScale, localScale);

        public Vector3 position
        {
            get => up is null ? localPosition : up.position + Vector3.Scale(up.lossyScale, localPosition);
            set
            {
                if (up is null) { localPosition = value; return; }
                Vector3 d = value - up.position, s = up.lossyScale;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        /// <summary>Host: the local position, scale and rotation are kept.</summary>
        public void SetParent(Transform parent)
        {
            // World position is not kept: Unity's SetParent(parent) keeps it by default by
            // recomputing the local values, while here the object moves with its new parent.
            up?.children.Remove(this);
            up = parent;
            parent?.children.Add(this);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
    }
}
