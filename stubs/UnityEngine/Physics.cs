// Stand-in for the Unity engine's physics: trigger colliders as boxes in world space, no forces.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;

        // Half the size of the world box around the collider.
        internal abstract Vector3 Extents();

        // Faces that only touch don't overlap.
        internal static bool Overlap(Collider a, Collider b)
        {
            Vector3 distance = a.transform.position - b.transform.position;
            Vector3 ea = a.Extents();
            Vector3 eb = b.Extents();
            return Math.Abs(distance.x) < ea.x + eb.x && Math.Abs(distance.y) < ea.y + eb.y && Math.Abs(distance.z) < ea.z + eb.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Extents()
        {
            Vector3 scale = transform.localScale;
            return new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 Extents()
        {
            Vector3 scale = transform.localScale;
            float extent = radius * Math.Max(scale.x, Math.Max(scale.y, scale.z));
            return new Vector3(extent, extent, extent);
        }
    }

    public class Rigidbody : Component
    {
    }
}
