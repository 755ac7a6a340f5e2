// The host's typed commands: each one acts as a player on the game view, or reads what the screen
// shows. Run returns what the command prints.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    const float SwipeSeconds = 0.1f;

    public static string Run(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                Engine.Run(Number(words[1]));
                return "";
            case "tap":
                Tap(Number(words[1]), Number(words[2]), words.Length > 3 ? int.Parse(words[3]) : 0);
                return "";
            case "swipe":
                Swipe(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
                return "";
            case "scroll":
                Input.SetAxis("Mouse ScrollWheel", Number(words[1]));
                Engine.Step();
                Input.SetAxis("Mouse ScrollWheel", 0f);
                return "";
            case "click":
                return Click(line.Substring(line.IndexOf(words[0]) + words[0].Length).Trim());
            case "show":
                return Show();
            default:
                return "unknown command: " + words[0] + "\n";
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Tap(float x, float y, int button)
    {
        Input.SetMousePosition(new Vector3(x, y, 0f));
        Input.SetMouseButton(button, true);
        Engine.Step();
        Input.SetMouseButton(button, false);
        Engine.Step();
    }

    static void Swipe(float x1, float y1, float x2, float y2)
    {
        Input.SetMousePosition(new Vector3(x1, y1, 0f));
        Input.SetMouseButton(0, true);
        Engine.Step();
        int frames = Mathf.RoundToInt(SwipeSeconds * 60f);
        for (int i = 1; i <= frames; i++)
        {
            float t = (float)i / frames;
            Input.SetMousePosition(new Vector3(Mathf.Lerp(x1, x2, t), Mathf.Lerp(y1, y2, t), 0f));
            Engine.Step();
        }
        Input.SetMouseButton(0, false);
        Engine.Step();
    }

    static string Click(string name)
    {
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            if (button.gameObject.name == name && button.enabled && button.interactable)
            {
                button.onClick.Invoke();
                Engine.Step();
                return "";
            }
        }
        return "no active button: " + name + "\n";
    }

    static string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.enabled)
                screen.Append(text.gameObject.name + ": " + text.text + "\n");
        }
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            if (button.enabled)
                screen.Append("[" + button.gameObject.name + "]" + (button.interactable ? "" : " (off)") + "\n");
        }
        // A partly filled image: a bar that the scripts fill (the distance bar).
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            if (image.enabled && image.fillAmount < 1f)
                screen.Append(image.gameObject.name + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
        }
        return screen.ToString();
    }
}
