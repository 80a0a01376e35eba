// Stand-in for Unity's Time: frame time scaled by timeScale, driven by the player loop.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }
}
