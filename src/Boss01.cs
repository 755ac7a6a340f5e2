using UnityEngine;
using System.Collections;

public class Boss01 : BossBase
{
	public enum Boss01Pattern
	{
		Attack_Random = 0,
		Attack_Bullet = 1,		
		Attack_Tail = 2,
		Attack_Wind = 3,
		Attack_Breath = 4,
		Attack_Final = 5,
		Attack_None = 6,		
	}
	private Boss01Pattern _currentPattern = Boss01Pattern.Attack_None;
	private Boss01Pattern lastAttackPattern;
	
	public Transform shootingTransform;
	public GameObject enemyBullet;
	public GameObject enemyBullet02;
	public GameObject enemyBullet_Breath;
	public Vector3 randomTargetPosition;
	public Boss01Pattern fixedPattern;
	
	public GameObject enemyAttack_Tail;
	public GameObject enemyAttack_Wind;
	public GameObject enemyAttack_Wind_Warning;
	public GameObject enemyAttack_Final;
	public GameObject enemyAttack_Final_Bullet;
	
	public GameObject efx_Breath2;
	public GameObject efx_Breath;	
	public Transform[] wingPosition;
	
	private Vector3 breathPosition;
	private GameObject obj_Breath;
	private GameObject obj_Wind_Warning;
	private GameObject[] obj_Wind = new GameObject[2];
	
	private float attackTailAngle;
	
	protected override void Awake()
	{
		base.Awake();
		obj_Wind = new GameObject[2];
		appearPosition = new Vector3(0f,-1f,12f);
		finalPosition = new Vector3(0f,-1f,22f);
		initPosition = new Vector3(0f,20f,-20f);
		appearTime = 1.5f;
		armorDamageFrom = CommonValue.BalanceTable.dragon01BulletAttackDamage[3];
			
		parts = new BossParts[5];
		parts[0] = new BossParts(60f,1f,2.5f);
		parts[1] = new BossParts(200f,1f,1f);
		parts[2] = new BossParts(45f,0.3f,2.75f);
		parts[3] = new BossParts(100f,0.5f,0.75f);
		parts[4] = new BossParts(100f,0.5f,0.75f);
		
		for(int i=0;i<partsMaterial.Length;i++)
			partsMaterial[i].mainTexture = originalTexture;
		
		runAwayPosition = new Vector3(10f,50f,100f);
	}
	
	protected override void Update()
	{			
		switch(_currentPattern)
		{			
			case Boss01Pattern.Attack_Breath :
				breathPosition = Vector3.MoveTowards(breathPosition,targetTransform.position,8.5f * Time.deltaTime);
				
				Vector2 tempVector2 = breathPosition - shootingTransform.position;
				tempVector2.x *= 0.1f;
				tempVector2.y *= 0.2f;
				_anim.SetFloat("BreathX",tempVector2.x);
				_anim.SetFloat("BreathY",tempVector2.y);
			
				if(obj_Breath != null)
				{
					obj_Breath.transform.LookAt(breathPosition);
				}
				break;
				
			case Boss01Pattern.Attack_None :
				break;
				
			case Boss01Pattern.Attack_Tail :
				Vector3 tempRotationVector3 = _transform.eulerAngles;
				tempRotationVector3.z = Mathf.MoveTowardsAngle(tempRotationVector3.z,attackTailAngle,rotationSpeed * Time.deltaTime);
				
				_transform.eulerAngles = tempRotationVector3;
				break;
		}
		
	}
	
	
	public override void ReadyforAttack()
	{	
		if(_bossState == BossState.Stage)
		{
			_anim.SetTrigger("Turn_Back");
			StageManager.instance.createNextPattern();
			GamePlayManager.instance.currentPhase++;
			UIManager_GamePlay.instance.SwitchDistanceBar(true);
			
			if(meetLevel == 2)
				GamePlayManager.instance.UnlockNextStage();
			
			GiveReward();
		}
		else if(_bossState == BossState.Scene)
		{
			return;
		}
		else if(_bossState == BossState.FinalAttack)
		{	
			GiveReward();
			_currentPattern = Boss01Pattern.Attack_None;
			_transform.eulerAngles = Vector3.zero;
			Invoke("DoAttack",1f);
		}
		else
		{
			_currentPattern = Boss01Pattern.Attack_None;
			_transform.eulerAngles = Vector3.zero;
			Invoke("DoAttack",1f);
		}
	}	
	
