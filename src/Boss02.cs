using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Boss02 : BossBase
{	
	public enum Boss02Pattern
	{
		Attack_Random = 0,
		Attack_ThrowIce = 1,
		Attack_Rush = 2,
		Attack_Claw = 3,
		Attack_TailMissle = 4,
		Attack_Earthquake = 5,
		Attack_Breath = 6,
		Attack_Final = 7,
		Attack_None = 8,
	}
	private Boss02Pattern _currentPattern = Boss02Pattern.Attack_None;	
	private Boss02Pattern lastAttackPattern;
	public Boss02Pattern fixedPattern;
	
	Queue<Boss02Pattern> nextFixedPattern;
	
	private int clawCount;
	private Vector3 currentLine = CommonValue.CommonPosition.CENTERLINE;
	private float elapsedTime_FinalIdle;
	
	public GameObject efx_Claw_Left;
	public GameObject efx_Claw_Right;
	public GameObject bullet_ThrowIce;
	public GameObject bullet_Rush;
	public GameObject[] finalTarget;
	public GameObject[] efx_Claw;
	public GameObject efx_tailMissile;
	public GameObject efx_earthquake;
	public GameObject efx_Breath;
	public GameObject efx_Step;
	public GameObject efx_Bite;
	public GameObject blizzard;
	
	private GameObject obj_Blizzard;
	private GameObject bossGround;
	
	public Transform leftHand;
	public Transform rightHand;
	public Transform[] tailMissileTransform;
	
	public AudioClip sfx_Blizzard;
	
	private bool isRightHandThrow;
	private int clawIndex;
	private int[] finalTargetSeq;
	private int finalTargetIndex;
	
	private int patternCount_AfterEarthquake = -1;
	GameObject obj_earthquake;
	
	protected override void Awake()
	{
		base.Awake();
		
		appearPosition = new Vector3(0f,-6f,30f);
		finalPosition = new Vector3(0f,-6f,40f);
		initPosition = new Vector3(0f,-50f,-20f);
		runAwayPosition = new Vector3(10f,50f,100f);
		appearTime = 1.5f;
		armorDamageFrom = CommonValue.BalanceTable.dragon01BulletAttackDamage[5];
		
		parts = new BossParts[5];
		parts[0] = new BossParts(500f,0.5f,1f);
		parts[1] = new BossParts(100f,1f,1.5f);
		parts[2] = new BossParts(30f,0.5f,2.75f);
		parts[3] = new BossParts(250f,1f,1.15f);
		parts[4] = new BossParts(250f,1f,1.15f);
		
		nextFixedPattern = new Queue<Boss02Pattern>();
		nextFixedPattern.Clear();
		
		for(int i=0;i<partsMaterial.Length;i++)
			partsMaterial[i].mainTexture = originalTexture;
	}
	
	public override void ReadyforAttack()
	{	
		if(_bossState == BossState.Stage)
		{
			_anim.SetTrigger("Turn_Back");
			StageManager.instance.createNextPattern();
			GamePlayManager.instance.currentPhase++;
			UIManager_GamePlay.instance.SwitchDistanceBar(true);
				
			GiveReward();
		}
		else if(_bossState == BossState.Scene)
		{
			return;
		}
		else if(_bossState == BossState.FinalAttack)
		{	
			GiveReward();
			_currentPattern = Boss02Pattern.Attack_None;
			Invoke("DoAttack",1f);
		}
		else
		{
			_currentPattern = Boss02Pattern.Attack_None;
			Invoke("DoAttack",1f);
		}
	}
	
	public void DoAttack()
	{
		int index = meetLevel + 3;
		Boss02Pattern attackPattern = (Boss02Pattern) Random.Range(1,index);
		while(attackPattern == lastAttackPattern)
		{
			attackPattern = (Boss02Pattern) Random.Range(1,index);
		}
		
		if(fixedPattern != Boss02Pattern.Attack_Random)
			attackPattern = fixedPattern;
		
		if(_bossState == BossState.FinalAttack)
			attackPattern = Boss02Pattern.Attack_Final;
		
		if(nextFixedPattern.Count != 0)
			attackPattern = nextFixedPattern.Dequeue();			
		
		if(attackPattern == Boss02Pattern.Attack_Earthquake)
				MakeFixedPatternForEarthQuake();		
		
		switch(attackPattern)
		{					
			case Boss02Pattern.Attack_Rush :		
				
				_anim.SetTrigger("Attack_Rush");
				break;
				
			case Boss02Pattern.Attack_Claw :		
				
				_anim.SetTrigger("Attack_Claw");
				
				clawIndex = Random.Range(1,7);
				_anim.SetInteger("Attack_Claw_Index",clawIndex);
				_anim.SetBool("Attack_Claw_Continue",true);
				
				clawCount = meetLevel + Random.Range(0,2) + 1;			
				break;
				
			case Boss02Pattern.Attack_ThrowIce :	
				
				if(Random.Range(0,2) == 0)
				{
					isRightHandThrow = false;
					_anim.SetTrigger("Attack_ThrowIce_Left");
				}
				else
				{
					isRightHandThrow = true;
					_anim.SetTrigger("Attack_ThrowIce_Right");
				}
				
				break;
				
			case Boss02Pattern.Attack_Earthquake :
				_anim.SetTrigger("Attack_Earthquake");
				
				break;
			
			case Boss02Pattern.Attack_TailMissle :
				_anim.SetTrigger("Attack_Tail");				
				break;
				
			case Boss02Pattern.Attack_Breath :
				_anim.SetTrigger("Attack_Breath");
				break;
				
			case Boss02Pattern.Attack_Final :
				
				_anim.SetTrigger("Attack_Final");
				
				iTween.MoveTo
					(gameObject,iTween.Hash(
						"position",finalPosition,
						"time",0.5f,
						"easetype",iTween.EaseType.easeOutExpo,
						"islocal",true));
				
				StartCoroutine(AttackFinalProcess());
				break;
		}		
		
		_currentPattern = attackPattern;
		lastAttackPattern = attackPattern;
	}
	
	void MakeFixedPatternForEarthQuake()
	{
		if(Random.Range(0,2) == 0)
		{
			nextFixedPattern.Enqueue(Boss02Pattern.Attack_TailMissle);
			nextFixedPattern.Enqueue(Boss02Pattern.Attack_ThrowIce);
			nextFixedPattern.Enqueue(Boss02Pattern.Attack_Breath);
		}
		else
		{
			nextFixedPattern.Enqueue(Boss02Pattern.Attack_ThrowIce);
			nextFixedPattern.Enqueue(Boss02Pattern.Attack_TailMissle);
			nextFixedPattern.Enqueue(Boss02Pattern.Attack_Breath);
		}
	}
	
	public void Attack_ClawStart()
	{
		clawCount--;		
		clawIndex = Random.Range(1,7);		
		_anim.SetInteger("Attack_Claw_Index",clawIndex);
		
		if(clawCount <= 0)
		{
			_anim.SetBool("Attack_Claw_Continue",false);
		}
	}
	
	public void Attack_ClawEnd()
	{
		if(clawCount <= 0)
			ReadyforAttack();
	}
	
	protected override void OnChangeState(EnemyState newState)
	{
		switch(newState)
		{
			case EnemyState.Appear :
				gameObject.SetActive(true);
				_transform.position = appearPosition;
				_transform.eulerAngles = new Vector3(0f,180f,0f);
				
				_anim.SetTrigger("Turn");
				ChangeBossState(BossState.BossFight);
				break;
					
			case EnemyState.Normal :							
				ReadyforAttack();
				break;
		}
	}
	
	IEnumerator AttackFinalProcess()
	{
		yield return null;
				
		while(true)
		{						
			_anim.SetFloat("Attack_Final_DistanceZ",_transform.position.z);
			
			if(_transform.position.z <= 19.5f)
			{
				Vector3 nextPosition = _transform.position;
				nextPosition.z = 19.5f;
				_transform.position = nextPosition;
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	public void LinkBossGround(GameObject ground)
	{
		bossGround = ground;
	}
	
	void MoveGround()
	{
		if(bossGround != null)
		{
			if(meetLevel != 3)
			{
				bossGround.GetComponent<BossGround>().StartMove();
			}
			else
			{
				bossGround.SetActive(false);
			}
		}
	}

	public void Scream()
	{
		LightManager.instance.SetFog_Boss02();
		Invoke("MakeBlizzard",1.25f);
	}
	
	void MakeBlizzard()
	{
		obj_Blizzard = Instantiate(blizzard) as GameObject;
		SoundManager.instance.PlayLoopClip(sfx_Blizzard);
	}
	
	public void DoAttack_ThrowIce()
	{
		GameObject obj_Effect = null;
		
		if(isRightHandThrow == false)
			obj_Effect = Instantiate(efx_Claw_Left) as GameObject;
		else
			obj_Effect = Instantiate(efx_Claw_Right) as GameObject;
		
		obj_Effect.transform.position = _transform.position;
		obj_Effect.transform.eulerAngles = _transform.eulerAngles;
	}
	
	public void DoAttack_Claw()
	{
		GameObject obj_Attack_Claw = Instantiate(efx_Claw[clawIndex - 1]) as GameObject;
		obj_Attack_Claw.transform.position = Vector3.zero;
	}
	
	public void MakeIce()
	{
		GameObject obj_Ice = Instantiate(bullet_ThrowIce) as GameObject;
		if(isRightHandThrow == false)
			obj_Ice.transform.position = leftHand.position;
		else
			obj_Ice.transform.position = rightHand.position;
	}
	
	public void MakeRushCollider()
	{
		GameObject obj_Rush = Instantiate(bullet_Rush) as GameObject;
		obj_Rush.transform.position = Vector3.zero;
	}
	
	public void DoAttack_Fianl_Start()
	{
		finalTargetSeq = CommonFunction.GetRandomIntArray(5,5,false);
		finalTarget[finalTargetSeq[finalTargetIndex]].SetActive(true);
	}
	
	public void NextFinalTargetOn()
	{
		_anim.SetTrigger("Attack_Final_Damage");
		
		finalTargetIndex++;
		
		if(finalTargetIndex >= 5)
		{
			FinalDead();
		}
		else
		{
			finalTarget[finalTargetSeq[finalTargetIndex]].SetActive(true);
		}
	}
	
	public void FinalDead()
	{
		Destroy(obj_Blizzard);
		LightManager.instance.ResetFog();
		SceneManager.instance.Scene02LastStart();
	}
	
	public void DoAttack_TailMissile()
	{
		for(int i=0;i<tailMissileTransform.Length;i++)
		{
			GameObject obj_TailMissile = Instantiate(efx_tailMissile) as GameObject;
			obj_TailMissile.transform.position = tailMissileTransform[i].position;
			if(i <= 4)
				obj_TailMissile.GetComponent<EnemyBullet_Boss02_TailMissile>().SetDirectionLeft();
			obj_TailMissile.GetComponent<EnemyBullet_Boss02_TailMissile>().Fire(0.5f + i * 0.2f);
		}
	}
	
	public void MakeEarthQuake()
	{
		obj_earthquake = Instantiate(efx_earthquake) as GameObject;
		obj_earthquake.transform.position = CommonValue.CommonPosition.GetRandomLine();
	}
	
	public void MakeBreath()
	{
		GameObject obj_Breath = Instantiate(efx_Breath) as GameObject;
		obj_Breath.transform.position = Vector3.zero;
	}
	
	public void MakeFinalBite()
	{
		GameObject obj_Bite = Instantiate(efx_Bite) as GameObject;
		obj_Bite.transform.position = Vector3.zero;
		obj_Bite.transform.SetParent(Camera.main.transform);
		
		DragonControl.instance.Damage(999.9f);		
	}
	
	public void MakeStepEFX(int index)
	{
		GameObject obj_Step = Instantiate(efx_Step) as GameObject;
		
		if(index == 0)
			obj_Step.transform.position = leftHand.position;
		else
			obj_Step.transform.position = rightHand.position;
	}
}
