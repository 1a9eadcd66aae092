// Stand-in for the Google Play Games sign-in and achievements plug-in (GooglePlayGames), not the
// service: Activate makes it Social.Active, the local player stays signed out (nothing in the game
// signs in; a test may), and achievement and score reports are recorded and logged.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private readonly LocalUser user = new LocalUser();

        /// <summary>What was reported, as "achievement id: progress" or "leaderboard id: score".</summary>
        public readonly List<string> Reports = new List<string>();

        internal static void Reset()
        {
            instance = null;
        }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public static PlayGamesPlatform Activate()
        {
            instance = new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Report(achievementID + ": " + progress, callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Report(board + ": " + score, callback);
        }

        private void Report(string what, Action<bool> callback)
        {
            Debug.Log("PlayGames report " + what);
            if (user.authenticated) Reports.Add(what);
            if (callback != null) callback(user.authenticated);
        }
    }
}
