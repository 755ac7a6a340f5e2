/*
 * Ground piece for a boss encounter. When enabled, it checks every frame until its z reaches 36,
 * pins it there, detaches it from its parent, hands it to the tagged boss's Boss02 through
 * LinkBossGround, and calls DragonControl.SetEventSpeed. StartMove undoes that speed change, adds
 * InteractSpeed, and switches to a once-a-second check that destroys the piece once its z is -10
 * or lower.
 */
using UnityEngine;
using System.Collections;

public class BossGround : MonoBehaviour
{
    private GameObject bossObj;
    void OnEnable()
    {
        bossObj = GameObject.FindWithTag("Boss");
        StopAllCoroutines();
        StartCoroutine(CheckDistance());
    }

    IEnumerator CheckDistance()
    {
        yield return null;

        while (true)
        {
            if (this.transform.position.z <= 36f)
            {
                Vector3 thePosition = this.transform.position;
                thePosition.z = 36f;
                this.transform.position = thePosition;
                this.transform.SetParent(null);
                bossObj.GetComponent<Boss02>().LinkBossGround(this.gameObject);
                DragonControl.instance.SetEventSpeed();
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator CheckDestroyDistance()
    {
        yield return null;

        while (true)
        {
            if (this.transform.position.z <= -10f)
            {
                Destroy(this.gameObject);
            }
            yield return new WaitForSeconds(1f);
        }
    }
    public void StartMove()
    {
        DragonControl.instance.OffEventSpeed();
        gameObject.AddComponent<InteractSpeed>();
        StopAllCoroutines();
        StartCoroutine(CheckDestroyDistance());
    }
}
