// The stage scenes "Stage01" and "Stage02": managers, the dragon with Me, the camera, the HUD and
// screens, pools, patterns, the boss and the intro/ending cutscene.
using UnityEngine;
using UnityEngine.UI;

public static class StageScene
{
    public static void Build(int stageIndex)
    {
        string stage = string.Format("Stage{0:00}", stageIndex);

        // Sound first: scripts woken after it may already play sounds.
        GameObject sound = SceneKit.Make("SoundManager");
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.bgm = SceneKit.Clips("BGM", 2);
        soundManager.sfx = SceneKit.Clips("SFX", System.Enum.GetValues(typeof(CommonValue.SFX)).Length);
        soundManager.voice = SceneKit.Clips("Voice", System.Enum.GetValues(typeof(CommonValue.VoiceEffect)).Length);
        GameObject music = SceneKit.Make("MusicManager");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>();

        GameObject managers = SceneKit.Make("Managers");
        SceneKit.Make("AchievementManager", managers).AddComponent<AchievementManager>();
        // Kept across scenes; a second one (from the lobby) removes itself.
        SceneKit.Make("AdMobManager").AddComponent<AdMobManager>();
        SceneKit.Make("UnityAdsManager", managers).AddComponent<UnityAdsManager>();

        GamePlayManager game = SceneKit.Make("GamePlayManager", managers).AddComponent<GamePlayManager>();
        game.stageIndex = stageIndex;
        game.bronzeCoinRate = 20f + 5f * stageIndex;
        game.silverCoinRate = 4f + 2f * stageIndex;
        game.goldCoinRate = 1f * stageIndex;
        game.obstacleEXP = new CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat[] { 5f, 7f, 10f };
        game.stageBGM = SceneKit.Blank<AudioClip>("BGM_" + stage);
        game.bossBGM = SceneKit.Blank<AudioClip>("BGM_Boss" + string.Format("{0:00}", stageIndex));

        SceneKit.Make("EnemyContainer").tag = "EnemyContainer";
        SceneKit.Make("BulletContainer").tag = "BulletContainer";
        SceneKit.Make("ObjectContainer").tag = "ObjectContainer";

        BuildDragon();
        BuildCamera();

        GameObject light = SceneKit.Make("Directional Light");
        light.AddComponent<Light>().intensity = 1.5f;
        light.AddComponent<LightManager>();

        UIManager_GamePlay ui = BuildUI();
        ui.distanceBarLength = 6;

        GameObject debug = SceneKit.Make("DebugManager");
        debug.AddComponent<DebugManager>().debugTexts = new Text[] { SceneKit.MakeText("Text_Debug", debug) };

        // Pools: enemies that stay to shoot (Enemy04, Enemy12, Enemy16) reach 6 copies out at once
        // when the same pattern comes again and again, so each pool holds twice that.
        EnemyManager enemyManager = SceneKit.Make("EnemyManager", managers).AddComponent<EnemyManager>();
        enemyManager.enemies = StagePrefabs.Enemies(stageIndex, 1);
        enemyManager.enemiesB = StagePrefabs.Enemies(stageIndex, 2);
        enemyManager.enemiesC = StagePrefabs.Enemies(stageIndex, 3);
        enemyManager.numberOfEnemies = Counts(enemyManager.enemies.Length, 12);
        enemyManager.numberOfEnemiesB = Counts(enemyManager.enemies.Length, 12);
        enemyManager.numberOfEnemiesC = Counts(enemyManager.enemies.Length, 12);

        ObjectPool objectPool = SceneKit.Make("ObjectPool", managers).AddComponent<ObjectPool>();
        objectPool.gem01 = StagePrefabs.Gem("Gem01", 1);
        objectPool.gem02 = StagePrefabs.Gem("Gem02", 3);
        objectPool.gem03 = StagePrefabs.Gem("Gem03", 10);
        objectPool.fragment = new GameObject[] { StagePrefabs.Fragment("Fragment01"), StagePrefabs.Fragment("Fragment02") };

        // Patterns.
        GameObject rock = StagePrefabs.Obstacle("Obstacle_Rock", 30);
        GameObject hurdle = StagePrefabs.Hurdle("Hurdle01", 0);
        GameObject cloud = StagePrefabs.Cloud();
        GameObject whale = StagePrefabs.Whale();
        StagePatterns.Set set = StagePatterns.Build(stageIndex, rock, hurdle, cloud, whale);
        StageManager stageManager = SceneKit.Make("StageManager", managers).AddComponent<StageManager>();
        stageManager.patterns = set.patterns;
        stageManager.patternsB = set.patternsB;
        stageManager.patternsC = set.patternsC;
        stageManager.bossCallPattern = set.bossCallPattern;
        stageManager.bossCallInterval = 6;
        stageManager.patternZPos = 200f;

        // The first pattern (GameStart shows it) and the boss pattern (boss fight / time attack).
        GameObject first = SceneKit.Make("FirstPattern", null, false);
        first.transform.position = new Vector3(0f, 0f, 100f);
        StagePatterns.Fill(first, true);
        StagePatterns.Caller(first, 0f, 5, 2, 30f, EnemyCaller.AppearLine.Random);
        StagePatterns.Place(first, rock, new Vector3(-6f, 0f, 150f));
        game.firstPattern = first;

        GameObject bossPattern = SceneKit.Make("BossPattern", null, false);
        bossPattern.transform.position = new Vector3(0f, 0f, 100f);
        StagePatterns.Fill(bossPattern, false);
        StagePatterns.BossCaller(bossPattern, 0f);
        if (stageIndex == 2)
        {
            BossBuilder.BossGround(bossPattern, new Vector3(0f, -6f, 60f));
        }
        game.bossPattern = bossPattern;

        game.bossObject = stageIndex == 1 ? BossBuilder.Boss01() : BossBuilder.Boss02();

        BuildCutscene(stageIndex);
        BuildScenery(stageIndex);
    }

