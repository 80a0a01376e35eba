// Stand-in for Unity's Texture: a named image of a given size; no pixels are drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }
}
