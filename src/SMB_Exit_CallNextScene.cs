/*
 * Moves the animated object to scenePosition when the state starts, and asks SceneManager for the
 * next scene when the state ends.
 */
using UnityEngine;

public class SMB_Exit_CallNextScene : StateMachineBehaviour
{
    public Vector3 scenePosition = Vector3.zero;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 씬 위치 조정.
        animator.gameObject.transform.position = scenePosition;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SceneManager.instance.CallNextScene();
    }
}
