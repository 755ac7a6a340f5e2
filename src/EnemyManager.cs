/*
 * Pre-creates inactive enemies in three sets of pools, one per difficulty, and hands them out on
 * request. Awake makes, for each prefab slot, as many copies as its count array says, names them
 * with a suffix and parks them under a new object tagged EnemyPool. GetEnemyFromPool chooses the
 * pool set by difficulty, activates the first inactive copy for the given prefab index at the
 * spawn position, and moves it under the object tagged EnemyContainer. An enemy returns to its
 * pool when it is deactivated; nothing here takes it back.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public static EnemyManager instance;
    /// <summary>
    /// Prefabs for difficulty 1; enemiesB and enemiesC hold the prefabs for difficulties 2 and 3 at
    /// the same indices.
    /// </summary>
    public GameObject[] enemies;
    public GameObject[] enemiesB;
    public GameObject[] enemiesC;
    /// <summary>
    /// How many copies to pre-create for each prefab, matched by index to enemies; the B and C
    /// count arrays match enemiesB and enemiesC the same way.
    /// </summary>
    public int[] numberOfEnemies;
    public int[] numberOfEnemiesB;
    public int[] numberOfEnemiesC;
    GameObject[][] enemyPool;
    GameObject[][] enemyPoolB;
    GameObject[][] enemyPoolC;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        enemyPool = new GameObject[enemies.Length][];
        enemyPoolB = new GameObject[enemiesB.Length][];
        enemyPoolC = new GameObject[enemiesC.Length][];
        GameObject _enemyRootObject = new GameObject("EnemyPool");
        // The creation loops find this root through its tag, so the tag must exist in the
        // project's tag list.
        _enemyRootObject.tag = "EnemyPool";
        // All three loops use enemies.Length as the slot count, so the B and C prefab and count
        // arrays need at least that many entries.
        for (int i = 0; i < enemies.Length; i++)
        {
            enemyPool[i] = new GameObject[numberOfEnemies[i]];
            enemyPoolB[i] = new GameObject[numberOfEnemiesB[i]];
            enemyPoolC[i] = new GameObject[numberOfEnemiesC[i]];
        }
        for (int i = 0; i < enemies.Length; i++)
        {
            for (int j = 0; j < numberOfEnemies[i]; j++)
            {
                enemyPool[i][j] = (GameObject)Instantiate(enemies[i]);
                // Adds the copy number to the name; for example, the third copy of a prefab named
                // Bat becomes "Bat(Clone)_2".
                enemyPool[i][j].name = enemyPool[i][j].name + "_" + j;
                enemyPool[i][j].transform.SetParent(GameObject.FindGameObjectWithTag("EnemyPool").transform);
                // Copies start inactive so that GetEnemyFromPool treats them as free.
                enemyPool[i][j].SetActive(false);
            }
        }
        for (int i = 0; i < enemies.Length; i++)
        {
            for (int j = 0; j < numberOfEnemiesB[i]; j++)
            {
                enemyPoolB[i][j] = (GameObject)Instantiate(enemiesB[i]);
                enemyPoolB[i][j].name = enemyPoolB[i][j].name + "_" + j;
                enemyPoolB[i][j].transform.SetParent(GameObject.FindGameObjectWithTag("EnemyPool").transform);
                enemyPoolB[i][j].SetActive(false);
            }
        }
        for (int i = 0; i < enemies.Length; i++)
        {
            for (int j = 0; j < numberOfEnemiesC[i]; j++)
            {
                enemyPoolC[i][j] = (GameObject)Instantiate(enemiesC[i]);
                enemyPoolC[i][j].name = enemyPoolC[i][j].name + "_" + j;
                enemyPoolC[i][j].transform.SetParent(GameObject.FindGameObjectWithTag("EnemyPool").transform);
                enemyPoolC[i][j].SetActive(false);
            }
        }
    }

    public GameObject GetEnemyFromPool(int index, int diff, Vector3 spawnPosition)
    {
        // Difficulty 1 uses enemyPool and difficulty 2 uses enemyPoolB; 3 and any other value use
        // enemyPoolC, so diff 5 with index 0 searches enemyPoolC[0].
        switch (diff)
        {
            case 1:
                for (int i = 0; i < enemyPool[index].Length; i++)
                {
                    // Takes the first copy that is itself inactive. The position is set before
                    // activation, so the copy's OnEnable already sees the spawn point.
                    if (!enemyPool[index][i].activeSelf)
                    {
                        enemyPool[index][i].transform.position = spawnPosition;
                        enemyPool[index][i].SetActive(true);
                        // Reparenting needs an object tagged EnemyContainer to exist in the scene.
                        enemyPool[index][i].transform.SetParent(GameObject.FindGameObjectWithTag("EnemyContainer").transform);
                        return enemyPool[index][i];
                    }
                }
                break;
            case 2:
                for (int i = 0; i < enemyPoolB[index].Length; i++)
                {
                    if (!enemyPoolB[index][i].activeSelf)
                    {
                        enemyPoolB[index][i].transform.position = spawnPosition;
                        enemyPoolB[index][i].SetActive(true);
                        enemyPoolB[index][i].transform.SetParent(GameObject.FindGameObjectWithTag("EnemyContainer").transform);
                        return enemyPoolB[index][i];
                    }
                }
                break;
            case 3:
            default:
                for (int i = 0; i < enemyPoolC[index].Length; i++)
                {
                    if (!enemyPoolC[index][i].activeSelf)
                    {
                        enemyPoolC[index][i].transform.position = spawnPosition;
                        enemyPoolC[index][i].SetActive(true);
                        enemyPoolC[index][i].transform.SetParent(GameObject.FindGameObjectWithTag("EnemyContainer").transform);
                        return enemyPoolC[index][i];
                    }
                }
                break;
        }
        // Reached when every copy in the chosen slot is active or the slot has no copies; the
        // caller then gets null.
        Debug.LogError("EnemyPool is empty or not enough");
        return null;
    }
}
