// Plain stand-in for the game engine: rigidbodies, sphere and box colliders, and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force
    }

    // Gravity pulls a non-kinematic body with useGravity each frame, and its velocity moves it.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;

        [NonSerialized] internal Vector3 pendingAcceleration;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            switch (mode)
            {
                case ForceMode.Force:
                    pendingAcceleration += force / mass;
                    break;
            }
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }
    }

    // A collider's shape is placed by its transform's position and lossy scale.
    public class Collider : Component
    {
        internal bool enabledValue = true;
        public bool isTrigger;

        public bool enabled
        {
            set { enabledValue = value; }
        }

        // The Rigidbody on this object or the nearest parent that has one.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t is not null; t = t.parentTransform)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal override bool IsSwitchedOn { get { return enabledValue; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
    }

    // Treated as the axis-aligned box that holds the turned box.
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    internal static class PhysicsWorld
    {
        private static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        private static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

        public static void Reset()
        {
            touching = new Dictionary<long, Collider[]>();
        }

        public static void Step()
        {
            float dt = Time.deltaTime;
            List<Collider> colliders = new List<Collider>();
            foreach (Component c in Engine.PhysicsParts().ToArray())
            {
                if (c.destroyed || !c.gameObjectValue.activeInHierarchy)
                {
                    continue;
                }
                Rigidbody body = c as Rigidbody;
                if (body != null)
                {
                    if (!body.isKinematic)
                    {
                        if (body.useGravity)
                        {
                            body.velocity += gravity * dt;
                        }
                        body.velocity += body.pendingAcceleration * dt;
                        body.transform.position += body.velocity * dt;
                    }
                    body.pendingAcceleration = Vector3.zero;
                }
                Collider collider = c as Collider;
                if (collider != null && collider.enabledValue && (collider is SphereCollider || collider is BoxCollider))
                {
                    colliders.Add(collider);
                }
            }

            // World shapes once a frame, then a sweep along x: only pairs whose x ranges meet
            // are tested.
            List<Shape> shapes = new List<Shape>();
            foreach (Collider collider in colliders)
            {
                shapes.Add(new Shape(collider));
            }
            shapes.Sort((a, b) => a.min.x.CompareTo(b.min.x));
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < shapes.Count; i++)
            {
                Shape a = shapes[i];
                for (int j = i + 1; j < shapes.Count && shapes[j].min.x <= a.max.x; j++)
                {
                    Shape b = shapes[j];
                    if (!a.collider.isTrigger && !b.collider.isTrigger)
                    {
                        continue;
                    }
                    if (ReferenceEquals(a.collider.gameObjectValue, b.collider.gameObjectValue))
                    {
                        continue;
                    }
                    if (a.body is not null && ReferenceEquals(a.body, b.body))
                    {
                        continue;
                    }
                    if (a.Overlaps(b))
                    {
                        now[Key(a.collider, b.collider)] = new Collider[] { a.collider, b.collider };
                    }
                }
            }

            List<Collider[]> exits = new List<Collider[]>();
            List<Collider[]> enters = new List<Collider[]>();
            List<Collider[]> stays = new List<Collider[]>();
            foreach (KeyValuePair<long, Collider[]> pair in touching)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    exits.Add(pair.Value);
                }
            }
            foreach (KeyValuePair<long, Collider[]> pair in now)
            {
                if (touching.ContainsKey(pair.Key))
                {
                    stays.Add(pair.Value);
                }
                else
                {
                    enters.Add(pair.Value);
                }
            }
            touching = now;

            foreach (Collider[] pair in exits)
            {
                Deliver(pair, "OnTriggerExit");
            }
            foreach (Collider[] pair in enters)
            {
                Deliver(pair, "OnTriggerEnter");
            }
            foreach (Collider[] pair in stays)
            {
                Deliver(pair, "OnTriggerStay");
            }
        }

        private static long Key(Collider a, Collider b)
        {
            int low = Math.Min(a.id, b.id);
            int high = Math.Max(a.id, b.id);
            return ((long)low << 32) | (uint)high;
        }

        private static void Deliver(Collider[] pair, string message)
        {
            Deliver(pair[0], pair[1], message);
            Deliver(pair[1], pair[0], message);
        }

        // To the scripts (enabled or not) of the collider's active object, and of its
        // Rigidbody's object when that is a parent.
        private static void Deliver(Collider to, Collider other, string message)
        {
            GameObject first = to.gameObjectValue;
            SendTo(first, other, message);
            Rigidbody body = to.destroyed ? null : to.attachedRigidbody;
            if (body != null && !ReferenceEquals(body.gameObjectValue, first))
            {
                SendTo(body.gameObjectValue, other, message);
            }
        }

        private static void SendTo(GameObject go, Collider other, string message)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && c.awoken && !c.destroyed && go.activeInHierarchy)
                {
                    Engine.CallMessage(c, message, other);
                }
            }
        }

        // A collider's shape in world space: a sphere, or the axis-aligned box that holds the
        // turned box.
        private class Shape
        {
            public readonly Collider collider;
            public readonly Rigidbody body;
            public readonly bool sphere;
            public readonly Vector3 center;
            public readonly float radius;
            public readonly Vector3 half;
            public readonly Vector3 min;
            public readonly Vector3 max;

            public Shape(Collider c)
            {
                collider = c;
                body = c.attachedRigidbody;
                Transform t = c.transform;
                Vector3 scale = t.lossyScale;
                SphereCollider s = c as SphereCollider;
                if (s != null)
                {
                    sphere = true;
                    center = t.TransformPoint(s.center);
                    radius = s.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
                    half = new Vector3(radius, radius, radius);
                }
                else
                {
                    BoxCollider box = (BoxCollider)c;
                    center = t.TransformPoint(box.center);
                    Vector3 h = new Vector3(Math.Abs(box.size.x * scale.x), Math.Abs(box.size.y * scale.y), Math.Abs(box.size.z * scale.z)) * 0.5f;
                    Quaternion rotation = t.rotation;
                    Vector3 ax = rotation * Vector3.right;
                    Vector3 ay = rotation * Vector3.up;
                    Vector3 az = rotation * Vector3.forward;
                    half = new Vector3(
                        Math.Abs(ax.x) * h.x + Math.Abs(ay.x) * h.y + Math.Abs(az.x) * h.z,
                        Math.Abs(ax.y) * h.x + Math.Abs(ay.y) * h.y + Math.Abs(az.y) * h.z,
                        Math.Abs(ax.z) * h.x + Math.Abs(ay.z) * h.y + Math.Abs(az.z) * h.z);
                }
                min = center - half;
                max = center + half;
            }

            public bool Overlaps(Shape other)
            {
                if (sphere && other.sphere)
                {
                    float r = radius + other.radius;
                    return (center - other.center).sqrMagnitude <= r * r;
                }
                if (sphere)
                {
                    return other.Holds(center, radius);
                }
                if (other.sphere)
                {
                    return Holds(other.center, other.radius);
                }
                return Math.Abs(center.x - other.center.x) <= half.x + other.half.x
                    && Math.Abs(center.y - other.center.y) <= half.y + other.half.y
                    && Math.Abs(center.z - other.center.z) <= half.z + other.half.z;
            }

            // Whether a sphere meets this box.
            private bool Holds(Vector3 c, float r)
            {
                Vector3 closest = new Vector3(
                    Mathf.Clamp(c.x, min.x, max.x),
                    Mathf.Clamp(c.y, min.y, max.y),
                    Mathf.Clamp(c.z, min.z, max.z));
                return (closest - c).sqrMagnitude <= r * r;
            }
        }
    }
}
