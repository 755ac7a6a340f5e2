// Plain stand-in for the game engine: the social API (sign-in, achievements, leaderboards). The local user signs in
// at once; reported progress and scores are kept in memory, and the platform screens are only logged.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public class LocalUser : ILocalUser
    {
        private bool signedIn;

        public bool authenticated
        {
            get { return signedIn; }
        }

        public string userName
        {
            get { return "LocalPlayer"; }
        }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Debug.Log("[Social] signed in as " + userName);
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    public class LocalPlatform : ISocialPlatform
    {
        public void ShowAchievementsUI()
        {
            Debug.Log("[Social] achievements screen shown");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[Social] leaderboards screen shown");
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly ILocalUser sharedUser = new LocalUser();
        private static ISocialPlatform active = new LocalPlatform();

        // The last progress reported for each achievement id, and the last score for each leaderboard id.
        public static readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();
        public static readonly Dictionary<string, long> ReportedScores = new Dictionary<string, long>();

        public static ISocialPlatform Active
        {
            set { active = value; }
        }

        // One signed-in user whichever platform is active.
        public static ILocalUser localUser
        {
            get { return sharedUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            ReportedProgress[achievementID] = progress;
            Debug.Log("[Social] progress " + progress + " reported for achievement " + achievementID);
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            ReportedScores[board] = score;
            Debug.Log("[Social] score " + score + " reported to leaderboard " + board);
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ShowAchievementsUI()
        {
            active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            active.ShowLeaderboardUI();
        }
    }
}
