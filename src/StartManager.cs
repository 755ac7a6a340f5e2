using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StartManager : MonoBehaviour
{

    void Awake()
    {
        ObscuredPrefs.SetBool("IgnoreAch", false);

        if (ObscuredPrefs.GetInt("Language", -1) == -1)
        {
            switch (Application.systemLanguage)
            {
                case (SystemLanguage.Korean):
                    ObscuredPrefs.SetInt("Language", 1);
                    break;

                case (SystemLanguage.Japanese):
                    ObscuredPrefs.SetInt("Language", 2);
                    break;

                case (SystemLanguage.ChineseSimplified):
                    ObscuredPrefs.SetInt("Language", 3);
                    break;

                case (SystemLanguage.ChineseTraditional):
                    ObscuredPrefs.SetInt("Language", 4);
                    break;

                default:
                    ObscuredPrefs.SetInt("Language", 0);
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
