// Stand-in for Unity's SkinnedMeshRenderer: a Renderer with its own mesh.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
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
