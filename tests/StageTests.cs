// Stage play, through the host's Stage01 scene.
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class StageTests
{
    static Transform Dragon
    {
        get { return DragonControl.instance.transform; }
    }

    static int Active<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>().Length;
    }

    [Fact]
    public void TheIntroCutscenePlaysThenPlayBegins()
    {
        Play.Load("Stage01");
        Assert.Equal(CommonValue.GameState.Scene, GamePlayManager.instance.state);
        Assert.True(Play.Shown("Button_Skip"));
        Assert.False(Play.Shown("Text_Score"));

        Play.Do("wait 6");

        Assert.Equal(CommonValue.GameState.Play, GamePlayManager.instance.state);
        Assert.Equal(DragonControl.DragonState.Normal, DragonControl.instance.State);
        Assert.True(Play.Shown("Text_Score"));
        Assert.EndsWith("/ 100", Play.Text("Text_SP"));
        Assert.True(ObscuredPrefs.GetBool("HaveSeenStartScene"));
    }

    [Fact]
    public void TheIntroCanBeSkipped()
    {
        Play.Load("Stage01");

        Play.Do("wait 0.5", "click Button_Skip", "wait 0.5");

        Assert.Equal(CommonValue.GameState.Play, GamePlayManager.instance.state);
        Assert.False(Play.Shown("Button_Skip"));
    }

    [Fact]
    public void TapsMoveTheDragonBetweenLanes()
    {
        Play.Stage();

        Play.Do("tap 1000 360", "wait 1.5");
        Assert.Equal(6f, Dragon.position.x);
        Play.Do("tap 1000 360", "wait 1.5");
        Assert.Equal(6f, Dragon.position.x);
        Play.Do("tap 200 360", "wait 1.5", "tap 200 360", "wait 1.5");
        Assert.Equal(-6f, Dragon.position.x);
    }

    [Fact]
    public void ASwipeUpJumpsAndASlideBlocksJumpingUntilItEnds()
    {
        Play.Stage();

        Play.Do("swipe 640 200 640 600", "wait 0.2");
        Assert.True(Dragon.position.y > 1f);
        Play.Do("wait 2");
        Assert.Equal(0f, Dragon.position.y);

        Play.Do("scroll -1", "swipe 640 200 640 600", "wait 0.2");
        Assert.Equal(0f, Dragon.position.y);
        Play.Do("wait 2", "scroll 1", "wait 0.2");
        Assert.True(Dragon.position.y > 1f);
    }

    [Fact]
    public void TheWorldScrollsAndNewPatternsKeepComing()
    {
        Play.Stage();
        Transform pattern = GamePlayManager.instance.firstPattern.transform;
        float z = pattern.position.z;

        Play.Do("wait 2");
        Assert.Equal(z - 150f, pattern.position.z, 0);

        Play.Do("wait 8");
        Assert.False(pattern.gameObject.activeSelf);
        Assert.True(StageManager.instance.GetCurrentIndex() >= 2);
        // Scenery that has come round is back ahead, on its side.
        Transform cliff = GameObject.Find("Cliff0").transform;
        Assert.Equal(-30f, cliff.position.x, 3);
        Assert.InRange(cliff.position.z, -50f, 400f);
    }

    [Fact]
    public void TheDragonFiresBulletsAndSubMissiles()
    {
        Play.Stage(() => ObscuredPrefs.SetInt("Dragon01SUBATTLevel", 1));

        Play.Do("wait 0.5");
        Assert.True(CountBullets(false) > 2);
        Assert.Equal(0, CountBullets(true));

        Play.Do("wait 3.5");
        Assert.True(CountBullets(true) >= 1);
    }

    static int CountBullets(bool sub)
    {
        int count = 0;
        foreach (Bullet bullet in Object.FindObjectsOfType<Bullet>())
        {
            if (bullet.isSubBullet == sub)
                count++;
        }
        return count;
    }

    [Fact]
    public void EnemyWavesComeAndKillsGiveScoreExpSpAndGems()
    {
        GamePlayManager game = Play.Stage();
        DragonControl.instance.currentSP = 0f;

        Play.Do("wait 1.5");
        Assert.True(Active<EnemyBase>() > 1);
        Play.Do("wait 6");

        Assert.True(game.score > 0f);
        Assert.NotEqual("0", Play.Text("Text_Score"));
        Assert.True(game.GetMeEXP() > 0f);
        Assert.True(DragonControl.instance.currentSP > 0f);
        Assert.True(Active<Gem>() + game.GetGemEarned() > 0);
    }

    [Fact]
    public void EnemiesShootAndTheirAttacksHurtTheDragon()
    {
        Play.Stage(() => ObscuredPrefs.SetInt("Me01DEFLevel", 5));
        bool shot = false;
        for (int i = 0; i < 60 && !shot; i++)
        {
            Play.Do("wait 0.5");
            shot = Active<EnemyBullet>() > 0;
        }
        Play.Do("wait 10");

        Assert.True(shot);
        Assert.True(DragonControl.instance.currentHP < DragonControl.instance.maxHP);

        // Attack effects and explosions hurt the dragon in their reach.
        Enemy03 enemy03 = EnemyManager.instance.enemies[1].GetComponent<Enemy03>();
        Enemy05 enemy05 = EnemyManager.instance.enemies[3].GetComponent<Enemy05>();
        foreach (GameObject effect in new[] { enemy03.attackEffect, enemy03.efx_Explode2, enemy05.spinEffect })
        {
            float hp = DragonControl.instance.currentHP;
            GameObject copy = Object.Instantiate(effect);
            copy.transform.position = Dragon.position + new Vector3(0f, 0f, effect == enemy03.attackEffect ? 10f : 0f);
            Play.Do("wait 0.1");
            Assert.True(DragonControl.instance.currentHP < hp);
            Object.Destroy(copy);
        }

        // A crab, called as EnemyCaller calls it, rises in the far lane and attacks when close.
        DragonControl.instance.GetComponent<DragonShot>().StopAllCoroutines();
        Play.Do("tap 200 360", "wait 1.5", "tap 200 360", "wait 1.5");
        EnemyBase crab = EnemyManager.instance.GetEnemyFromPool(4, 1, new Vector3(6f, -10f, 60f)).GetComponent<EnemyBase>();
        crab.SetAppearPosition(new Vector3(6f, 0f, 60f));
        crab.Ready();
        Play.Do("wait 2.5");
        Assert.Equal(EnemyBase.EnemyState.Attack, typeof(EnemyBase).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(crab));
    }

    [Fact]
    public void PassingAnObstacleGivesDragonExp()
    {
        GamePlayManager game = Play.Stage();
        Assert.Equal(0f, game.GetDragonEXP());

        Play.Do("wait 4");

        Assert.True(game.GetDragonEXP() > 0f);
    }

    [Fact]
    public void CrashingIntoARockCostsALifeOrEndsTheGame()
    {
        GamePlayManager game = Play.Stage(() => ObscuredPrefs.SetInt("Dragon01DEFLevel", 2));
        Assert.Equal(1, (int)DragonControl.instance.currentLife);

        DragonControl.instance.Die_Crash();
        Play.Do("wait 3");
        Assert.Equal(0, (int)DragonControl.instance.currentLife);
        Assert.Equal(DragonControl.DragonState.Normal, DragonControl.instance.State);

        DragonControl.instance.Die_Crash();
        Play.Do("wait 3");
        Assert.Equal(CommonValue.GameState.GameOver, game.state);
        Assert.Equal("GAME OVER", Play.Text("Text_GameOver"));

        // A crash that takes the last HP ends the game too.
        game = Play.Stage();
        DragonControl.instance.currentHP = 3f;
        DragonControl.instance.Crash(Dragon.position + Vector3.right);
        Play.Do("wait 2");
        Assert.Equal(CommonValue.GameState.GameOver, game.state);
    }

    [Fact]
    public void BoughtItemsAreUsedInTheNextRunAndTheShieldTakesACrash()
    {
        Play.Stage(() =>
        {
            for (int i = 1; i <= 4; i++)
                ObscuredPrefs.SetInt("Item0" + i, 1);
        });
        for (int i = 1; i <= 4; i++)
            Assert.Equal(0, ObscuredPrefs.GetInt("Item0" + i));
        Assert.Equal(DragonControl.instance.maxHP * 0.5f, (float)DragonControl.instance.currentBonusHP);
        Assert.Equal(CommonValue.BalanceTable.me01MeleeAttackDamage[1] + 1f, MeControl.instance.meleeDamage);
        Assert.True(DragonControl.instance.IsItemShiledOn());

        DragonControl.instance.Die_Crash();
        Play.Do("wait 3");

        Assert.False(DragonControl.instance.IsItemShiledOn());
        Assert.Equal(CommonValue.GameState.Play, GamePlayManager.instance.state);
    }

    [Fact]
    public void ShootingANestDownCountsForItsAchievement()
    {
        Play.Stage();
        // The pattern with a nest, placed as StageManager places the next pattern.
        Object.Instantiate(StageManager.instance.patterns[2]).transform.position = new Vector3(0f, 0f, 200f);
        DestructableTarget nest = Object.FindObjectOfType<DestructableTarget>();
        nest.transform.SetParent(null);
        nest.transform.position = DragonControl.instance.transform.position + new Vector3(0f, 0f, 30f);

        Play.Do("wait 1");

        Assert.True(nest == null);
        Assert.Equal(1, ObscuredPrefs.GetInt("TotalDestroyNestCount"));
    }

    [Fact]
    public void AFrozenDragonIsFreedBySevenTaps()
    {
        Play.Stage(() => ObscuredPrefs.SetInt("Dragon01DEFLevel", 2));

        DragonControl.instance.Freeze();
        Assert.Equal(DragonControl.DragonState.Fronzen, DragonControl.instance.State);
        Assert.True(Play.Shown("Text_TabNotice"));
        for (int i = 0; i < 7; i++)
            Play.Do("tap 640 360");

        Assert.Equal(DragonControl.DragonState.Normal, DragonControl.instance.State);
        Assert.False(Play.Shown("Text_TabNotice"));
        Assert.Equal(1, ObscuredPrefs.GetInt("TotalBreakingIceCount"));

        // A moving cloud that is set still stops where it is.
        FrozenCloud cloud = new GameObject("Cloud").AddComponent<FrozenCloud>();
        cloud.transform.position = new Vector3(1.3f, 0.7f, 50f);
        cloud.SetMoving(true);
        Play.Do("wait 0.1");
        cloud.SetMoving(false);
        Vector3 stopped = cloud.transform.position;
        Play.Do("wait 0.5");
        Assert.Equal(stopped, cloud.transform.position);
    }

    [Fact]
    public void AFragmentOutsideTheMoveBoxTurnsBackIn()
    {
        Play.Stage();
        GameObject fragment = Object.Instantiate(ObjectPool.instance.fragment[0]);
        fragment.transform.position = new Vector3(9f, 0f, 20f);
        fragment.GetComponent<Rigidbody>().velocity = new Vector3(3f, 0f, 0f);

        Play.Do("wait 1");

        Assert.True(fragment.transform.position.x < 8f);
    }

    [Fact]
    public void MeAttacksAnEnemyInTheMeleeZone()
    {
        GamePlayManager game = Play.Stage();
        DragonControl.instance.GetComponent<DragonShot>().StopAllCoroutines();
        Play.Do("wait 1.5");
        EnemyBase enemy = System.Array.Find(Object.FindObjectsOfType<EnemyBase>(), e => !(e is BossBase));
        enemy.transform.position = MeControl.instance.transform.position + new Vector3(0f, 0f, 1f);

        Play.Do("wait 0.1");

        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(enemy.havingEXP * 1.2f, game.GetMeEXP(), 3);
    }

    [Fact]
    public void MeleeOnABossKeepsToTheBossRules()
    {
        Play.Stage();
        DragonControl.instance.GetComponent<DragonShot>().StopAllCoroutines();
        foreach (Bullet bullet in Object.FindObjectsOfType<Bullet>())
            bullet.gameObject.SetActive(false);
        BossBase boss = Object.FindObjectOfType<BossBase>();
        BossPartsCollider part = boss.GetComponentInChildren<BossPartsCollider>();
        BossParts[] parts = (BossParts[])typeof(BossBase).GetField("parts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(boss);
        float partHP = parts[(int)part.part].healthPoint;
        boss.transform.position += MeControl.instance.transform.position + new Vector3(0f, 0f, 1f) - part.transform.position;

        Play.Do("wait 0.1");

        // The swing lands on the part; the boss, not fighting yet, loses nothing.
        Assert.True(parts[(int)part.part].healthPoint < partHP);
        Assert.Equal(1f, boss.GetHPRate());

        // Anything else under a boss is not hit through the boss.
        Play.Load("Stage02", () => ObscuredPrefs.SetBool("HaveSeenStartScene", true));
        boss = Object.FindObjectOfType<BossBase>();
        GameObject target = boss.transform.FindChild("FinalTarget0").gameObject;
        target.SetActive(true);
        target.transform.position = MeControl.instance.transform.position + new Vector3(0f, 0f, 1f);

        Play.Do("wait 0.1");

        Assert.Equal(1f, boss.GetHPRate());
    }

    [Fact]
    public void MeBlownOffFallsBackOntoTheDragonAndIsCaught()
    {
        Play.Stage();

        MeControl.instance.Damage(0f, CommonValue.Attribute.Wind2);
        Assert.Equal(MeControl.MeState.Flying, MeControl.instance.State);
        // Blown straight up (the push sideways is random), Me falls back onto the dragon.
        Play.Do("wait 0.02");
        Rigidbody body = MeControl.instance.GetComponent<Rigidbody>();
        body.velocity = new Vector3(0f, body.velocity.y, 0f);
        // The view pans and zooms out while Me flies.
        Play.Do("wait 0.5");
        Assert.True(Camera.main.fieldOfView > 63f);
        Play.Do("wait 2.5");

        Assert.Equal(MeControl.MeState.Normal, MeControl.instance.State);
        Assert.Equal(1, ObscuredPrefs.GetInt("TotalCatchCount"));
    }

    [Fact]
    public void TheThunderSkillBoostsAndStrikesEnemies()
    {
        Play.Stage();
        Play.Do("wait 1.5");
        DragonControl.instance.currentSP = 100f;
        int enemies = Active<EnemyBase>();

        string log = Play.Do("click Button_Skill", "wait 0.5");

        Assert.True(DragonControl.instance.speed_forward > DragonControl.instance.speed_normal);
        Assert.True(DragonControl.instance.currentSP < 100f);
        Assert.Contains("strike", log.ToLower());
        Assert.True(Active<EnemyBase>() < enemies);
    }

    [Fact]
    public void TheDragonSkillSpendsSpOnMissiles()
    {
        Play.Stage();
        DragonControl.instance.currentSP = 50f;

        Play.Do("click Button_DragonSkill", "wait 0.5");

        Assert.Equal(30f, DragonControl.instance.currentSP, 3);
        Assert.True(CountBullets(true) >= 2);
    }

    [Fact]
    public void DamageTurnsOnItsEffects()
    {
        Play.Load("Stage01");
        Play.Do("wait 7");
        GamePlayManager game = GamePlayManager.instance;
        Transform view = Camera.main.transform;
        Vector3 held = view.position;

        DragonControl.instance.Damage(1f, CommonValue.Attribute.Ink);
        Assert.True(Play.Shown("Image_InkFilter"));
        Assert.True(Play.Shown("Image_DamageFilter"));
        Assert.Equal(1f, game.currentMultiPlier);
        // The shake moves the view, past the intro's end too, and the view settles after it.
        Play.Do("wait 0.1");
        Assert.True(Vector3.Distance(held, view.position) > 0.01f);
        Play.Do("wait 1");
        Assert.True(Vector3.Distance(held, view.position) < 0.001f);
        Play.Do("swipe 200 360 700 360");
        Assert.False(Play.Shown("Image_InkFilter"));

        DragonControl.instance.Damage(0.5f, CommonValue.Attribute.Ice);
        Assert.Equal(DragonControl.DragonState.Fronzen, DragonControl.instance.State);

        EnemyBase enemy = Object.FindObjectsOfType<EnemyBase>()[0];
        enemy.AddBehind();
        Assert.Equal(75f, GameObject.Find("Main Camera").GetComponent<CameraMove>().defaultPerspective);
        enemy.RemoveBehind();
        Assert.Equal(60f, GameObject.Find("Main Camera").GetComponent<CameraMove>().defaultPerspective);
    }

    [Fact]
    public void PauseStopsTimeUntilResumed()
    {
        Play.Stage();

        Play.Do("click Button_Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("PAUSE", Play.Text("Text_Pause"));
        float score = GamePlayManager.instance.score;
        Play.Do("wait 2");
        Assert.Equal(score, GamePlayManager.instance.score);

        Play.Do("click Button_Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Shown("Text_Pause"));
    }

    [Fact]
    public void GameOverThenContinueWithGemsOrAnAdThenExitSavesTheRun()
    {
        GamePlayManager game = Play.Stage(() => ObscuredPrefs.SetInt("Gem", 150));

        DragonControl.instance.Damage(100f);
        Play.Do("wait 2");
        Assert.Equal("100", Play.Text("Text_ContinueGem"));
        Play.Do("click Button_ContinueGem", "wait 0.5");
        Assert.Equal(CommonValue.GameState.Play, game.state);
        Assert.Equal(50, ObscuredPrefs.GetInt("Gem"));
        Assert.Equal(DragonControl.instance.maxHP, DragonControl.instance.currentHP);

        DragonControl.instance.Damage(100f);
        Play.Do("wait 2");
        Assert.Equal("200", Play.Text("Text_ContinueGem"));
        Play.Do("click Button_ContinueAd", "wait 0.5");
        Assert.Equal(CommonValue.GameState.Play, game.state);
        Assert.Equal(2, game.GetContinueCount());

        game.addGem(7);
        DragonControl.instance.Damage(100f);
        Play.Do("wait 2", "click Button_Exit", "wait 0.1");
        Assert.Equal("Title", Engine.CurrentScene);
        Assert.Equal(57, ObscuredPrefs.GetInt("Gem"));
        Assert.Equal(1, ObscuredPrefs.GetInt("TotalGamePlay"));
        Assert.Equal("57", Play.Text("Text_Gem"));
    }

    [Fact]
    public void PassingAPatternFillsTheDistanceBarAndAddsMileage()
    {
        Play.Stage();

        Play.Do("wait 8");

        Assert.True(ObscuredPrefs.GetInt("Mileage") >= 1);
        Assert.Matches("Image_DistanceGauge: fill 0\\.[1-9]", Play.Do("show"));
    }
}
