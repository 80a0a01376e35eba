// Stand-in for Unity's Collider: trigger flag, enabled flag and the Rigidbody it belongs to.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }
    }
}
