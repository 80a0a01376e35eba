// Stand-in for Unity's TextureFormat: pixel formats for Texture2D.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
    }
}
