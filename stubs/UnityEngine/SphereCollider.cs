// Stand-in for Unity's SphereCollider: a sphere of radius × largest scale around center.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal Vector3 WorldCenter
        {
            get { return transform.TransformPoint(center); }
        }

        internal float WorldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            }
        }
    }
}
