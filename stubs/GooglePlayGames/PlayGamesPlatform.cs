// Stand-in for the Google Play Games plugin's platform (GooglePlayGames.PlayGamesPlatform) and its
// client configuration (GooglePlayGames.BasicApi.PlayGamesClientConfiguration). No network: sign-in
// signs in a local player; scores, achievement progress and shown screens are kept for the host to
// read back; saved games are kept in memory by name.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new PlayGamesPlatform();
                return instance;
            }
        }

        /// <summary>Starts a fresh session: nobody signed in, nothing reported (saved games stay).</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            SavedGameClient saves = instance != null ? instance.saves : new SavedGameClient();
            instance = new PlayGamesPlatform();
            instance.saves = saves;
        }

        /// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        private SavedGameClient saves = new SavedGameClient();

        /// <summary>Host-only (not the plugin's): the last score posted to each leaderboard.</summary>
        public readonly Dictionary<string, long> ReportedScores = new Dictionary<string, long>();

        /// <summary>Host-only (not the plugin's): the last progress reported for each achievement.</summary>
        public readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();

        /// <summary>Host-only (not the plugin's): screens shown, "achievements" or "leaderboard:" + id ("" for all).</summary>
        public readonly List<string> ShownUI = new List<string>();

        /// <summary>Host-only (not the plugin's): the bytes of each committed saved game by name.</summary>
        public Dictionary<string, byte[]> SavedGames
        {
            get { return saves.data; }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ISavedGameClient SavedGame
        {
            get { return saves; }
        }

        // The stand-in keeps whatever reaches it; the game checks sign-in before reporting.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            ReportedScores[board] = score;
            if (callback != null) callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            ReportedProgress[achievementID] = progress;
            if (callback != null) callback(true);
        }

        public void ShowAchievementsUI()
        {
            ShownUI.Add("achievements");
        }

        public void ShowLeaderboardUI()
        {
            ShownUI.Add("leaderboard:");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            ShownUI.Add("leaderboard:" + leaderboardId);
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            if (callback != null) callback(true);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            private bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { EnableSavedGames = savedGames };
            }
        }
    }
}
