/*
 * Runs a shooter that snaps to its appear position and then drifts forward and back along its
 * local z between attacks. It retires after its third attack. MoveUpdate times the attacks and
 * flips the drift direction, and OnChangeState counts them. ShootBullet is public and not called
 * here; it spawns a bullet aimed at a random lane.
 */
using UnityEngine;
using System.Collections;

// 나나발광
public class Enemy12 : EnemyBase
{
    public Transform shootingTransform;
    public GameObject bullet;

    private float delayForAttackTime = 1.0f;
    private int attackCount = 0;

    protected override void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            case EnemyState.Appear:
                // Returns before the base call so the appear tween is skipped; MoveUpdate snaps
                // the position instead.
                return;
            case EnemyState.Normal:
                // attackCount rises on each Attack, so the object is deactivated on the Normal
                // that follows the third attack.
                if (attackCount >= 3)
                {
                    gameObject.SetActive(false);
                }
                break;
            case EnemyState.Attack:
                attackCount++;
                break;
        }
        base.OnChangeState(newState);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Reset after base.OnEnable so a pooled enemy gets three attacks again.
        attackCount = 0;
    }


    protected override IEnumerator MoveUpdate()
    {
        delayForAttackTime = Random.Range(1.8f, 2.4f);
        float delayTime = 0.0f;
        float moveZ = 1.0f;

        while (true)
        {
            switch (_state)
            {
                case EnemyState.Appear:
                    // 출현 위치로 세팅, 액션 준비단계
                    _transform.position = appearPosition;
                    ActionReady();
                    break;


                case EnemyState.Normal:
                    delayTime += Time.deltaTime;
                    if (delayTime >= delayForAttackTime)
                    {
                        delayTime = 0.0f;
                        // The direction flips on each attack. The first attack comes after 1.8–2.4
                        // s and later ones after every 2.5–3.8 s of Normal time.
                        moveZ *= -1.0f;
                        delayForAttackTime = Random.Range(2.5f, 3.8f);

                        _anim.SetTrigger("Attack");
                        ChangeState(EnemyState.Attack);
                    }
                    _transform.Translate(new Vector3(0, 0, moveZ * moveSpeed * Time.deltaTime));
                    break;

                default:
                    break;

            }

            yield return new WaitForEndOfFrame();
        }

    }

    public void ShootBullet()
    {
        GameObject _object = Instantiate(bullet) as GameObject;
        _object.transform.position = shootingTransform.position;
        _object.GetComponent<EnemyBullet_Enemy12>().SetTargetPosition(CommonValue.CommonPosition.GetRandomLine());
    }
}
