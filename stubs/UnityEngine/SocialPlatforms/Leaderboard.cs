// Stand-in for Unity's SocialPlatforms.Impl.Leaderboard: no scores; LoadScores answers false.
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
    public class Leaderboard : ILeaderboard
    {
        public string id { get; set; }

        public IScore localUserScore
        {
            get { return null; }
        }

        public IScore[] scores
        {
            get { return new IScore[0]; }
        }

        public void LoadScores(Action<bool> callback)
        {
            // Unity forwards to the active platform; this always answers false.
            Debug.Log("Social: LoadScores " + id + " refused");
            if (callback != null)
            {
                callback(false);
            }
        }
    }
}
