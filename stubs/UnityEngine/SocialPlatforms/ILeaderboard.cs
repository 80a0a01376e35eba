// Stand-in for Unity's ILeaderboard: a leaderboard whose scores are loaded by id.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILeaderboard
    {
        string id { get; set; }
        IScore localUserScore { get; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }
}
