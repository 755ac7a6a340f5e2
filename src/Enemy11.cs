/*
 * Moves an enemy down the z axis toward the player while easing its x and y back to its appear
 * position. It switches to an attack animation once it passes z = 5 and deactivates itself past z
 * = -5. Touching the Dragon-tagged object deals attackDamage on each trigger entry without killing
 * this enemy.
 */
using UnityEngine;
using System.Collections;

// 꽃게
public class Enemy11 : EnemyBase
{
    public float moveUpSpeed = 10.0f;
    public float attackDamage = 3.0f;

    private void Start()
    {
    }

    protected override void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            case EnemyState.Appear:
                _transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
                // Invoke with zero delay defers ActionReady. A direct call would set Normal before
                // ChangeState stores Appear, leaving the state stuck at Appear.
                Invoke("ActionReady", 0f);
                break;
            case EnemyState.Attack:        
                _anim.SetTrigger("Attack");
                break;
            // Unhandled states do not reach the base, so this enemy never runs the base appear
            // tween.
            default:
                break;
        }
    }

    protected override IEnumerator MoveUpdate()
    {
        while (true)
        {
            Vector3 nextPosition = _transform.position;
            switch (_state)
            {
                case EnemyState.Normal:
                    {
                        nextPosition.z -= moveSpeed * Time.deltaTime;
                        // rotationSpeed doubles here as the x lerp rate. With moveUpSpeed 10 at 60
                        // fps, y closes a sixth of its gap to appearPosition.y each frame.
                        nextPosition.y = Mathf.Lerp(_transform.position.y, appearPosition.y, moveUpSpeed * Time.deltaTime);
                        nextPosition.x = Mathf.Lerp(_transform.position.x, appearPosition.x, rotationSpeed * Time.deltaTime);
                        _transform.position = nextPosition;

                        // This check runs only in Normal, so the attack triggers once; after that
                        // the default branch keeps the same motion.
                        if (_transform.position.z <= 5.0f)
                        {
                            ChangeState(EnemyState.Attack);
                        }
                    }
                    break;

                default:
                    {
                        nextPosition.z -= moveSpeed * Time.deltaTime;
                        nextPosition.y = Mathf.Lerp(_transform.position.y, appearPosition.y, moveUpSpeed * Time.deltaTime);
                        nextPosition.x = Mathf.Lerp(_transform.position.x, appearPosition.x, rotationSpeed * Time.deltaTime);
                        _transform.position = nextPosition;
                    }
                    break;
            }

            // Applies in every state, including Attack.
            if (_transform.position.z <= -5.0f)
            {
                gameObject.SetActive(false);
            }
            yield return new WaitForEndOfFrame();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Dragon"))
        {
            DragonControl.instance.Damage(attackDamage);
        }
    }
}
