/*
 * Enemy that attacks on its first Normal entry; on later Normal entries it waits 1.25 s, tweens to
 * a random lane and attacks on arrival. While Normal or Attacking it moves along its forward axis.
 * Reaching explodeZPos in Normal switches it to Chase, which plays the explode animation with the
 * first explosion effect; DoExplode then spawns the second effect and deactivates the enemy.
 * OnAnimAttack spawns the attack effect and schedules the Attack_End trigger for the particle
 * system's duration. Dead resets firstAttack and the animator and destroys any attack effect still
 * alive.
 */
using UnityEngine;
using System.Collections;

//s잡기 몹
public class Enemy03 : EnemyBase
{
    public GameObject attackEffect;
    public Transform attackTransform;

    public float explodeZPos;
    public GameObject efx_Explode1;
    public GameObject efx_Explode2;

    [Header("이동 설정")]
    public float sideMoveSpeed = 10;

    /// <summary>
    /// False until the first attack; Dead clears it, so a reused enemy attacks at once again.
    /// </summary>
    private bool firstAttack;

    private GameObject obj_Effect;

    protected override void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            // Normal and Attack return without calling EnemyBase; Appear and Chase fall through to
            // it.
            case EnemyState.Normal:
                //if first encounter Do attack
                if (!firstAttack)
                {
                    DoAttack();
                    firstAttack = true;
                }
                else
                {
                    Invoke("DoSideMove", 1.25f);
                }

                return;
            case EnemyState.Appear:
                break;
            case EnemyState.Attack:
                _anim.SetTrigger("Attack");
                return;
            case EnemyState.Chase:
                _anim.SetTrigger("Explode");

                // The first explosion effect follows the enemy because it is parented to it.
                GameObject newObject = Instantiate(efx_Explode1);
                newObject.transform.position = attackTransform.position;
                newObject.transform.SetParent(_transform);
                break;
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
                    moveVector = Vector3.forward * moveSpeed * Time.deltaTime;
                    _transform.Translate(moveVector);

                    // Crossing explodeZPos cancels any lane tween before switching to Chase.
                    if (_transform.position.z < explodeZPos)
                    {
                        iTween.Stop(gameObject);
                        ChangeState(EnemyState.Chase);
                    }
                    break;
                case EnemyState.Attack:
                    moveVector = Vector3.forward * moveSpeed * Time.deltaTime;
                    _transform.Translate(moveVector);
                    break;
                default:
                    break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    private void DoSideMove()
    {
        // Random.Range with int bounds excludes 3, so each of the three lanes is equally likely.
        switch (Random.Range(0, 3))
        {
            case 0:
                targetLine = CommonValue.CommonPosition.LEFTLINE;
                break;
            case 1:
                targetLine = CommonValue.CommonPosition.CENTERLINE;
                break;
            case 2:
                targetLine = CommonValue.CommonPosition.RIGHTLINE;
                break;
        }

        // Tweens only local x over 1.75 s; iTween calls DoAttack on completion, which starts the
        // next attack.
        iTween.MoveTo(gameObject,
                                iTween.Hash(
                                "x",
                                targetLine.x,
                                "time",
                                1.75f,
                                "easeType",
                                iTween.EaseType.easeOutExpo,
                                "islocal",
                                true,
                                "oncomplete",
                                "DoAttack"
                                ));
    }

    private void DoAttack()
    {        
        ChangeState(EnemyState.Attack);
    }

    private void DoAttackEnd()
    {
        // Skipped when the enemy was deactivated before the delayed Invoke fired.
        if (gameObject.activeSelf)
        {
            _anim.SetTrigger("Attack_End");
        }
    }

    public void DoExplode()
    {
        // The second explosion effect is left unparented, so it outlives the deactivated enemy.
        GameObject newObject = Instantiate(efx_Explode2);
        newObject.transform.position = attackTransform.position;

        gameObject.SetActive(false);
    }

    public void OnAnimAttack()
    {
        obj_Effect = Instantiate(attackEffect);
        obj_Effect.transform.position = attackTransform.position;
        obj_Effect.transform.SetParent(_transform);

        SoundManager.instance.PlaySFX(CommonValue.SFX.Enemy03_Attack);

        // The end of the attack is timed to the effect's ParticleSystem duration; obj_Effect is
        // kept so Dead can remove it early.
        Invoke("DoAttackEnd",obj_Effect.GetComponentInChildren<ParticleSystem>().duration);
    }

    public override void Dead()
    {
        firstAttack = false;
        _anim.SetTrigger("Reset");

        if(obj_Effect != null)
        {
            Destroy(obj_Effect);
        }

        base.Dead();
    }
}
