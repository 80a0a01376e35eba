// Stand-in for Unity's Collision: what OnCollisionEnter receives.
namespace UnityEngine
{
    public class Collision
    {
        public Collision(Collider collider, Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts;
        }

        public Collider collider { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
    }
}
