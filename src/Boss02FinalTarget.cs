using UnityEngine;
using System.Collections;

public class Boss02FinalTarget : MonoBehaviour 
{
	public int hp = 30;
	public GameObject bossObject;
	
	void OnEnable()
	{
		StartCoroutine(MoveUpdate());
	}
	
	IEnumerator MoveUpdate()
	{		
		transform.localEulerAngles = new Vector3(90f,0f,0f);
		yield return new WaitForEndOfFrame();
	}
	
	void OnTriggerEnter(Collider other)
	{		
		if(other.gameObject.layer == LayerMask.NameToLayer("Bullet") || other.gameObject.layer == LayerMask.NameToLayer("Weapon"))
		{
			hp--;
			if(hp <= 0)
			{
				bossObject.GetComponent<Boss02>().NextFinalTargetOn();
				gameObject.SetActive(false);
			}
		}
	}
}
