// Stand-in for Unity's IScore: one score of a leaderboard.
namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        long value { get; }
        int rank { get; }
    }
}
