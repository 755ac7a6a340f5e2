/*
 * Builds fixed pools of bullets and sub-bullets in Awake and fires them from coroutines.
 * ShotProcess sends one main bullet every shotDelay seconds while the dragon is Normal, aimed at
 * the nearest object reported by rangeZoneControl. SubShotProcess fires periodic bursts of
 * sub-bullets, and DragonSkillProcess fires one sub-bullet per dragonSkillShotDelay while
 * EnableDragonSkillShot has it switched on. Upgrade levels read from ObscuredPrefs choose the
 * bullet prefab, the burst size and the burst delay. Pool lookups scan for the first inactive
 * object, and they log an error and return null when every entry is active.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Collections;

public class DragonShot : MonoBehaviour
{
    public Transform shootingTrasform;
    public Vector3 randomShootingPosition;

    public ZoneControl_Range rangeZoneControl;
    public GameObject homingZoneUI;
    public GameObject[] bullets;
    public GameObject subBullets;

    private GameObject[] bulletPool;
    private GameObject[] subBulletPool;

    public float shotDelay = 0.1f;
    public bool enableShot = true;
    
    /// <summary>
    /// Fixed pool capacities; the pools never grow.
    /// </summary>
    private int bulletPoolSize = 100;
    private int subBulletSize = 50;

    int bulletLevel;
    int subBulletLevel;

    /// <summary>
    /// Number of sub-bullets per burst, derived from subBulletLevel in Awake.
    /// </summary>
    int subBulletNumber = 0;

    bool isDragonSkillPlaying;
    float dragonSkillShotDelay = 1;
    /// <summary>
    /// Created once in Awake, so EnableDragonSkillShot always stops and starts the same enumerator,
    /// and a restart resumes its loop instead of beginning again.
    /// </summary>
    private IEnumerator dragonSkillEnumerator;

    float subShotDelay = 100f;


    private void Awake()
    {   
        dragonSkillEnumerator = DragonSkillProcess();

        dragonSkillShotDelay = CommonValue.BalanceTable.dragon01SkillShotDelay;

        // The delay table is indexed by the sub-attack level, so level 0 reads the first entry.
        subShotDelay = CommonValue.BalanceTable.dragon01SubBulletShotDelay[ObscuredPrefs.GetInt("Dragon01SUBATTLevel", 0)];

        // The sub-bullet pool is built before the enableShot check, so skill shots have bullets
        // even when normal shooting is disabled.
        subBulletPool = new GameObject[subBulletSize];
        for (int i = 0; i < subBulletSize; i++)
        {
            subBulletPool[i] = Instantiate<GameObject>(subBullets);
            subBulletPool[i].name = "SubBullet" + i;
            subBulletPool[i].SetActive(false);

            // Each pooled object is parented under the BulletContainer-tagged object when one
            // exists; otherwise it stays at the scene root.
            GameObject bulletContainer = GameObject.FindGameObjectWithTag("BulletContainer");
            if (bulletContainer != null)
            {
                subBulletPool[i].transform.SetParent(bulletContainer.transform);
            }
        }


        //Bullet Setting
        bulletLevel = ObscuredPrefs.GetInt("Dragon01ATTLevel", 1);
        subBulletLevel = ObscuredPrefs.GetInt("Dragon01SUBATTLevel", 0);

        subBulletNumber = 0;
        // Level mapping: 0 gives no sub-bullets, 1 or 2 give one per burst, and 3 or above give
        // two.
        if (subBulletLevel >= 3)
            subBulletNumber = 2;
        else if (subBulletLevel >= 1)
            subBulletNumber = 1;

        if( !enableShot )
        {
            return;
        }

        bulletPool = new GameObject[bulletPoolSize];

        for(int i = 0 ; i < bulletPoolSize ; i++)
        {
            // The attack level is 1-based: level 1 uses bullets[0], so bullets must hold at least
            // bulletLevel entries.
            bulletPool[i] = Instantiate<GameObject>(bullets[bulletLevel - 1]);
            bulletPool[i].name = "Bullet_" + i;
            bulletPool[i].SetActive(false);

            GameObject bulletContainer = GameObject.FindGameObjectWithTag("BulletContainer");
            if(bulletContainer != null)
            {
                bulletPool[i].transform.SetParent(bulletContainer.transform);
            }            
        }        
        
        // Main shooting starts only when enableShot is true; the burst coroutine also needs a
        // sub-attack level of at least 1.
        StartCoroutine("ShotProcess");

        if(subBulletLevel >= 1)
        {
            StartCoroutine("SubShotProcess");
        }
    }

    public void SetEnableUI(bool bActive)
    {
        homingZoneUI.SetActive(bActive);
    }

    /// <summary>
    /// Turning on restarts the skill coroutine; turning off stops it and clears the flag read by
    /// IsDragonSkillPlaying.
    /// </summary>
    public void EnableDragonSkillShot(bool bActive)
    {
        if(bActive)
        {
            isDragonSkillPlaying = true;
            StopCoroutine(dragonSkillEnumerator);
            StartCoroutine(dragonSkillEnumerator);
        }
        else
        {
            isDragonSkillPlaying = false;
            StopCoroutine(dragonSkillEnumerator);
        }
        
    }

    public bool IsDragonSkillPlaying()
    {
        return isDragonSkillPlaying;
    }
    
    
    IEnumerator DragonSkillProcess()
    {
        yield return null;

        while(true)
        {
            GameObject obj_SubBullet = GetSubBulletFromPool();
            obj_SubBullet.transform.position = transform.position;
            obj_SubBullet.SetActive(true);

            yield return new WaitForSeconds(dragonSkillShotDelay);
        }
    }
    
    IEnumerator SubShotProcess()
    {
        yield return null;

        while (true)
        {
            // Each cycle waits subShotDelay first, then fires its burst 0.2 s apart, so with a
            // delay of 2 and two sub-bullets a cycle takes about 2.4 s.
            yield return new WaitForSeconds(subShotDelay);

            // Cycles outside Normal fire nothing but still consume the wait.
            if (DragonControl.instance.State == DragonControl.DragonState.Normal)
            {
                for(int i=0;i<subBulletNumber;i++)
                {
                    GameObject obj_SubBullet = GetSubBulletFromPool();
                    obj_SubBullet.transform.position = transform.position;
                    obj_SubBullet.SetActive(true);

                    yield return new WaitForSeconds(0.2f);
                }
            }
        }
    }


    IEnumerator ShotProcess()
    {
        yield return null;

        while (true)
        {
            if (DragonControl.instance.State == DragonControl.DragonState.Normal)
            {

                GameObject obj_Bullet = GetBulletFromPool();

                //Shooting Position Randomize
                Vector3 theRandomPosition = new Vector3(
                    Random.Range(-randomShootingPosition.x, randomShootingPosition.x),
                    Random.Range(-randomShootingPosition.y, randomShootingPosition.y),
                    Random.Range(-randomShootingPosition.z, randomShootingPosition.z)
                    );

                // The spawn point is jittered on each axis by up to ±randomShootingPosition.
                obj_Bullet.transform.position = shootingTrasform.position + theRandomPosition;

                // Bullets fly straight forward unless a near object is found; in that case the
                // direction is the unnormalized offset to it.
                Vector3 theDirection = Vector3.forward;

                GameObject nearObject = rangeZoneControl.FindNearObject(shootingTrasform.position);

                if (nearObject != null)
                {
                    // The homing marker sits 2.5 units in front of the target along -z, or returns
                    // to local (0,0,10) when nothing is in range.
                    homingZoneUI.transform.position = new Vector3(nearObject.transform.position.x, nearObject.transform.position.y, nearObject.transform.position.z - 2.5f);
                    theDirection = nearObject.transform.position - shootingTrasform.position;
                }
                else
                {
                    homingZoneUI.transform.localPosition = new Vector3(0, 0, 10);
                }

                obj_Bullet.GetComponent<Bullet>().SetDirection(theDirection);

                obj_Bullet.SetActive(true);
            }            

            yield return new WaitForSeconds(shotDelay);
        }
    }
    
    /// <summary>
    /// A linear scan returns the first inactive bullet, so any bullet deactivated elsewhere becomes
    /// reusable.
    /// </summary>
    GameObject GetBulletFromPool()
    {
        for(int i = 0 ; i < bulletPoolSize ; i ++)
        {
            if (!bulletPool[i].activeSelf)
            {
                return bulletPool[i];
            }
        }

        Debug.LogError("BulletPool Size Overflow : " + bulletPoolSize);

        return null;
    }
    GameObject GetSubBulletFromPool()
    {
        for (int i = 0; i < subBulletSize; i++)
        {
            if (!subBulletPool[i].activeSelf)
            {
                return subBulletPool[i];
            }
        }

        Debug.LogError("SubBulletPool Size Overflow : " + subBulletSize);

        return null;
    }
}
