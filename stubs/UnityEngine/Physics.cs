// Stand-in for the Unity engine: 2D bodies and circle triggers, with no gravity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
        internal Vector2? target;

        /// <summary>Moves the body there at the next physics step.</summary>
        public void MovePosition(Vector2 position) => target = position;
        public void SetRotation(float angle) => transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    public class Collider2D : Component
    {
        public bool enabled = true;

        /// <summary>The body on this object, or else on the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body) return body;
                }
                return null;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>Moves the bodies, then sends trigger enter and exit for the pairs that start or stop overlapping.</summary>
    static class Physics2D
    {
        internal static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new();

        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body.simulated) body.transform.position = body.target ?? (Vector2)body.transform.position + body.velocity * Engine.FrameTime;
                body.target = null;
            }
            var colliders = Object.FindObjectsOfType<CircleCollider2D>()
                .Select(c => (collider: c, body: c.attachedRigidbody, at: (Vector2)c.transform.position))
                .Where(c => c.collider.enabled && (c.body == null || c.body.simulated)).ToList();
            var touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.body != b.body && (a.at - b.at).magnitude < a.collider.radius + b.collider.radius) touching.Add((a.collider, b.collider));
                }
            foreach (var (a, b) in contacts.Where(p => !touching.Contains(p)))
            {
                if (a) Send(a, "OnTriggerExit2D", b);
                if (b) Send(b, "OnTriggerExit2D", a);
            }
            foreach (var (a, b) in touching.Where(p => !contacts.Contains(p)))
            {
                Send(a, "OnTriggerEnter2D", b);
                Send(b, "OnTriggerEnter2D", a);
            }
            contacts = touching;
        }

        static void Send(Collider2D to, string message, Collider2D other)
        {
            foreach (var m in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(m, message, other);
        }
    }
}
