/*
 * Sends inspector-set messages to the animated object on state entry and exit. Either message is
 * skipped when its field is left empty, so one behaviour can serve start-only, end-only or both.
 */
using UnityEngine;

public class SMB_SendMessage : StateMachineBehaviour
{
    public string onAnimStartMessage;
    public string onAnimEndMessage;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(onAnimStartMessage != string.Empty)
            animator.gameObject.SendMessage(onAnimStartMessage);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (onAnimEndMessage != string.Empty)
            animator.gameObject.SendMessage(onAnimEndMessage);
    }
}
