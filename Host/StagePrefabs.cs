// The stage scenes' prefabs: effects, the dragon's bullets, gems, fragments, enemies with their
// bullets and animator states, obstacles, hurdles, nests, clouds and the whale.
using UnityEngine;

public static class StagePrefabs
{
    // Small shapes used again and again.

    // A plain effect: only an object to be placed (art is missing).
    public static GameObject Fx(string name)
    {
        return SceneKit.Prefab(name);
    }

    // An effect that plays its sound when it appears.
    public static GameObject FxSound(string name)
    {
        GameObject go = SceneKit.Prefab(name);
        go.AddComponent<EffectSoundPlay>().sfx = SceneKit.Blank<AudioClip>("SFX_" + name);
        return go;
    }

    // An effect whose particle system has a length (Enemy03 waits for it).
    public static GameObject FxParticle(string name, float duration)
    {
        GameObject go = SceneKit.Prefab(name);
        ParticleSystem particle = SceneKit.Make("Particle", go, Vector3.zero).AddComponent<ParticleSystem>();
        particle.duration = duration;
        return go;
    }

    // An enemy bullet that flies straight once given a direction.
    public static GameObject StraightBullet(string name, float damage, CommonValue.Attribute attr, float speed, float radius)
    {
        GameObject go = SceneKit.Prefab(name);
        SceneKit.Sphere(go, radius);
        EnemyBullet_Straight bullet = go.AddComponent<EnemyBullet_Straight>();
        bullet.damageAmount = damage;
        bullet.attr = attr;
        bullet.speed = speed;
        bullet.deadEffect = Fx(name + "_Hit");
        bullet.bodyTransform = SceneKit.Make("Body", go, Vector3.zero).transform;
        return go;
    }

    // A hitbox on an enemy's attack or effect: one hit on touch (EnemyBullet) or a hit again
    // after its cool-down while the dragon stays in it (EnemyBullet_Constant).
    public static T Hitbox<T>(GameObject go, float damage, Vector3 boxCenter, Vector3 boxSize) where T : EnemyBullet
    {
        GameObject box = SceneKit.Make("Hit", go, boxCenter);
        SceneKit.Box(box, boxSize);
        T hit = box.AddComponent<T>();
        hit.damageAmount = damage;
        return hit;
    }

    // An enemy attack that hits what it touches (lane-wide boxes, claws, explosions...), scrolled
    // away by the world's speed so it does not stay.
    public static GameObject TouchAttack(GameObject go, float damage, CommonValue.Attribute attr, Vector3 boxCenter, Vector3 boxSize)
    {
        Hitbox<EnemyBullet>(go, damage, boxCenter, boxSize).attr = attr;
        go.AddComponent<InteractSpeed>();
        return go;
    }

    public static GameObject TouchAttack(string name, float damage, CommonValue.Attribute attr, Vector3 boxCenter, Vector3 boxSize)
    {
        return TouchAttack(SceneKit.Prefab(name), damage, attr, boxCenter, boxSize);
    }

    // The dragon's bullet for one attack level (or the homing sub-missile).
    public static GameObject DragonBullet(string name, bool isSub)
    {
        GameObject go = SceneKit.Prefab(name);
        go.layer = LayerMask.NameToLayer("Bullet");
        SceneKit.Sphere(go, 0.3f);
        Bullet bullet = go.AddComponent<Bullet>();
        bullet.isSubBullet = isSub;
        bullet.speed = isSub ? 60f : 80f;
        return go;
    }

    public static GameObject Gem(string name, int value)
    {
        GameObject go = SceneKit.Prefab(name);
        SceneKit.Sphere(go, 1f);
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.useGravity = false;
        go.AddComponent<Gem>().gemValue = value;
        return go;
    }

    // A stone fragment that bounces inside the dragon's movement box.
    public static GameObject Fragment(string name)
    {
        GameObject go = SceneKit.Prefab(name);
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = new Vector3(3f, 2f, -20f);
        go.AddComponent<InBoundVelocity>();
        return go;
    }

    // Enemies.

    // A bullet that Enemy12 and Enemy16 lob at a lane.
    static T LobBullet<T>(string name) where T : EnemyBullet
    {
        GameObject go = SceneKit.Prefab(name);
        SceneKit.Sphere(go, 0.8f);
        T bullet = go.AddComponent<T>();
        bullet.damageAmount = 1f;
        return bullet;
    }