    static int[] Counts(int length, int count)
    {
        int[] counts = new int[length];
        for (int i = 0; i < length; i++)
            counts[i] = count;
        return counts;
    }

    // The dragon (tag Dragon) under its parent, with Me on the saddle, the shooting position and the
    // homing range zone ahead.
    static void BuildDragon()
    {
        GameObject root = SceneKit.Make("DragonRoot");
        GameObject go = SceneKit.Make("Dragon", root);
        go.tag = "Dragon";
        SceneKit.Sphere(go, 1.2f);
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        GameObject model = SceneKit.Make("Dragon01_Model", go);
        Renderer renderer = model.AddComponent<Renderer>();

        DragonControl control = go.AddComponent<DragonControl>();
        control.efx_WindDamage = StagePrefabs.Fx("efx_WindDamage");
        GameObject frozen = StagePrefabs.FxSound("efx_Frozen");
        frozen.AddComponent<FixedRotation>();
        control.efx_Frozen = frozen;
        control.efx_Boost = StagePrefabs.Fx("efx_Boost");
        GameObject armor = StagePrefabs.Fx("efx_Armor");
        armor.AddComponent<EFX_Shield>();
        control.efx_Armor = armor;
        GameObject shield = StagePrefabs.Fx("efx_ItemShield");
        shield.AddComponent<EFX_Shield>();
        control.efx_ItmeShield = shield;
        GameObject thunder = StagePrefabs.Fx("efx_Skill_Thunder");
        thunder.AddComponent<LightningSource>();
        control.efx_Skill_Thunder = thunder;
        control.efx_Frozen_Touch = StagePrefabs.FxSound("efx_Frozen_Touch");

        DragonLineMove lineMove = go.AddComponent<DragonLineMove>();
        lineMove.comfortZone = 70f;

        DragonShot shot = go.AddComponent<DragonShot>();
        shot.shootingTrasform = SceneKit.Make("ShootingPosition", go, new Vector3(0f, 0.5f, 2f)).transform;
        shot.randomShootingPosition = new Vector3(0.3f, 0.3f, 0f);
        shot.homingZoneUI = SceneKit.Make("HomingZoneUI");
        GameObject range = SceneKit.Make("HomingRangeZone", null, new Vector3(0f, 0f, 65f));
        SceneKit.Box(range, new Vector3(40f, 30f, 130f));
        shot.rangeZoneControl = range.AddComponent<ZoneControl_Range>();
        shot.bullets = new GameObject[7];
        for (int i = 0; i < 7; i++)
            shot.bullets[i] = StagePrefabs.DragonBullet("Bullet_Level" + (i + 1), false);
        shot.subBullets = StagePrefabs.DragonBullet("SubBullet", true);
        shot.shotDelay = 0.1f;

        // DragonMove (free drag movement) clamps the dragon into moveLimit every frame and would
        // undo the lane moves of DragonLineMove: kept disabled; InBoundVelocity reads its moveLimit.
        DragonMove move = go.AddComponent<DragonMove>();
        move.moveLimit = new Vector2(8f, 6f);
        move.maxSpeed = new Vector2(10f, 10f);
        move.sensitivity = 0.05f;
        move._renderer = renderer;
        move.enabled = false;

        AnimatorController states = SceneKit.Animate(go);
        states.AddState("Reset", 0f);
        states.AddState("LineMoveLeft", 0.5f);
        states.AddState("LineMoveRight", 0.5f);
        AnimatorState jump = states.AddState("Jump", 1f);
        jump.AddEvent(0f, "MoveJumpProcess");
        jump.AddBehaviour<SMB_Dragon_AnimEnd_JumpReady>();
        states.AddState("Slide", 1f).AddBehaviour<SMB_Dragon_AnimEnd_JumpReady>();
        states.AddState("Crash", 1f).AddBehaviour<SMB_Dragon01_Crash>();
        states.AddState("Damage", 0.5f);
        // The death states stay until "Reset" (continue). SMB_Dragon_AnimEnd_GameOver loads the
        // lobby when its state ends; on these states it would fire on the continue's "Reset" and
        // leave the game, so it is not used here (the game-over screen's exit does the same).
        states.AddState("Die_Crash", 0f);
        states.AddState("Die_Damage", 0f);

        GameObject saddle = SceneKit.Make("SaddlePosition", go, new Vector3(0f, 1f, 0f));
        BuildMe(saddle);
    }

