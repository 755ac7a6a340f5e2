/*
 * Moves a projectile straight along a set direction each frame and, on touching an object tagged
 * Dragon, damages the dragon, spawns deadEffect there and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class EnemyBullet_Straight : EnemyBullet
{
	public GameObject deadEffect;
	public Transform	bodyTransform;

	Transform	_transform;
	public float speed = 10;
	Vector3 direction = Vector3.zero;

	void Awake()
	{
		_transform = GetComponent<Transform>();
	}

	void OnEnable()
	{
		StartCoroutine("UpdateMove");
	}

	void OnDisable()
	{
		// Clearing direction keeps a re-enabled bullet still until SetDirection is called again.
		direction = Vector3.zero;
	}

	IEnumerator UpdateMove()
	{
		yield return null;

		while( true )
		{
			if (direction != Vector3.zero)
			{
				// Translate works in local space by default; normalizing makes speed the distance
				// per second.
				_transform.Translate( direction.normalized * speed * Time.deltaTime);
			}
			
			yield return new WaitForEndOfFrame();
		}
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if( other.CompareTag("Dragon") )
		{
			DragonControl.instance.Damage(damageAmount, attr);

			GameObject effect = Instantiate(deadEffect) as GameObject;
			effect.transform.position= _transform.position ;

			Destroy(gameObject);
		}
	}

	public void SetDirection(Vector3 newDirection)
	{
		direction = newDirection;

		if (bodyTransform != null)
		{
			bodyTransform.LookAt(_transform.position + newDirection);
		}
	}
}