    // An attack whose animation event calls the enemy's method at 0.5 s; its end hands back to normal.
    static void Attack(AnimatorController states, float length, string method)
    {
        AnimatorState attack = states.AddState("Attack", length);
        attack.AddEvent(0.5f, method);
        attack.AddBehaviour<SMB_OnEnd_ActionReady>();
    }

    // The shape every enemy shares: a trigger collider and a ZoneObject on the root (bullets and the
    // melee zone find it), body and center children, an animator with a "Reset" state (OnEnable
    // sets it), and the base values.
    public static T Enemy<T>(string name, float hp, float speed, out AnimatorController states) where T : EnemyBase
    {
        GameObject go = SceneKit.Prefab(name);
        SceneKit.Sphere(go, 1.5f);
        go.AddComponent<ZoneObject>();
        T enemy = go.AddComponent<T>();
        enemy.maxHP = hp;
        enemy.moveSpeed = speed;
        enemy.rotationSpeed = 2f;
        enemy.havingScore = 10f;
        enemy.havingEXP = 10;
        enemy.havingSP = 5f;
        enemy.bodyTransform = SceneKit.Make("Body", go, Vector3.zero).transform;
        enemy.centerTransform = SceneKit.Make("Center", go, new Vector3(0f, 0.5f, 0f)).transform;
        enemy.deadEffect = FxSound("efx_" + name + "_Dead");
        enemy.sfx_Dead = SceneKit.Blank<AudioClip>("SFX_" + name + "_Dead");
        states = SceneKit.Animate(go);
        states.AddState("Reset", 0f);
        return enemy;
    }

    public static GameObject Enemy01(int level)
    {
        AnimatorController states;
        Enemy01 enemy = Enemy<Enemy01>("Enemy01", 4f * level, 20f, out states);
        enemy.changeZPos = 3f;
        enemy.chaseSpeed = 60f;
        enemy.attackTransform = SceneKit.Make("AttackPosition", enemy.gameObject, new Vector3(0f, 0f, 0.5f)).transform;
        // Appears, turns toward the dragon and chases it; the attack bites when close.
        states.AddState("Reset", 1f, "Turn").AddBehaviour<SMB_Enemy01_Appear>();
        states.AddState("Turn", 1f).AddBehaviour<SMB_Enemy01_Turn>();
        Attack(states, 1f, "CheckAttack");
        states.AddState("Grab", 0f);
        return enemy.gameObject;
    }

    public static GameObject Enemy03(int level)
    {
        AnimatorController states;
        Enemy03 enemy = Enemy<Enemy03>("Enemy03", 6f * level, 8f, out states);
        enemy.explodeZPos = 6f;
        enemy.attackTransform = SceneKit.Make("AttackPosition", enemy.gameObject, new Vector3(0f, 0f, 1f)).transform;
        // Its attack reaches down its lane toward the dragon while the effect lasts.
        enemy.attackEffect = FxParticle("efx_Enemy03_Attack", 1.5f);
        Hitbox<EnemyBullet_Constant>(enemy.attackEffect, 1f, new Vector3(0f, 0f, -20f), new Vector3(3f, 3f, 40f));
        enemy.efx_Explode1 = Fx("efx_Enemy03_Explode1");
        enemy.efx_Explode2 = TouchAttack(FxSound("efx_Enemy03_Explode2"), 1f, CommonValue.Attribute.Normal, Vector3.zero, new Vector3(6f, 6f, 6f));
        // The attack lasts until the effect's length has passed (OnAnimAttack sets the end).
        states.AddState("Attack", 0f).AddBehaviour<SMB_OnAnimAttack>();
        states.AddState("Attack_End", 0.5f).AddBehaviour<SMB_OnEnd_ActionReady>();
        states.AddState("Explode", 1f).AddBehaviour<SMB_Enemy03_AnimEnd_Explode>();
        return enemy.gameObject;
    }

    public static GameObject Enemy04(int level)
    {
        AnimatorController states;
        Enemy04 enemy = Enemy<Enemy04>("Enemy04", 5f * level, 4f, out states);
        enemy.limitZPos = 25f;
        enemy.enemyBullet = StraightBullet("EnemyBullet_Enemy04", 1f, CommonValue.Attribute.Normal, 25f, 0.5f);
        enemy.attackStartEffect = Fx("efx_Enemy04_Shoot");
        enemy.shootingTransform = SceneKit.Make("ShootingPosition", enemy.gameObject, new Vector3(0f, 0f, 1f)).transform;
        enemy.randomTargetPosition = new Vector3(1f, 1f, 0f);
        Attack(states, 1.5f, "Shoot");
        return enemy.gameObject;
    }

