/*
 * Moves a breath projectile toward negative z at moveSpeed units per second, starting one frame
 * after it is enabled. Touching the dragon deals damage and then destroys the parent object;
 * touching the Structure layer destroys only this object.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet_Boss02_Breath : EnemyBullet
{
	public float moveSpeed = 30f;


	private void OnEnable() {
		StartCoroutine(MoveUpdate());
	}


	IEnumerator MoveUpdate() {
		yield return null;

		while(true) {

			Vector3 nextPosition = this.transform.position;
			nextPosition.z -= moveSpeed * Time.deltaTime;
			this.transform.position = nextPosition;
			yield return new WaitForEndOfFrame();
			
		}
	}


	protected override void OnTriggerEnter(Collider other) {

		if (other.gameObject.CompareTag("Dragon")) {

			DragonControl.instance.Damage(damageAmount, attr, (other.transform.position - this.transform.position));

            Dead();

		}
		
	

        if (other.gameObject.layer == LayerMask.NameToLayer("Structure")) {

            Destroy(this.gameObject);
        }

    }

    public void Dead()
    {

        // The whole parent is destroyed, which takes this child with it, so the projectile must
        // sit under a parent or this line throws.
        Destroy(this.gameObject.transform.parent.gameObject);
    }


}
