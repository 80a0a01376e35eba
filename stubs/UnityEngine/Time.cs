// Stand-in for Unity's Time: frame time scaled by timeScale, driven by the player loop.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        public static float fixedDeltaTime
        {
            get { return deltaTime; }
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            frameCount++;
        }
    }
}
