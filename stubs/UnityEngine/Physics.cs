// Stand-in for the Unity engine's 2D physics: colliders as axis-aligned boxes, rigidbodies that
// move by their velocity, and the overlap query. The contact messages are sent from Host.cs.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size => Vector2.one;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                var extents = new Vector3(Math.Abs(Size.x * scale.x) / 2f, Math.Abs(Size.y * scale.y) / 2f, 0f);
                return new Bounds(transform.position - extents, transform.position + extents);
            }
        }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal bool Meets(Vector2 min, Vector2 max)
        {
            Bounds b = bounds;
            return b.min.x <= max.x && min.x <= b.max.x && b.min.y <= max.y && min.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size => size;
    }

    /// <summary>
    /// A capsule overlaps as its full box here, unlike Unity, whose rounded ends leave the corners
    /// out.
    /// </summary>
    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size => size;
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force) => velocity += force * 0.02f / mass;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
    }

    /// <summary>
    /// The angle is ignored here, so the box never turns, unlike Unity, which rotates it.
    /// </summary>
    public static class Physics2D
    {
        // size is the box's full width and height.
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) =>
            Host.Colliders().Where(c => c.Meets(point - size / 2f, point + size / 2f)).ToArray();
    }
}
