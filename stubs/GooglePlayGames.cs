// Stand-in for the Google Play Games sign-in service (GooglePlayGames). It signs in as the player
// named in the environment variable PLAY_GAMES_PLAYER ("id|name") and fails when that is unset;
// scores and achievement progress are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class Player : ILocalUser
        {
            public string id { get; set; }
            public string userName { get; set; }
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                string[] player = (Environment.GetEnvironmentVariable("PLAY_GAMES_PLAYER") ?? string.Empty).Split('|');
                authenticated = player[0].Length > 0;
                id = authenticated ? player[0] : null;
                userName = authenticated && player.Length > 1 ? player[1] : null;
                Host.Log(authenticated ? "Play Games: signed in as " + userName : "Play Games: sign-in failed");
                callback(authenticated);
            }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed => percentCompleted >= 100;
            public DateTime lastReportedDate { get; set; }
        }

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static bool DebugLogEnabled;

        readonly Player player = new Player();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        /// <summary>
        /// This stub ignores the configuration, while the plug-in's InitializeInstance keeps it for
        /// the instance that Activate later returns.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => player;

        public bool IsAuthenticated() => player.authenticated;

        public void SignOut()
        {
            player.authenticated = false;
            Host.Log("Play Games: signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (player.authenticated)
                scores[board] = Math.Max(score, scores.TryGetValue(board, out long best) ? best : long.MinValue);
            callback(player.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (player.authenticated)
                achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress, lastReportedDate = DateTime.Now };
            callback(player.authenticated);
        }

        public void LoadAchievements(Action<IAchievement[]> callback) => callback(achievements.Values.ToArray<IAchievement>());

        public void ShowLeaderboardUI() =>
            Host.Log("Play Games leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));

        public void ShowLeaderboardUI(string board) =>
            Host.Log("Play Games leaderboard " + board + ": " + (scores.TryGetValue(board, out long best) ? best.ToString() : "no score"));

        public void ShowAchievementsUI() =>
            Host.Log("Play Games achievements: " + string.Join(", ", achievements.Values.Select(a => a.id + " " + a.percentCompleted + "%")));
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            /// <summary>
            /// This stub enables nothing and hands back the same builder, whereas the plug-in's
            /// builder turns on saved-game access in the configuration it builds.
            /// </summary>
            public Builder EnableSavedGames() => this;
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}
