// Stand-in for the Google Play Games plug-in: the machine's user signs in at once; scores and achievements
// are kept in memory and shown by printing them. No Google service is reached.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;

        private static PlayGamesPlatform instance;

        /// <summary>The best score of each leaderboard and the progress of each achievement.</summary>
        public readonly Dictionary<string, Score> scores = new Dictionary<string, Score>();
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Activate()
        {
            instance ??= new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            log("signed in as " + Environment.UserName);
            // The callback runs with true before Authenticate returns; the real plug-in signs in
            // asynchronously and can fail.
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            log("score " + score + " reported to " + board);
            if (!scores.TryGetValue(board, out Score best) || best.value < score)
                scores[board] = new Score { leaderboardID = board, value = score, userID = Environment.UserName, date = DateTime.Now };
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            log("achievement " + achievementID + " at " + progress);
            achievements[achievementID] = Math.Max(progress, achievements.GetValueOrDefault(achievementID));
            callback(true);
        }

        /// <summary>
        /// Gives at most one score, the best one reported locally, and an empty array for an
        /// unknown board; the real plug-in loads the entries from Google Play.
        /// </summary>
        public void LoadScores(string leaderboardID, Action<IScore[]> callback) =>
            callback(scores.Where(pair => pair.Key == leaderboardID).Select(pair => (IScore)pair.Value).ToArray());

        public void ShowLeaderboardUI()
        {
            Debug.Log("[Play Games] leaderboards:" + (scores.Count == 0 ? " none" : ""));
            foreach (Score score in scores.Values)
                Debug.Log("[Play Games]   " + score.leaderboardID + ": " + score.value + " by " + score.userID);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[Play Games] achievements:" + (achievements.Count == 0 ? " none" : ""));
            foreach (var pair in achievements)
                Debug.Log("[Play Games]   " + pair.Key + ": " + pair.Value + "%");
        }

        private static void log(string message)
        {
            if (DebugLogEnabled)
                Debug.Log("[Play Games] " + message);
        }
    }
}
