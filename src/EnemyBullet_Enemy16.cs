/*
 * Flies a projectile upward at moveUpSpeed while its x slides toward a random lane at 6 units per
 * second, until it reaches endYPosition. It then sets z to 0, turns to face down and falls at
 * moveDownSpeed until y drops to -20 or below, where it is destroyed. Each enable starts the climb
 * over.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet_Enemy16 : EnemyBullet
{


	public float moveUpSpeed = 10f;
	public float moveDownSpeed = 3f;

	public float endYPosition = 20f;
    public float AppearYPosition = 15f;

	private void OnEnable ()
	{

        StopAllCoroutines();
		StartCoroutine ("MoveUpdate");

	}



	IEnumerator MoveUpdate()
	{

        yield return null;

        Vector3 nextPosition = Vector3.zero;


        Vector3 targetLine = CommonValue.CommonPosition.GetRandomLine();

        while (true) {

            nextPosition = this.transform.position;
            nextPosition.x = Mathf.MoveTowards(nextPosition.x, targetLine.x, 6f * Time.deltaTime);
            nextPosition.y += moveUpSpeed * Time.deltaTime;
            this.transform.position = nextPosition;

            if (this.transform.position.y >= endYPosition) {

                break;
            }

            yield return new WaitForEndOfFrame();
		}

        nextPosition = this.transform.position;
        // Snapping x finishes the lane move in case the climb ended before MoveTowards got there,
        // which happens when the lane is far away and the climb is short.
        nextPosition.x = targetLine.x;
        nextPosition.z = 0f;
        this.transform.position = nextPosition;

        // A 180-degree turn about x points the object downward for the fall.
        this.transform.eulerAngles = new Vector3(180f, 0f, 0f);

        while (true) {

            nextPosition = this.transform.position;
            nextPosition.y -= moveDownSpeed * Time.deltaTime;
            this.transform.position = nextPosition;

            yield return new WaitForEndOfFrame();

            if(this.transform.position.y <= -20f) {
                Destroy(this.gameObject);
            }

        }
       

	}

}
