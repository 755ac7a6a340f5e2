/*
 * Pre-creates inactive fragment and gem objects in Awake and hands them out by activating the
 * first inactive one; an object becomes free again once it is deactivated. Fragments use random
 * prefabs and go under an "ObjectContainer" tagged object when one exists. Gems come in three
 * tiers of 50, 30 and 10 under a new "GemPool" object. When every slot of a pool is active, the
 * getters log an error and return null, so callers must handle null.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public static ObjectPool instance;

    public GameObject[] fragment;

    private GameObject[] randomFragmentPool;
    private GameObject[] gem01Pool;
    private GameObject[] gem02Pool;
    private GameObject[] gem03Pool;

    private int fragmentPoolSize = 100;

    private int gem01PoolSize = 50;
    private int gem02PoolSize = 30;
    private int gem03PoolSize = 10;

    public GameObject gem01;
    public GameObject gem02;
    public GameObject gem03;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        MakeFragmentPool();
        MakeGemPool();
    }

    private void MakeFragmentPool()
    {
        // With no fragment prefabs, the fragment pool array is not created.
        if (fragment.Length == 0)
            return;

        randomFragmentPool = new GameObject[fragmentPoolSize];
        for (int i = 0; i < fragmentPoolSize; i++)
        {
            // Each slot gets a random prefab once, so the mix of fragment types is fixed at
            // startup.
            randomFragmentPool[i] = Instantiate(fragment[Random.Range(0, fragment.Length)]) as GameObject;
            randomFragmentPool[i].name = "Fragment" + i;
            randomFragmentPool[i].SetActive(false);

            GameObject container = GameObject.FindGameObjectWithTag("ObjectContainer");
            if (container != null)
                randomFragmentPool[i].transform.SetParent(container.transform);
        }
    }

    private void MakeGemPool()
    {
        GameObject containerGem = new GameObject("GemPool");

        gem01Pool = new GameObject[gem01PoolSize];
        gem02Pool = new GameObject[gem02PoolSize];
        gem03Pool = new GameObject[gem03PoolSize];

        for (int i = 0; i < gem01PoolSize; i++)
        {
            gem01Pool[i] = Instantiate(gem01) as GameObject;
            gem01Pool[i].name = "Gem01_" + i;
            gem01Pool[i].SetActive(false);
            gem01Pool[i].transform.SetParent(containerGem.transform);
        }

        for (int i = 0; i < gem02PoolSize; i++)
        {
            gem02Pool[i] = Instantiate(gem02) as GameObject;
            gem02Pool[i].name = "Gem02_" + i;
            gem02Pool[i].SetActive(false);
            gem02Pool[i].transform.SetParent(containerGem.transform);
        }

        for (int i = 0; i < gem03PoolSize; i++)
        {
            gem03Pool[i] = Instantiate(gem03) as GameObject;
            gem03Pool[i].name = "Gem03_" + i;
            gem03Pool[i].SetActive(false);
            gem03Pool[i].transform.SetParent(containerGem.transform);
        }
    }

    public GameObject GetRandomFragmentFromPool()
    {
        // The linear scan from index 0 means lower slots are reused first.
        for (int i = 0; i < fragmentPoolSize; i++)
        {
            if (randomFragmentPool[i].activeSelf == false)
            {
                randomFragmentPool[i].SetActive(true);
                return randomFragmentPool[i];
            }
        }

        Debug.LogError("FragmentPool Size Overflow : " + fragmentPoolSize);
        return null;
    }

    public GameObject GetGem(int index)
    {
        GameObject[] targetGemPool;
        // Indices 1 to 3 select a tier, and any other value falls back to gem01; for example
        // GetGem(0) or GetGem(4) returns a gem01.
        switch (index)
        {
            case 1:
                targetGemPool = gem01Pool;
                break;

            case 2:
                targetGemPool = gem02Pool;
                break;

            case 3:
                targetGemPool = gem03Pool;
                break;

            default:
                targetGemPool = gem01Pool;
                break;
        }

        for (int i = 0; i < targetGemPool.Length; i++)
        {
            if (targetGemPool[i].activeSelf == false)
            {
                targetGemPool[i].SetActive(true);
                return targetGemPool[i];
            }
        }

        Debug.LogError("GemPool Size Overflow : Gem" + index);
        return null;
    }
}