    public static GameObject Enemy05(int level)
    {
        AnimatorController states;
        Enemy05 enemy = Enemy<Enemy05>("Enemy05", 5f * level, 5f, out states);
        enemy.spinEffect = Fx("efx_Enemy05_Spin");
        Hitbox<EnemyBullet_Constant>(enemy.spinEffect, 1f, Vector3.zero, new Vector3(4f, 4f, 4f));
        // It comes from behind and spins away forward.
        AnimatorState attack = states.AddState("Attack", 2f);
        attack.AddEvent(0.2f, "StartSpin");
        attack.AddEvent(1.8f, "EndSpin");
        return enemy.gameObject;
    }

    public static GameObject Enemy11(int level)
    {
        AnimatorController states;
        Enemy11 enemy = Enemy<Enemy11>("Enemy11", 3f * level, 25f, out states);
        enemy.moveUpSpeed = 2f;
        AnimatorState attack = states.AddState("Attack", 1f);
        attack.AddEvent(0.1f, "SoundPlay", SceneKit.Blank<AudioClip>("SFX_Enemy11_Attack"));
        return enemy.gameObject;
    }

    public static GameObject Enemy12(int level)
    {
        AnimatorController states;
        Enemy12 enemy = Enemy<Enemy12>("Enemy12", 6f * level, 2f, out states);
        enemy.shootingTransform = SceneKit.Make("ShootingPosition", enemy.gameObject, new Vector3(0f, 1f, 0f)).transform;
        EnemyBullet_Enemy12 lob = LobBullet<EnemyBullet_Enemy12>("EnemyBullet_Enemy12");
        lob.bodyTransform = SceneKit.Make("Body", lob.gameObject, Vector3.zero).transform;
        enemy.bullet = lob.gameObject;
        Attack(states, 1f, "ShootBullet");
        return enemy.gameObject;
    }

    public static GameObject Enemy13(int level)
    {
        AnimatorController states;
        Enemy13 enemy = Enemy<Enemy13>("Enemy13", 8f * level, 8f, out states);
        SMB_SendMessage dead = states.AddState("Dead", 0.5f).AddBehaviour<SMB_SendMessage>();
        dead.onAnimEndMessage = "OnAnimEnd_Dead";

        AnimatorController tentacleStates;
        Enemy13_Tentacle tentacle = Enemy<Enemy13_Tentacle>("Enemy13_Tentacle", 3f * level, 0f, out tentacleStates);
        tentacleStates.AddState("Attack", 1.5f).AddBehaviour<SMB_Enemy13_Tentacle_Attack>();
        tentacleStates.AddState("Dead", 0.5f).AddBehaviour<SMB_Enemy13_Tentacle_Dead>();
        enemy.tentacle = tentacle.gameObject;
        return enemy.gameObject;
    }

    public static GameObject Enemy14(int level)
    {
        AnimatorController states;
        Enemy14 enemy = Enemy<Enemy14>("Enemy14", 4f * level, 5f, out states);
        enemy.bullet = StraightBullet("EnemyBullet_Ink", 0.5f, CommonValue.Attribute.Ink, 20f, 0.6f);
        enemy.shootingTransform = SceneKit.Make("ShootingPosition", enemy.gameObject, new Vector3(0f, 0f, -0.5f)).transform;
        enemy.sfx_Shoot = SceneKit.Blank<AudioClip>("SFX_Enemy14_Shoot");
        AnimatorState attack = states.AddState("Attack", 1.5f);
        attack.AddEvent(0.5f, "ShootInk");
        attack.AddBehaviour<SMB_SendMessage>().onAnimEndMessage = "OnAnimEnd_Attack";
        return enemy.gameObject;
    }

    public static GameObject Enemy15(int level)
    {
        AnimatorController states;
        Enemy15 enemy = Enemy<Enemy15>("Enemy15", 4f * level, 20f, out states);
        enemy.moveUpSpeed = 2f;
        enemy.efx_Explosion = TouchAttack(FxSound("efx_Enemy15_Explosion"), 1f, CommonValue.Attribute.Normal, Vector3.zero, new Vector3(6f, 6f, 6f));
        states.AddState("Attack", 1f).AddBehaviour<SMB_Enemy15_Attack>();
        return enemy.gameObject;
    }

