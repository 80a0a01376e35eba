// Stand-in for Unity's RigidbodyConstraints: the one the ball uses to stay on the table.
namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionY = 4,
    }
}
