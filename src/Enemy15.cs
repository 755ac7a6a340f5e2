/*
 * Runs a self-destructing enemy that moves down the z axis while easing x and y toward its appear
 * position. It stops at z = 0.5, then enters Chase with the attack animation and registers as
 * behind. DoAttack is public and not called here; it spawns the explosion effect and deactivates
 * the object, which clears the behind registration through OnDisable.
 */
using UnityEngine;
using System.Collections;

public class Enemy15 : EnemyBase
{
    public float moveUpSpeed = 10.0f;
    public GameObject efx_Explosion;

    protected override void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            case EnemyState.Appear:
                // There is no base call, so no appear tween runs; MoveUpdate moves the enemy
                // straight to Normal.
                _transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
                break;
            case EnemyState.Chase:
                AddBehind();
                _anim.SetTrigger("Attack");
                break;
            case EnemyState.Attack:
                GameObject vObject = Instantiate(efx_Explosion) as GameObject;
                vObject.transform.position = _transform.position;
                // Deactivation happens inside OnChangeState, before ChangeState stores Attack as
                // the state.
                gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    public void DoAttack()
    {
        ChangeState(EnemyState.Attack);
    }

    protected override IEnumerator MoveUpdate()
    {
        while (true)
        {
            switch(_state)
            {
                case EnemyState.Appear:
                    // Called from the coroutine, so it runs after ChangeState has already stored
                    // Appear.
                    ActionReady();
                    break;

                case EnemyState.Normal:
                {
                    Vector3 nextPosition = _transform.position;
                    nextPosition.z -= moveSpeed * Time.deltaTime;
                    nextPosition.y = Mathf.Lerp(_transform.position.y, appearPosition.y, moveUpSpeed * Time.deltaTime);
                    nextPosition.x = Mathf.Lerp(_transform.position.x, appearPosition.x, rotationSpeed * Time.deltaTime);
                    _transform.position = nextPosition;

                    // Clamps any overshoot: a frame that ends at z = 0.3 is set back to 0.5 before
                    // Chase begins. Leaving Normal stops all further movement.
                    if (_transform.position.z < 0.5f)
                    {
                        nextPosition.z = 0.5f;
                        _transform.position = nextPosition;

                        ChangeState(EnemyState.Chase);
                    }
                    break;
                }

                default:
                    break;

            }


            yield return new WaitForEndOfFrame();
        }
    }
}
