// Stand-in for Unity's Rigidbody: velocity and forces by ForceMode; Physics.Simulate moves it.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += Change(force, mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity += Change(torque, mode);
        }

        // Pushes the body away from the explosion, full force at the centre falling linearly to
        // nothing at explosionRadius; the direction comes from upwardsModifier units below it.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 bodyPosition = transform.position;
            float distance = Vector3.Distance(bodyPosition, explosionPosition);
            if (distance > explosionRadius)
            {
                return;
            }
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = (bodyPosition - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(direction * (explosionForce * falloff), mode);
        }

        // Plain: the body is put there at once.
        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        // Slows the body by drag over dt and puts it to rest once it is slow.
        internal void Step(float dt)
        {
            if (constraints == RigidbodyConstraints.FreezePositionY)
            {
                velocity.y = 0;
            }
            transform.position += velocity * dt;
            velocity *= 1f / (1f + drag * dt);
            if (velocity.magnitude < 0.1f)
            {
                velocity = Vector3.zero;
                angularVelocity = Vector3.zero;
            }
        }

        private Vector3 Change(Vector3 amount, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    return amount / mass * Time.deltaTime;
                case ForceMode.Acceleration:
                    return amount * Time.deltaTime;
                case ForceMode.Impulse:
                    return amount / mass;
                default:
                    return amount;
            }
        }
    }
}
