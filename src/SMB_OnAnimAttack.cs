/*
 * On entering the state, sends "OnAnimAttack" to the components on the animated object.
 */
using UnityEngine;

public class SMB_OnAnimAttack : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SendMessage("OnAnimAttack");
    }
}
