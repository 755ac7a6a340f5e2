/*
 * Asks StageManager for the next pattern once, on the first frame this object's z is below
 * callZPos. OnEnable clears the flag, so a re-enabled object can call it again.
 */
using UnityEngine;

public class NextPatternCaller : MonoBehaviour
{
    public float callZPos;

    private Transform _transform;
    private bool isCalled;

    // Use this for initialization
    void Start()
    {
        _transform = GetComponent<Transform>();
    }

    void OnEnable()
    {
        isCalled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(_transform.position.z < callZPos && !isCalled)
        {
            StageManager.instance.createNextPattern();
            isCalled = true;
        }
    }
}
