/*
 * Moves an enemy down the z axis, then picks one of two attacks. It makes a ranged Attack if it
 * has spent 2.5 s in Normal, or a melee Chase if it reaches z = 5 first. Entering Chase registers
 * it as behind. Touching the Dragon-tagged object deals attackDamage and kills it. ShootBullet
 * only spawns the bullet at the muzzle; no direction is set here.
 */
using UnityEngine;
using System.Collections;

public class Enemy16 : EnemyBase 
{
    public float accSpeed_MoveDown = 5.0f;
    public Transform shootingTransform;

    public GameObject bullet;

    public float attackDamage = 2.0f;

    /// <summary>
    /// Time spent in the current state; it is reset on every state change and advanced each frame
    /// of MoveUpdate.
    /// </summary>
    private float elapsedStateTime;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Dragon"))
        {
            DragonControl.instance.Damage(attackDamage);
            Dead();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnChangeState(EnemyState newState)
    {
        elapsedStateTime = 0.0f;
        switch (newState)
        {
            case EnemyState.Appear:
                base.OnChangeState(newState);
                break;
            case EnemyState.Attack:
                _anim.SetTrigger("Attack");
                break;
            case EnemyState.Chase:
                _anim.SetTrigger("Attack_Melee");
                AddBehind();
                break;
            default:
                break;
        }
    }

    public void SpeedUp()
    {

    }

    public void ShootBullet()
    {
        GameObject _object = Instantiate(bullet) as GameObject;
        _object.transform.position = shootingTransform.position;
    }

    protected override IEnumerator MoveUpdate()
    {
        while (true)
        {
            Vector3 nextPosition = _transform.position;
            elapsedStateTime += Time.deltaTime;

            switch (_state)
            {
                case EnemyState.Normal:
                    nextPosition.z -= moveSpeed * Time.deltaTime;
                    _transform.position = nextPosition;

                    // Example: with moveSpeed 8 and a start at z = 30, reaching z = 5 would take
                    // 3.125 s, so Attack fires at 2.5 s at z = 10. At moveSpeed 12 the enemy
                    // reaches z = 5 after about 2.08 s and chases.
                    if (elapsedStateTime >= 2.5f)
                    {
                        ChangeState(EnemyState.Attack);
                    }
                    else
                    {
                        if (_transform.position.z < 5.0f)
                        {
                            nextPosition.z = 5.0f;
                            _transform.position = nextPosition;
                            ChangeState(EnemyState.Chase);
                        }
                    }
                    break;
                case EnemyState.Chase:
                    break;
            }

            yield return new WaitForEndOfFrame();
        }
    }
}
