/*
 * The stored "Language" numbers: StartManager writes them and the lobby cycles 0 to 4.
 */
namespace CommonValue
{
    public enum LanguageSet
    {
        ENGLISH = 0,
        KOREAN = 1,
        JAPANESE = 2,
        SIMPLIFIED_CHINESE = 3,
        TRADITIONAL_CHINESE = 4
    }
}
