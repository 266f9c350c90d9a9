// Stand-in for the Unity engine's built-in components and services (Animator, SpriteRenderer,
// Material, audio, Rigidbody2D, colliders, Input, Time, Debug, Gizmos, yield instructions): own
// code written from how src/ calls them, not Unity's. Sounds are written to standard output.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        /// <summary>Host.</summary>
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        /// <summary>Host.</summary>
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public Color color = new Color(1, 1, 1);
    }

    public class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        /// <summary>Host.</summary>
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
    }

    public class AudioClip : Object
    {
        /// <summary>Host: a clip is only its name here.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Each sound made is one line on standard output.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"[sound] {name}: {clip?.name}");
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        /// <summary>Host.</summary>
        public float gravityScale = 1f, mass = 1f;
        /// <summary>Host: a kinematic body moves only by its transform.</summary>
        public bool isKinematic;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        /// <summary>Host.</summary>
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        /// <summary>Host.</summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>
    /// Only these keys exist, and their numeric values are not Unity's; for example, A is 0 here,
    /// while Unity's KeyCode.A is 97.
    /// </summary>
    public enum KeyCode { A, C, D, E, J, K, Q, S, W, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), toHold = new HashSet<KeyCode>(), toRelease = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// The value jumps straight to -1, 0 or 1, while Unity eases its axes toward the target
        /// over time. An unknown axis name gives 0 here, while Unity throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName) =>
            axisName == "Horizontal" ? Axis(KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow)
            : axisName == "Vertical" ? Axis(KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow) : 0f;

        static float Axis(KeyCode negative, KeyCode negative2, KeyCode positive, KeyCode positive2) =>
            (GetKey(positive) || GetKey(positive2) ? 1f : 0f) - (GetKey(negative) || GetKey(negative2) ? 1f : 0f);

        internal static void NextFrame()
        {
            down.Clear();
            held.ExceptWith(toRelease);
            foreach (var key in toHold) if (held.Add(key)) down.Add(key);
            toHold.Clear();
            toRelease.Clear();
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is always the fixed Engine.Frame, while Unity's deltaTime changes from frame to
        /// frame.
        /// </summary>
        public static float deltaTime => Engine.Frame;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>There is no editor view: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> test;
        public WaitUntil(Func<bool> predicate) { test = predicate; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double since;
        internal int frame;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
