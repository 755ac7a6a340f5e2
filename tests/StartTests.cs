using System.Globalization;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstRunTakesTheSystemLanguageAndATapGoesToTheLobby()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("ja-JP");
        try
        {
            Play.Load("Start");
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal((int)CommonValue.LanguageSet.JAPANESE, ObscuredPrefs.GetInt("Language"));

        Play.Do("tap 640 360", "wait 0.5");

        Assert.Equal("Title", Engine.CurrentScene);
        Assert.Equal("0", Play.Text("Text_Gem"));
    }

    [Fact]
    public void ALanguageAlreadyChosenIsKept()
    {
        Play.Load("Start", () => ObscuredPrefs.SetInt("Language", (int)CommonValue.LanguageSet.KOREAN));

        Assert.Equal((int)CommonValue.LanguageSet.KOREAN, ObscuredPrefs.GetInt("Language"));
    }
}
