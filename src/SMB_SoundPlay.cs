using UnityEngine;

public class SMB_SoundPlay : StateMachineBehaviour
{
    public AudioClip soundClip;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SoundManager.instance.PlayClip(soundClip);
    }
}
