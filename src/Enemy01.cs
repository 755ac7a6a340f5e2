/*
 * Enemy that advances along its forward axis, homes in on the target, and damages the dragon on
 * contact or while grabbing it. OnChangeState handles Normal, Attack, Chase and Grab itself and
 * returns, handing Appear and any other state to EnemyBase. MoveUpdate runs every frame. In Normal
 * it moves forward and returns itself to the EnemyPool once z falls below changeZPos. In Chase it
 * tweens toward the target at the changeZPos depth until it is close enough to switch to Attack.
 */
using UnityEngine;
using System.Collections;

//s잡기 몹
public class Enemy01 : EnemyBase
{
    [Header("몬스터 기본 정보")]    
    public float changeZPos;
    public Transform attackTransform;

    public float appearSpeed = 100;
    public float descApeearSpeed = 1.0f;

    //wait
    public float normalSpeed = 3.0f;

    //chase
    public float chaseSpeed = 3.0f;

    //Grab
    public float grabDamage = 1;

    protected override void Awake()
    {
        base.Awake();        
    }

    protected override void OnEnable()
    {
        base.OnEnable();        
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Also ends GrabProcess, the only source of repeated damage.
        StopAllCoroutines();
    }
    
	/// <summary>
	/// Moves the enemy into Chase, which sets moveSpeed to chaseSpeed.
	/// </summary>
	public void TurnEnd()
    {
        ChangeState(EnemyState.Chase);
    }

    /// <summary>
    /// Any contact with the Dragon-tagged object deals the full grabDamage and kills this enemy.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Dragon"))
        {
            DragonControl.instance.Damage(grabDamage);
            Dead();
        }
    }

    protected override void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            case EnemyState.Normal:

                return;
            case EnemyState.Appear:
                break;
            case EnemyState.Attack:
                _transform.LookAt(targetTransform);
                _anim.SetTrigger("Attack");
                return;
            case EnemyState.Chase:
                moveSpeed = chaseSpeed;
                return;
            case EnemyState.Grab:
                // Grab parents the enemy to the target so it travels with it, then starts the
                // periodic damage.
                _transform.SetParent(targetTransform);
                _anim.SetTrigger("Grab");
                StartCoroutine("GrabProcess");
                return;
            default:
                break;
        }

        base.OnChangeState(newState);
    }

    protected override IEnumerator MoveUpdate()
    {
        while (true)
        {
            switch (_state)
            {
                case EnemyState.Normal:

                    moveVector = new Vector3(0, 0, moveSpeed * Time.deltaTime);
                    _transform.Translate(moveVector);

                    // Once past changeZPos in Normal, the enemy is deactivated and moved under the
                    // EnemyPool-tagged object rather than destroyed.
                    if(_transform.position.z < changeZPos)
                    {
                        _transform.SetParent(GameObject.FindGameObjectWithTag("EnemyPool").transform);
                        gameObject.SetActive(false);
                    }

                    break;
                case EnemyState.Chase:

                    // The aim point is 0.5 above the target with z pinned to changeZPos. The
                    // iTween speed is moveSpeed × 0.1, which is 0.3 at the default chaseSpeed of
                    // 3.
                    Vector3 theTargetPosition = targetTransform.position;
                    theTargetPosition.y += 0.5f;
                    theTargetPosition.z = changeZPos;

                    iTween.MoveTo(gameObject,
                                    iTween.Hash(
                                    "position",
                                    theTargetPosition,
                                    "speed",
                                    moveSpeed * 0.1f,
                                    "islocal",
                                    true,
                                    "looktarget",
                                    new Vector3(_transform.position.x, _transform.position.y, _transform.position.z + 10)
                                    ));

                    // The Vector2 conversion drops z, so only an x/y separation under 0.8 counts
                    // as in reach.
                    if (Vector2.Distance(_transform.position, targetTransform.position) < 0.8f)
                    {
                        iTween.Stop(gameObject);
                        ChangeState(EnemyState.Attack);                        
                    }
                    break;
                case EnemyState.Attack:
                    break;
                default:
                    break;
            }            

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Hits only if the attack point is within 0.5 of the target; it then deals grabDamage and
    /// dies.
    /// </summary>
    public void CheckAttack()
    {
        if( Vector3.Distance(attackTransform.position, targetTransform.position) < 0.5f)
        {
            DragonControl.instance.Damage(grabDamage);
            Dead();
        }
    }

    IEnumerator GrabProcess()
    {
        yield return null;

        // Every 0.5 s deals half of grabDamage until the coroutines are stopped; at the default
        // grabDamage of 1 that is 0.5 per tick, or 1 per second.
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            DragonControl.instance.Damage(grabDamage * 0.5f);
        }
    }
}
