/*
 * Places the object at scenePosition on entry and runs the stage-clear step on exit.
 */
using UnityEngine;

public class SMB_Exit_StageClear : StateMachineBehaviour
{
    public Vector3 scenePosition = Vector3.zero;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // 씬 위치 조정.
        animator.gameObject.transform.position = scenePosition;
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Without a GamePlayManager instance, exit does nothing.
        if (GamePlayManager.instance != null)
        {
            // Detaching the camera first keeps it active if it was a child of the object hidden
            // below.
            Camera.main.transform.SetParent(null);
            GamePlayManager.instance.StageClear();
            animator.gameObject.SetActive(false);
        }
    }
}