	public void DoAttack()
	{
		int index = (meetLevel + 2);
		Boss01Pattern attackPattern = (Boss01Pattern) Random.Range(1,index);
		while(attackPattern == lastAttackPattern)
		{
			attackPattern = (Boss01Pattern) Random.Range(1,index);
		}
		
		if(fixedPattern != Boss01Pattern.Attack_Random)
			attackPattern = fixedPattern;
		
		if(_bossState == BossState.FinalAttack)
			attackPattern = Boss01Pattern.Attack_Final;
		
		switch(attackPattern)
		{					
			case Boss01Pattern.Attack_Wind :
				_anim.SetTrigger("Attack_Wind");
				
				obj_Wind[0] = Instantiate(enemyAttack_Wind) as GameObject;
				obj_Wind[1] = Instantiate(enemyAttack_Wind) as GameObject;
				
				obj_Wind[0].transform.position = wingPosition[0].position;
				obj_Wind[1].transform.position = wingPosition[1].position;
				
				obj_Wind_Warning = Instantiate(enemyAttack_Wind_Warning) as GameObject;
				obj_Wind_Warning.transform.position = targetTransform.position;
				
				break;
			
			case Boss01Pattern.Attack_Tail :
				_anim.SetTrigger("Attack_Tail");
				
				attackTailAngle = Random.Range(-15f,15f);
				
				GameObject obj_Attack_Tail = Instantiate(enemyAttack_Tail) as GameObject;
				obj_Attack_Tail.transform.position = CommonValue.CommonPosition.GetRandomLine();
				obj_Attack_Tail.transform.eulerAngles = new Vector3(0f,0f,attackTailAngle);
				
				break;
				
			case Boss01Pattern.Attack_Breath :
				_anim.SetTrigger("Attack_Breath");
				
				breathPosition = targetTransform.position;
				Invoke("BreathEnd",5.0f);
				break;
				
			case Boss01Pattern.Attack_Bullet :
				_anim.SetTrigger("Attack_Bullet");
				break;
				
			case Boss01Pattern.Attack_Final :
				_anim.SetTrigger("Attack_Final");
				
				iTween.MoveTo
					(gameObject,iTween.Hash(
					"position",finalPosition,
					"time",0.5f,
					"easetype",iTween.EaseType.easeOutExpo,
					"islocal",true));
				break;
		}
		
		_currentPattern = attackPattern;
		lastAttackPattern = attackPattern;
	}
	
	protected override void OnChangeState(EnemyState newState)
	{
		switch(newState)
		{
		case EnemyState.Appear :
			gameObject.SetActive(true);
			_transform.position = initPosition;
			
			iTween.MoveTo
				(gameObject,iTween.Hash(
				"position",appearPosition,
				"time",appearTime,
				"easetype",iTween.EaseType.easeInOutSine,
				"islocal",true,
				"oncomplete","ActionReady"));
			
			_anim.SetTrigger("Turn");
			ChangeBossState(BossState.BossFight);
			break;
		}
		
	}
	
	void Turn()
	{
		
	}
	
	public void Rush()
	{
		_transform.eulerAngles = new Vector3(0f,Random.Range(-30f,30f),0f);		
		_anim.SetTrigger("Rush");
	}	
	
	public void Shoot(Vector3 shootTarget)
	{
		GameObject bullet = Instantiate(enemyBullet) as GameObject;
		bullet.transform.position = shootingTransform.position;
		
		Vector3 tempVector = shootTarget;
		tempVector.x += Random.Range(-randomTargetPosition.x,randomTargetPosition.x);
		tempVector.y += Random.Range(-randomTargetPosition.y,randomTargetPosition.y);
		tempVector.z += Random.Range(-randomTargetPosition.z,randomTargetPosition.z);
		
		bullet.GetComponent<EnemyBullet_Straight>().SetDirection(tempVector - shootingTransform.position);
	}
	