    public static GameObject Enemy16(int level)
    {
        AnimatorController states;
        Enemy16 enemy = Enemy<Enemy16>("Enemy16", 5f * level, 6f, out states);
        enemy.shootingTransform = SceneKit.Make("ShootingPosition", enemy.gameObject, new Vector3(0f, 1f, 0f)).transform;
        enemy.bullet = LobBullet<EnemyBullet_Enemy16>("EnemyBullet_Enemy16").gameObject;
        Attack(states, 1f, "ShootBullet");
        states.AddState("Attack_Melee", 0f);
        return enemy.gameObject;
    }

    // The stage's enemies in EnemyCaller order (enemyIndex 1 is the first); level 1..3 is the
    // difficulty (phase) the copies are made for.
    public static GameObject[] Enemies(int stageIndex, int level)
    {
        if (stageIndex == 1)
        {
            return new GameObject[] { Enemy01(level), Enemy03(level), Enemy04(level), Enemy05(level), Enemy11(level), Enemy12(level), Enemy13(level) };
        }
        return new GameObject[] { Enemy14(level), Enemy15(level), Enemy16(level), Enemy11(level), Enemy04(level), Enemy05(level), Enemy12(level) };
    }

    // Obstacles and hurdles.

    // A rock in a lane: the dragon crashes into it (layer Obstacle); passing it gives EXP.
    public static GameObject Obstacle(string name, int hitPoint)
    {
        GameObject go = SceneKit.Prefab(name);
        go.layer = LayerMask.NameToLayer("Obstacle");
        SceneKit.Box(go, new Vector3(4f, 4f, 4f));
        Obstacle obstacle = go.AddComponent<Obstacle>();
        obstacle.bulletEffect = Fx("efx_" + name + "_Hit");
        obstacle.hitPoint = hitPoint;
        return go;
    }

    // A pillar over the left lane that collapses as it comes near (layer Structure).
    public static GameObject Hurdle(string name, int patternIndex)
    {
        GameObject go = SceneKit.Prefab(name);
        go.layer = LayerMask.NameToLayer("Structure");
        GameObject pillar = SceneKit.Make("Pillar", go, new Vector3(-6f, 0f, 0f));
        pillar.layer = LayerMask.NameToLayer("Structure");
        SceneKit.Box(pillar, new Vector3(3f, 12f, 3f));
        Hurdle hurdle = go.AddComponent<Hurdle>();
        hurdle.patternIndex = patternIndex;
        hurdle.collapseZPos = 120f;
        AnimatorController states = SceneKit.Animate(go);
        states.AddState("Collapse1", 1f);
        states.AddState("Collapse2", 1f);
        return go;
    }

    // A nest on a lane above the track: shot down, it brings its target down (Collapse).
    public static GameObject Nest(GameObject parent, Vector3 localPosition, GameObject target)
    {
        GameObject go = SceneKit.Make("Nest", parent, localPosition);
        SceneKit.Sphere(go, 1.5f);
        go.AddComponent<ZoneObject>();
        DestructableTarget nest = go.AddComponent<DestructableTarget>();
        nest.efx_Dead = FxSound("efx_Nest_Dead");
        nest.targetObject = target;
        nest.healthPoint = 5f;
        return go;
    }

    // The frozen cloud CloudCaller places on the grid: touching it freezes the dragon.
    public static GameObject Cloud()
    {
        GameObject go = SceneKit.Prefab("FrozenCloud");
        GameObject cloud = SceneKit.Make("Cloud", go, Vector3.zero);
        SceneKit.Sphere(cloud, 2f);
        cloud.AddComponent<FrozenCloud>();
        return go;
    }

    // The whale rises before the dragon, swallows it and spits it out.
    public static GameObject Whale()
    {
        GameObject go = SceneKit.Prefab("Hurdle11_Whale");
        go.AddComponent<Hurdle11_Whale>();
        AnimatorController states = SceneKit.Animate(go);
        AnimatorState attack = states.AddState("Attack", 2f);
        attack.AddEvent(0.1f, "SoundPlay", SceneKit.Blank<AudioClip>("SFX_Whale"));
        attack.AddEvent(0.5f, "EatSuccess");
        attack.AddEvent(1.5f, "Spit");
        attack.AddBehaviour<SMB_Hurdle11_Attack>();
        return go;
    }
}
