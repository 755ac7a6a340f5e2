// Registers the game's scenes, each built in code with the game's classes.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Start", BuildStart);
        Engine.RegisterScene("Title", TitleScene.Build);
        Engine.RegisterScene("Stage01", () => StageScene.Build(1));
        Engine.RegisterScene("Stage02", () => StageScene.Build(2));
    }

    // The start screen: a tap goes to the lobby.
    static void BuildStart()
    {
        SceneKit.Make("StartManager").AddComponent<StartManager>();
        GameObject canvas = SceneKit.Make("Canvas");
        SceneKit.MakeText("Text_TapToStart", canvas, "TAP TO START");
    }
}
