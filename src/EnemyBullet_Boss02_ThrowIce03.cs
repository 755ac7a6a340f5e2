/*
 * On each enable, spawns four straight bullets at this position with directions left, up, right
 * and down, and parents them here. It then sets this object's z rotation to a random angle from 0
 * to 360 degrees, which the child transforms follow.
 */
using UnityEngine;

public class EnemyBullet_Boss02_ThrowIce03 : MonoBehaviour
{

    public GameObject bullet;

	private GameObject[] obj_bullets;

	void OnEnable ()
    {
		obj_bullets = new GameObject[4];
		Vector3[] directions = new Vector3[4];

		directions [0] = new Vector3 (-1f, 0f, 0f);
		directions [1] = new Vector3 (0f, 1f, 0f);
		directions [2] = new Vector3 (1f, 0f, 0f);
		directions [3] = new Vector3 (0f, -1f, 0f);

		for (int i = 0; i < 4; i++) {
			obj_bullets [i] = Instantiate (bullet) as GameObject;
			obj_bullets [i].transform.position = this.transform.position;
			obj_bullets [i].GetComponent<EnemyBullet_Straight> ().SetDirection (directions [i]);
            obj_bullets[i].transform.SetParent(this.transform);

		}

        this.transform.eulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
	}
	
	
}
