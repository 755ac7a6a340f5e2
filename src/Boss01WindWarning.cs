using UnityEngine;

public class Boss01WindWarning : MonoBehaviour 
{
	public Transform[] targetTransform;
	
	public bool randomAngleStart = true;
	public float minRotationSpeed = 360f;
	public float maxRotationSpeed = 360f;
	private float rotationSpeed;
	private Transform _transform;
	
	void Start()
	{
		_transform = GetComponent<Transform>();
		
		rotationSpeed = Random.Range(minRotationSpeed,maxRotationSpeed);
		
		if(Random.Range(0,2) == 0)
			rotationSpeed *= -1f;
		
		if(randomAngleStart)
			_transform.eulerAngles = new Vector3(0f,0f,Random.Range(-180f,180f));
	}
	
	void Update()
	{
		Vector3 tempVector = _transform.eulerAngles;
		tempVector.z += rotationSpeed * Time.deltaTime;
		_transform.eulerAngles = tempVector;
	}
	
	public void StopRotation()
	{
		Destroy(gameObject);
	}
	
	public Vector3[] GetTargetPosition()
	{
		Vector3[] returnValue = new Vector3[2];
		
		returnValue[0] = targetTransform[0].position;
		returnValue[1] = targetTransform[1].position;
		
		return returnValue;
	}
}
