// Stand-in for Unity's MeshFilter: holds the mesh; `mesh` makes the filter's own copy on first use, as Unity does.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        [SerializeField]
        Mesh m_Mesh;
        [System.NonSerialized]
        Mesh instance;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }

        public Mesh mesh
        {
            get
            {
                if (m_Mesh != null && m_Mesh != instance)
                {
                    instance = new Mesh();
                    instance.name = m_Mesh.name + " Instance";
                    instance.vertexCount = m_Mesh.vertexCount;
                    m_Mesh = instance;
                }
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                instance = value;
            }
        }
    }
}
