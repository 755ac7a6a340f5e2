/*
 * Controls one tentacle spawned by Enemy13. SetLine records its lane and animation pattern.
 * MoveUpdate triggers a single attack once the tentacle's z drops below 30 and later destroys it
 * past z = -5. Dead awards score and plays the death animation, and the end of that animation
 * destroys the object, so tentacles are destroyed rather than pooled.
 */
using UnityEngine;
using System.Collections;

public class Enemy13_Tentacle : EnemyBase 
{
    private int patternIndex = 0;
    private Vector3 currentLine = CommonValue.CommonPosition.CENTERLINE;

    public float attackDamage = 3.0f;

    public void SetLine(Vector3 vPosition, GameObject vMotherObject, int vPatternIndex)
    {
        currentLine = vPosition;

        // Remaps patterns by lane: on the right lane 0 becomes 3 and 2 becomes 4, and on the left
        // lane 3 becomes 0 and 4 becomes 2. For example, pattern 2 on the right lane is stored as
        // 4. Other values and the center lane pass through unchanged.
        if (currentLine == CommonValue.CommonPosition.RIGHTLINE)
        {
            if (vPatternIndex == 0)
            {
                vPatternIndex = 3;
            }
            else if (vPatternIndex == 2)
            {
                vPatternIndex = 4;
            }
        }

        if (currentLine == CommonValue.CommonPosition.LEFTLINE)
        {
            if (vPatternIndex == 3)
            {
                vPatternIndex = 0;
            }
            else if (vPatternIndex == 4)
            {
                vPatternIndex = 2;
            }
        }

        patternIndex = vPatternIndex;

        transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
    }

    protected override IEnumerator MoveUpdate()
    {
        // OnEnable starts this coroutine during Instantiate, before Enemy13 positions the tentacle
        // and calls SetLine; waiting one frame lets both happen first.
        yield return null;

        while (true)
        {
            if (transform.position.z < 30.0f)
            {
                DoAttack();
                break;
            }

            yield return new WaitForEndOfFrame();
        }

        while (true)
        {
            if (transform.position.z < -5.0f)
            {
                Destroy(gameObject);
            }

            // After the attack, the despawn check runs only once per second.
            yield return new WaitForSeconds(1.0f);
        }

    }

    private void DoAttack()
    {
        _anim.SetTrigger("Attack");
        // AttackIndex is the lane-adjusted pattern stored by SetLine.
        _anim.SetInteger("AttackIndex", patternIndex);
    }

    public void OnAnimEnd_Attack()
    {

    }

    public override void Dead()
    {
        if (_state == EnemyState.Dead)
        {
            return;
        }

        ChangeState(EnemyState.Dead);

        _transform.SetParent(null);
        if (deadEffect != null)
        {
            GameObject vEffect = Instantiate(deadEffect) as GameObject;
            vEffect.transform.position = _transform.position;
            _transform.SetParent(GameObject.FindGameObjectWithTag("EnemyPool").transform);
        }

        GiveScore(havingScore, currentMultiPlier <= 0.01f ? 0.01f : currentMultiPlier);
        GiveEXP();
        DragonControl.instance.AddSP(havingSP);
        GamePlayManager.instance.addEnemyKillCount();

        SoundManager.instance.PlaySFX(CommonValue.SFX.Enemy_CommonDead);

        _anim.SetTrigger("Dead");
    }

    public void OnAnimEnd_Dead()
    {
        Destroy(gameObject);
    }
}
