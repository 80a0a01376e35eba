// Stand-in for Unity's Social: a sign-in service where nobody signs in, so every callback answers false.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser user = new LocalUser();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        public static ILeaderboard CreateLeaderboard()
        {
            return new Leaderboard();
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: ShowLeaderboardUI, nothing shown (nobody signed in)");
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: ShowAchievementsUI, nothing shown (nobody signed in)");
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            // Unity hands the report to the active social platform; here nothing is sent and the
            // callback always gets false.
            Debug.Log("Social: ReportProgress " + achievementID + " " + progress + " refused");
            if (callback != null)
            {
                callback(false);
            }
        }
    }
}
