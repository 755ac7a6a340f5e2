/*
 * Ends an earthquake object when its lifetime runs out or when Bullet-layer hits bring hp to zero,
 * whichever comes first. Either way, Dead spawns a death effect at the object's position with y
 * set to 0 and destroys the parent.
 */
using System.Collections;
using UnityEngine;

public class EnemyBullet_Boss02_Earthquake : MonoBehaviour
{

    public GameObject efx_Dead;

    public int hp = 30;
    public float lifeTime = 15f;

    private void OnEnable() {

        // Each enable restarts the lifetime countdown from zero.
        StopAllCoroutines();
        StartCoroutine(UpdateProcess());
    }

    IEnumerator UpdateProcess()
    {

        yield return new WaitForSeconds(lifeTime);

        Dead();
    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.layer == LayerMask.NameToLayer("Bullet"))
        {
            hp--;

            if(hp <= 0)
            {
                Dead();
            }
        }
    }


    public void Dead()
    {
        GameObject obj_Dead = Instantiate(efx_Dead) as GameObject;
        Vector3 temp = this.transform.position; temp.y = 0f;
        obj_Dead.transform.position = temp;
        Destroy(this.gameObject.transform.parent.gameObject);
    }

}
