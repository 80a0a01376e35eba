// Stand-in for Unity's RaycastHit: a collider found by Physics.SphereCastAll.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;

        public Rigidbody rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }
    }
}
