/*
 * Obstacle that starts its attack animation once it reaches z = 5 and detaches from its parent so
 * it no longer moves with it. Animation events drive the rest: EatSuccess marks the player as
 * caught, and then Spit or the end of the attack deals damage at most once per catch. The end of
 * the attack also reports the pass and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class Hurdle11_Whale : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        isAttack = false;
        attachObject = false;
        StopAllCoroutines();
        StartCoroutine(UpdateProcess());
	}

    private bool isAttack;
    private bool attachObject;

    public void EatSuccess()
    {
        attachObject = true;
    }

    public void Spit()
    {
        if (attachObject)
        {
            DragonControl.instance.EventDamage();
            attachObject = false;
        }
    }

    public void OnAnimEnd_Attack()
    {
        if (attachObject)
        {
            DragonControl.instance.EventDamage();
            attachObject = false;
        }
        GamePlayManager.instance.passObstacle();
        Destroy(this.gameObject);
    }

    public void SoundPlay(AudioClip vClip)
    {
        SoundManager.instance.PlayClip(vClip);
    }

    private IEnumerator UpdateProcess()
    {
        // Waits one frame so the first check reads the position after the object has been enabled
        // and placed.
        yield return null;
        while(true)
        {
            if (this.transform.position.z <= 5f && isAttack == false)
            {
                this.transform.SetParent(null);
                isAttack = true;
                GetComponent<Animator>().SetTrigger("Attack");
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
