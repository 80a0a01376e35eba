// Stand-in for Unity's Screen: the size the host set in Player.ScreenWidth/ScreenHeight.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return Player.ScreenWidth; }
        }

        public static int height
        {
            get { return Player.ScreenHeight; }
        }
    }
}