    static void BuildMe(GameObject saddle)
    {
        GameObject go = SceneKit.Make("Me", saddle);
        SceneKit.Sphere(go, 0.8f);
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        MeControl me = go.AddComponent<MeControl>();
        me.efx_WindDamage = StagePrefabs.Fx("efx_Me_WindDamage");
        me.enchantTransfrom = SceneKit.Make("Weapon", go).transform;
        me.efx_EnchantWeapon = new GameObject[7];
        for (int i = 0; i < 7; i++)
            me.efx_EnchantWeapon[i] = StagePrefabs.Fx("efx_EnchantWeapon" + (i + 1));

        GameObject zone = SceneKit.Make("MeleeAttackZone", go, new Vector3(0f, 0f, 1f));
        zone.layer = LayerMask.NameToLayer("Weapon");
        SceneKit.Box(zone, new Vector3(10f, 8f, 10f));
        me.meleeAttackZoneControl = zone.AddComponent<ZoneControl>();

        AnimatorController states = SceneKit.Animate(go);
        states.AddState("MeleeAttack", 0.5f).AddEvent(0.3f, "SwingEnd");
        states.AddState("Flying", 0f);
        states.AddState("RideOn", 0.5f);
        states.AddState("RideOnFromLeft", 0.5f);
        states.AddState("RideOnFromRight", 0.5f);
    }

    static void BuildCamera()
    {
        GameObject go = SceneKit.Make("Main Camera", null, new Vector3(0f, 2f, -6f));
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        CameraMove move = go.AddComponent<CameraMove>();
        move.rateByTargetPosition = new Vector2(0.5f, 0.5f);
        // The shake of a hit moves the view itself: a cutscene's end takes the camera out from under any parent.
        go.AddComponent<EffectTween>();
        go.AddComponent<CameraShake>();

        // A free-flying debug camera, off.
        GameObject debugCamera = SceneKit.Make("DebugCamera");
        debugCamera.AddComponent<CameraFPSController>().enabled = false;
    }

