// Stand-in for the Java class com.unity3d.player.UnityPlayer: holds the game's activity.
namespace Android
{
    public static class UnityPlayer
    {
        public static Activity currentActivity = new Activity();
    }
}
