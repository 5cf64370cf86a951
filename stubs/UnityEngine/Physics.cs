// Stand-in for Unity's physics and navigation (Collider, Physics.Raycast, Rigidbody, NavMeshAgent):
// sphere colliders, trigger messages, rays, impulses and agents that walk straight to their goal.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A sphere around its object's position.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// Every collider here is a sphere of this radius around its object's world position, with
        /// no center offset or scaling, unlike Unity, where the base Collider has no radius.
        /// </summary>
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public enum ForceMode { Force, Impulse }

    /// <summary>
    /// A body that an impulse sets moving.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        [NonSerialized] public Vector3 velocity;

        /// <summary>
        /// The mode is ignored, so ForceMode.Force also acts as an impulse: a force of (2, 0, 0) on
        /// mass 1 adds 2 to velocity at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force / mass;
        }
    }

    /// <summary>
    /// Walks its object straight to the destination at its speed while enabled.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        [NonSerialized] internal Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            if (!enabled)
            {
                return false;
            }
            destination = target;
            return true;
        }

        public void Stop()
        {
            destination = null;
        }

        internal override void OnEnabledChanged()
        {
            destination = null;
        }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Engine.FindComponents(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// The nearest solid (non-trigger) collider along the ray; one the ray starts inside is passed.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = float.MaxValue;
            // Triggers are skipped here, unlike Unity, whose Raycast hits triggers by default.
            foreach (Collider collider in Colliders().Where(c => !c.isTrigger))
            {
                Vector3 offset = origin - collider.transform.position;
                float c = Vector3.Dot(offset, offset) - collider.radius * collider.radius;
                float b = Vector3.Dot(offset, d);
                float discriminant = b * b - c;
                if (c <= 0f || discriminant < 0f)
                {
                    continue;
                }
                float distance = -b - (float)Math.Sqrt(discriminant);
                if (distance >= 0f && distance < nearest)
                {
                    nearest = distance;
                    hit = new RaycastHit { collider = collider, distance = distance, point = origin + d * distance };
                }
            }
            return hit.collider != null;
        }

        /// <summary>
        /// Moves agents and bodies, then sends OnTriggerEnter and OnTriggerExit to both sides of every
        /// pair with a trigger that starts or stops overlapping.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (NavMeshAgent agent in Engine.FindComponents(typeof(NavMeshAgent)).Cast<NavMeshAgent>().Where(a => a.enabled && a.destination.HasValue))
            {
                agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.destination.Value, agent.speed * deltaTime);
                if (agent.transform.position.Equals(agent.destination.Value))
                {
                    agent.destination = null;
                }
            }
            foreach (Rigidbody body in Engine.FindComponents(typeof(Rigidbody)).Cast<Rigidbody>())
            {
                body.transform.position = body.transform.position + body.velocity * deltaTime;
            }
            List<Collider> colliders = Colliders();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    // No Rigidbody is needed for trigger messages here, unlike Unity, which
                    // requires one on at least one side of the pair.
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || a.destroyed || b.destroyed)
                    {
                        continue;
                    }
                    bool overlap = Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius;
                    if (overlap && touching.Add((a, b)))
                    {
                        Tell(a, b, "OnTriggerEnter");
                    }
                    else if (!overlap && touching.Remove((a, b)))
                    {
                        Tell(a, b, "OnTriggerExit");
                    }
                }
            }
        }

        static void Tell(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(script, message, b);
            }
            foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(script, message, a);
            }
        }
    }
}
