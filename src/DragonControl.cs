/*
 * Controls the player's dragon mount: it loads its stats from balance tables and saved upgrade
 * levels, tracks HP, bonus HP, SP and lives, and moves between states whose setter runs exit and
 * entry actions. Collisions, Freeze, Damage and EventDamage use up the item shield first, then a
 * life, and only then set Die, which schedules a delayed game-over check. The skill coroutines
 * spend SP to raise forward speed and strike enemies with a pool of lightning objects, keeping the
 * collider off meanwhile. The component works through the MeControl, GamePlayManager,
 * UIManager_GamePlay and SoundManager singletons and exposes itself through a static instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;


public class DragonControl : MonoBehaviour {
	/// <summary>
	/// Set in Awake by the first dragon only; later instances leave it pointing at the first.
	/// </summary>
	public  static DragonControl instance;

	public enum DragonState
	{
		None = 0,
		Normal,
		Fronzen,
		Damage,
		Die,
		Event,
		Scene
	}
	/// <summary>
	/// Starts as None, so the first assignment runs OnExitState with no matching case.
	/// </summary>
	private DragonState _state = DragonState.None;
	public DragonState State
	{
		get { return _state; }
		set
		{
			// Exit actions run for the old state, then entry actions, before the field changes, so
			// OnChangeState still reads the previous state through State and can branch on it.
			OnExitState(_state);
			OnChangeState(value);
			_state = value;
		}
	}

	/// <summary>
	/// Speed used for forward movement; the skill, events, Die paths and Update overwrite it, and
	/// it returns to speed_normal when they end.
	/// </summary>
	public ObscuredFloat speed_forward = 75f;
	public ObscuredFloat speed_normal  = 75f;
	public ObscuredFloat speed_boost   = 175f;
    /// <summary>
    /// Forced every frame by Update while eventSpeedIndex is set.
    /// </summary>
    ObscuredFloat speed_Event_Boss02 = 25f;
    public ObscuredFloat inc_dec_speed = 100f;

    public GameObject efx_WindDamage;
	public GameObject efx_Frozen;
	public GameObject efx_Boost;
	public GameObject efx_Armor;
	public GameObject efx_ItmeShield;
	public GameObject efx_Skill_Thunder;
	public GameObject efx_Frozen_Touch;

	public ObscuredFloat bulletDamage = 1f;
	public ObscuredFloat subBulletDamage = 2f;
	public ObscuredFloat bulletBonusDamage = 0f;

	public ObscuredFloat maxHP = 8f;
	public ObscuredFloat maxBonusHP = 0f;
	public ObscuredFloat currentHP;
	public ObscuredFloat currentBonusHP = 0f;

	public ObscuredFloat maxSP = 0f;
	public ObscuredFloat currentSP;

	public ObscuredInt maxLife = 0;
	public ObscuredInt currentLife = 0;

	ObscuredFloat defensivePower = 0f;

	Animator _anim;
	Transform _transform;
	GameObject obj_Boost;
	GameObject obj_ItemShield;
	GameObject obj_frozen;
	DragonLineMove _lineMove;
	DragonShot _shot;

	/// <summary>
	/// The item shield absorbs exactly one hit or freeze and is then cleared together with its
	/// effect object.
	/// </summary>
	ObscuredBool item_Shield = false;
	/// <summary>
	/// While true, ShiledProcess and ContinueProcess leave the collider disabled when their two
	/// seconds end, so the skill's invulnerability is not cut short.
	/// </summary>
	bool isSkillPlaying = false;

	/// <summary>
	/// Taps on the ice since the last freeze; reset on each entry into Fronzen.
	/// </summary>
	int touchCountFrozen = 0;

	Transform motherTransform;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		_anim = GetComponent<Animator> ();
		_transform = GetComponent<Transform> ();
		_lineMove = GetComponent<DragonLineMove>();
		_shot = GetComponent<DragonShot>();
		// Holds a not-yet-started enumerator so the first StopCoroutine call in OnChangeState gets
		// a non-null argument.
		_gameoverEnumerator = GameOverProcess (0.0f);
		// Parent saved here is restored when the dragon leaves an event vehicle.
		motherTransform = transform.parent;
		MakeLightningPool ();
	}

	void Start () {
		InitStatus ();
	}


	void InitStatus(){
		// Saved upgrade levels index the balance arrays; DEF and ATT default to level 1, SP and AP
		// to level 0.
		this.maxHP = CommonValue.BalanceTable.me01MaxHP [ObscuredPrefs.GetInt ("Me01DEFLevel", 1) ];
		this.maxSP = CommonValue.BalanceTable.me01MaxSP [ObscuredPrefs.GetInt ("Me01SPLevel", 0) ];
		this.maxLife = CommonValue.BalanceTable.dragon01MaxLife [ObscuredPrefs.GetInt ("Dragon01DEFLevel", 1) ];
		this.defensivePower = CommonValue.BalanceTable.me01AP [ObscuredPrefs.GetInt ("Me01APLevel", 0) ];
		this.speed_forward = this.speed_normal;
		this.currentHP = this.maxHP;
		// SP starts full at 100 regardless of maxSP, so the lightning skill is ready at once.
		this.currentSP = 100;
		this.currentLife = this.maxLife;
		// Stored items are applied and consumed only outside boss mode.
		if ( ! GamePlayManager.instance.IsBossMode() ) {
			ApplyItem ();
		}
		// ApplyItem must run first so the Item03 bonus is included; e.g. base 2 plus 0.5 gives 2.5
		// and a sub-bullet damage of 7.5. The bonus field keeps its value when a continue calls
		// this again after the item is consumed.
		this.bulletDamage = CommonValue.BalanceTable.dragon01BulletAttackDamage [ ObscuredPrefs.GetInt ("Dragon01ATTLevel", 1) ] + (float)this.bulletBonusDamage;
		this.subBulletDamage = bulletDamage * 3f;
		UIManager_GamePlay.instance.InitUI ();
	}

	GameObject[] obj_Skill_Lightning;


	/// <summary>
	/// Ten lightning objects are made up front; Skill01Process cycles through them by index 0 to 9.
	/// </summary>
	void MakeLightningPool(){
		obj_Skill_Lightning = new GameObject[10];
		for( int i =0; i < 10; ++i ) {
			obj_Skill_Lightning [i] = Instantiate (efx_Skill_Thunder) ;
		}
	}
	GameObject GetLightningObject(){
		for( int i =0; i < 10; ++i ) {
			if ( ! obj_Skill_Lightning [i].activeSelf ) {
				return obj_Skill_Lightning [i];
			}
		}
		Debug.LogError ("Lightning Pool is full");
		return null;
	}

	void ApplyItem(){
		// A stored value of 1 or 2 counts as owned; the key is set to 0 afterwards, so each item
		// lasts for one run.
		if ( ObscuredPrefs.GetInt ("Item01") == 1 || ObscuredPrefs.GetInt ("Item01") == 2 ) {
			this.item_Shield = true;
			UIManager_GamePlay.instance.SetItemIcon (0, true);
			ObscuredPrefs.SetInt ("Item01", 0 );

			obj_ItemShield = Instantiate( efx_ItmeShield ) as GameObject;
			obj_ItemShield.transform.position = _transform.position ;
			obj_ItemShield.transform.SetParent ( _transform ) ;
		}
		if ( ObscuredPrefs.GetInt ("Item02") == 1 || ObscuredPrefs.GetInt ("Item02") == 2 ) {
			// Bonus HP is a second bar as large as maxHP that starts half full, e.g. maxHP 8 gives
			// maxBonusHP 8 and currentBonusHP 4.
			this.maxBonusHP = this.maxHP ;
			this.currentBonusHP = this.maxBonusHP * 0.5f;
			UIManager_GamePlay.instance.SetItemIcon (1, true);
			ObscuredPrefs.SetInt ("Item02", 0 );
		}
		if ( ObscuredPrefs.GetInt ("Item03") == 1 || ObscuredPrefs.GetInt ("Item03") == 2 ) {
			this.bulletBonusDamage = 0.5f;
			UIManager_GamePlay.instance.SetItemIcon (2, true);
			ObscuredPrefs.SetInt ("Item03", 0 );
		}
	}

	void Update(){
		if ( this.State == DragonState.Die ) {
			return;
		}

		// While the event speed flag is set, this overrides any other speed change made earlier in
		// the frame.
		if ( this.eventSpeedIndex >= 1 ) {
			this.speed_forward = speed_Event_Boss02 ;
		}
	}

	#region State 



	void OnExitState(DragonState prevState)
	{
		switch(prevState)
		{
		case DragonState.Fronzen:
			// Leaving the frozen state removes the ice effect, hides the tap notice, restarts the
			// animation and lets the rider move again.
			Destroy( this.obj_frozen ) ;
			UIManager_GamePlay.instance.SetTabNotice ( false ) ;
			_anim.speed = 1.0f;
			MeControl.instance.State = MeControl.MeState.Normal ;
			break;
		case DragonState.Event:
			// Stops any iTween motion started on the dragon while it was riding.
			iTween.Stop( this.gameObject );
			_anim.speed = 1.0f;
			MeControl.instance.State = MeControl.MeState.Normal ;
			break;
		}
	}

	void OnChangeState(DragonState newState)
	{
		switch (newState)
		{
		case DragonState.Die:
			// The game-over delay depends on the state being left: 0.5 s from frozen, 0.1 s from
			// an event, otherwise 1.5 s. The pending check is stopped first so only one runs.
			switch (this.State) {
			case DragonState.Fronzen:
				StopCoroutine(this._gameoverEnumerator);
			    StartCoroutine(this._gameoverEnumerator = GameOverProcess(0.5f));
				break;
			case DragonState.Event:
				StopCoroutine(this._gameoverEnumerator);
				StartCoroutine(this._gameoverEnumerator = GameOverProcess(0.1f));
				break;
			default:
			    StopCoroutine(this._gameoverEnumerator);
			    StartCoroutine(this._gameoverEnumerator = GameOverProcess(1.5f));
				break;
			}

			break;
		case DragonState.Event:
			// Riding disables shooting UI, freezes the animation and blocks the rider's movement
			// until DetachEvent.
			this._shot.SetEnableUI ( false ) ;
			this._anim.speed = 0.0f;
			MeControl.instance.State = MeControl.MeState.DontMove ;
			break;
		case DragonState.Fronzen:
			this.touchCountFrozen = 0;
			// The ice effect is parented to the dragon so it follows it, and is destroyed by
			// OnExitState.
			this.obj_frozen = Instantiate (efx_Frozen) as GameObject;
			this.obj_frozen.transform.position = _transform.position ;
			this.obj_frozen.transform.SetParent ( _transform ) ;
			UIManager_GamePlay.instance.SetTabNotice ( true ) ;
			_anim.speed = 0f;
			MeControl.instance.State = MeControl.MeState.DontMove ;
			break;
		case DragonState.Normal:
			switch (this.State) {
			case DragonState.Fronzen:
				_anim.SetTrigger("Reset");
				break;
			case DragonState.Event:
				// Returning from an event puts the dragon back at the origin and resets its lane
				// movement.
				ResetPosition();
				_anim.SetTrigger("Reset");
				break;
			}

			break;
		}
	}


	#endregion state
	public void TryToBreakFrozen(){
		this.touchCountFrozen ++ ;
		GameObject effect = Instantiate( this.efx_Frozen_Touch ) as GameObject;
		effect.transform.position = this._transform.position ;

		// Seven taps break the ice; the count restarts each time the dragon is frozen.
		if ( this.touchCountFrozen >= 7 ) {
			BreakFrozen ();
		}
	}

	public void BreakFrozen(){
		// Keeps a lifetime count of broken ice in saved prefs and passes it to the achievement
		// check.
		int breakComuClearValue = ObscuredPrefs.GetInt ("TotalBreakingIceCount", 0);
		breakComuClearValue ++ ;
		ObscuredPrefs.SetInt ("TotalBreakingIceCount", breakComuClearValue);
		AchievementManager.instance.CheckAch(CommonValue.AchIndex.RecoverIce3,breakComuClearValue);
		SoundManager.instance.PlaySFX (CommonValue.SFX.IceBreak);
		// Setting Normal runs the frozen exit cleanup and the animation reset.
		ActionReady ();
	}

	void OnTriggerEnter(Collider other) {
		if ( this.State == DragonState.Event ) {
			// Event 중일 때는 충돌체크 하지 않음
			return ;
		}

		// Only the Obstacle and Structure layers count as crashes, and not once the dragon is
		// already dead.
		if ( LayerMask.NameToLayer ("Obstacle") == other.gameObject.layer || LayerMask.NameToLayer ("Structure") == other.gameObject.layer ) {
			if ( this.State != DragonState.Die ) {
				Die_Crash ();
			}
		}
	}

	public void ResetPosition(){
		_transform.position = Vector3.zero;
		_lineMove.ResetLine ();
	}

	/// <summary>
	/// 탈 것 관련 함수들
	/// </summary>
	public void AttachEvent( GameObject vOjbect, Transform vAttachTransform ){
		// State is set before reparenting so the event entry actions run first.
		this.State = DragonState.Event;
		_transform.position = vAttachTransform.position;
		_transform.SetParent( vOjbect.transform );
	}

	public void DetachEvent(){
		_transform.SetParent( this.motherTransform );
		_transform.eulerAngles = Vector3.zero;
		this._shot.SetEnableUI( true ) ;
		// Setting Normal last runs the Event exit and entry steps, which stop tweens and reset the
		// position and lane.
		this.State = DragonState.Normal;
	}

	public void EventDamage(){
		// The shield or, failing that, one life is spent to survive the hit and drop off the
		// vehicle; with neither, the dragon dies after being detached by hand, since DetachEvent
		// would set Normal instead of Die.
		if ( this.item_Shield ) {
			this.item_Shield = false ;
			Destroy (this.obj_ItemShield.gameObject);
			StartCoroutine (ShiledProcess (true));
			SoundManager.instance.PlayVoice (CommonValue.VoiceEffect.Dragon01_Crash);

			Vector3 pos = _transform.position;
			pos.y = 0f;
			pos.z = 0f;
			_transform.position = pos;

			DetachEvent();
		} else {
			if ( currentLife >= 1 ) {
				currentLife -- ;
				StartCoroutine (ShiledProcess (false));
				SoundManager.instance.PlayVoice (CommonValue.VoiceEffect.Dragon01_Crash);

				Vector3 pos = _transform.position;
				pos.y = 0f;
				pos.z = 0f;
				_transform.position = pos;
				DetachEvent();
			} else {
				_transform.SetParent( this.motherTransform ) ;
				_transform.eulerAngles = Vector3.zero;
				this._shot.SetEnableUI( true ) ;
				State = DragonState.Die;
				speed_forward = 0.0f ;
			}

		}
	}

	/// <summary>
	/// 탈것 관련 함수들 끝
	/// </summary>

	public void Freeze(){

		if ( this.State == DragonState.Event ) {
			// Event 중일 때는 충돌체크 하지 않음
			return ;
		}

		// A shield blocks the life loss but the dragon still freezes.
		if ( this.item_Shield ) {
			this.item_Shield = false ;
			Destroy ( this.obj_ItemShield.gameObject ) ;
			State = DragonState.Fronzen;
		} else {
			if ( currentLife >= 1 ) {
				State = DragonState.Fronzen;
				currentLife -- ;
			}else{
				State = DragonState.Die;
				speed_forward = 0.0f ;
			}
		}
	} 
	
	public void Die_Crash(){
		if ( this.State == DragonState.Event ) {
			// Event 중일 때는 충돌체크 하지 않음
			return ;
		}
		_anim.speed = 1.0f;
		if ( this.item_Shield ) {
			// A zero direction stays zero after normalising, so the crash animation gets 0 for
			// both CrashX and CrashY.
			CrashToDirection ( Vector3.zero ) ;
			this.item_Shield = false ;
			Destroy ( this.obj_ItemShield.gameObject ) ;
			StartCoroutine ( ShiledProcess ( true ) ) ;
			SoundManager.instance.PlayVoice ( CommonValue.VoiceEffect.Dragon01_Crash )  ;
		} else {
			// The shield is spent before any life; either way ShiledProcess gives two seconds
			// without collisions.
			if ( currentLife >= 1 ) {
				CrashToDirection( Vector3.zero );
				currentLife -- ;
				StartCoroutine (ShiledProcess (false));
				SoundManager.instance.PlayVoice (CommonValue.VoiceEffect.Dragon01_Crash);
			}else{
				State = DragonState.Die;
				_anim.SetTrigger("Die_Crash");
				SoundManager.instance.PlayVoice ( CommonValue.VoiceEffect.Dragon01_Crash_Die )  ;
				SoundManager.instance.PlayVoice ( CommonValue.VoiceEffect.Me01_Crash_Die )  ;
				SoundManager.instance.PlaySFX (CommonValue.SFX.Damage_CrashDie);
				speed_forward = 0.0f ;
				Vector3 pos = _transform.position;
				// On the final crash the dragon is pushed 4 units back along z.
				pos.z -= 4f;
				_transform.position =pos ;
			}
		}
	}

	/// <summary>
	/// Dying from damage does not check shield or lives; those only guard crashes, freezes and
	/// event hits.
	/// </summary>
	public void Die_Damage(){
		_anim.speed = 1.0f;
		State = DragonState.Die;
		_anim.SetTrigger ( "Die_Damage" ) ;
		SoundManager.instance.PlayVoice ( CommonValue.VoiceEffect.Me01_Damage_Die )  ;
		speed_forward = 0.0f ;
	}

	public void ResetFromContinue(){
		// Started by name, so the coroutine can be stopped by its name string.
		StartCoroutine ( "ContinueProcess" ) ;
	}

	public void Damage( float vDamageAmount ){
		Damage ( vDamageAmount, CommonValue.Attribute.Normal, Vector3.zero ) ;
	}

	public void Damage( float vDamageAmount, CommonValue.Attribute attr ){
		Damage ( vDamageAmount, attr, Vector3.zero ) ;
	}

	public void Damage( float vDamageAmount, CommonValue.Attribute attr, Vector3 vDirection ){
		if ( this.State == DragonState.Event ) {
			// Event 중일 때는 충돌체크 하지 않음
			return ;
		}
		// A dead dragon ignores further damage.
		if ( this.State == DragonState.Die ) return;

		// Defensive power is a fraction taken off the hit, e.g. 0.2 turns 5 damage into 4.
		vDamageAmount -= vDamageAmount * this.defensivePower;

		// While bonus HP is positive it takes the whole hit and may go negative; the excess is not
		// carried into currentHP, e.g. bonus 1 and damage 4 leave bonus at -3 and HP unchanged.
		if ( this.currentBonusHP > 0 ) {
			this.currentBonusHP -= vDamageAmount;
		} else {
			this.currentHP -= vDamageAmount;
			// In boss mode only damage to real HP is passed on to the boss time-attack clock.
			if ( GamePlayManager.instance.IsBossMode() ) {
				GamePlayManager.instance.AddTime_BossTimeAttack( vDamageAmount ) ;
			}
		}


		GamePlayManager.instance.addMultiPlier ( -1 ) ;
		UIManager_GamePlay.instance.DamageFilterActivate();
		MeControl.instance.Damage(vDamageAmount, attr);

		switch ( attr ) {
		case CommonValue.Attribute.Wind:
			GameObject efx_WindDamage = Instantiate( this.efx_WindDamage ) as GameObject;
			efx_WindDamage.transform.position = this._transform.position ;
			efx_WindDamage.transform.SetParent ( this._transform );
			SoundManager.instance.PlaySFX ( CommonValue.SFX.Damage_Wind );
			break;
		case CommonValue.Attribute.Wind2:
			break;
		case CommonValue.Attribute.StrongAttack:
			if ( currentHP > 0 ) {
				SoundManager.instance.PlayVoice ( CommonValue.VoiceEffect.Me01_Damage_StrongAttack ) ;
				_anim.SetTrigger( "Damage" ) ;
			}
			break;
		case CommonValue.Attribute.Ink:
			UIManager_GamePlay.instance.SetInkFilter ( true ) ;
			break;
		case CommonValue.Attribute.Ice:
			// An ice hit freezes the dragon; if the same hit empties HP, Die follows from Fronzen
			// and uses the 0.5 s delay.
			this.State = DragonState.Fronzen;
			break;
		}

		if ( currentHP <= 0 ) {
			currentHP = 0f;
			Die_Damage ( ) ;
		} else {
			// The integer form of Range excludes 3, so one of three voice clips is chosen.
			switch ( UnityEngine.Random.Range(0, 3) ) {
			case 0:
				SoundManager.instance.PlayVoice ( CommonValue.VoiceEffect.Me01_Damage01 ) ;
				break;
			case 1:
				SoundManager.instance.PlayVoice ( CommonValue.VoiceEffect.Me01_Damage02 ) ;
				break;
			case 2:	default:
				SoundManager.instance.PlayVoice ( CommonValue.VoiceEffect.Me01_Damage03 ) ;
				break;
			}
		}
		// 흔들기 이펙트
		EffectTween.instance.Shake( new Vector3 ( 0.5f, 0.5f, 0.5f ), 0.5f ) ;

	}

	public void CrashToDirection( Vector3 vDirection ){
		State = DragonState.Damage;
		vDirection.Normalize();
		_anim.SetFloat ("CrashX", vDirection.x );					// 리액션 애니매이션 셋
		_anim.SetFloat ("CrashY", vDirection.y );
		_anim.SetTrigger ("Crash");
	}

	public void Crash( Vector3 obstaclePosition ){
		// A fixed 3 HP comes straight off currentHP, bypassing bonus HP and defensive power.
		currentHP -= 3;
		GamePlayManager.instance.addMultiPlier ( -0.5f ) ;
		if ( currentHP <= 0 ) {
			currentHP = 0f;
			Die_Damage ( ) ;
			return;
		}
		// Only the sideways x offset from the obstacle decides the knock-back direction.
		Vector3 crashVec = _transform.position - obstaclePosition;
		crashVec.y = 0f;
		crashVec.z = 0f;
		crashVec.Normalize();

		State = DragonState.Damage;
		_anim.SetFloat ("CrashX", crashVec.x );					// 리액션 애니매이션 셋
		_anim.SetFloat ("CrashY", 0f );
		_anim.SetTrigger ("Crash");
	}

	public void ActionReady(){
		_anim.speed = 1.0f;
		// Used to leave Damage or Fronzen; the state setter handles the cleanup.
		State = DragonState.Normal;
	}


	IEnumerator _gameoverEnumerator;
	IEnumerator GameOverProcess( float delayTime ){
		yield return new WaitForSeconds ( delayTime ) ;
		// Checked after the delay, so a continue that restores life and HP in the meantime cancels
		// the game over.
		if ( currentLife <= 0 || currentHP <= 0 ) {
			GamePlayManager.instance.GameOver ( );
		}
	}

	IEnumerator ContinueProcess(){
		// The collider stays off for two seconds after a continue, during which InitStatus refills
		// HP, SP and lives.
		GetComponent<Collider> ().enabled = false;
		_transform.position = Vector3.zero;
		_transform.eulerAngles = Vector3.zero;

		GameObject obj_Effect = Instantiate( efx_Armor ) as GameObject;
		obj_Effect.transform.position = _transform.position;
		obj_Effect.transform.SetParent (_transform);
		
		_anim.speed = 1.0f;
		_anim.SetTrigger ("Reset");
		_lineMove.ResetLine ();
		InitStatus();
		State = DragonState.Normal;

		yield return new WaitForSeconds ( 2.0f ) ;
		if ( ! this.isSkillPlaying ) {
			GetComponent<Collider>().enabled = true;
		}
	}

	IEnumerator ShiledProcess( bool isItem ){
		// Both branches show the same armour effect; the collider is off for two seconds.
		GetComponent<Collider> ().enabled = false;
		if ( isItem ) {
			GameObject obj_Effect = Instantiate( efx_Armor ) as GameObject;
			obj_Effect.transform.position = _transform.position;
			obj_Effect.transform.SetParent (_transform);
		} else {
			GameObject obj_Effect = Instantiate( efx_Armor ) as GameObject;
			obj_Effect.transform.position = _transform.position;
			obj_Effect.transform.SetParent (_transform);
		}

		yield return new WaitForSeconds ( 2.0f ) ;
		if ( ! this.isSkillPlaying ) {
			GetComponent<Collider>().enabled = true;
		}
	}

	public bool IsItemShiledOn(){
		return this.item_Shield;
	}

	public void OnClick_SkillButton(){
		// While frozen, the skill button is used to tap the ice instead.
		if ( this.State == DragonState.Fronzen ) {
			TryToBreakFrozen () ;
			return ;
		}

		// The lightning skill needs a full 100 SP and cannot overlap itself.
		if ( this.currentSP >= 100.0f && ! this.isSkillPlaying ) {
			StartCoroutine ( Skill01Process() ) ;
		}
	}

	public void OnButtonDown_DragonSkillButton(){
		// SP is spent up front; the shot stays enabled for 1.5 s unless DragonSkillStop ends it
		// early.
		if ( this.currentSP < CommonValue.BalanceTable.needSP_Dragon01Skill ||
			 this._shot.IsDragonSkillPlaying() ) {
			return ;
		}
		this.currentSP -= CommonValue.BalanceTable.needSP_Dragon01Skill;
		this._shot.EnableDragonSkillShot ( true ) ;
		// Started by name so DragonSkillStop can stop it by the same name.
		StartCoroutine ( "Dragon01SkillProcess" ) ;
	}
	public void OnButtonUp_DragonSkillButton(){
	}

	void DragonSkillStop(){
		StopCoroutine ( "Dragon01SkillProcess" ) ;
		this._shot.EnableDragonSkillShot ( false ) ;
	}

	IEnumerator Dragon01SkillProcess(){
		float elapsedTime = 0f;
		while ( true ) {
			elapsedTime += Time.deltaTime;
			if ( elapsedTime >= 1.5f ) {
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		this._shot.EnableDragonSkillShot ( false ) ;
	}

	IEnumerator Skill01Process(){
		GetComponent<Collider>().enabled = false;
		isSkillPlaying = true;
		// The camera is looked up by object name each time the skill starts and ends.
		GameObject.Find ("Main Camera").GetComponent<CameraMove> ().BoostOn ();
		LightManager.instance.ChangeLightIntensity(0f);
		float skillEffectCoolTime = 0f;
		int lightningIndex = 0;
		GameObject lightningDummyPosition = new GameObject ();
		while ( true ) {
			// Speed rises by inc_dec_speed each frame and is clamped to speed_boost once it is
			// above it.
			if ( this.speed_forward <= this.speed_boost ) {
				this.speed_forward += inc_dec_speed;
			}
			else {
				speed_forward = speed_boost;
			}


			// SP drains at 55 per second, so a full 100 lasts about 1.8 s.
			this.currentSP -= 55.0f * Time.deltaTime;
			if ( this.currentSP <= 0.0f ) {
				this.currentSP = 0.0f;
				break;
			}

			EnemyBase[] activeEnemies = GameObject.FindWithTag("EnemyContainer").GetComponentsInChildren<EnemyBase>();
			skillEffectCoolTime += Time.deltaTime ;
			if ( skillEffectCoolTime >= 0.1f ) {
				skillEffectCoolTime = 0f;
				// Every 0.1 s one bolt strikes the first enemy under the EnemyContainer object,
				// which is then killed.
				if ( activeEnemies.Length != 0 && activeEnemies[0] != null ) {
					obj_Skill_Lightning[lightningIndex].transform.position = _transform.position;
					LightningSource lightning = obj_Skill_Lightning[lightningIndex].GetComponent< LightningSource >();
					lightning.targets[0] = activeEnemies[0].transform;
					lightning.StrikeOnce();

					++lightningIndex;
					if ( lightningIndex >= 10 ) {
						lightningIndex = 0;
					}

					switch ( UnityEngine.Random.Range(0,3) ) {
					case 0:
						SoundManager.instance.PlaySFX(CommonValue.SFX.Me01_SkillThunder01);
						break;
					case 1:
						SoundManager.instance.PlaySFX(CommonValue.SFX.Me01_SkillThunder02);
						break;
					case 2:
						SoundManager.instance.PlaySFX(CommonValue.SFX.Me01_SkillThunder03);
						break;
					}

					activeEnemies[0].Dead ( ) ;
				} else {
					Vector3 dummyPostion;
					// With no enemy, the bolt hits a random point 6 to 12 units to either side, -6
					// to 6 in y and 15 to 30 ahead.
					dummyPostion.x = UnityEngine.Random.Range(6.00f,12.00f);
					dummyPostion.y = UnityEngine.Random.Range(-6.00f, 6.00f );
					dummyPostion.z = UnityEngine.Random.Range(15f, 30f);
					if ( UnityEngine.Random.Range(0,2) == 0 ) {
						dummyPostion.x *= -1f;
					}

					lightningDummyPosition.transform.position = dummyPostion;
					obj_Skill_Lightning[lightningIndex].transform.position = _transform.position;
					LightningSource lightning = obj_Skill_Lightning[lightningIndex].GetComponent< LightningSource >();
					lightning.targets[0] = lightningDummyPosition.transform;
					lightning.StrikeOnce();

					++lightningIndex;
					if ( lightningIndex >= 10 ) {
						lightningIndex = 0;
					}
				}
			}
			yield return new WaitForEndOfFrame();
		}

		isSkillPlaying = false;
		GameObject.Find ("Main Camera").GetComponent<CameraMove> ().BoostOff ();
		LightManager.instance.ChangeLightIntensity(1.5f);
		Destroy ( lightningDummyPosition ) ;
		// Two seconds of invulnerability follow the skill; isSkillPlaying is already false, so
		// ShiledProcess re-enables the collider afterwards.
		StartCoroutine ( ShiledProcess ( false ) );

		while ( true ) {
			// Speed falls by inc_dec_speed each frame and is set to speed_normal once it drops
			// below it.
			if ( this.speed_forward >= this.speed_normal ) {
				this.speed_forward -= inc_dec_speed;
			}
			else {
				speed_forward = speed_normal;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}



	public void AddSP( float vAmount ){
		this.currentSP += vAmount;
		// SP gained is capped at maxSP.
		if ( currentSP >= maxSP ) {
			this.currentSP = maxSP ;
		}
	}



	/// <summary>
	/// Non-zero while an event holds the dragon at speed_Event_Boss02.
	/// </summary>
	int eventSpeedIndex = 0;

	public void SetEventSpeed()
	{
		eventSpeedIndex = 1;
	}

	public void OffEventSpeed(){
		eventSpeedIndex = 0;
		// Clearing the flag alone would leave the slow event speed, so speed_normal is restored
		// here.
		this.speed_forward = this.speed_normal;
	}
}
