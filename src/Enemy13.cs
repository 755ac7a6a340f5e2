/*
 * Controls a large enemy that snaps to its appear position, creeps down the z axis and spawns
 * three tentacle children with random delays, one per lane in random order. isSpawnEnd blocks Dead
 * until all three exist. Dead kills the tentacles one by one, and the end of the death animation
 * calls OnAnimEnd_Dead to deactivate the object. The collider and ZoneObject are switched on in
 * Appear and off in Dead, and contact with the Dragon-tagged object deals attackDamage only while
 * the enemy is not dead.
 */
using UnityEngine;
using System.Collections;

// 수라
public class Enemy13 : EnemyBase
{
    /// <summary>
    /// False from Appear until SpawnTentacles finishes its last wait; Dead does nothing while it is
    /// false.
    /// </summary>
    private bool isSpawnEnd = false;

    public float attackDamage = 3.5f;

    public GameObject tentacle;
    /// <summary>
    /// Filled by SpawnTentacles. TentacleDeadProcess only runs after isSpawnEnd is set, so the
    /// array exists by then.
    /// </summary>
    private GameObject[] obj_Tentacles = null;

    protected override void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            case EnemyState.Appear:
                isSpawnEnd = false;
                GetComponent<Collider>().enabled = true;
                GetComponent<ZoneObject>().enabled = true;
                // There is no base call here, so there is no appear tween; MoveUpdate places the
                // body directly.
                _transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
                break;
            case EnemyState.Normal:
                StartCoroutine(SpawnTentacles());
                break;
            case EnemyState.Dead:
                GetComponent<Collider>().enabled = false;
                GetComponent<ZoneObject>().enabled = false;
                break;
            default:
                break;
        }
    }

    private IEnumerator SpawnTentacles()
    {
        // Dead stays blocked until this coroutine ends: 1 s here plus three waits of 0.5–1 s each,
        // so 2.5 to 4 s after entering Normal.
        yield return new WaitForSeconds(1.0f);

        obj_Tentacles = new GameObject[3];

        int[] spawnOrder = CommonFunction.GetRandomIntArray(3, 3, false);
        int[] patternIndexOrder = CommonFunction.GetRandomIntArray(3, 5, false);

        for (int i=0; i<3; i++)
        {
            obj_Tentacles[i] = Instantiate(tentacle) as GameObject;
            obj_Tentacles[i].transform.position = _transform.position;

            Vector3 thePosition = obj_Tentacles[i].transform.position;
            // Each tentacle starts 10 to 30 units lower in z than the body.
            thePosition.z -= Random.Range(10.0f, 30.0f);

            // Only the values 0, 1 and 2 pick a lane; any other value leaves the tentacle at the
            // body's x with no SetLine call.
            switch (spawnOrder[i])
            {
                case 0:
                    thePosition.x = CommonValue.CommonPosition.LEFTLINE.x;
                    obj_Tentacles[i].GetComponent<Enemy13_Tentacle>().SetLine(CommonValue.CommonPosition.LEFTLINE, gameObject, patternIndexOrder[i]);
                    break;
                case 1:
                    thePosition.x = CommonValue.CommonPosition.CENTERLINE.x;
                    obj_Tentacles[i].GetComponent<Enemy13_Tentacle>().SetLine(CommonValue.CommonPosition.CENTERLINE, gameObject, patternIndexOrder[i]);
                    break;
                case 2:
                    thePosition.x = CommonValue.CommonPosition.RIGHTLINE.x;
                    obj_Tentacles[i].GetComponent<Enemy13_Tentacle>().SetLine(CommonValue.CommonPosition.RIGHTLINE, gameObject, patternIndexOrder[i]);
                    break;
            }

            obj_Tentacles[i].transform.position = thePosition;
            // Parenting after positioning keeps the world position and lets the tentacle ride
            // along with the body's z motion.
            obj_Tentacles[i].transform.SetParent(_transform);

            yield return new WaitForSeconds(Random.Range(0.5f, 1.0f));
        }

        isSpawnEnd = true;
    }

    protected override IEnumerator MoveUpdate()
    {
        while (true)
        {
            Vector3 nextPosition = _transform.position;
            switch (_state)
            {
                case EnemyState.Appear:
                    // 출현 위치로 세팅, 액션 준비단계
                    _transform.position = appearPosition;
                    ActionReady();
                    break;

                case EnemyState.Normal:
                // The Dead state keeps moving, so the body scrolls away while the death animation
                // plays.
                case EnemyState.Dead:
                    {
                        nextPosition.z -= moveSpeed * Time.deltaTime;

                        _transform.position = nextPosition;
                        if (_transform.position.z <= -5.0f)
                        {
                            gameObject.SetActive(false);
                        }
                    }
                    break;

                default:
                    break;

            }


            yield return new WaitForEndOfFrame();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Dragon"))
        {
            if (_state != EnemyState.Dead)
            {
                DragonControl.instance.Damage(attackDamage);
            }
        }
    }

    public override void Dead()
    {
        // Kills are refused while the enemy is appearing, after it has died, or before all
        // tentacles have spawned.
        if (_state == EnemyState.Dead || _state == EnemyState.Appear || isSpawnEnd == false)
        {
            return;
        }

        ChangeState(EnemyState.Dead);

        StartCoroutine(TentacleDeadProcess());

        _transform.SetParent(null);
        if (deadEffect != null)
        {
            GameObject vEffect = Instantiate(deadEffect) as GameObject;
            vEffect.transform.position = _transform.position;
        }
        _transform.SetParent(GameObject.FindGameObjectWithTag("EnemyPool").transform);

        // Unlike EnemyBase.Dead, no coin is dropped and the object stays active until
        // OnAnimEnd_Dead; the behind registration is cleared later through OnDisable.
        GiveScore(havingScore, currentMultiPlier <= 0.01f ? 0.01f : currentMultiPlier);
        GiveEXP();
        DragonControl.instance.AddSP(havingSP);
        GamePlayManager.instance.addEnemyKillCount();

        SoundManager.instance.PlaySFX(CommonValue.SFX.Enemy_CommonDead);

        _anim.SetTrigger("Dead");
    }

    public void OnAnimEnd_Dead()
    {
        gameObject.SetActive(false);
    }

    private IEnumerator TentacleDeadProcess()
    {
        for(int i=0; i<3; i++)
        {
            // Unity's overloaded null check also catches tentacles that were already destroyed,
            // such as those that removed themselves past z = -5.
            if (obj_Tentacles[i] != null && obj_Tentacles[i].GetComponent<Enemy13_Tentacle>() != null)
            {
                obj_Tentacles[i].GetComponent<Enemy13_Tentacle>().Dead();
            }

            // Tentacles die 0.15 s apart, in spawn order.
            yield return new WaitForSeconds(0.15f);
        }
    }
}
