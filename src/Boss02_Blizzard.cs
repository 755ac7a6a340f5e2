using UnityEngine;
using System.Collections;

public class Boss02_Blizzard : MonoBehaviour 
{
	void OnEnable()
	{
		StartCoroutine(BlizzardTimerProcess());
	}
	
	IEnumerator BlizzardTimerProcess()
	{
		yield return null;
		
		yield return new WaitForSeconds(6.0f);
		
		while(true)
		{
			DragonControl.instance.Damage(0f,CommonValue.Attribute.Ice);
			
			yield return new WaitForSeconds(5.0f);
		}
	}
}
