// Plain stand-in for the game engine: rigidbodies, sphere and box colliders, and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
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
                case ForceMode.Acceleration:
                    pendingAcceleration += force;
                    break;
                case ForceMode.Impulse:
                    velocity += force / mass;
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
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
            get { return enabledValue; }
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
            foreach (Component c in Engine.LiveComponents())
            {
                if (!c.gameObjectValue.activeInHierarchy)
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

            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    if (ReferenceEquals(a.gameObjectValue, b.gameObjectValue))
                    {
                        continue;
                    }
                    Rigidbody ra = a.attachedRigidbody;
                    if (ra is not null && ReferenceEquals(ra, b.attachedRigidbody))
                    {
                        continue;
                    }
                    if (Overlap(a, b))
                    {
                        now[Key(a, b)] = new Collider[] { a, b };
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

        private static bool Overlap(Collider a, Collider b)
        {
            SphereCollider sa = a as SphereCollider;
            SphereCollider sb = b as SphereCollider;
            if (sa != null && sb != null)
            {
                float r = SphereRadius(sa) + SphereRadius(sb);
                return (SphereCenter(sa) - SphereCenter(sb)).sqrMagnitude <= r * r;
            }
            if (sa != null)
            {
                return SphereBox(sa, (BoxCollider)b);
            }
            if (sb != null)
            {
                return SphereBox(sb, (BoxCollider)a);
            }
            Vector3 ca, ha, cb, hb;
            Box((BoxCollider)a, out ca, out ha);
            Box((BoxCollider)b, out cb, out hb);
            return Math.Abs(ca.x - cb.x) <= ha.x + hb.x
                && Math.Abs(ca.y - cb.y) <= ha.y + hb.y
                && Math.Abs(ca.z - cb.z) <= ha.z + hb.z;
        }

        private static bool SphereBox(SphereCollider s, BoxCollider box)
        {
            Vector3 c = SphereCenter(s);
            float r = SphereRadius(s);
            Vector3 bc, h;
            Box(box, out bc, out h);
            Vector3 closest = new Vector3(
                Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x),
                Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y),
                Mathf.Clamp(c.z, bc.z - h.z, bc.z + h.z));
            return (closest - c).sqrMagnitude <= r * r;
        }

        private static Vector3 SphereCenter(SphereCollider s)
        {
            return s.transform.TransformPoint(s.center);
        }

        private static float SphereRadius(SphereCollider s)
        {
            Vector3 scale = s.transform.lossyScale;
            return s.radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
        }

        private static void Box(BoxCollider box, out Vector3 center, out Vector3 halfExtents)
        {
            Transform t = box.transform;
            center = t.TransformPoint(box.center);
            Vector3 scale = t.lossyScale;
            Vector3 half = new Vector3(Math.Abs(box.size.x * scale.x), Math.Abs(box.size.y * scale.y), Math.Abs(box.size.z * scale.z)) * 0.5f;
            Quaternion rotation = t.rotation;
            Vector3 ax = rotation * Vector3.right;
            Vector3 ay = rotation * Vector3.up;
            Vector3 az = rotation * Vector3.forward;
            halfExtents = new Vector3(
                Math.Abs(ax.x) * half.x + Math.Abs(ay.x) * half.y + Math.Abs(az.x) * half.z,
                Math.Abs(ax.y) * half.x + Math.Abs(ay.y) * half.y + Math.Abs(az.y) * half.z,
                Math.Abs(ax.z) * half.x + Math.Abs(ay.z) * half.y + Math.Abs(az.z) * half.z);
        }
    }
}
