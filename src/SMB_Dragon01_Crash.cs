using UnityEngine;

public class SMB_Dragon01_Crash : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        DragonControl.instance.ActionReady();
    }
}
