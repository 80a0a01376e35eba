// Stand-in for Unity's MeshRenderer: a Renderer for a MeshFilter's mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