    static UIManager_GamePlay BuildUI()
    {
        GameObject canvas = SceneKit.Make("Canvas");
        UIManager_GamePlay ui = SceneKit.Make("UIManager_GamePlay").AddComponent<UIManager_GamePlay>();

        GameObject main = SceneKit.Make("MainPanel", canvas, false);
        ui.mainPanel = main;
        ui.text_Score = SceneKit.MakeText("Text_Score", main, "0");
        ui.text_Multiplier = SceneKit.MakeText("Text_Multiplier", main, "x1.0");
        ui.text_HP = SceneKit.MakeText("Text_HP", main);
        ui.text_SP = SceneKit.MakeText("Text_SP", main);
        ui.text_Life = SceneKit.MakeText("Text_Life", main);
        ui.text_Time = SceneKit.MakeText("Text_Time", main, "", false);
        SceneKit.MakeButton("Button_Pause", main, () => GamePlayManager.instance.Pause());
        SceneKit.MakeButton("Button_Skill", main, () => DragonControl.instance.OnClick_SkillButton());
        SceneKit.MakeButton("Button_DragonSkill", main, () => DragonControl.instance.OnButtonDown_DragonSkillButton());
        ui.itemIcons = new GameObject[CommonValue.BalanceTable.maxItemIndex];
        for (int i = 0; i < CommonValue.BalanceTable.maxItemIndex; i++)
            ui.itemIcons[i] = SceneKit.MakeImage("Image_Item0" + (i + 1), main, false).gameObject;
        ui.tabNotice = SceneKit.MakeText("Text_TabNotice", main, "TAP TO BREAK THE ICE", false).gameObject;
        ui.damageFilter = SceneKit.MakeImage("Image_DamageFilter", main, false).gameObject;
        ui.inkFilter = SceneKit.MakeImage("Image_InkFilter", main, false).gameObject;
        GameObject multiplierAnim = SceneKit.Make("MultiplierAnim", main);
        AnimatorController multiplierStates = SceneKit.Animate(multiplierAnim);
        multiplierStates.AddState("Up", 0.5f);
        multiplierStates.AddState("Down", 0.5f);
        ui.multiplierAnim = multiplierAnim.GetComponent<Animator>();
        ui.distanceBar = SceneKit.Make("DistanceBar", main);
        ui.distanceGauge = SceneKit.MakeImage("Image_DistanceGauge", ui.distanceBar);
        ui.distanceGauge.fillAmount = 0f;
        ui.timePenalty = SceneKit.Make("TimePenalty", main, false);
        ui.text_TimePenalty = SceneKit.MakeText("Text_TimePenalty", ui.timePenalty);

        GameObject scene = SceneKit.Make("ScenePanel", canvas);
        ui.scenePanel = scene;
        // Skipping leaves the cutscene object off, so its last state never ends: the skip starts
        // the game itself.
        Button skip = SceneKit.MakeButton("Button_Skip", scene, () => SceneManager.instance.SceneSkip());
        skip.onClick.AddListener(() => GamePlayManager.instance.GameStart());

        GameObject pause = SceneKit.Make("PauseScreen", canvas, false);
        ui.pauseScreen = pause;
        SceneKit.MakeText("Text_Pause", pause, "PAUSE");
        SceneKit.MakeButton("Button_Resume", pause, () => GamePlayManager.instance.Pause());

        GameObject gameOver = SceneKit.Make("GameOverScreen", canvas, false);
        ui.gameOverScreen = gameOver;
        SceneKit.MakeText("Text_GameOver", gameOver, "GAME OVER");
        ui.text_ContinueGem = SceneKit.MakeText("Text_ContinueGem", gameOver);
        ui.button_ContinueGem = SceneKit.MakeButton("Button_ContinueGem", gameOver, () => GamePlayManager.instance.ContinueGame_Gem());
        ui.button_ContinueAd = SceneKit.MakeButton("Button_ContinueAd", gameOver, () => UnityAdsManager.instace.ShowAd());
        SceneKit.MakeButton("Button_Exit", gameOver, () => GamePlayManager.instance.ExitGamePlay());

        GameObject gameOverTimeAttack = SceneKit.Make("GameOverScreen_BossTimeAttack", canvas, false);
        ui.gameOverScreen_BossTimeAttack = gameOverTimeAttack;
        SceneKit.MakeText("Text_GameOverTimeAttack", gameOverTimeAttack, "GAME OVER");
        ui.text_TimeAttackTime = SceneKit.MakeText("Text_TimeAttackTime", gameOverTimeAttack);
        SceneKit.MakeButton("Button_ExitTimeAttack", gameOverTimeAttack, () => GamePlayManager.instance.ExitGamePlay());

        GameObject result = SceneKit.Make("ResultScreen", canvas, false);
        ui.resultScreen = result;
        SceneKit.MakeText("Text_StageClear", result, "STAGE CLEAR");
        ui.text_ResultScore = SceneKit.MakeText("Text_ResultScore", result);
        ui.text_ResultEXP = SceneKit.MakeText("Text_ResultEXP", result);
        ui.text_ResultGem = SceneKit.MakeText("Text_ResultGem", result);
        SceneKit.MakeButton("Button_ExitResult", result, () => GamePlayManager.instance.ExitGamePlay());
        return ui;
    }

