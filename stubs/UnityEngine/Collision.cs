// Stand-in for Unity's Collision: what OnCollisionEnter receives.
namespace UnityEngine
{
    /// <summary>
    /// Carries only relative velocity and contacts.
    /// </summary>
    public class Collision
    {
        public Collision(Vector3 relativeVelocity, ContactPoint[] contacts)
        {
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts;
        }

        public Vector3 relativeVelocity { get; private set; }
        public ContactPoint[] contacts { get; private set; }
    }
}
