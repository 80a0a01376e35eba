// Stand-in for Unity's IAchievement: only named by the game's handlers, which this stand-in never calls.
namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
    }
}
