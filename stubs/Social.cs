// Stand-in for Google Play Games and Unity's Social API (GooglePlayGames, UnityEngine.Social,
// UnityEngine.SocialPlatforms), a sign-in and game-server stand-in: Activate makes it Social's
// platform, Authenticate signs in (a test's own call may make it fail), ReportScore keeps each
// leaderboard's best score, ReportProgress each achievement's progress, and the UI calls print them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ILocalUser
    {
        public static bool DebugLogEnabled { get; set; }

        /// <summary>For tests: sign-in answers false.</summary>
        public static bool SignInFails { get; set; }

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

        public bool authenticated { get; private set; }

        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = !SignInFails;
            callback(authenticated);
        }

        /// <summary>For tests: signed out, with no scores or progress kept.</summary>
        public void Reset()
        {
            authenticated = false;
            SignInFails = false;
            Scores.Clear();
            Progress.Clear();
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static GooglePlayGames.PlayGamesPlatform Active { get; set; }

        public static ILocalUser localUser => Active;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.Scores[board] = Math.Max(score, Active.Scores.TryGetValue(board, out long best) ? best : long.MinValue);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.Progress[achievementID] = progress;
            callback(true);
        }

        public static void ShowLeaderboardUI() =>
            Console.WriteLine("Leaderboards: " + string.Join(", ", Active.Scores.Select(p => p.Key + "=" + p.Value)));

        public static void ShowAchievementsUI() =>
            Console.WriteLine("Achievements: " + string.Join(", ", Active.Progress.Select(p => p.Key + "=" + p.Value + "%")));
    }
}
