// Stands in for the engine's colliders, Rigidbody and Rigidbody2D: they hold enabled; there is no physics scene
// beyond trigger boxes (other trigger messages come from the host's scene through Animator.AddEvent). A
// trigger BoxCollider (isTrigger) is a box along the world axes at its position plus center; each frame, after
// Update, an active object with a Rigidbody and an enabled Collider whose position has come into such a box gets
// OnTriggerEnter(the trigger) and the trigger's object OnTriggerEnter(its collider), those entering in one frame
// in the order they crossed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        static Collider()
        {
            Runner.Tick += Triggers.Step;
        }

        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        // No shape is simulated, so a ray hits nothing.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Rigidbody : Component
    {
    }

    static class Triggers
    {
        static readonly Dictionary<Collider, Vector3> s_Last = new Dictionary<Collider, Vector3>();
        static readonly HashSet<(Collider, BoxCollider)> s_Inside = new HashSet<(Collider, BoxCollider)>();

        internal static void Step()
        {
            List<BoxCollider> triggers = new List<BoxCollider>();
            List<Collider> bodies = new List<Collider>();
            foreach (GameObject go in Runner.Objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                    {
                        Collider collider = c as Collider;
                        if (collider == null || !collider.enabled)
                            continue;
                        if (collider.isTrigger && collider is BoxCollider)
                            triggers.Add((BoxCollider)collider);
                        else if (!collider.isTrigger && go.GetComponent<Rigidbody>() != null)
                            bodies.Add(collider);
                    }
            List<(float, Collider, BoxCollider)> entered = new List<(float, Collider, BoxCollider)>();
            foreach (Collider body in bodies)
            {
                Vector3 now = body.transform.position, last;
                if (!s_Last.TryGetValue(body, out last))
                    last = now;
                s_Last[body] = now;
                foreach (BoxCollider trigger in triggers)
                {
                    Vector3 min = trigger.transform.position + trigger.center - trigger.size * 0.5f;
                    Vector3 max = min + trigger.size;
                    bool inside = now.x >= min.x && now.x <= max.x && now.y >= min.y && now.y <= max.y && now.z >= min.z && now.z <= max.z;
                    if (!inside)
                        s_Inside.Remove((body, trigger));
                    else if (s_Inside.Add((body, trigger)))
                        entered.Add((Crossed(last, now, min, max), body, trigger));
                }
            }
            entered.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            foreach ((float _, Collider body, BoxCollider trigger) in entered)
            {
                Send(trigger.gameObject, body);
                Send(body.gameObject, trigger);
            }
            foreach (Collider gone in new List<Collider>(s_Last.Keys))
                if (gone.m_Destroyed || gone.m_GameObject.m_Destroyed)
                    s_Last.Remove(gone);
            s_Inside.RemoveWhere(p => p.Item1.m_Destroyed || p.Item2.m_Destroyed || p.Item1.m_GameObject.m_Destroyed || p.Item2.m_GameObject.m_Destroyed);
        }

        // The share of the move from last to now at which the box was reached (0 when it started inside).
        static float Crossed(Vector3 last, Vector3 now, Vector3 min, Vector3 max)
        {
            float[] from = { last.x, last.y, last.z }, to = { now.x, now.y, now.z }, low = { min.x, min.y, min.z }, high = { max.x, max.y, max.z };
            float t = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float d = to[axis] - from[axis];
                if (d > 0f && from[axis] < low[axis])
                    t = Mathf.Max(t, (low[axis] - from[axis]) / d);
                else if (d < 0f && from[axis] > high[axis])
                    t = Mathf.Max(t, (high[axis] - from[axis]) / d);
            }
            return t;
        }

        static void Send(GameObject go, Collider other)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                System.Reflection.MethodInfo m = mb == null || mb.m_Destroyed ? null : Messages.Find(mb.GetType(), "OnTriggerEnter", 1);
                if (m != null)
                    Messages.Call(mb, m, new object[] { other });
            }
        }
    }

    public class MeshCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
    }
}
