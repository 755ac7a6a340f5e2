/*
 * Loops an enemy through a cycle. On entering Normal it registers as behind, waits one second,
 * tweens to a random nearby local position and then attacks. When the attack animation ends,
 * OnAnimEnd_Attack returns it to Normal and the cycle repeats. During the attack MoveUpdate feeds
 * the direction to the target into the animator until ShootInk fires, and finishAttackAnimEvent
 * limits ShootInk to one bullet per attack.
 */
using UnityEngine;
using System.Collections;

public class Enemy14 : EnemyBase
{
    public GameObject bullet;
    public Transform shootingTransform;

    public AudioClip sfx_Shoot;

    /// <summary>
    /// Cleared on entering Attack and set by the first ShootInk; while it is false, MoveUpdate
    /// keeps updating the aim.
    /// </summary>
    bool finishAttackAnimEvent = false;

    protected override void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            case EnemyState.Appear:
                base.OnChangeState(newState);
                // Runs after the base sets up its tween and replaces the 180° yaw that the base
                // applies with zero rotation.
                _transform.eulerAngles = Vector3.zero;
                break;
            case EnemyState.Normal:
                // AddBehind runs on every return to Normal but registers only once.
                AddBehind();
                Invoke("DoSideMove", 1.0f);
                break;
            case EnemyState.Attack:
                finishAttackAnimEvent = false;
                _anim.SetTrigger("Attack");
                break;
        }
    }

    private void DoSideMove()
    {
        Vector3 vTargetPosition = targetTransform.position;
        // All three axes are overwritten, so the target only supplies the starting Vector3. The
        // destination is x in [-5.5, 5.5], y in [-4.5, 4.5] and z in [-1, 0.2], in local space.
        vTargetPosition.x = Random.Range(-5.5f, 5.5f);
        vTargetPosition.y = Random.Range(-4.5f, 4.5f);
        vTargetPosition.z = Random.Range(-1.0f, 0.2f);

        iTween.MoveTo(gameObject, iTween.Hash("position"
                                                , vTargetPosition
                                                , "time"
                                                , 1.75f
                                                , "easeType"
                                                , iTween.EaseType.easeOutExpo
                                                , "islocal"
                                                , true
                                                ,"oncomplete"
                                                ,"DoAttack"));

    }

    private void DoAttack()
    {
        ChangeState(EnemyState.Attack);
    }

    public void ShootInk()
    {
        if (finishAttackAnimEvent)
        {
            return;
        }

        GameObject _object = Instantiate(bullet) as GameObject;
        _object.transform.position = shootingTransform.position;

        Vector3 vTargetPosition = targetTransform.position;
        // The direction is measured from the enemy root, not from the muzzle.
        _object.GetComponent<EnemyBullet_Straight>().SetDirection(vTargetPosition - _transform.position);

        finishAttackAnimEvent = true;
    }

    public void OnAnimEnd_Attack()
    {
        ActionReady();
    }

    protected override IEnumerator MoveUpdate()
    {
        while (true)
        {
            switch(_state)
            {
                case EnemyState.Attack:
                    if (!finishAttackAnimEvent)
                    {
                        Vector3 vToTarget = targetTransform.position - _transform.position;
                        // Example: a target directly to the left gives AttackPosX -1 and
                        // AttackPosY 0.
                        vToTarget.Normalize();
                        _anim.SetFloat("AttackPosX", vToTarget.x);
                        _anim.SetFloat("AttackPosY", vToTarget.y);
                    }
                    break;
            }

            yield return new WaitForEndOfFrame();
        }
    }
}
