// The stage patterns: prefabs that StageManager places 200 ahead and that move toward the dragon
// (InteractSpeed). Each holds its callers and obstacles, a NextPatternCaller that asks for the next
// pattern when it is 100 behind (one pattern every 4 s at 75 units/s) and a Disabler that switches
// the pattern off once everything in it has passed.
using UnityEngine;

public static class StagePatterns
{
    // An empty pattern; content is placed from local z 0 (its front) to about 250.
    public static GameObject Pattern(string name, bool callsNext)
    {
        return Fill(SceneKit.Prefab(name), callsNext);
    }

    // Makes go a pattern (a prefab, or an inactive object of the scene such as the first pattern).
    public static GameObject Fill(GameObject go, bool callsNext)
    {
        go.AddComponent<StagePattern>();
        go.AddComponent<InteractSpeed>();
        if (callsNext)
        {
            SceneKit.Make("NextPatternCaller", go, Vector3.zero).AddComponent<NextPatternCaller>().callZPos = -100f;
        }
        Disabler disabler = SceneKit.Make("Disabler", go, new Vector3(0f, 0f, 300f)).AddComponent<Disabler>();
        disabler.disableZPos = -30f;
        disabler.disableObject = go;
        return go;
    }

    // Calls `amount` enemies of EnemyManager slot enemyIndex (1-based) when 80 ahead of the dragon.
    public static void Caller(GameObject pattern, float z, int enemyIndex, int amount, float distanceZ, EnemyCaller.AppearLine line = EnemyCaller.AppearLine.Random)
    {
        EnemyCaller caller = SceneKit.Make("EnemyCaller" + enemyIndex, pattern, new Vector3(0f, 0f, z)).AddComponent<EnemyCaller>();
        caller.enemyIndex = enemyIndex;
        caller.enemyAmount = amount;
        caller.callZPos = 80f;
        caller.distanceZ = distanceZ;
        caller.appearLine = line;
        caller.randomPosition = new Vector3(1f, 1f, 2f);
        caller.delayTime = 0.5f;
        caller.isMoving = true;
    }

    public static void Place(GameObject pattern, GameObject prefab, Vector3 localPosition)
    {
        GameObject copy = Object.Instantiate(prefab);
        copy.name = prefab.name;
        copy.transform.SetParent(pattern.transform, false);
        copy.transform.localPosition = localPosition;
    }

    public static void Clouds(GameObject pattern, float z, bool moving, GameObject cloud)
    {
        CloudCaller caller = SceneKit.Make("CloudCaller", pattern, new Vector3(0f, 0f, z)).AddComponent<CloudCaller>();
        caller.cloud = cloud;
        caller.movingCloud = moving;
        // Only the upper row: the dragon meets them when it jumps.
        caller.cloudIndex = new bool[] { true, true, true, false, false, false, false, false, false };
        caller.cloudNumber = 2;
    }

    // A hurdle with its nest: shoot the nest and the hurdle comes down early.
    public static void HurdleWithNest(GameObject pattern, float z, GameObject hurdlePrefab)
    {
        GameObject hurdle = Object.Instantiate(hurdlePrefab);
        hurdle.name = hurdlePrefab.name;
        hurdle.transform.SetParent(pattern.transform, false);
        hurdle.transform.localPosition = new Vector3(0f, 0f, z);
        StagePrefabs.Nest(pattern, new Vector3(0f, 3f, z - 20f), hurdle);
    }

    // The enemy slots (see StagePrefabs.Enemies): stage 1: 1 Enemy01, 2 Enemy03, 3 Enemy04,
    // 4 Enemy05 (from behind), 5 Enemy11, 6 Enemy12, 7 Enemy13; stage 2: 1 Enemy14 (behind),
    // 2 Enemy15, 3 Enemy16, 4 Enemy11, 5 Enemy04, 6 Enemy05 (from behind), 7 Enemy12.
    static float Distance(int stageIndex, int enemyIndex)
    {
        bool behind = stageIndex == 1 ? enemyIndex == 4 : (enemyIndex == 1 || enemyIndex == 6);
        return behind ? -8f : 30f;
    }

    public class Set
    {
        public GameObject[] patterns;
        public GameObject[] patternsB;
        public GameObject[] patternsC;
        public GameObject bossCallPattern;
    }

    public static Set Build(int stageIndex, GameObject rock, GameObject hurdle, GameObject cloud, GameObject whale)
    {
        Set set = new Set();
        GameObject p;

        // Phase 1.
        set.patterns = new GameObject[3];
        p = Pattern("Pattern1_A", true);
        Caller(p, 0f, 1, 3, Distance(stageIndex, 1));
        Place(p, rock, new Vector3(6f, 0f, 150f));
        set.patterns[0] = p;
        p = Pattern("Pattern1_B", true);
        Caller(p, 0f, 2, 2, Distance(stageIndex, 2));
        Clouds(p, 200f, false, cloud);
        set.patterns[1] = p;
        p = Pattern("Pattern1_C", true);
        Caller(p, 0f, 5, 3, Distance(stageIndex, 5));
        HurdleWithNest(p, 200f, hurdle);
        set.patterns[2] = p;

        // Phase 2.
        set.patternsB = new GameObject[3];
        p = Pattern("Pattern2_A", true);
        Caller(p, 0f, 3, 2, Distance(stageIndex, 3));
        Place(p, rock, new Vector3(-6f, 0f, 150f));
        set.patternsB[0] = p;
        p = Pattern("Pattern2_B", true);
        Caller(p, 0f, 4, 1, Distance(stageIndex, 4));
        Caller(p, 100f, 6, 2, Distance(stageIndex, 6));
        set.patternsB[1] = p;
        // A rock in the middle lane: move aside or crash.
        p = Pattern("Pattern2_Wall", true);
        Caller(p, 0f, 7, 1, Distance(stageIndex, 7), EnemyCaller.AppearLine.Center);
        Place(p, rock, new Vector3(0f, 0f, 250f));
        set.patternsB[2] = p;

        // Phase 3.
        set.patternsC = new GameObject[3];
        p = Pattern("Pattern3_A", true);
        Caller(p, 0f, 1, 2, Distance(stageIndex, 1));
        Caller(p, 100f, 2, 2, Distance(stageIndex, 2));
        Clouds(p, 200f, true, cloud);
        set.patternsC[0] = p;
        p = Pattern("Pattern3_B", true);
        Caller(p, 0f, 6, 2, Distance(stageIndex, 6));
        Caller(p, 100f, 7, 1, Distance(stageIndex, 7));
        HurdleWithNest(p, 220f, hurdle);
        set.patternsC[1] = p;
        p = Pattern("Pattern3_Whale", true);
        Caller(p, 0f, 5, 2, Distance(stageIndex, 5));
        Place(p, whale, new Vector3(0f, -4f, 200f));
        set.patternsC[2] = p;

        // The boss: called 60 ahead; the boss itself asks for the next pattern when it leaves.
        p = Pattern("Pattern_BossCall", false);
        BossCaller(p, 0f);
        if (stageIndex == 2)
        {
            BossBuilder.BossGround(p, new Vector3(0f, -6f, 60f));
        }
        set.bossCallPattern = p;
        return set;
    }

    public static void BossCaller(GameObject pattern, float z)
    {
        BossCaller caller = SceneKit.Make("BossCaller", pattern, new Vector3(0f, 0f, z)).AddComponent<BossCaller>();
        caller.bossCallZPos = 60f;
        caller.bossCallType = global::BossCaller.BossCallKind.BossFight;
    }
}
