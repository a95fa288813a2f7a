// Stand-in for the Unity engine's 2D physics: bodies with gravity, forces and torque, box colliders, landing, triggers and line casts.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        // Degrees per second, slowed by angularDrag.
        public float angularVelocity;
        public float angularDrag = 0.05f;
        [NonSerialized] internal Vector2 force;
        [NonSerialized] internal float torque;

        public void AddForce(Vector2 f) { force += f; }
        public void AddTorque(float t) { torque += t; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal abstract Vector2 Min { get; }
        internal abstract Vector2 Max { get; }

        internal bool Overlaps(Collider2D other)
        {
            return Min.x < other.Max.x && other.Min.x < Max.x && Min.y < other.Max.y && other.Min.y < Max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override Vector2 Min { get { return (Vector2)transform.position + offset - size / 2; } }
        internal override Vector2 Max { get { return (Vector2)transform.position + offset + size / 2; } }
    }

    public struct RaycastHit2D
    {
        internal Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) { return (object)hit.collider != null; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // The first collider on a layer of layerMask that the segment from start to end crosses.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            // Returns the first match in the order Engine.Colliders() yields them, not the one
            // nearest start as Unity's Linecast does.
            foreach (Collider2D c in Engine.Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Crosses(start, end, c.Min, c.Max))
                    return new RaycastHit2D { collider = c };
            return new RaycastHit2D();
        }

        static bool Crosses(Vector2 start, Vector2 end, Vector2 min, Vector2 max)
        {
            float t0 = 0, t1 = 1;
            float[] s = { start.x, start.y }, d = { end.x - start.x, end.y - start.y };
            float[] lo = { min.x, min.y }, hi = { max.x, max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (s[i] < lo[i] || s[i] > hi[i])
                        return false;
                    continue;
                }
                float a = (lo[i] - s[i]) / d[i], b = (hi[i] - s[i]) / d[i];
                t0 = Math.Max(t0, Math.Min(a, b));
                t1 = Math.Min(t1, Math.Max(a, b));
            }
            return t0 <= t1;
        }

        // One physics step: bodies move and land on solid colliders, then triggers are reported.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                Vector2 v = body.velocity + body.force * (dt / body.mass) + gravity * (body.gravityScale * dt);
                body.force = Vector2.zero;
                body.angularVelocity = (body.angularVelocity + body.torque * dt / body.mass) / (1 + dt * body.angularDrag);
                body.torque = 0;
                Transform t = body.transform;
                t.position += (Vector3)(v * dt);
                t.Rotate(0, 0, body.angularVelocity * dt);
                Collider2D own = body.collider2D;
                // Only landing on top of a solid collider while not rising is resolved. Unity's
                // solver also separates bodies sideways and from below.
                if (own != null && !own.isTrigger && own.enabled && v.y <= 0)
                    foreach (Collider2D ground in Engine.Colliders())
                    {
                        if (ground.isTrigger || ground.gameObject == body.gameObject || !own.Overlaps(ground))
                            continue;
                        float depth = ground.Max.y - own.Min.y;
                        if (depth > -v.y * dt + 0.01f)
                            continue;
                        t.position += new Vector3(0, depth, 0);
                        v.y = 0;
                    }
                body.velocity = v;
            }
            Engine.CheckTriggers();
        }
    }
}
