// Plain stand-in for the game engine: system language and network reachability values.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Japanese,
        Korean,
        ChineseSimplified,
        ChineseTraditional
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }
}
