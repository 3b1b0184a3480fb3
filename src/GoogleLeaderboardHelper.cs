/*
 * Wraps the Play Games services behind Unity's Social API. A single instance survives scene loads
 * and activates and signs in to the platform at start. It exposes calls to report scores and
 * unlock achievements, open the built-in UIs and load leaderboard scores into a debug log. The
 * KEY_ constants are the leaderboard and achievement IDs that other code passes in.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

public class GoogleLeaderboardHelper : MonoBehaviour
{
    public static GoogleLeaderboardHelper Instance;

    private const string KEY_HIGHSCORE = "YOUR_LEADERBOARD_ID_HIGHSCORE";
   public const string KEY_TOO_OBVIOUS = "YOUR_ACHIEVEMENT_ID_TOO_OBVIOUS";
   public const string KEY_NIRVANA = "YOUR_ACHIEVEMENT_ID_NIRVANA";
   public const string KEY_DEVOTED_TO_THE_CAUSE = "YOUR_ACHIEVEMENT_ID_DEVOTED_TO_THE_CAUSE";
   public const string KEY_STEAK_HATER = "YOUR_ACHIEVEMENT_ID_STEAK_HATER";
   public const string KEY_ULTIMATE_STEAK_HATER = "YOUR_ACHIEVEMENT_ID_ULTIMATE_STEAK_HATER";
   public const string KEY_SOCIAL_ANIMAL = "YOUR_ACHIEVEMENT_ID_SOCIAL_ANIMAL";
   public const string KEY_HELPING_THE_DEV_I = "YOUR_ACHIEVEMENT_ID_HELPING_THE_DEV_I";
   public const string KEY_HELPING_THE_DEV_II = "YOUR_ACHIEVEMENT_ID_HELPING_THE_DEV_II";
   public const string KEY_ONE_HIT_WONDER = "YOUR_ACHIEVEMENT_ID_ONE_HIT_WONDER";
   public const string KEY_WHAT_A_WASTE = "YOUR_ACHIEVEMENT_ID_WHAT_A_WASTE";
   public const string KEY_MAGNUM_OPUS = "YOUR_ACHIEVEMENT_ID_MAGNUM_OPUS";
   public const string KEY_SNAFU = "YOUR_ACHIEVEMENT_ID_SNAFU";

    void Start()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("authentication callback : " + success);
        });
    }

    /// <summary>
    /// Reports to the highscore leaderboard unless another key is given; the result only reaches
    /// the log.
    /// </summary>
    public void reportScoreToLeaderboard(long score,string key = KEY_HIGHSCORE)
    {
        Social.ReportScore(score, key, (bool success) =>
        {
            Debug.Log("reportScoreToLeaderboard callback result : "+success+" key : "+key);
        });
    }

    /// <summary>
    /// Progress 100 means fully unlocked; success or failure is only logged.
    /// </summary>
    public void reportAchievement(string key)
    {
        Social.ReportProgress(key, 100.0f, (bool success) =>
        {
            Debug.Log("reportAchievement ==== success : "+success);
        });
    }

    public void showLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void showAchievements()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Coroutine that waits for one fixed web request and logs the reply.
    /// </summary>
    IEnumerator fetchLeaderboardScore()
    {
        WWW www = new WWW("https://www.googleapis.com/games/v1/players/me/leaderboards/YOUR_LEADERBOARD_ID_HIGHSCORE/scores/ALL_TIME");
        yield return www;
        Debug.Log("======ExampleClass========="+www.ToString());
        Debug.Log("======ExampleClass=========" + www.text);
    }

    /// <summary>
    /// Loads the highscore leaderboard asynchronously and logs one line per score with user ID,
    /// value and date.
    /// </summary>
    public void getScoresFromLeaderboard()
    {
        Social.LoadScores(KEY_HIGHSCORE, scores =>
        {
            if (scores.Length > 0)
            {
                Debug.Log("Got " + scores.Length + " scores");
                string myScores = "Leaderboard:\n";
                foreach (IScore score in scores)
                {
                    myScores += "\t" + score.userID + " " + score.formattedValue + " " + score.date + "\n";
                }
                Debug.Log("========1==============" + myScores);
            }
            else
            {
                Debug.Log("========1==============No scores loaded");
            }
        });
    }

    /// <summary>
    /// The first instance becomes Instance and persists across scenes; any later copy, such as one
    /// from reloading the scene, destroys its own object.
    /// </summary>
    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
