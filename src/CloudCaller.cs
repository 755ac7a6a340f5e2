/*
 * At start, places up to cloudNumber clouds by walking the nine CommonPosition slots in random
 * order and using those enabled in cloudIndex; each cloud gets this object's z and parent. While
 * enabled, it checks twice a second and, once z is -5 or lower, reports a passed obstacle and
 * deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class CloudCaller : MonoBehaviour {

    public GameObject cloud;

    public bool movingCloud = false;

    /// <summary>
    /// Needs at least nine entries, one for each slot from 0 to 8.
    /// </summary>
    public bool[] cloudIndex;

    public int cloudNumber = 1;

    // Use this for initialization
    void Start()
    {
        CreateCloud();
    }

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine("CheckProcess");
    }
    IEnumerator CheckProcess()
    {

        while (true)
        {
            if (this.transform.position.z <= -5f)
            {
                Dead();
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    void Dead()
    {
        GamePlayManager.instance.passObstacle();
        gameObject.SetActive(false);
    }

    void CreateCloud()
    {
        if (cloudNumber == 0) return;

        // Gives the values 0 to 8 once each in random order, so the enabled slots that come first
        // in that order are the ones used.
        int[] orderArray = CommonFunction.GetRandomIntArray(9, 9, false);

        int count = 0;

        for (int i = 0; i < 9; i++)
        {
            if (cloudIndex[orderArray[i]] == true)
            {
                GameObject newCloud = (GameObject)Instantiate(cloud);

                Vector3 spawnPosition = this.transform.position;

				spawnPosition = CommonValue.CommonPosition.GetPoint(orderArray[i]);
                spawnPosition.z = this.transform.position.z;

                newCloud.transform.position = spawnPosition;
                newCloud.transform.SetParent(this.transform.parent);


                newCloud.GetComponentInChildren<FrozenCloud>().SetMoving(movingCloud);
                count += 1;

                // Example: cloudNumber 2 with five enabled slots places two clouds; with only one
                // enabled slot, just one cloud is placed.
                if (count >= cloudNumber)
                {
                    break;
                }
            }
        }
    }
}
