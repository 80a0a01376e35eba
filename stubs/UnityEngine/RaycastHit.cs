// Stand-in for Unity's RaycastHit: a collider found by Physics.SphereCastAll.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Rigidbody rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }

        // The rigidbody's transform when there is one, as in Unity, else the collider's.
        public Transform transform
        {
            get
            {
                if (collider == null)
                {
                    return null;
                }
                Rigidbody body = rigidbody;
                return body != null ? body.transform : collider.transform;
            }
        }
    }
}
