/*
 * Animates a collectible gem. On enable it turns on gravity and, over 1.25 seconds, eases to a
 * point up to two units sideways, three units up and 125 units back in z, but no lower than z =
 * 10. It then becomes kinematic and follows the dragon each frame through iTween. When the dragon
 * touches it, gemValue is added through MeControl and the gem is disabled.
 */
using UnityEngine;
using System.Collections;

public class Gem : MonoBehaviour
{

    private Rigidbody _rigidbody;

	public int gemValue = 1;

    private GameObject target;

    private void Awake() {

        _rigidbody = GetComponent<Rigidbody>();
        target = GameObject.FindWithTag("Dragon");
    }

    private void OnEnable()
    {

        _rigidbody.useGravity = true;
        _rigidbody.isKinematic = false;

        StartCoroutine("GemProcess");

    }

    private void OnDisable() {

        StopAllCoroutines();
    }

    IEnumerator GemProcess() {

        yield return null;

        Vector3 thePosition = this.transform.position;
        thePosition.x += Random.Range(-2f, 2f);
        thePosition.y += 3f;
        thePosition.z -= 125f;

        if(thePosition.z < 10f) {
            thePosition.z = 10f;
        }

        iTween.MoveTo(gameObject, iTween.Hash("position", thePosition, "time", 1.25f, "easetype", iTween.EaseType.easeOutExpo));

        yield return new WaitForSeconds(1.25f);

        _rigidbody.useGravity = false;
        _rigidbody.isKinematic = true;
        _rigidbody.velocity = Vector3.zero;

        while (true) {

            iTween.MoveUpdate(gameObject, target.transform.position, 1f);
            yield return new WaitForEndOfFrame();
        }

    }

    private void OnTriggerEnter(Collider other) {

        if (other.gameObject.CompareTag("Dragon")) {
            MeControl.instance.GetGem(gemValue);
            // Disabling instead of destroying lets the gem be enabled again later, and OnDisable
            // stops its follow loop.
            gameObject.SetActive(false);
        }
    }
}
