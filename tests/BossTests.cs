// The boss fights of both stages, played through the stage scenes as the host builds them.
using System;
using System.Globalization;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class BossTests
{
    static BossBase Boss()
    {
        return GamePlayManager.instance.bossObject.GetComponent<BossBase>();
    }

    static BossBase.BossState State(BossBase boss)
    {
        FieldInfo field = typeof(BossBase).GetField("_bossState", BindingFlags.NonPublic | BindingFlags.Instance);
        return (BossBase.BossState)field.GetValue(boss);
    }

    // Lets time pass until the condition holds, at most the given seconds.
    static void Until(Func<bool> condition, float seconds)
    {
        for (float t = 0f; t < seconds && !condition(); t += 0.1f)
            Play.Do("wait 0.1");
        Assert.True(condition());
    }

    // A hit on a boss part, as a bullet lands it.
    static void Hit(BossBase boss, string part, float damage)
    {
        boss.transform.FindChild(part).GetComponent<BossPartsCollider>().Damage(damage);
    }

    static float HP(BossBase boss)
    {
        return boss.GetHPRate() * boss.maxHP;
    }

    static int Ach(CommonValue.AchIndex index)
    {
        return ObscuredPrefs.GetInt(string.Format("Ach{0:000}", (int)index));
    }

    static float Clock()
    {
        return float.Parse(Play.Text("Text_Time"), CultureInfo.InvariantCulture);
    }

    [Fact]
    public void Boss1IsMetFoughtAndRunsAwayWithItsReward()
    {
        // The dragon keeps to its lane: more HP lets it live through the fight.
        GamePlayManager game = Play.Stage(() => ObscuredPrefs.SetInt("Me01DEFLevel", 5));
        BossBase boss = Boss();
        Assert.True(Play.Shown("DistanceBar"));

        Until(() => boss.meetLevel == 1, 30f);
        Assert.Equal(BossBase.BossState.BossFight, State(boss));
        Assert.False(Play.Shown("BossCaller"));
        Assert.False(Play.Shown("DistanceBar"));
        float score = game.score;
        float exp = game.GetMeEXP();
        int gem = game.GetGemEarned();

        Until(() => game.currentPhase == 2, 15f);
        Assert.InRange(boss.GetHPRate(), 0.75f, 0.8f);
        Assert.Equal(BossBase.BossState.Stage, State(boss));
        Assert.True(game.score >= score + 500f);
        Assert.True(game.GetMeEXP() >= exp + 220f);
        Assert.True(Play.Shown("DistanceBar"));

        Play.Do("wait 4");
        Assert.Equal(new Vector3(0f, 20f, -20f), boss.transform.position);
        Assert.True(game.GetGemEarned() >= gem + 10);
    }

    [Fact]
    public void BreakingPartsChangesTheirMultiplierAndAllOfThemIsAnAchievement()
    {
        Play.Stage(() => ObscuredPrefs.SetBool("BossTimeAttack", true));
        BossBase boss = Boss();
        Play.Do("wait 2.5");
        Assert.Equal(BossBase.BossState.BossFight, State(boss));

        float hp = HP(boss);
        Hit(boss, "Part_Tail", 1f);
        Assert.Equal(0.3f, hp - HP(boss), 3);
        Assert.Same(boss.originalTexture, boss.partsMaterial[2].mainTexture);
        Hit(boss, "Part_Tail", 45f);
        Assert.Same(boss.brokenPartsTexture, boss.partsMaterial[2].mainTexture);
        hp = HP(boss);
        Hit(boss, "Part_Tail", 1f);
        Assert.Equal(2.75f, hp - HP(boss), 3);

        Hit(boss, "Part_Head", 60f);
        Hit(boss, "Part_LeftWing", 100f);
        Assert.Equal(0, Ach(CommonValue.AchIndex.BreakAllParts_Boss01));
        Hit(boss, "Part_RightWing", 100f);
        Assert.Equal(1, Ach(CommonValue.AchIndex.BreakAllParts_Boss01));
    }

    [Theory]
    [InlineData(1, 0.8f, BossBase.BossState.Stage)]
    [InlineData(2, 0.5f, BossBase.BossState.Stage)]
    [InlineData(3, 0f, BossBase.BossState.FinalAttack)]
    public void DamageStopsAtTheMeetingsThreshold(int meeting, float threshold, BossBase.BossState then)
    {
        Play.Stage();
        BossBase boss = Boss();
        boss.meetLevel = meeting - 1;
        boss.Damage(50f);
        Assert.Equal(boss.maxHP, HP(boss));
        boss.Ready();

        int hits = 0;
        while (State(boss) == BossBase.BossState.BossFight && hits < 300)
        {
            boss.Damage(1f);
            hits++;
        }
        boss.Damage(1f);

        // The hit that reaches the threshold changes the state; no hit goes below it.
        Assert.Equal(meeting, boss.meetLevel);
        Assert.Equal(Mathf.RoundToInt((1f - threshold) * boss.maxHP), hits);
        Assert.Equal(then, State(boss));
        Assert.Equal(threshold * boss.maxHP, HP(boss), 3);
    }

    [Fact]
    public void Boss2ScreamsUpABlizzardThatFreezesTheDragon()
    {
        Play.Load("Stage02", () => ObscuredPrefs.SetBool("HaveSeenStartScene", true));
        BossBase boss = Boss();

        Until(() => boss.meetLevel == 1, 30f);
        Assert.Equal(BossBase.BossState.BossFight, State(boss));
        Play.Do("wait 2");
        Assert.True(Play.Shown("Boss02_Blizzard(Clone)"));
        Assert.True(RenderSettings.fogEndDistance < 100f);

        Until(() => GamePlayManager.instance.currentPhase == 2, 15f);
        Assert.True(boss.GetHPRate() <= 0.8f);
        Until(() => Play.Shown("Text_TabNotice"), 10f);
        Assert.Equal(DragonControl.DragonState.Fronzen, DragonControl.instance.State);
        for (int i = 0; i < 7; i++)
            Play.Do("tap 100 300");
        Assert.False(Play.Shown("Text_TabNotice"));
        Assert.Equal(DragonControl.DragonState.Normal, DragonControl.instance.State);
    }

    [Fact]
    public void TheFinalAttackEndsInTheStageClearAndTheSavedRun()
    {
        Play.Stage(() => ObscuredPrefs.SetInt("Me01DEFLevel", 5));
        BossBase boss = Boss();
        // The third meeting: the one that ends the stage.
        boss.meetLevel = 2;
        Until(() => boss.meetLevel == 3, 30f);
        Play.Do("wait 3");
        // Heavy hits instead of a long fight: the first takes the HP to 0, the next starts the final.
        Hit(boss, "Part_Body", 1000f);
        Hit(boss, "Part_Body", 1000f);
        Assert.Equal(BossBase.BossState.FinalAttack, State(boss));

        // Out of the final breath's lane.
        Play.Do("tap 100 300");
        Until(() => Play.Shown("scene_Stage01"), 20f);
        Assert.False(Play.Shown("Boss01"));
        Assert.Null(Play.Text("Text_StageClear"));

        Until(() => Play.Shown("Text_StageClear"), 5f);
        float score = GamePlayManager.instance.score;
        Assert.Equal(((int)score).ToString(), Play.Text("Text_ResultScore"));
        Assert.Equal(1, Ach(CommonValue.AchIndex.Clear_Stage01));
        Assert.True(ObscuredPrefs.GetBool("Unlock_Stage01_TimeAttack"));
        Assert.True(ObscuredPrefs.GetBool("Event_Stage01_TimeAttack_Unlock"));

        Play.Do("click Button_ExitResult");
        Assert.Equal("Title", Engine.CurrentScene);
        Assert.Equal(1, ObscuredPrefs.GetInt("TotalGamePlay"));
        Assert.Equal(score, ObscuredPrefs.GetFloat("Stage01BestScore"));
    }

    [Fact]
    public void TheBossTimeAttackIsTimedAndKeepsABetterTime()
    {
        Play.Load("Stage02", () =>
        {
            ObscuredPrefs.SetBool("BossTimeAttack", true);
            ObscuredPrefs.SetInt("Me01DEFLevel", 5);
            ObscuredPrefs.SetFloat("Stage02BestTime", 500f);
        });
        BossBase boss = Boss();
        Assert.Equal(CommonValue.GameState.Play, GamePlayManager.instance.state);
        Assert.True(Play.Shown("BossPattern"));
        Play.Do("wait 1");
        float clock = Clock();
        Play.Do("wait 1");
        Assert.Equal(clock + 1f, Clock(), 1);
        Play.Do("wait 1");
        Assert.Equal(3, boss.meetLevel);
        // The boss's ground slows the dragon down.
        Assert.Equal(25f, (float)DragonControl.instance.speed_forward);

        clock = GamePlayManager.instance.GetTimeAttackTime();
        DragonControl.instance.Damage(1f);
        Assert.Equal(clock + 1f, GamePlayManager.instance.GetTimeAttackTime(), 3);
        Play.Do("wait 0.1");
        Assert.Equal("+1.00", Play.Text("Text_TimePenalty"));

        Hit(boss, "Part_Body", 1000f);
        Hit(boss, "Part_Body", 1000f);
        // The final targets are shot down; seven taps break the blizzard's ice each time it freezes.
        Until(() =>
        {
            if (DragonControl.instance.State == DragonControl.DragonState.Fronzen)
                Play.Do("tap 100 300", "tap 100 300", "tap 100 300", "tap 100 300", "tap 100 300", "tap 100 300", "tap 100 300");
            return Play.Shown("Text_StageClear");
        }, 25f);
        float time = GamePlayManager.instance.GetTimeAttackTime();
        Assert.Equal(time.ToString("0.00"), Play.Text("Text_ResultScore"));
        Assert.Equal(time, ObscuredPrefs.GetFloat("Stage02BestTime"));

        Play.Do("click Button_ExitResult");
        Assert.Equal("Title", Engine.CurrentScene);
        Assert.Equal(0, ObscuredPrefs.GetInt("Me01EXP"));
        Assert.Equal(0, ObscuredPrefs.GetInt("Gem"));
        Assert.Equal(0, ObscuredPrefs.GetInt("TotalGamePlay"));
    }
}
