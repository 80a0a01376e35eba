// Stand-in for Unity's IAchievementDescription: only named by the game's handlers, which this stand-in never calls.
namespace UnityEngine.SocialPlatforms
{
    public interface IAchievementDescription
    {
    }
}
