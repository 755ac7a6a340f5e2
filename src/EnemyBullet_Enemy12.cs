/*
 * Moves a lobbed projectile each frame in a coroutine: horizontal motion is a constant velocity
 * set by SetTargetPosition, while height first eases upward and then falls with ever-growing
 * speed.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet_Enemy12 : EnemyBullet
{
	public Transform	bodyTransform;

	Transform	_transform;

	float elapsedTime;
	public float reachTargetTime = 2.0f;
	public float moveUpSpeed = 5.0f;

	Vector3		targetPosition				= Vector3.zero;
	Vector3		velocityXZ					= Vector3.zero;


	#region Monobehaviour
	void Awake()
	{
		_transform = GetComponent<Transform>();
	}

	void OnEnable()
	{
		elapsedTime = 0;

		StopAllCoroutines();
		StartCoroutine("UpdateMove");
	}

	void OnDisable()
	{
	}
	#endregion


	#region Custom
	public void SetTargetPosition(Vector3 vTargetPosition)
	{
		targetPosition = vTargetPosition;

		Vector3 direction = (targetPosition - _transform.position);
		// Spreads the horizontal offset over reachTargetTime, e.g. a target 10 units away in x
		// with the default 2 seconds gives 5 units per second; must run after Awake because it
		// reads _transform.
		velocityXZ.x = direction.x / reachTargetTime;
		velocityXZ.z = direction.z / reachTargetTime;
	}
	#endregion


	#region Coroutine
	IEnumerator UpdateMove()
	{
		yield return null;

		float moveDownSpeed = 0;
		while (true)
		{
			elapsedTime += Time.deltaTime;

			Vector3 nextPosition = _transform.position;
			
			// 1) x는 실시간으로 target쪽으로 이동
			nextPosition.x += velocityXZ.x * Time.deltaTime;
			
			// 2) y는 일정 시간까지 위로 이동하다가 그 후부터는 아래로 이동
			if (elapsedTime <= reachTargetTime * 0.5f)
			{
				// With moveUpSpeed 5 and a 0.02 s frame, each step closes 10% of the gap to a
				// point 5 units above the target height.
				nextPosition.y = Mathf.Lerp(_transform.position.y, targetPosition.y + 5.0f, moveUpSpeed * Time.deltaTime);
			}
			else if (_transform.position.z >= 0)
			{
				// 아래로 이동하면 점점 더 빠른 속도로
				moveDownSpeed += 45 * Time.deltaTime;
				// Fall speed gains 45 units per second every second, and MoveTowards stops it at
				// the target height.
				nextPosition.y = Mathf.MoveTowards( _transform.position.y, targetPosition.y, moveDownSpeed * Time.deltaTime );
			}
			else
			{
				nextPosition.y -= moveDownSpeed * Time.deltaTime;
			}

			// 3) z는 똑같이 실시간으로 target 쪽으로 이동
			nextPosition.z += velocityXZ.z * Time.deltaTime;

			bodyTransform.LookAt(nextPosition);

			// 위치 이동
			_transform.position = nextPosition;

			yield return new WaitForEndOfFrame();
		}
	}
	#endregion
}
