/*
 * Sets this object's world rotation to fixedAngle at the end of every frame, starting one frame
 * after enable. As a result, parent rotation cannot turn it.
 */
using UnityEngine;
using System.Collections;

public class FixedRotation : MonoBehaviour
{
    public Vector3 fixedAngle;

    private void OnEnable()
    {

        StopAllCoroutines();
        StartCoroutine(MoveUpdate());
    }

    IEnumerator MoveUpdate()
    {

        yield return null;

        while (true) {

            this.transform.eulerAngles = fixedAngle;

            yield return new WaitForEndOfFrame();
        }
    }

}
