// Stand-in for Unity's Social API: Social forwards to Social.Active, the platform a plug-in activates.
using System;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Active stays null until something sets it, so every call below throws until then,
        /// whereas Unity supplies a default platform.
        /// </summary>
        public static SocialPlatforms.ISocialPlatform Active { get; set; }

        public static SocialPlatforms.ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
            Active.ReportProgress(achievementID, progress, callback);

        public static void LoadScores(string leaderboardID, Action<SocialPlatforms.IScore[]> callback) =>
            Active.LoadScores(leaderboardID, callback);

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadScores(string leaderboardID, Action<IScore[]> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        string formattedValue { get; }
        DateTime date { get; }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    /// <summary>One score on a leaderboard.</summary>
    public class Score : IScore
    {
        public string leaderboardID;
        public long value;

        public string userID { get; set; }
        public string formattedValue => value.ToString();
        public DateTime date { get; set; }
    }
}