	public void Shoot5Ways()
	{
		if(_currentPattern == Boss01Pattern.Attack_Bullet || meetLevel >= 2)
		{
			int bulletCountByDifficultyLevel = 3;
			switch(meetLevel)
			{
				case 1 :
					bulletCountByDifficultyLevel = 3;
					break;
				case 2 :
					bulletCountByDifficultyLevel = 4;
					break;
				case 3 :
					bulletCountByDifficultyLevel = 5;
					break;
			}
					
			Vector3[] targetPositions = CommonValue.CommonPosition.GetRandomPosition(bulletCountByDifficultyLevel);
		
			foreach(Vector3 item in targetPositions)
				Shoot(item);
			
			SoundManager.instance.PlaySFX(CommonValue.SFX.Boss01_Bullet);
		}
	}
	
	public void BreathEnd()
	{
		_anim.SetTrigger("Attack_Breath_End");
		StopCoroutine("BreathProcess");
	}
	
	
	public void BreathStart()
	{
		obj_Breath = Instantiate(efx_Breath) as GameObject;
		obj_Breath.transform.position = shootingTransform.position;
		obj_Breath.transform.SetParent(shootingTransform);
		
		StartCoroutine("BreathProcess");		
	}
	
	IEnumerator BreathProcess()
	{
		yield return new WaitForSeconds(0.5f);
		
		SoundManager.instance.PlaySFX(CommonValue.SFX.Boss01_Breath);
		
		while(true)
		{
			GameObject obj_Bullet_Breath = Instantiate(enemyBullet_Breath) as GameObject;
			obj_Bullet_Breath.transform.position = shootingTransform.position;
			obj_Bullet_Breath.GetComponent<EnemyBullet_Constant_Boss01Breath>().moveToPosition(breathPosition);
			
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public void ShootWind()
	{
		Vector3[] targetPositions = obj_Wind_Warning.GetComponent<Boss01WindWarning>().GetTargetPosition();
		
		obj_Wind[0].GetComponent<EnemyBullet_Straight>().SetDirection(targetPositions[0] - obj_Wind[0].transform.position);
		obj_Wind[1].GetComponent<EnemyBullet_Straight>().SetDirection(targetPositions[1] - obj_Wind[1].transform.position);
		obj_Wind_Warning.GetComponent<Boss01WindWarning>().StopRotation();
	}
	
	public void FinalBreath()
	{
		obj_Breath = Instantiate(efx_Breath2) as GameObject;
		obj_Breath.transform.position = shootingTransform.position;
		obj_Breath.transform.SetParent(_transform);
		
		StartCoroutine("FinalBreathProcess");
	}
	
	IEnumerator FinalBreathProcess()
	{
		yield return null;
		int finalAttackCount = 0;
		
		SoundManager.instance.PlaySFX(CommonValue.SFX.Boss01_FinalBreath);
		
		while(true)
		{
			finalAttackCount++;
			if(finalAttackCount >= 18)
				break;
			
			GameObject obj_Attack_Final = Instantiate(enemyAttack_Final) as GameObject;
			obj_Attack_Final.transform.position = Vector3.zero;
			
			GameObject obj_Attack_Final_Bullet = Instantiate(enemyAttack_Final_Bullet) as GameObject;
			obj_Attack_Final_Bullet.transform.position = shootingTransform.position;			
			obj_Attack_Final_Bullet.transform.SetParent(obj_Attack_Final.transform);
								
			GameObject fragments = Instantiate(enemyBullet02) as GameObject;
            fragments.transform.position = shootingTransform.position;
            fragments.transform.SetParent(obj_Attack_Final_Bullet.transform.FindChild("AutoRolling").transform);
				
			SoundManager.instance.PlaySFX(CommonValue.SFX.Boss01_FinalBullet);
				
			yield return new WaitForSeconds(Random.Range(0.5f,0.75f));
		}
		
		ChangeBossState(BossState.Scene);
		SceneManager.instance.Scene01LastStart();		
	}
}
