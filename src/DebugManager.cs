/*
 * Shows debug lines on the screen, one Text a line.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugManager : MonoBehaviour
{
    public static DebugManager instance;

    public Text[] debugTexts;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SetText(string vText, int index)
    {
        debugTexts[index].text = vText;
    }
}
