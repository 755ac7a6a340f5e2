/*
 * Shakes this object by adding a random offset each frame for the given time, then puts it back at
 * the position recorded in Start. Starting a new shake first stops any shake already running.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
	Vector3 myLocalPosition = Vector3.zero;

	void Start()
	{
		myLocalPosition = transform.position;
	}

	public void PlayCameraShake()
	{
		PlayCameraShake(1f, 1f);
	}
	public void PlayCameraShake(float shakeTime, float shakeSense)
	{
		StopAllCoroutines();
		StartCoroutine(CameraShakeProcess(shakeTime, shakeSense));
	}
	
	IEnumerator CameraShakeProcess(float shakeTime, float shakeSense)
	{
		yield return null;

		float elapsedTime = 0f;

		while (elapsedTime < shakeTime)
		{
			elapsedTime += Time.deltaTime;

			Vector3 pos = Vector3.zero;

			pos.x = Random.Range(-shakeSense, shakeSense);
			pos.y = Random.Range(-shakeSense, shakeSense);
			pos.z = Random.Range(-shakeSense, shakeSense);

			// Offsets add up from frame to frame instead of being reset, so the object drifts
			// until the final restore.
			this.transform.position += pos;

			yield return new WaitForEndOfFrame();
		}
		transform.position = myLocalPosition;
	}
}