    // The cutscene object scene_Stage01 (off until a cutscene starts) and the seven camera spots.
    // Each state of a cutscene is one camera cut; the last one starts the game or clears the stage.
    static void BuildCutscene(int stageIndex)
    {
        SceneManager sceneManager = SceneKit.Make("SceneManager").AddComponent<SceneManager>();
        GameObject cameras = SceneKit.Make("SceneCameras");
        sceneManager.registedCamera = new GameObject[7];
        for (int i = 0; i < 7; i++)
            sceneManager.registedCamera[i] = SceneKit.Make("SceneCamera" + i, cameras, new Vector3(-10f + 3f * i, 3f, -10f + 2f * i));
        sceneManager.cameraActions = new GameObject[8];

        GameObject go = SceneKit.Make("scene_Stage01", null, false);
        go.AddComponent<SceneControl>();
        sceneManager.scene_Stage01 = go;
        AnimatorController states = SceneKit.Animate(go);
        AudioClip roar = SceneKit.Blank<AudioClip>("SFX_Scene_Roar");
        AudioClip wind = SceneKit.Blank<AudioClip>("SFX_Scene_Wind");

        // Intro: five cuts of one second.
        AnimatorState start = states.AddState("Scene_Stage01_Start", 1f, "Scene_Stage01_Start2");
        start.AddBehaviour<SMB_Exit_CallNextScene>();
        start.AddBehaviour<SMB_SoundPlay>().soundClip = roar;
        start.AddEvent(0.2f, "SoundPlayLoop", wind);
        states.AddState("Scene_Stage01_Start2", 1f, "Scene_Stage01_Start3").AddBehaviour<SMB_Exit_CallNextScene>();
        AnimatorState start3 = states.AddState("Scene_Stage01_Start3", 1f, "Scene_Stage01_Start4");
        start3.AddBehaviour<SMB_Exit_CallNextScene>();
        start3.AddEvent(0.5f, "SoundPlayOnce", roar);
        states.AddState("Scene_Stage01_Start4", 1f, "Scene_Stage01_Start5").AddBehaviour<SMB_Exit_CallNextScene>();
        AnimatorState start5 = states.AddState("Scene_Stage01_Start5", 1f);
        start5.AddBehaviour<SMB_Exit_GameStart>();
        start5.AddEvent(0.9f, "SoundStop");

        // Endings: three cuts, then the result screen.
        foreach (string last in new[] { "Scene_Stage01_Last", "Scene_Stage02_Last" })
        {
            AnimatorState first = states.AddState(last, 1f, last + "2");
            first.AddBehaviour<SMB_Exit_CallNextScene>();
            first.AddEvent(0.1f, "SoundPlayOnce", roar);
            states.AddState(last + "2", 1f, last + "3").AddBehaviour<SMB_Exit_CallNextScene>();
            AnimatorState end = states.AddState(last + "3", 1f);
            end.AddBehaviour<SMB_Exit_StageClear>();
            end.AddEvent(0.9f, "SoundStop");
        }
        states.AddState("Scene_Skip", 0f);
    }

    // Scenery that scrolls past and comes round again, and the sea's moving texture.
    static void BuildScenery(int stageIndex)
    {
        // The scenery moves as one; each piece jumps back ahead by itself with a new turn.
        GameObject scenery = SceneKit.Make("Scenery");
        scenery.AddComponent<InteractSpeed>();
        for (int i = 0; i < 4; i++)
        {
            GameObject piece = SceneKit.Make((stageIndex == 1 ? "Cliff" : "Iceberg") + i, scenery, new Vector3(i % 2 == 0 ? -30f : 30f, -10f, 100f * i));
            InfiniteScroll scroll = piece.AddComponent<InfiniteScroll>();
            scroll.startZ = 400f;
            scroll.endZ = -50f;
            scroll.rotateReset = true;
            scroll.rotationRange = new Vector3(0f, 180f, 0f);
            scroll.animReset = true;
            SceneKit.Animate(piece).AddState("Idle", 1f);
        }
        GameObject sea = SceneKit.Make("Sea", null, new Vector3(0f, -20f, 100f));
        sea.AddComponent<Renderer>();
        sea.AddComponent<FX_UVscroll>().speedY = 0.2f;
    }
}
