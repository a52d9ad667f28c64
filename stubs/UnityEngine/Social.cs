// Stand-in for Unity's Social API as its local platform answers: the local user signs in, and
// scores and achievement progress are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        string formattedValue { get; }
        string userID { get; }
        DateTime date { get; }
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
            public string formattedValue => value.ToString();
            public string userID => "Local User";
            public DateTime date { get; } = DateTime.Now;
            public override string ToString() => leaderboardID + ": " + value + " (" + userID + ")";
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public IScore[] scores { get; private set; } = new IScore[0];

            public void LoadScores(Action<bool> callback)
            {
                Social.LoadScores(id, loaded => scores = loaded);
                Debug.Log("Social: leaderboard " + id + " loaded, " + scores.Length + " scores");
                callback(true);
            }
        }

        public class LocalUser
        {
            public bool authenticated;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: local user signed in");
                callback(true);
            }
        }

        public static readonly LocalUser localUser = new LocalUser();
        static readonly List<Score> scores = new List<Score>();
        static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        public static ILeaderboard CreateLeaderboard() => new Leaderboard();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated) scores.Add(new Score { leaderboardID = board, value = score });
            callback(localUser.authenticated);
        }

        public static void LoadScores(string board, Action<IScore[]> callback) =>
            callback(scores.Where(s => s.leaderboardID == board).ToArray<IScore>());

        public static void ReportProgress(string id, double progress, Action<bool> callback)
        {
            if (localUser.authenticated) achievements[id] = new Achievement { id = id, percentCompleted = progress };
            callback(localUser.authenticated);
        }

        public static void LoadAchievements(Action<IAchievement[]> callback) => callback(achievements.Values.ToArray<IAchievement>());

        /// <summary>
        /// This stub only logs the scores, while Unity's ShowLeaderboardUI opens the platform's
        /// leaderboard view.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            foreach (Score s in scores) Debug.Log("Leaderboard " + s);
        }
    }
}
