// Stand-in for Unity's ContactPoint: where two colliders touch.
namespace UnityEngine
{
    public struct ContactPoint
    {
        public ContactPoint(Vector3 point)
        {
            this.point = point;
        }

        public Vector3 point { get; private set; }
    }
}
