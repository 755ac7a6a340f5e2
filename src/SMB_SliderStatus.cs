/*
 * On leaving the state, sends "OnAnimEnd" to the components on the animated object.
 */
using UnityEngine;

public class SMB_SliderStatus : StateMachineBehaviour
{
  override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SendMessage("OnAnimEnd");
    }
}
