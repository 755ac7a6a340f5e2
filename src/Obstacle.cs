/*
 * The hit counter is reset on every enable. A coroutine checks every 0.5 seconds whether z has
 * reached -5 or below, then reports a pass to GamePlayManager and deactivates the object.
 * Bullet-layer or Dragon-tagged contacts spawn an effect and remove one hit point; at zero the
 * object deactivates without counting as passed.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour
{
    public GameObject bulletEffect;
    public int hitPoint = 9999;

    private int currentHitPoint;
    // Use this for initialization
    void Start()
    {
        currentHitPoint = hitPoint;
    }

    void OnEnable()
    {
        currentHitPoint = hitPoint;

        // Stopping first means a re-enabled object runs a single check loop.
        StopAllCoroutines();
        StartCoroutine("CheckProcess");
    }

    IEnumerator CheckProcess()
    {
        while (true)
        {
            if (transform.position.z <= -5.0f)
                Dead();

            yield return new WaitForSeconds(0.5f);
        }
    }

    void Dead()
    {
        GamePlayManager.instance.passObstacle();
        gameObject.SetActive(false);
    }

    public void Damage()
    {
        currentHitPoint -= 1;
        if (currentHitPoint <= 0)
            gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Bullet") ||
            other.gameObject.CompareTag("Dragon"))
        {
            GameObject boom = Instantiate(bulletEffect) as GameObject;
            boom.transform.position = other.transform.position;
            boom.transform.SetParent(gameObject.transform);
            Damage();
        }
    }
}
