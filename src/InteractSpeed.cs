/*
 * Moves the object toward the player every frame at the dragon's forward speed minus its own
 * thisSpeedZ.
 */
using UnityEngine;

public class InteractSpeed : MonoBehaviour {

    public float thisSpeedZ;
    private Transform _transform;
    private Vector3 endPosition;
    void OnLoadLevel()
    {

    }
	// Use this for initialization
	void Start () {
        _transform = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
        if (DragonControl.instance != null)
        {        
            // Moves along the object's local back axis. For example, a forward speed of 30 with
            // thisSpeedZ 10 moves it 20 units per second; a thisSpeedZ above the forward speed
            // moves it the other way.
            _transform.Translate(Vector3.back * ((DragonControl.instance.speed_forward - thisSpeedZ) * Time.deltaTime));
        }
	}
}
