/*
 * Drives a tail missile through two phases with its Rigidbody. On enable it picks a point within
 * one unit per axis of the dragon and zeroes its velocity. Fire starts a coroutine that first
 * kicks the missile sideways, mirrored by SetDirectionLeft, and then nudges it toward that point
 * each frame until readyTime has passed. After that it plays a launch sound, picks a new point
 * near the dragon and sets a fixed velocity straight at it. A hit on the dragon deals damage but
 * does not destroy the missile, and touching a Structure stops it.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet_Boss02_TailMissile : EnemyBullet {

    private Rigidbody _rigid;
    private Transform _transform;
    private GameObject enemyObject;

    public float initVelocity = 10f;
    public float addVelocity = 0.1f;
    public float lastVelocity = 10f;
    public float initZForce = -5.5f;
    private Vector3 targetPosition;
    private float elapsedTime = 0f;
    private float readyTime = 0f;

    private bool isLeftDirection = false;

    public AudioClip sfx_Launch;

    private void Awake() {

        _transform = GetComponent<Transform>();
        _rigid = GetComponent<Rigidbody>();
    }

    private void OnEnable() {

        targetPosition = GameObject.FindWithTag("Dragon").transform.position + new Vector3(Random.Range(-1f,1f), Random.Range(-1f,1f), Random.Range(-1f,1f));
        _rigid.velocity = Vector3.zero;
    }

    public void SetDirectionLeft() {
        isLeftDirection = true;

    }

    public void Fire(float vReadyTime)
    {

        readyTime = vReadyTime;

        StartCoroutine(MoveUpdate());

    }

    IEnumerator MoveUpdate()
    {

        Vector3 initVector = Vector3.zero;
        // Example: x 2, y 0.25 and z -5.5, times an initVelocity of 10, give a force of (20, 2.5,
        // -55); a left missile gets -20 on x.
        initVector.x = Random.Range(1.5f, 2.5f);
        initVector.y = Random.Range(0f, 0.5f);
        initVector.z = initZForce;

        if(isLeftDirection) {
            initVector.x *= -1f;
        }

        _rigid.AddForce(initVector * initVelocity);

        Vector3 dirVector = targetPosition - _transform.position;

        yield return null;

        while (true)
        {

            elapsedTime += Time.deltaTime;

            dirVector = targetPosition - _transform.position;

            _rigid.AddForce(dirVector.normalized * addVelocity);

            yield return new WaitForEndOfFrame();

            // The check comes after the wait, so at least one nudge is always applied, even with a
            // readyTime of 0.
            if (elapsedTime >= readyTime) {
                dirVector = targetPosition - _transform.position;
                break;
            }

            
        }

        SoundManager.instance.PlayClip(sfx_Launch);

        targetPosition = GameObject.FindWithTag("Dragon").transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        dirVector = targetPosition - _transform.position;

        // Velocity is assigned directly rather than added, so whatever the earlier forces built up
        // is replaced and the final speed is exactly lastVelocity.
        _rigid.velocity = dirVector.normalized * lastVelocity;

    }

    protected override void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Dragon"))
        {

            DragonControl.instance.Damage(damageAmount, attr, (other.transform.position - this.transform.position));
         
        }

        if (other.gameObject.layer == LayerMask.NameToLayer("Structure")) {
            
            _rigid.velocity = Vector3.zero;
        }

    }

}
