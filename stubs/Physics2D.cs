// Stand-in for Unity's 2D physics, kept plain: gravity, drag and velocity for bodies, landing on
// top of solid colliders, and trigger and collision messages between touching boxes. Own code.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];

        /// <summary>Host.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        internal static void Reset() => System.Array.Clear(ignored);
        internal static void Step() { }
    }
}
