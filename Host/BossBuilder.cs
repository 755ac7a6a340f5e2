// The two bosses: Boss01 (stage 1) and Boss02 (stage 2), each tagged "Boss" with its five part
// colliders, its attacks and the animator states whose events and behaviours drive the fight.
using UnityEngine;

public static class BossBuilder
{
    static readonly string[] partNames = { "Part_Head", "Part_Body", "Part_Tail", "Part_LeftWing", "Part_RightWing" };
    static readonly Vector3[] partPlaces =
    {
        new Vector3(0f, 2f, -2f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 4f), new Vector3(-4f, 1f, 0f), new Vector3(4f, 1f, 0f)
    };

    // The boss object (inactive; GamePlayManager.GameStart activates it) with what both bosses share.
    static T Boss<T>(string name, Vector3 position, out AnimatorController states) where T : BossBase
    {
        GameObject go = SceneKit.Make(name, null, false);
        go.tag = "Boss";
        go.transform.position = position;
        T boss = go.AddComponent<T>();
        boss.maxHP = 200f;
        boss.moveSpeed = 0f;
        boss.rotationSpeed = 30f;
        boss.havingScore = 500f;
        boss.havingEXP = 100;
        boss.havingSP = 30f;
        // meetLevel counts up at each meeting: 1 and 2 run away at 80% and 50% HP, 3 is the final.
        boss.meetLevel = 0;
        boss.bodyTransform = SceneKit.Make("Body", go, Vector3.zero).transform;
        boss.centerTransform = SceneKit.Make("Center", go, Vector3.zero).transform;
        boss.deadEffect = StagePrefabs.Fx("efx_" + name + "_Dead");
        boss.efx_PartsBreak = StagePrefabs.FxSound("efx_PartsBreak");
        boss.originalTexture = SceneKit.Blank<Texture>(name + "_Texture");
        boss.brokenPartsTexture = SceneKit.Blank<Texture>(name + "_BrokenTexture");
        boss.partsMaterial = new Material[5];
        boss.partsPosition = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            boss.partsMaterial[i] = SceneKit.Blank<Material>(name + "_" + partNames[i]);
            GameObject part = SceneKit.Make(partNames[i], go, partPlaces[i]);
            SceneKit.Sphere(part, 1.5f);
            part.AddComponent<ZoneObject>();
            BossPartsCollider collider = part.AddComponent<BossPartsCollider>();
            collider.part = (CommonValue.BossPart)i;
            collider.motherObject = go;
            boss.partsPosition[i] = part.transform;
        }
        states = SceneKit.Animate(go);
        states.AddState("Reset", 0f);
        return boss;
    }

    static void ThenReadyForAttack(AnimatorState state)
    {
        state.AddBehaviour<SMB_SendMessage>().onAnimEndMessage = "ReadyforAttack";
    }

    public static GameObject Boss01()
    {
        AnimatorController states;
        Boss01 boss = Boss<Boss01>("Boss01", new Vector3(0f, 20f, -20f), out states);
        GameObject go = boss.gameObject;
        boss.shootingTransform = SceneKit.Make("ShootingPosition", go, new Vector3(0f, 2f, -3f)).transform;
        boss.wingPosition = new Transform[]
        {
            SceneKit.Make("WingPosition_L", go, new Vector3(-5f, 1f, 0f)).transform,
            SceneKit.Make("WingPosition_R", go, new Vector3(5f, 1f, 0f)).transform
        };
        boss.randomTargetPosition = new Vector3(1f, 1f, 0f);
        boss.enemyBullet = StagePrefabs.StraightBullet("EnemyBullet_Boss01", 1f, CommonValue.Attribute.Normal, 25f, 0.6f);

        GameObject fragment = SceneKit.Prefab("EnemyBullet_Boss01_Fragment");
        SceneKit.Sphere(fragment, 0.5f);
        fragment.AddComponent<EnemyBullet>().damageAmount = 0.5f;
        boss.enemyBullet02 = fragment;

        // The breath's damage spots scroll away with the world once placed.
        GameObject breath = SceneKit.Prefab("EnemyBullet_Boss01_Breath");
        SceneKit.Sphere(breath, 1f);
        EnemyBullet_Constant_Boss01Breath breathHit = breath.AddComponent<EnemyBullet_Constant_Boss01Breath>();
        breathHit.damageAmount = 0.5f;
        breath.AddComponent<InteractSpeed>();
        boss.enemyBullet_Breath = breath;

        boss.enemyAttack_Tail = StagePrefabs.TouchAttack("EnemyAttack_Boss01_Tail", 2f, CommonValue.Attribute.StrongAttack, Vector3.zero, new Vector3(3f, 3f, 3f));
        // The wind blows Me off the saddle (Wind2).
        boss.enemyAttack_Wind = StagePrefabs.StraightBullet("EnemyAttack_Boss01_Wind", 0.5f, CommonValue.Attribute.Wind2, 30f, 1.5f);

        GameObject warning = SceneKit.Prefab("Boss01WindWarning");
        Boss01WindWarning windWarning = warning.AddComponent<Boss01WindWarning>();
        windWarning.targetTransform = new Transform[]
        {
            SceneKit.Make("Target_L", warning, new Vector3(-3f, 0f, 0f)).transform,
            SceneKit.Make("Target_R", warning, new Vector3(3f, 0f, 0f)).transform
        };
        boss.enemyAttack_Wind_Warning = warning;

        // The final attack: shots roll from the boss toward the dragon (InteractSpeed with
        // thisSpeedZ below the dragon's speed).
        GameObject final = SceneKit.Prefab("EnemyAttack_Boss01_Final");
        final.AddComponent<InteractSpeed>().thisSpeedZ = 45f;
        boss.enemyAttack_Final = final;
        GameObject finalBullet = SceneKit.Prefab("EnemyAttack_Boss01_FinalBullet");
        SceneKit.Sphere(finalBullet, 1f);
        finalBullet.AddComponent<EnemyBullet>().damageAmount = 1f;
        SceneKit.Make("AutoRolling", finalBullet, Vector3.zero).AddComponent<FixedRotation>();
        boss.enemyAttack_Final_Bullet = finalBullet;
        boss.efx_Breath = StagePrefabs.Fx("efx_Boss01_Breath");
        boss.efx_Breath2 = StagePrefabs.Fx("efx_Boss01_Breath2");

        // Appear: the turn ends in the first attack.
        AnimatorState turn = states.AddState("Turn", 1.5f);
        turn.AddBehaviour<SMB_SoundPlay>().soundClip = SceneKit.Blank<AudioClip>("SFX_Boss01_Roar");
        ThenReadyForAttack(turn);
        AnimatorState bullet = states.AddState("Attack_Bullet", 2f);
        bullet.AddEvent(0.5f, "Shoot5Ways");
        bullet.AddEvent(1.2f, "Shoot5Ways");
        ThenReadyForAttack(bullet);
        states.AddState("Attack_Tail", 1f).AddEvent(0.5f, "Rush");
        states.AddState("Rush", 1f).AddBehaviour<SMB_Boss01_Attack_Tail>();
        AnimatorState wind = states.AddState("Attack_Wind", 2f);
        wind.AddEvent(1f, "ShootWind");
        ThenReadyForAttack(wind);
        states.AddState("Attack_Breath", 0f).AddEvent(0.3f, "BreathStart");
        ThenReadyForAttack(states.AddState("Attack_Breath_End", 1f));
        states.AddState("Attack_Final", 0f).AddEvent(0.5f, "FinalBreath");
        // Beaten for this meeting: it turns back and flies off.
        states.AddState("Turn_Back", 1.5f).AddBehaviour<SMB_Boss01_AnimEnd_RunAway>();
        return go;
    }

    public static GameObject Boss02()
    {
        AnimatorController states;
        Boss02 boss = Boss<Boss02>("Boss02", new Vector3(0f, -50f, -20f), out states);
        GameObject go = boss.gameObject;
        boss.leftHand = SceneKit.Make("LeftHand", go, new Vector3(-4f, 2f, -3f)).transform;
        boss.rightHand = SceneKit.Make("RightHand", go, new Vector3(4f, 2f, -3f)).transform;
        boss.tailMissileTransform = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            boss.tailMissileTransform[i] = SceneKit.Make("TailMissilePosition" + i, go, new Vector3(i - 3.5f, 4f, 4f)).transform;
        }
        boss.efx_Claw_Left = StagePrefabs.Fx("efx_Boss02_Claw_Left");
        boss.efx_Claw_Right = StagePrefabs.Fx("efx_Boss02_Claw_Right");

        // Thrown ice: it breaks before the dragon into an ice block (hit it with the sword) and
        // four shards.
        GameObject ice = SceneKit.Prefab("EnemyBullet_Boss02_ThrowIce01");
        SceneKit.Sphere(ice, 1f);
        EnemyBullet_Boss02_ThrowIce01 throwIce = ice.AddComponent<EnemyBullet_Boss02_ThrowIce01>();
        throwIce.damageAmount = 1f;
        throwIce.moveSpeed = 30f;
        throwIce.deadEffect = StagePrefabs.Fx("efx_Boss02_IceBreak");
        GameObject iceBlock = SceneKit.Prefab("EnemyBullet_Boss02_ThrowIce02");
        SceneKit.Sphere(iceBlock, 1f);
        EnemyBullet_Boss02_ThrowIce02 block = iceBlock.AddComponent<EnemyBullet_Boss02_ThrowIce02>();
        block.damageAmount = 1f;
        block.attr = CommonValue.Attribute.Ice;
        block.lifeTime = 5f;
        block.efx_Hit = StagePrefabs.Fx("efx_Boss02_IceHit");
        block.efx_Dead = StagePrefabs.Fx("efx_Boss02_IceDead");
        block.sfx_Hit = SceneKit.Blank<AudioClip>("SFX_IceHit");
        block.sfx_Dead = SceneKit.Blank<AudioClip>("SFX_IceDead");
        throwIce.bullet02 = iceBlock;
        GameObject shards = SceneKit.Prefab("EnemyBullet_Boss02_ThrowIce03");
        shards.AddComponent<EnemyBullet_Boss02_ThrowIce03>().bullet = StagePrefabs.StraightBullet("EnemyBullet_Boss02_IceShard", 0.5f, CommonValue.Attribute.Normal, 8f, 0.4f);
        throwIce.bullet03 = shards;
        boss.bullet_ThrowIce = ice;

        boss.bullet_Rush = StagePrefabs.TouchAttack("EnemyAttack_Boss02_Rush", 2f, CommonValue.Attribute.StrongAttack, Vector3.zero, new Vector3(4f, 4f, 4f));
        boss.efx_Claw = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            boss.efx_Claw[i] = StagePrefabs.TouchAttack("EnemyAttack_Boss02_Claw" + (i + 1), 1f, CommonValue.Attribute.Normal,
                CommonValue.CommonPosition.GetPoint(i), new Vector3(3f, 3f, 3f));
        }

        GameObject missile = SceneKit.Prefab("EnemyBullet_Boss02_TailMissile");
        SceneKit.Sphere(missile, 0.5f);
        Rigidbody missileBody = missile.AddComponent<Rigidbody>();
        missileBody.useGravity = false;
        EnemyBullet_Boss02_TailMissile tailMissile = missile.AddComponent<EnemyBullet_Boss02_TailMissile>();
        tailMissile.damageAmount = 0.5f;
        tailMissile.sfx_Launch = SceneKit.Blank<AudioClip>("SFX_TailMissile");
        boss.efx_tailMissile = missile;

        // The earthquake raises a pillar (layer Structure) in a lane ahead: a shelter from the
        // breath, broken by bullets or by time.
        GameObject quake = SceneKit.Prefab("EnemyBullet_Boss02_Earthquake");
        GameObject pillar = SceneKit.Make("Pillar", quake, new Vector3(0f, 0f, 20f));
        pillar.layer = LayerMask.NameToLayer("Structure");
        SceneKit.Box(pillar, new Vector3(3f, 8f, 2f));
        pillar.AddComponent<ZoneObject>();
        EnemyBullet_Boss02_Earthquake earthquake = pillar.AddComponent<EnemyBullet_Boss02_Earthquake>();
        earthquake.efx_Dead = StagePrefabs.Fx("efx_Boss02_PillarDead");
        earthquake.lifeTime = 8f;
        boss.efx_earthquake = quake;

        // The breath: a wall of cold coming at the dragon; a pillar stops it.
        GameObject breath = SceneKit.Prefab("EnemyBullet_Boss02_Breath");
        GameObject breathWall = SceneKit.Make("BreathWall", breath, new Vector3(0f, 0f, 25f));
        SceneKit.Box(breathWall, new Vector3(4f, 4f, 2f));
        EnemyBullet_Boss02_Breath breathHit = breathWall.AddComponent<EnemyBullet_Boss02_Breath>();
        breathHit.damageAmount = 1f;
        breathHit.attr = CommonValue.Attribute.Ice;
        boss.efx_Breath = breath;

        boss.efx_Step = StagePrefabs.FxSound("efx_Boss02_Step");
        boss.efx_Bite = StagePrefabs.Fx("efx_Boss02_Bite");
        GameObject blizzard = SceneKit.Prefab("Boss02_Blizzard");
        blizzard.AddComponent<Boss02_Blizzard>();
        boss.blizzard = blizzard;
        boss.sfx_Blizzard = SceneKit.Blank<AudioClip>("SFX_Blizzard");

        // The final targets: five weak spots shown one after another, in front of the boss (it
        // faces the dragon, turned 180 degrees) so that bullets aim at them before the parts.
        boss.finalTarget = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject target = SceneKit.Make("FinalTarget" + i, go, false);
            target.transform.localPosition = CommonValue.CommonPosition.GetPoint(i * 2) * 0.5f + new Vector3(0f, 6f, 12f);
            SceneKit.Sphere(target, 1.5f);
            target.AddComponent<ZoneObject>();
            Boss02FinalTarget finalTarget = target.AddComponent<Boss02FinalTarget>();
            finalTarget.hp = 10;
            finalTarget.bossObject = go;
            boss.finalTarget[i] = target;
        }

        // Appear: a scream (fog and blizzard), then the fight starts (ActionReady -> ReadyforAttack).
        AnimatorState turn = states.AddState("Turn", 2f);
        turn.AddEvent(0.5f, "Scream");
        turn.AddBehaviour<SMB_SoundPlay>().soundClip = SceneKit.Blank<AudioClip>("SFX_Boss02_Scream");
        turn.AddBehaviour<SMB_OnEnd_ActionReady>();
        AnimatorState rush = states.AddState("Attack_Rush", 1.5f);
        rush.AddEvent(0.5f, "MakeRushCollider");
        ThenReadyForAttack(rush);
        // Claws: one swipe a state, chained; the last one asks for the next attack, which takes
        // over before the chain goes on.
        for (int i = 1; i <= 5; i++)
        {
            AnimatorState claw = states.AddState(i == 1 ? "Attack_Claw" : "Attack_Claw" + i, 1.5f, i < 5 ? "Attack_Claw" + (i + 1) : null);
            claw.AddEvent(0.05f, "Attack_ClawStart");
            claw.AddEvent(0.2f, "DoAttack_Claw");
            claw.AddEvent(0.3f, "Attack_ClawEnd");
        }
        foreach (string side in new[] { "Left", "Right" })
        {
            AnimatorState throwState = states.AddState("Attack_ThrowIce_" + side, 1.5f);
            throwState.AddEvent(0.3f, "DoAttack_ThrowIce");
            throwState.AddEvent(0.6f, "MakeIce");
            ThenReadyForAttack(throwState);
        }
        AnimatorState quakeState = states.AddState("Attack_Earthquake", 2f);
        quakeState.AddEvent(0.3f, "MakeStepEFX", 0);
        quakeState.AddEvent(0.6f, "MakeStepEFX", 1);
        quakeState.AddEvent(1f, "MakeEarthQuake");
        ThenReadyForAttack(quakeState);
        AnimatorState tail = states.AddState("Attack_Tail", 2f);
        tail.AddEvent(0.5f, "DoAttack_TailMissile");
        ThenReadyForAttack(tail);
        AnimatorState breathState = states.AddState("Attack_Breath", 2f);
        breathState.AddEvent(0.5f, "MakeBreath");
        ThenReadyForAttack(breathState);
        // The final: break the five targets before the bite.
        AnimatorState final = states.AddState("Attack_Final", 0f);
        final.AddEvent(0.5f, "DoAttack_Fianl_Start");
        final.AddEvent(30f, "MakeFinalBite");
        states.AddState("Attack_Final_Damage", 0.5f, "Attack_Final_Idle");
        states.AddState("Attack_Final_Idle", 0f).AddEvent(30f, "MakeFinalBite");
        AnimatorState turnBack = states.AddState("Turn_Back", 1.5f);
        turnBack.AddEvent(0.1f, "MoveGround");
        turnBack.AddBehaviour<SMB_Boss01_AnimEnd_RunAway>();
        return go;
    }

    // The ground the dragon stands on to fight Boss02: it stops 36 ahead and slows the dragon.
    public static void BossGround(GameObject parent, Vector3 localPosition)
    {
        SceneKit.Make("BossGround", parent, localPosition).AddComponent<BossGround>();
    }
}
