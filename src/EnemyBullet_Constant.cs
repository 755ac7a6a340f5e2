/*
 * While the dragon stays inside the trigger, damage lands at most once per delayTime seconds,
 * because the flag blocks further hits until CoolTimer sets it back.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet_Constant : EnemyBullet 
{
	public float delayTime = 0.5f;

	bool isReadyToDamage = true;


	protected override void OnTriggerStay(Collider other)
	{
		if(other.gameObject.CompareTag("Dragon") &&  isReadyToDamage)
		{
            DragonControl.instance.Damage(damageAmount, attr);
			isReadyToDamage = false;
			StartCoroutine("CoolTimer");
		}
	}


	IEnumerator CoolTimer()
	{
		yield return new WaitForSeconds (delayTime);
		isReadyToDamage = true;
	}



}
