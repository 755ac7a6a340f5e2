/*
 * On startup, clears the IgnoreAch flag. When no language is stored yet, it saves one based on the
 * system language: Korean, Japanese and both Chinese variants map directly, and any other language
 * becomes English. A press of mouse button 0 then loads the Title scene.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StartManager : MonoBehaviour
{

    void Awake()
    {
        ObscuredPrefs.SetBool("IgnoreAch", false);

        // -1 is the default returned when the key is absent, so an existing stored choice is kept.
        if (ObscuredPrefs.GetInt("Language", -1) == -1)
        {
            switch (Application.systemLanguage)
            {
                case (SystemLanguage.Korean):
                    ObscuredPrefs.SetInt("Language", (int)CommonValue.LanguageSet.KOREAN);
                    break;

                case (SystemLanguage.Japanese):
                    ObscuredPrefs.SetInt("Language", (int)CommonValue.LanguageSet.JAPANESE);
                    break;

                case (SystemLanguage.ChineseSimplified):
                    ObscuredPrefs.SetInt("Language", (int)CommonValue.LanguageSet.SIMPLIFIED_CHINESE);
                    break;

                case (SystemLanguage.ChineseTraditional):
                    ObscuredPrefs.SetInt("Language", (int)CommonValue.LanguageSet.TRADITIONAL_CHINESE);
                    break;

                default:
                    ObscuredPrefs.SetInt("Language", (int)CommonValue.LanguageSet.ENGLISH);
                    break;
            }
        }
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel("Title");
        }
    }
}
