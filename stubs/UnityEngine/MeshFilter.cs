// Stand-in for Unity's MeshFilter: holds the shared mesh.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        [SerializeField]
        Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }
    }
}
