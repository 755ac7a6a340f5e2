/*
 * Runs a charging enemy. On entering its normal state it registers as behind the player and
 * attacks after half a second, with a spin effect parented to its body. While spinning it is
 * tweened straight to z = 100 and then returns itself to the pool. The isSpinning flag changes
 * only through StartSpin and EndSpin, which are public and not called here, and contact with an
 * obstacle kills it through Dead.
 */
using UnityEngine;
using System.Collections;

// 달팽이 직선 돌진기
public class Enemy05 : EnemyBase
{
    public GameObject spinEffect;

    public float attackDistance = 15.0f;

    private bool isSpinning = false;

    protected override void OnChangeState(EnemyState newState)
    {
        switch (newState)
        {
            case EnemyState.Normal:
                // 0.5초 이후에 공격 시작
                Invoke("DoAttack", 0.5f);
                AddBehind();
                break;
            case EnemyState.Attack:
                _anim.SetTrigger("Attack");

                // 회전 이펙트 발생
                GameObject vEffect = Instantiate(spinEffect) as GameObject;
                vEffect.transform.position = _transform.position;
                // Parenting to bodyTransform keeps the spin effect attached as the body moves; its
                // rotation is copied after parenting so it matches the body at spawn.
                vEffect.transform.SetParent(bodyTransform);
                vEffect.transform.eulerAngles = bodyTransform.eulerAngles;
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
                case EnemyState.Appear:
                    {
                        bodyTransform.LookAt(appearPosition);
                        break;
                    }
                case EnemyState.Normal:
                    {
                        // Eases the body's rotation back to zero euler angles over about half a
                        // second, undoing the LookAt applied during Appear.
                        iTween.RotateUpdate(bodyTransform.gameObject, Vector3.zero, 0.5f);
                    }
                    break;

                case EnemyState.Attack:
                    {
                        // Once the charge has carried the enemy to z >= 5 it is dropped from the
                        // behind count; RemoveBehind ignores the repeat calls on every later
                        // frame.
                        if (_transform.position.z >= 5.0f)
                        {
                            RemoveBehind();
                        }
                    }
                    break;
            }

            yield return new WaitForEndOfFrame();
        }
    }

    private void DoAttack()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        ChangeState(EnemyState.Attack);
    }

    public void StartSpin()
    {
        isSpinning = true;
        // A linear tween to world z = 100 over 10 seconds, so the speed depends on the start: from
        // z = 0 it covers 10 units per second. DestroySelf is called by name when it finishes.
        iTween.MoveTo(gameObject, iTween.Hash("z", 100.0f, "time", 10.0f, "oncomplete", "DestroySelf", "easetype", iTween.EaseType.linear));
        SoundManager.instance.PlaySFX(CommonValue.SFX.Enemy05_Attack);
    }

    public void EndSpin()
    {
        isSpinning = false;
    }

    public bool IsSpinning()
    {
        return isSpinning;
    }

    public void DestroySelf()
    {
        // Pooled rather than destroyed: the object is reparented under the EnemyPool object and
        // deactivated, which runs OnDisable and clears the behind registration.
        _transform.SetParent(GameObject.FindGameObjectWithTag("EnemyPool").transform);
        gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (LayerMask.LayerToName(other.gameObject.layer) == "Obstacle")
        {
            Dead();
            return;
        }
    }
}
