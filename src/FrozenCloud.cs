/*
 * Freezes the dragon when it enters the trigger. After SetMoving(true), the cloud drifts toward a
 * random position at moveSpeed, moving only in x and y, and only while its z is at or below
 * moveZPos.
 */
using UnityEngine;
using System.Collections;

public class FrozenCloud : MonoBehaviour
{

    private bool isMoving = false;
    private Vector3 targetPosition;

    public float moveZPos = 100f;
    public float moveSpeed = 6f;

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Dragon"))
        {
            DragonControl.instance.Freeze();
        }

    }

    public void SetMoving(bool vActive) {

        isMoving = vActive;

        // A new target is drawn even when moving is turned off; SetMoving(false) ends the running
        // loop on its next frame by clearing the flag.
        Vector3[] destPositions = CommonValue.CommonPosition.GetRandomPosition(1);

        targetPosition = destPositions[0];

        if (isMoving)
        {

            StopAllCoroutines();
            StartCoroutine(UpdateMovement());
        }

    }

    IEnumerator UpdateMovement() {

        while (isMoving) {

            if (this.transform.position.z <= moveZPos) {

                Vector3 nextPosition = this.transform.position;
                nextPosition.x = targetPosition.x;
                nextPosition.y = targetPosition.y;

                this.transform.position = Vector3.MoveTowards(this.transform.position, nextPosition, moveSpeed * Time.deltaTime);

            }

            yield return new WaitForEndOfFrame();
        }

    }
}
