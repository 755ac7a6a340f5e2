/*
 * Runs a lane target that bullets wear down: it jumps to a random lane when enabled, loses one
 * health per bullet, and at zero collapses its linked object and counts the kill toward an
 * achievement.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class DestructableTarget : MonoBehaviour {
	public GameObject efx_Dead;
	public GameObject targetObject;
	public float healthPoint=5f;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable () {
		var tempPosition =this.transform.position;
		// Integer Random.Range excludes 3, so it picks one of the three lanes and changes only x.
		switch(Random.Range(0,3)){
			case 0: tempPosition.x=CommonValue.CommonPosition.LEFTLINE.x;break;
			case 1: tempPosition.x=CommonValue.CommonPosition.CENTERLINE.x;break;
			case 2: tempPosition.x=CommonValue.CommonPosition.RIGHTLINE.x;break;
		}
	
		this.transform.position=tempPosition;
	}



	void OnTriggerEnter(Collider other) {
		// The healthPoint>0 check stops later bullets from counting the same kill twice; at the
		// default of 5, the fifth hit kills it.
		if(other.gameObject.gameObject.layer==LayerMask.NameToLayer("Bullet") && healthPoint>0){
			healthPoint--;
			if(healthPoint<=0){
				Destruct();

				// Destroy only takes effect at the end of the frame, so this count still runs
				// after Destruct.
				int totalDestroyNestCount = ObscuredPrefs.GetInt("TotalDestroyNestCount",0);
				totalDestroyNestCount++;
				ObscuredPrefs.SetInt("TotalDestroyNestCount",totalDestroyNestCount);
				AchievementManager.instance.CheckAch(CommonValue.AchIndex.Kill_3Nest,totalDestroyNestCount);
			}
		}
		
	}
	public void Destruct(){
		if(efx_Dead!=null){
			var efx=Instantiate(efx_Dead) as GameObject;
			efx.transform.position=this.transform.position;
		}
		targetObject.SendMessage("Collapse");
		Destroy(this.gameObject);
	}
}
