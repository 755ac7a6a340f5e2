/*
 * When the animator leaves this state, sends "ReadyforAttack" to the components on the animated
 * object.
 */
using UnityEngine;

public class SMB_Boss01_Attack_Tail : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SendMessage("ReadyforAttack");
    }
}
