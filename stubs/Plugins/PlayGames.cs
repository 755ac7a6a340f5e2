// Stand-in for the games-service sign-in plug-in: activating it makes it the social platform, and its screens are only
// logged.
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
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("[PlayGames] activated as the social platform");
            Social.Active = Instance;
            return Instance;
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[PlayGames] achievements screen shown");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[PlayGames] leaderboards screen shown");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    // Placeholder so the plug-in's basic API namespace exists.
    public class PlayGamesClientConfiguration
    {
    }
}
