/*
 * Keeps a rigidbody bouncing inside the dragon's movement box by turning its velocity on x or y
 * back toward the box whenever its position goes past plus or minus moveLimit on that axis.
 */
using UnityEngine;

public class InBoundVelocity : MonoBehaviour {

    private Rigidbody _rigidbody;
    private Transform _transform;
    // Use this for initialization
    void Start()
    {
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody>();
        // Needs an object tagged "Dragon" that has a DragonMove component to exist when Start
        // runs.
        dragonMoveLimit = GameObject.FindGameObjectWithTag("Dragon").GetComponent<DragonMove>().moveLimit;
    }

    private Vector2 dragonMoveLimit;
    void Update()
    {
        // The velocity is pointed back into the box, so it keeps heading in on every frame the
        // object is still outside.
        if (_transform.position.x > dragonMoveLimit.x || _transform.position.x < -dragonMoveLimit.x)
        {
            Vector3 _tempV = _rigidbody.velocity;
            _tempV.x = Mathf.Abs(_tempV.x) * -Mathf.Sign(_transform.position.x);
            _rigidbody.velocity = _tempV;
        }
        if (_transform.position.y > dragonMoveLimit.y || _transform.position.y < -dragonMoveLimit.y)
        {
            Vector3 _tempV = _rigidbody.velocity;
            _tempV.y = Mathf.Abs(_tempV.y) * -Mathf.Sign(_transform.position.y);
            _rigidbody.velocity = _tempV;
        }
    }
}
