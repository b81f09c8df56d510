// Stand-in for Google Play Games: the player signs in at once; achievements and scores are recorded and answered true.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        /// <summary>
        /// Instance stays null until Activate runs, unlike the plugin's Instance property, which
        /// creates the platform when it is first read.
        /// </summary>
        public static PlayGamesPlatform Instance;
        public Dictionary<string, int> increments = new Dictionary<string, int>();
        public Dictionary<string, double> unlocked = new Dictionary<string, double>();
        public Dictionary<string, long> scores = new Dictionary<string, long>();
        private readonly LocalUser user = new LocalUser();

        public ILocalUser localUser { get { return user; } }

        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
            Instance = (PlayGamesPlatform)Social.Active;
            return Instance;
        }

        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            increments.TryGetValue(id, out var done);
            increments[id] = done + steps;
            callback?.Invoke(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            unlocked[achievementID] = progress;
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback?.Invoke(true);
        }

        /// <summary>
        /// This method and ShowLeaderboardUI only log the recorded values, where the plugin opens
        /// the Play Games screens.
        /// </summary>
        public void ShowAchievementsUI()
        {
            foreach (var a in unlocked) Debug.Log("Achievement " + a.Key + ": " + a.Value + "%");
            foreach (var a in increments) Debug.Log("Achievement " + a.Key + ": " + a.Value + " steps");
        }

        public void ShowLeaderboardUI()
        {
            foreach (var s in scores) Debug.Log("Leaderboard " + s.Key + ": " + s.Value);
        }

        public void SignOut()
        {
            user.authenticated = false;
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public string userName { get { return authenticated ? "Player" : ""; } }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi { }
