// The game's rules, each through the game's own managers in a loaded stage.
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class RuleTests
{
    static string AchKey(CommonValue.AchIndex index)
    {
        return string.Format("Ach{0:000}", (int)index);
    }

    [Fact]
    public void SavingSharesExpBetweenTheDragonAndMe()
    {
        GamePlayManager game = Play.Stage(() => ObscuredPrefs.SetInt("Dragon01EXPLevel", 2));
        game.addEXP(50, false);
        game.addEXP(10, true);
        game.passObstacle();
        float dragonEXP = game.GetDragonEXP();

        game.SavePreferences();

        Assert.Equal((int)(dragonEXP + 62f * 0.15f), ObscuredPrefs.GetInt("Dragon01EXP"));
        Assert.Equal((int)(62f + dragonEXP * 0.05f), ObscuredPrefs.GetInt("Me01EXP"));
        Assert.Equal(1, ObscuredPrefs.GetInt("TotalGamePlay"));
    }

    [Fact]
    public void AtMaxLevelTheStoredExpIsKept()
    {
        GamePlayManager game = Play.Stage(() =>
        {
            ObscuredPrefs.SetInt("Dragon01DEFLevel", 5);
            ObscuredPrefs.SetInt("Dragon01EXP", 7);
        });
        game.addEXP(50, false);

        game.SavePreferences();

        Assert.Equal(7, ObscuredPrefs.GetInt("Dragon01EXP"));
        Assert.Equal(50, ObscuredPrefs.GetInt("Me01EXP"));
    }

    [Fact]
    public void BoostsAddAFifthOnceAndAreUsedUp()
    {
        GamePlayManager game = Play.Stage(() =>
        {
            ObscuredPrefs.SetBool("Boost_Gem", true);
            ObscuredPrefs.SetBool("Boost_MeEXP", true);
        });
        game.addGem(50);
        game.addEXP(100, false);

        game.SavePreferences();

        Assert.Equal(60, ObscuredPrefs.GetInt("Gem"));
        Assert.Equal(120, ObscuredPrefs.GetInt("Me01EXP"));
        Assert.False(ObscuredPrefs.GetBool("Boost_Gem"));
        Assert.False(ObscuredPrefs.GetBool("Boost_MeEXP"));
    }

    [Fact]
    public void ARunGivesAtMostOneLevelUpAndKeepsTheRest()
    {
        GamePlayManager game = Play.Stage();
        game.addEXP(3000, false);

        game.SavePreferences();

        Assert.Equal(2, ObscuredPrefs.GetInt("Me01DEFLevel"));
        Assert.Equal(3000 - 300, ObscuredPrefs.GetInt("Me01EXP"));
        Assert.True(ObscuredPrefs.GetBool("Event_Me01LevelUp"));
        Assert.Equal(2, ObscuredPrefs.GetInt("Dragon01DEFLevel"));
        Assert.Equal(240 - 100, ObscuredPrefs.GetInt("Dragon01EXP"));
    }

    [Fact]
    public void OnlyABetterScoreIsKeptAndCountersArePerStage()
    {
        GamePlayManager game = Play.Stage(() => ObscuredPrefs.SetFloat("Stage01BestScore", 500f));
        game.score = 400f;
        game.addBossMeetCount();
        game.addBossKillCount();
        game.addEnemyKillCount();
        game.SavePreferences();
        Assert.Equal(500f, ObscuredPrefs.GetFloat("Stage01BestScore"));
        Assert.Equal(1, ObscuredPrefs.GetInt("KillCount_Boss01"));
        Assert.Equal(1, ObscuredPrefs.GetInt("MeetCount_Boss01"));
        Assert.Equal(1, ObscuredPrefs.GetInt("KillCount_Enemy"));
        Assert.Equal(0, ObscuredPrefs.GetInt("KillCount_Boss02"));

        game.score = 900f;
        game.SavePreferences();
        Assert.Equal(900f, ObscuredPrefs.GetFloat("Stage01BestScore"));
        Assert.Equal(900L, Social.ReportedScores["YOUR_LEADERBOARD_ID_SCORE_1"]);
    }

    [Fact]
    public void TheContinueLimitHolds()
    {
        GamePlayManager game = Play.Stage();
        for (int i = 0; i < 3; i++)
        {
            game.GameOver();
            game.ContinueGame();
        }

        game.GameOver();
        Assert.Contains("[Button_ContinueAd] (off)", Play.Do("show"));
        game.ContinueGame();
        Assert.Equal(3, game.GetContinueCount());
        Assert.Equal(CommonValue.GameState.GameOver, game.state);
    }

    [Fact]
    public void AShortPurseCannotContinue()
    {
        GamePlayManager game = Play.Stage(() => ObscuredPrefs.SetInt("Gem", 60));
        game.addGem(30);
        game.GameOver();

        game.ContinueGame_Gem();

        Assert.Equal(0, game.GetContinueCount());
        Assert.Equal(60, ObscuredPrefs.GetInt("Gem"));
        Assert.Equal(CommonValue.GameState.GameOver, game.state);
    }

    static int ActiveGems(string prefix)
    {
        int count = 0;
        foreach (Gem gem in Object.FindObjectsOfType<Gem>())
        {
            if (gem.name.StartsWith(prefix))
                count++;
        }
        return count;
    }

    [Fact]
    public void CoinRateBandsChooseTheGem()
    {
        GamePlayManager game = Play.Stage();
        game.bronzeCoinRate = 0f;
        game.silverCoinRate = 0f;
        game.goldCoinRate = 100f;
        game.CreateCoinByRandomRate(new Vector3(0f, 0f, 50f));
        Assert.Equal(1, ActiveGems("Gem03"));

        game.goldCoinRate = 0f;
        game.CreateCoinByRandomRate(new Vector3(0f, 0f, 50f));
        Assert.Equal(0, ActiveGems("Gem01"));
        game.CreateCoinByRandomRate(new Vector3(0f, 0f, 50f), true);
        Assert.Equal(1, ActiveGems("Gem01"));
    }

    [Fact]
    public void TheScoreMultiplierHasAFloorOfOne()
    {
        GamePlayManager game = Play.Stage();
        game.addMultiPlier(0.5f);
        game.addScore(10f);
        Assert.Equal(15f, game.score);

        game.addMultiPlier(-3f);
        Assert.Equal(1f, game.currentMultiPlier);
    }

    [Fact]
    public void MileageWrapsAndRaisesTheRewardEvent()
    {
        GamePlayManager game = Play.Stage(() => ObscuredPrefs.SetInt("Mileage", 99));

        game.addMileage();

        Assert.Equal(0, ObscuredPrefs.GetInt("Mileage"));
        Assert.True(ObscuredPrefs.GetBool("Event_MileageItem"));
    }

    [Fact]
    public void AchievementsReportProgressAndCompleteAtTheirTarget()
    {
        Play.Stage();
        string id = CommonValue.AchTable.achIDs[(int)CommonValue.AchIndex.Kill_500Enemy];

        AchievementManager.instance.CheckAch(CommonValue.AchIndex.Kill_500Enemy, 250);
        Assert.Equal(50.0, Social.ReportedProgress[id], 3);
        Assert.Equal(0, ObscuredPrefs.GetInt(AchKey(CommonValue.AchIndex.Kill_500Enemy)));

        AchievementManager.instance.CheckAch(CommonValue.AchIndex.Kill_500Enemy, 500);
        Assert.Equal(1, ObscuredPrefs.GetInt(AchKey(CommonValue.AchIndex.Kill_500Enemy)));

        AchievementManager.instance.CheckAch(CommonValue.AchIndex.Clear_Stage01);
        Assert.Equal(1, ObscuredPrefs.GetInt(AchKey(CommonValue.AchIndex.Clear_Stage01)));
    }

    [Fact]
    public void AFailedSignInTurnsAchievementsOff()
    {
        Play.Stage(() => ObscuredPrefs.SetBool("IgnoreAch", true));

        AchievementManager.instance.CheckAch(CommonValue.AchIndex.Kill_500Enemy, 500);

        Assert.Empty(Social.ReportedProgress);
        Assert.Equal(0, ObscuredPrefs.GetInt(AchKey(CommonValue.AchIndex.Kill_500Enemy)));
    }

    [Fact]
    public void AnUpgradeAtItsMaxIsHiddenAndAShortPurseBuysNothing()
    {
        Play.Load("Title", () =>
        {
            ObscuredPrefs.SetInt("Gem", 40);
            ObscuredPrefs.SetInt("Dragon01ATTLevel", 7);
        });
        Play.Do("click Button_Dragon", "wait 1");
        Assert.False(Play.Shown("Button_UpgradeBullet"));

        UIManager_Lobby.instance.UpgradeStatus("Me01SPLevel");
        Assert.Equal(0, ObscuredPrefs.GetInt("Me01SPLevel"));
        Assert.Equal(40, ObscuredPrefs.GetInt("Gem"));
    }

    [Fact]
    public void TimeAttackPenaltiesAddToTheClockAndOnlyABetterTimeIsKept()
    {
        GamePlayManager game = Play.Stage(() =>
        {
            ObscuredPrefs.SetBool("BossTimeAttack", true);
            ObscuredPrefs.SetFloat("Stage01BestTime", 50f);
        });
        game.AddTime_BossTimeAttack(2f);
        Assert.Equal("+2.00", Play.Text("Text_TimePenalty"));
        float clock = game.GetTimeAttackTime();
        Assert.True(clock >= 2f);

        game.SummitBestTime();
        Assert.Equal(clock, ObscuredPrefs.GetFloat("Stage01BestTime"));

        game.AddTime_BossTimeAttack(100f);
        game.SummitBestTime();
        Assert.Equal(clock, ObscuredPrefs.GetFloat("Stage01BestTime"));
    }
}
