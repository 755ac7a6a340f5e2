/*
 * Keeps a rigidbody bouncing inside the dragon's movement box by reversing its velocity on x or y
 * whenever its position goes past plus or minus moveLimit on that axis.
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
        // Only the sign of the velocity changes and the position is not clamped, so the velocity
        // flips again on every frame the object is still outside the box.
        if (_transform.position.x > dragonMoveLimit.x || _transform.position.x < -dragonMoveLimit.x)
        {
            Vector3 _tempV = _rigidbody.velocity;
            _tempV.x = _tempV.x * -1;
            _rigidbody.velocity = _tempV;
        }
        if (_transform.position.y > dragonMoveLimit.y || _transform.position.y < -dragonMoveLimit.y)
        {
            Vector3 _tempV = _rigidbody.velocity;
            _tempV.y = _tempV.y * -1;
            _rigidbody.velocity = _tempV;
        }
    }
}
