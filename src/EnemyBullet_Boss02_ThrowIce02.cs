/*
 * Keeps a breakable ice piece alive for lifeTime seconds, after which Dead spawns a death effect
 * and destroys it. Touching the dragon deals damage. Each Weapon-layer hit takes one of five hp,
 * spawns a hit effect and plays the hit sound, and the last one plays the death sound and calls
 * Dead early.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet_Boss02_ThrowIce02 : EnemyBullet
{

    public GameObject efx_Hit;
    public GameObject efx_Dead;

    public AudioClip sfx_Hit;
    public AudioClip sfx_Dead;

    private int hp = 5;

    public float lifeTime = 10f;

    private void OnEnable()
    {

        // Each enable restarts the lifetime countdown.
        StopAllCoroutines();
        StartCoroutine(UpdateProcess());
    }

    IEnumerator UpdateProcess()
    { 

        yield return new WaitForSeconds(lifeTime);

        Dead();

    }

    public void Dead() {

        GameObject obj_Effect = Instantiate(efx_Dead) as GameObject;
        obj_Effect.transform.position = this.transform.position;
        Destroy(this.gameObject);

    }

   protected override void OnTriggerEnter(Collider other)
    {

        // The dragon check comes first, so a Dragon-tagged collider on the Weapon layer damages
        // the dragon and never counts as a hit on the ice.
        if (other.gameObject.CompareTag("Dragon"))
        {
            DragonControl.instance.Damage(damageAmount, attr, (other.transform.position - this.transform.position));
        }
        else if (other.gameObject.layer == LayerMask.NameToLayer("Weapon")) {
            
            hp--;

            GameObject obj_Effect = Instantiate(efx_Hit) as GameObject;
            obj_Effect.transform.position = this.transform.position;


            if (hp <= 0)
            {

                SoundManager.instance.PlayClip(sfx_Dead);

                Dead();
            }
            else
            {
                SoundManager.instance.PlayClip(sfx_Hit);
            }

        }

    }

}
