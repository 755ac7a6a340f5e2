/*
 * Makes the stage's patterns one after another: each new pattern is placed ahead of the dragon
 * and moves toward it like the rest of the world. GamePlayManager.currentPhase chooses the
 * pattern set (1: patterns, 2: patternsB, 3: patternsC), and every bossCallInterval-th pattern is
 * the boss pattern that calls the boss.
 */
using UnityEngine;

public class StageManager : MonoBehaviour
{
    public static StageManager instance;

    public GameObject[] patterns;
    public GameObject[] patternsB;
    public GameObject[] patternsC;
    public GameObject bossCallPattern;
    public int bossCallInterval = 5;
    public float patternZPos = 200f;

    private int currentIndex = 0;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void createNextPattern()
    {
        currentIndex++;

        GameObject pattern;
        if (bossCallPattern != null && currentIndex % bossCallInterval == 0)
        {
            pattern = bossCallPattern;
        }
        else
        {
            GameObject[] phasePatterns = GetPatterns(GamePlayManager.instance.currentPhase);
            pattern = phasePatterns[Random.Range(0, phasePatterns.Length)];
        }

        GameObject obj_Pattern = Instantiate(pattern) as GameObject;
        obj_Pattern.transform.position = new Vector3(0f, 0f, patternZPos);
    }

    GameObject[] GetPatterns(int phase)
    {
        switch (phase)
        {
            case 1:
                return patterns;
            case 2:
                return patternsB;
            default:
                return patternsC;
        }
    }

    /// <summary>
    /// How far the run has come: the number of patterns made so far.
    /// </summary>
    public int GetCurrentIndex()
    {
        return currentIndex;
    }
}
