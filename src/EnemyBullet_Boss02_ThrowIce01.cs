/*
 * Flies an ice projectile in a straight line toward a point at z = 0, three units from x = 0 on
 * the same side as its own x, with y randomized within 0.6. When its z reaches zero or less, it
 * spawns a death effect and two follow-up bullets at its position and destroys itself. Touching
 * the dragon deals damage without ending the flight.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet_Boss02_ThrowIce01 : EnemyBullet
{


	private Vector3 targetPosition;

    public float moveSpeed = 10f;

    public GameObject deadEffect;

    public GameObject bullet02;
    public GameObject bullet03;


    private void OnEnable() {

		StopAllCoroutines();
		StartCoroutine (MoveUpdate ());

	}

    protected override void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Dragon")) {
            DragonControl.instance.Damage(damageAmount, attr, (other.transform.position - this.transform.position));
        }

    }

    IEnumerator MoveUpdate() {

		yield return null;

        float randomY = Random.Range(-0.6f, 0.6f);

        if(this.transform.position.x > 0f) {
            targetPosition = new Vector3(3f, randomY, 0f);
        }
        else {
            targetPosition = new Vector3(-3f, randomY, 0f);
        }

        // The heading is computed once, so the projectile keeps the same direction and speed even
        // if it passes the target point; only the z test ends the flight.
        Vector3 dirVector = targetPosition - this.transform.position;

        while (true) {

            Vector3 nextPosition = this.transform.position + dirVector.normalized * moveSpeed * Time.deltaTime; ;
            this.transform.position = nextPosition;


            if (this.transform.position.z <= 0f) {

                GameObject obj_Effect = Instantiate(deadEffect) as GameObject;
                obj_Effect.transform.position = this.transform.position;

                GameObject obj_Bullet02 = Instantiate(bullet02) as GameObject;
                obj_Bullet02.transform.position = this.transform.position;

                GameObject obj_Bullet03 = Instantiate(bullet03) as GameObject;
                obj_Bullet03.transform.position = this.transform.position;

                Destroy(this.gameObject);
                break;
            }

            yield return new WaitForEndOfFrame();
		}

	}

}
