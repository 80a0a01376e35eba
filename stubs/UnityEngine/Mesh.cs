// Stand-in for Unity's Mesh: a name and a vertex count (no geometry).
namespace UnityEngine
{
    public class Mesh : Object
    {
        // Settable here: the stand-in has no vertices; 515 is Unity's built-in sphere.
        public int vertexCount { get; set; } = 515;
    }
}
