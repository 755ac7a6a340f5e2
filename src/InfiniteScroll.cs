/*
 * Recycles scenery so a few objects can fill an endless track. Once an object passes behind endZ
 * it jumps back to startZ. It can also get a new random rotation and have its animator sent the
 * Idle trigger.
 */
using UnityEngine;

public class InfiniteScroll : MonoBehaviour {

    public float startZ = 200f;
    public float endZ = -5f;
    public bool rotateReset;
    public bool animReset;
    public Vector3 rotationRange;
    private Transform _transform;
    private Animator _anim;
	// Use this for initialization
    void Start()
    {
        _transform = GetComponent<Transform>();
        _anim = GetComponent<Animator>();
    }
	// Update is called once per frame
	void Update () {
        if (_transform.position.z < endZ)
        {
            ResetPosition();
            if (rotateReset)
            {
                RandomRotation();
            }
            // The animator is optional, so the reset runs only when one is attached and animReset
            // is set.
            if (_anim != null && animReset == true)
            {
                AnimationReset();
            }
        }
	}
    void ResetPosition()
    {
        Vector3 _tempV = _transform.position;
        _tempV.z = startZ;
        _transform.position = _tempV;
    }
    void RandomRotation()
    {
        // Each axis gets an angle chosen uniformly between minus and plus its range; for example,
        // rotationRange (0, 180, 0) turns the object only around y.
        _transform.eulerAngles = new Vector3(Random.Range(-rotationRange.x, rotationRange.x), Random.Range(-rotationRange.y, rotationRange.y), Random.Range(-rotationRange.z, rotationRange.z));
    }

    void AnimationReset()
    {
        _anim.SetTrigger("Idle");
    }
}
