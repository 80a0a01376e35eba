// Stand-in for Unity's Physics: a plain step (bodies move, drag, rest), sphere overlap messages
// and SphereCastAll. No gravity, no walls, no solid response.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // Pairs (keyed by the two instance ids, lower first) that overlapped at the last step.
        private static Dictionary<(int, int), Pair> touching = new Dictionary<(int, int), Pair>();

        private struct Pair
        {
            public SphereCollider a;
            public SphereCollider b;
        }

        // One step of dt seconds; Player.Frame calls it with Time.deltaTime (0 while paused).
        public static void Simulate(float dt)
        {
            if (dt <= 0f)
            {
                return;
            }
            foreach (Object found in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                Rigidbody body = (Rigidbody)found;
                if (!body.isKinematic)
                {
                    body.Step(dt);
                }
            }

            List<SphereCollider> colliders = LiveColliders();
            var now = new Dictionary<(int, int), Pair>();
            var began = new List<Pair>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i];
                    SphereCollider b = colliders[j];
                    Rigidbody bodyA = a.attachedRigidbody;
                    Rigidbody bodyB = b.attachedRigidbody;
                    // As in Unity, one side needs a Rigidbody, and a body's own colliders never pair.
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB)
                    {
                        continue;
                    }
                    float reach = a.WorldRadius + b.WorldRadius;
                    if ((a.WorldCenter - b.WorldCenter).sqrMagnitude >= reach * reach)
                    {
                        continue;
                    }
                    if (a.GetInstanceID() > b.GetInstanceID())
                    {
                        SphereCollider swap = a;
                        a = b;
                        b = swap;
                    }
                    var key = (a.GetInstanceID(), b.GetInstanceID());
                    var pair = new Pair { a = a, b = b };
                    now[key] = pair;
                    if (!touching.ContainsKey(key))
                    {
                        began.Add(pair);
                    }
                }
            }
            var ended = new List<Pair>();
            foreach (var old in touching)
            {
                // A pair whose collider was destroyed or switched off is dropped without a message.
                if (!now.ContainsKey(old.Key) && IsLive(old.Value.a) && IsLive(old.Value.b))
                {
                    ended.Add(old.Value);
                }
            }
            touching = now;

            foreach (Pair pair in began)
            {
                if (pair.a.isTrigger || pair.b.isTrigger)
                {
                    Send(pair.a, "OnTriggerEnter", pair.b);
                    Send(pair.b, "OnTriggerEnter", pair.a);
                }
                else if (Moving(pair.a) || Moving(pair.b))
                {
                    Vector3 velocityA = VelocityOf(pair.a);
                    Vector3 velocityB = VelocityOf(pair.b);
                    var contacts = new[] { new ContactPoint((pair.a.WorldCenter + pair.b.WorldCenter) / 2f) };
                    Send(pair.a, "OnCollisionEnter", new Collision(velocityB - velocityA, contacts));
                    Send(pair.b, "OnCollisionEnter", new Collision(velocityA - velocityB, contacts));
                }
            }
            foreach (Pair pair in ended)
            {
                if (pair.a.isTrigger || pair.b.isTrigger)
                {
                    Send(pair.a, "OnTriggerExit", pair.b);
                    Send(pair.b, "OnTriggerExit", pair.a);
                }
            }
        }

        // Every collider within radius of origin (the sweep along direction is not modelled).
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction)
        {
            var hits = new List<RaycastHit>();
            foreach (SphereCollider collider in LiveColliders())
            {
                Vector3 centre = collider.WorldCenter;
                float colliderRadius = collider.WorldRadius;
                if (Vector3.Distance(origin, centre) > radius + colliderRadius)
                {
                    continue;
                }
                hits.Add(new RaycastHit
                {
                    collider = collider,
                });
            }
            return hits.ToArray();
        }

        private static List<SphereCollider> LiveColliders()
        {
            var colliders = new List<SphereCollider>();
            foreach (Object found in Object.FindObjectsOfType(typeof(SphereCollider)))
            {
                SphereCollider collider = (SphereCollider)found;
                if (collider.enabled)
                {
                    colliders.Add(collider);
                }
            }
            return colliders;
        }

        private static bool IsLive(Collider collider)
        {
            return collider != null && collider.enabled && collider.gameObject.activeInHierarchy;
        }

        // As in Unity, solid contacts need a non-kinematic body on one side.
        private static bool Moving(Collider collider)
        {
            Rigidbody body = collider.attachedRigidbody;
            return body != null && !body.isKinematic;
        }

        private static Vector3 VelocityOf(Collider collider)
        {
            Rigidbody body = collider.attachedRigidbody;
            return body != null ? body.velocity : Vector3.zero;
        }

        // Sends to the collider's object and to its rigidbody's object if that is another one;
        // skipped when an earlier message of this step switched the collider off.
        private static void Send(Collider collider, string message, object arg)
        {
            if (!IsLive(collider))
            {
                return;
            }
            collider.gameObject.SendMessage(message, arg);
            Rigidbody body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject && body.gameObject.activeInHierarchy)
            {
                body.gameObject.SendMessage(message, arg);
            }
        }
    }
}
