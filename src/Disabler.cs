/*
 * Each frame, once this object's z falls below disableZPos, it refreshes the distance bar, adds
 * mileage and deactivates disableObject.
 */
using UnityEngine;

public class Disabler : MonoBehaviour {
	public float disableZPos;
	public GameObject disableObject;
	public bool isDeActive;
	private Transform _transform;
	// Use this for initialization
	void Start () {
		_transform=this.GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		// A null disableObject skips the whole step, mileage included.
		if(_transform.position.z<disableZPos&&disableObject!=null){
			UIManager_GamePlay.instance.RefreshDistanceBar();
			GamePlayManager.instance.addMileage();

			if(isDeActive){
					disableObject.SetActive(false);
				
			}else{
				disableObject.SetActive(false);
			}
		}
	}
}
