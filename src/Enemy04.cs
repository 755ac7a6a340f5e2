/*
 * Drives a ranged enemy that waits one second after entering its normal state, switches to attack
 * and fires one bullet at the Dragon-tagged target with a random spread. EnemyBase handles the
 * appear tween and calls OnChangeState. MoveUpdate runs each frame to hold the enemy's position
 * and turn its body toward the target. Shoot is public and is not called here, so the bullet only
 * appears when an outside caller invokes it during the attack.
 */
using UnityEngine;
using System.Collections;

public class Enemy04 : EnemyBase
{
    public float limitZPos = 7;
    public GameObject enemyBullet;
    public GameObject attackStartEffect;
    public Transform shootingTransform;
    /// <summary>
    /// Half-widths of the random aim offset on each axis; each component adds a uniform value in
    /// [-v, v] to the target point.
    /// </summary>
    public Vector3 randomTargetPosition;

    protected override void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            case EnemyState.Normal:
                // 1초 이후에 공격 시작
                Invoke("DoAttack", 1.0f);
                break;
            case EnemyState.Attack:
                _anim.SetTrigger("Attack");
                // Turns the whole root to face the target when the attack begins, which also
                // changes the direction that Translate uses in MoveUpdate.
                _transform.LookAt(targetTransform);
                break;
            default:
                base.OnChangeState(newState);
                break;
        }
    }

    protected override IEnumerator MoveUpdate()
    {
        while (true)
        {
            switch (_state)
            {
                case EnemyState.Normal:
                    {
                        // Translate moves in the local back direction; with the 180° yaw set on
                        // Appear that is world +z, so the enemy drifts until its z reaches
                        // limitZPos and then stays.
                        if (_transform.position.z < limitZPos)
                        {
                            moveVector = Vector3.back * moveSpeed * Time.deltaTime;
                            _transform.Translate(moveVector);
                        }

                        // rotate
                        Vector3 dir = targetTransform.position - bodyTransform.position;
                        dir.Normalize();
                        // A lerp factor of rotationSpeed * deltaTime eases the body toward the
                        // target; at rotationSpeed 5 and 60 fps it closes about 8% of the
                        // remaining angle each frame.
                        bodyTransform.rotation = Quaternion.Lerp(bodyTransform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
                    }
                    break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

 

    private void DoAttack()
    {
        // Skips the delayed attack when the object has been deactivated since the Invoke was
        // scheduled.
        if (!gameObject.activeSelf)
        {
            return;
        }

        ChangeState(EnemyState.Attack);
    }

    public void Shoot()
    {
        //총구이펙트
        GameObject vEffect = Instantiate(attackStartEffect) as GameObject;
        vEffect.transform.position = shootingTransform.position;
        SoundManager.instance.PlaySFX(CommonValue.SFX.Enemy04_Attack);

        GameObject _object = Instantiate(enemyBullet) as GameObject;
        _object.transform.position = shootingTransform.position;

        // Example: a target at (0, 2, 10) with randomTargetPosition (1, 0.5, 0) aims at x in [-1,
        // 1], y in [1.5, 2.5] and z exactly 10. The bullet gets the muzzle-to-point vector, not
        // the body's facing.
        Vector3 vTargetPosition = targetTransform.position;
        vTargetPosition.x += Random.Range(-randomTargetPosition.x, randomTargetPosition.x);
        vTargetPosition.y += Random.Range(-randomTargetPosition.y, randomTargetPosition.y);
        vTargetPosition.z += Random.Range(-randomTargetPosition.z, randomTargetPosition.z);
        bodyTransform.LookAt(targetTransform);

        _object.GetComponent<EnemyBullet_Straight>().SetDirection(vTargetPosition - shootingTransform.position);
    }
}
