// Stand-in for the Unity engine, not part of the game: plain physics, with box colliders and no rotation dynamics.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        internal Vector3 m_Force;

        // No torque here: only the force counts.
        public void AddForceAtPosition(Vector3 force, Vector3 position) => m_Force += force;
    }

    public class Collider : Component
    {
        public Vector3 size;
        public bool isTrigger;

        public Bounds bounds => new Bounds { size = Vector3.Scale(size, transform.localScale) };
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;

        internal Collision(Collider other)
        {
            // One contact carrying only the other collider, with no point or normal as Unity
            // gives.
            contacts = new[] { new ContactPoint { otherCollider = other } };
        }
    }

    // Carries its object along with the connected body, at the offset it had when connected.
    public class FixedJoint : Component
    {
        Rigidbody m_Body;
        internal Vector3 m_Offset;

        public Rigidbody connectedBody
        {
            get => m_Body;
            set
            {
                m_Body = value;
                m_Offset = transform.position - value.transform.position;
            }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            float dt = Time.deltaTime;
            var colliders = Object.FindObjectsOfType<Collider>();
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.velocity += (gravity + body.m_Force / body.mass) * dt;
                body.m_Force = Vector3.zero;
                body.transform.position += body.velocity * dt;
                var own = body.GetComponent<Collider>();
                foreach (var other in colliders)
                {
                    // Overlap of the body's box with the other's box, in the other's own axes.
                    var t = other.transform;
                    var e = own.bounds.extents;
                    var h = Vector3.Scale(other.size, t.localScale) * 0.5f;
                    var p = t.rotation.Rotate(body.transform.position - t.position, true);
                    if (other == own || other == null || Mathf.Abs(p.x) > h.x + e.x || Mathf.Abs(p.y) > h.y + e.y + 0.01f || Mathf.Abs(p.z) > h.z + e.z)
                    {
                        continue;
                    }
                    bool entered = !s_Touching.Contains((own, other));
                    touching.Add((own, other));
                    if (own.isTrigger || other.isTrigger)
                    {
                        // Only OnTriggerEnter is sent; Unity would also send OnTriggerStay and
                        // OnTriggerExit.
                        if (entered)
                        {
                            Engine.Send(body.gameObject, "OnTriggerEnter", other);
                            Engine.Send(other.gameObject, "OnTriggerEnter", own);
                        }
                        continue;
                    }
                    // A solid pushes the body out along its up axis and takes the velocity into it.
                    body.transform.position += t.up * Mathf.Max(h.y + e.y - p.y, 0);
                    body.velocity -= t.up * Mathf.Min(Vector3.Dot(body.velocity, t.up), 0);
                    string message = entered ? "OnCollisionEnter" : "OnCollisionStay";
                    Engine.Send(body.gameObject, message, new Collision(other));
                    Engine.Send(other.gameObject, message, new Collision(own));
                }
            }
            foreach (var (own, other) in s_Touching)
            {
                if (!touching.Contains((own, other)) && !own.isTrigger && !other.isTrigger)
                {
                    Engine.Send(own.gameObject, "OnCollisionExit", new Collision(other));
                    Engine.Send(other.gameObject, "OnCollisionExit", new Collision(own));
                }
            }
            s_Touching = touching;
            foreach (var joint in Object.FindObjectsOfType<FixedJoint>())
            {
                if (joint.connectedBody != null)
                {
                    // Only position follows; rotation is left alone, unlike a Unity FixedJoint.
                    joint.transform.position = joint.connectedBody.transform.position + joint.m_Offset;
                }
            }
        }
    }
}
