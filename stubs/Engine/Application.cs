// Plain stand-in for the game engine: the application (platform, language, scene loading) and the screen.
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isMobilePlatform { get { return false; } }

        public static bool isPlaying { get { return true; } }

        // From the current culture: Korean, Japanese, Chinese (simplified or traditional), else English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                string name = culture.Name;
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "ko":
                        return SystemLanguage.Korean;
                    case "ja":
                        return SystemLanguage.Japanese;
                    case "zh":
                        if (name.StartsWith("zh-Hant") || name == "zh-TW" || name == "zh-HK" || name == "zh-MO")
                        {
                            return SystemLanguage.ChineseTraditional;
                        }
                        return SystemLanguage.ChineseSimplified;
                    default:
                        return SystemLanguage.English;
                }
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        // The scene loads at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.RequestLoad(name);
        }

        // The scene loads at the end of the third frame; the operation tells the progress.
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Engine.RequestLoadAsync(levelName);
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
    }
}
