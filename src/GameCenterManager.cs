/*
 * Wraps Unity's Social API in a lazily created singleton. The first read of Instance starts
 * authentication. HandleAuthenticated stores the result, runs any pending init callback and, on
 * success, loads the leaderboard named by LeaderboardId, whose callback fills Rank, LocalScore and
 * MaxScore. The UI and progress calls act only while the local user is authenticated, and a
 * successful score report reloads the leaderboard.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;


public class GameCenterManager
{
    private static GameCenterManager _instance;
    private GameCenterSign signCallBack;
    private UploadLeaderboard uploadScoreCallback;
    private UploadAchievement upLoadEventCallBack;

    private GameCenterManager()
    {

    }


    /// <summary>
    /// Stays false until the Authenticate callback reports success.
    /// </summary>
    private bool GameCenterState;
    private string userInfo;
    private long localScore;
    private long maxScore;
    private int rank;
    private ILeaderboard leaderboard;
    /// <summary>
    /// The first read starts authentication, which completes asynchronously, so Rank, LocalScore
    /// and MaxScore read 0 until the leaderboard load finishes.
    /// </summary>
    public static GameCenterManager Instance
    {

        get
        {
            if (_instance == null)
            {
                _instance = new GameCenterManager();
                _instance.Init();
            }
            return _instance;
        }
    }

    public long LocalScore
    {
        get
        {
            return localScore;
        }
    }

    public long MaxScore
    {
        get
        {
            return maxScore;
        }
    }

    public int Rank
    {
        get
        {
            return rank;
        }
    }

    private void Init()
    {
        Social.localUser.Authenticate(HandleAuthenticated);
    }

    private GameCenterSign InitCallback;
    /// <summary>
    /// If sign-in has already succeeded, cb runs at once and is dropped. Otherwise it is kept for
    /// HandleAuthenticated. After a failed sign-in, a callback set later is only stored, because
    /// Init runs once per instance.
    /// </summary>
    public void SetGameCenterInitCallBack(GameCenterSign cb)
    {
        InitCallback = cb;
        if (GameCenterState)
        {
            cb(GameCenterState);
            InitCallback = null;
        }
    }

    /// <summary>
    /// The init callback runs before the leaderboard load starts, so inside it Rank and the scores
    /// still hold their old values.
    /// </summary>
    private void HandleAuthenticated(bool success)
    {
        GameCenterState = success;
        Debug.Log("*** HandleAuthenticated: success = " + success);

        if (success == true)
        {
            userInfo = "Username: " + Social.localUser.userName +
            "\nUser ID: " + Social.localUser.id +
            "\nIsUnderage: " + Social.localUser.underage;

            Debug.Log("gamecenter初始化成功");
            Debug.Log(userInfo);

            if (InitCallback != null)
            {
                InitCallback(true);
                InitCallback = null;
            }
            // A new leaderboard object replaces the field, and HandleLeaderboardLoaded reads
            // whichever object the field holds when it runs.
            leaderboard = Social.CreateLeaderboard();
            leaderboard.id = LeaderboardId;
            leaderboard.LoadScores(HandleLeaderboardLoaded);

        }
        else
        {
            if (InitCallback != null)
            {
                InitCallback(false);
            }
            Debug.Log("gamecenter初始化失败");
        }
    }
    string LeaderboardId = "3DTQ2_Rank";
    /// <summary>
    /// Takes the best score from scores[0], which assumes the loaded list is sorted best-first; an
    /// empty list leaves it unchanged.
    /// </summary>
    public void HandleLeaderboardLoaded(bool success)
    {
        if (success == true)
        {
            // Rank and LocalScore come from the local user's entry and are updated only when the
            // load succeeds; on failure the previous values stay.
            rank = leaderboard.localUserScore.rank;   
            localScore = leaderboard.localUserScore.value;   
            if (leaderboard.scores.Length > 0)
                maxScore = leaderboard.scores[0].value; 
        }
      
    }

    
    public void ShowAchievementsUI()
    {
        if (Social.localUser.authenticated == true)
        {

            Social.ShowAchievementsUI();

        }

    }

    public void ShowLeaderboardUI()
    {
        if (Social.localUser.authenticated == true)
        {

            Social.ShowLeaderboardUI();
        }

    }
    /// <summary>
    /// The callback is stored in uploadScoreCallback, which HandleScoreReported also calls. When
    /// the user is not signed in, it runs at once with false, so UploadCallback must not be null.
    /// </summary>
    public void ReportScore(int Score, UploadLeaderboard UploadCallback)
    {
        uploadScoreCallback = UploadCallback;
        if (Social.localUser.authenticated == true)
        {

        }
        else
        {

            uploadScoreCallback(false);
        }


    }

    /// <summary>
    /// On success the caller is told before the reload starts, so Rank, LocalScore and MaxScore are
    /// refreshed only later, when HandleLeaderboardLoaded runs.
    /// </summary>
    private void HandleScoreReported(bool success)
    {
        Debug.Log("*** HandleScoreReported: success = " + success);
        if (success == true)
        {
            uploadScoreCallback(true);

            leaderboard = Social.CreateLeaderboard();
            leaderboard.id = LeaderboardId;
            leaderboard.LoadScores(HandleLeaderboardLoaded);
        }
        else
        {
            uploadScoreCallback(false);
        }
    }

    /// <summary>
    /// number is passed to Social.ReportProgress as the progress value, converted to double. When
    /// the user is not signed in, nothing is sent and no callback runs.
    /// </summary>
    public void ReportProgress(int number, string id)
    {
        if (Social.localUser.authenticated == true)
        {

            Social.ReportProgress(id, number, HandleProgressReported);
        }


    }

    private void HandleProgressReported(bool success)
    {
        Debug.Log("*** HandleProgressReported: success = " + success);
        // upLoadEventCallBack is never assigned in this class, so it is called only when set.
        if (upLoadEventCallBack == null)
        {
            return;
        }
        if (success == true)
        {
            upLoadEventCallBack(true);
        }
        else
        {

            upLoadEventCallBack(false);
        }


    }

    /// <summary>
    /// Logs each entry in Social.localUser.friends as it stands when this runs.
    /// </summary>
    private void HandleFriendsLoaded(bool success)
    {
        Debug.Log("*** HandleFriendsLoaded: success = " + success);

        foreach (IUserProfile friend in Social.localUser.friends)
        {
            Debug.Log("* friend = " + friend);
        }
    }

    private void HandleAchievementsLoaded(IAchievement[] achievements)
    {
        Debug.Log("* HandleAchievementsLoaded");

        foreach (IAchievement achievement in achievements)
        {
            Debug.Log("* achievement = " + achievement);
        }
    }

    private void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
    {
        Debug.Log("*** HandleAchievementDescriptionsLoaded");

        foreach (IAchievementDescription achievementDescription in achievementDescriptions)
        {
            Debug.Log("* achievementDescription = " + achievementDescription);
        }
    }
}
