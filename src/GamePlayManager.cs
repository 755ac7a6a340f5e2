/*
 * Tracks one play session and acts as the central point that other game scripts call: they report
 * hits, obstacles passed, kills, boss encounters and gem pickups, and the manager adds these to
 * score, EXP, gem and count fields held as Anti-Cheat Toolkit obscured values. Pausing, game over
 * and continues work by switching Time.timeScale and the UI screens. When boss time-attack mode is
 * read as on in Awake, a coroutine counts elapsed play time. At the end of a session,
 * SavePreferences merges the session totals into the stored ObscuredPrefs values, shares EXP
 * between the two characters, applies one-shot boosts, grants at most one level-up per character,
 * stores best scores and runs achievement checks. Other scripts reach the manager through
 * instance, so Awake must have run before they call in.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class GamePlayManager : MonoBehaviour
{

	/// <summary>
	/// Awake assigns this only while it is still null, so a second manager in the scene leaves the
	/// first one as the shared instance.
	/// </summary>
	public static GamePlayManager instance = null;
	
	public CommonValue.GameState state;
	
	/// <summary>
	/// The phase is 1-based, and passObstacle reads obstacleEXP[currentPhase - 1], so the value
	/// must stay between 1 and the length of obstacleEXP.
	/// </summary>
	int _currentPhase = 1;
	
	public int currentPhase
	{
		get { return _currentPhase; }
		set { _currentPhase = value;}
	}
	
	/// <summary>
	/// Only stages 1 and 2 have their own pref keys and achievements. For any other value, every
	/// stage switch below falls through to default and does nothing.
	/// </summary>
	public int stageIndex;
	
	/// <summary>
	/// Counts the continues used in this session. It indexes needGem_ContinueCount and is capped by
	/// maxContinueCount.
	/// </summary>
	ObscuredInt conitnueCount = 0;
	
	ObscuredFloat meEXP = 0;
	ObscuredFloat dragonEXP = 0;
	
	ObscuredInt gem = 0;
	
	ObscuredInt currentKillEnemyCount = 0;
	ObscuredInt currentKillBossCount = 0;
	ObscuredInt currentMeetBossCount = 0;
	
	bool gamePause = false;

    //endless용 변수
	public float currentMultiPlier = 1f;

	/// <summary>
	/// Counts enemies currently behind the player. It turns the camera effect on and off, so each
	/// AddEnemyBehind call must be paired with one RemoveEnmeyBehind call.
	/// </summary>
	int enemyBehindCount = 0;

	/// <summary>
	/// These are percentage bands on a 0 to 100 roll in CreateCoinByRandomRate, and each one grows
	/// with the stage index.
	/// </summary>
	public ObscuredFloat bronzeCoinRate;
	public ObscuredFloat silverCoinRate;
	public ObscuredFloat goldCoinRate;

	public ObscuredFloat[] obstacleEXP;
	
	public GameObject firstPattern;
	public GameObject bossPattern;
	
	public GameObject bossObject;

	public bool bossFight = false;
	
	public bool testMode = false;
	
	public float score = 0f;
	
	CameraMove _cameraMove;
	
	public AudioClip stageBGM;
	public AudioClip bossBGM;

	void Awake ()
	{
		time_BossMode = 0f;
		bossTimeAttackMode = ObscuredPrefs.GetBool("BossTimeAttack");
		if (instance == null) {
			instance = this;
		}
	}

    void Start ()
	{
		_cameraMove = GameObject.Find("Main Camera").GetComponent<CameraMove>();
		if (bossTimeAttackMode)
			StartCoroutine(UpdateProcess_BossTimeAttack());
	}
	
	void OnDisable ()
	{
		System.GC.Collect();
	}

	public bool isPause ()
	{
		return gamePause;
	}
	
	/// <summary>
	/// Toggles pause. A timeScale of 0 freezes physics, animation and Time.deltaTime, which also
	/// stops the time-attack clock from counting.
	/// </summary>
	public void Pause ()
	{
		if (gamePause == false) { //STOP
			Time.timeScale = 0f;
			UIManager_GamePlay.instance.pauseScreen.SetActive(true);
		} else { //RESTART
			Time.timeScale = 1f;
			UIManager_GamePlay.instance.pauseScreen.SetActive(false);
		}

		gamePause = !gamePause;
	}
	
	public void addScore (float vScore)
	{
		// For example, adding 50 points at a 1.5 multiplier adds 75.
		score += (vScore * currentMultiPlier);
	}
	
	public void addMultiPlier (float vMultiplier)
	{
		currentMultiPlier += vMultiplier;
		// The multiplier has a floor of 1. For example, 1.2 plus -0.5 gives 0.7, which is clamped
		// to 1. A negative step still plays the "down" animation even when clamping makes it have
		// no effect.
		if (currentMultiPlier <= 1f) {
			currentMultiPlier = 1f;
		}

		//MultiPlier 그래픽
		if (vMultiplier >= 0) {
			UIManager_GamePlay.instance.MultiplierAnim(true);	
		} else {
			UIManager_GamePlay.instance.MultiplierAnim(false);	
		}
		
	}
	
	public void addEXP (int vEXPAmount, bool isMelee)
	{
		// Both branches add to meEXP. The only difference is that an isMelee hit counts 1.2 times,
		// so 10 becomes 12.
		if (isMelee == false) { // dragon attack
			meEXP += vEXPAmount;
		} else { //me attack
			meEXP += vEXPAmount * 1.2f;
		}
	}
  
	public void passObstacle ()
	{
		// Example: with phase 1, obstacleEXP[0] = 5, current index 23 and stageIndex 2, this adds
		// 5 + (23 % 10) * 0.2 = 5.6. The bonus term repeats every 10 indices. The score added on
		// the next line is the index times the multiplier.
		dragonEXP += obstacleEXP[currentPhase - 1] + ((StageManager.instance.GetCurrentIndex() % 10) * (0.1f * stageIndex)); //scoreIndex에 비례
		addScore(StageManager.instance.GetCurrentIndex());
	}
	
	public void addGem (int vGemAmount)
	{
		SoundManager.instance.PlaySFX(CommonValue.SFX.GemGet);
		gem += vGemAmount;
	}
	
	public void addEnemyKillCount ()
	{
		currentKillEnemyCount++;
	}
	
	public void addBossKillCount ()
	{
		currentKillBossCount++;
	}
	
	public void addBossMeetCount ()
	{
		currentMeetBossCount++;
		// Meeting a boss swaps the stage music for the boss track. Stopping first makes the change
		// a hard cut.
		MusicStop();
		BossMusicPlay();
	}
	
	public void allBossPartsBroken ()
	{
		switch (stageIndex) {
		
		default:
			break;
			
		case 1: //CLEAR 보스의 모든부위 파괴
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.BreakAllParts_Boss01);
			break;
			
		case 2:
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.BreakAllParts_Boss02);
			break;
		
		}
	}
	
	/*
	 * 	Continue
	 */
	public void ContinueGame_Gem ()
	{
		int totalGem = ObscuredPrefs.GetInt("Gem", 0);
		// The check counts the stored gems plus the gems collected this session, but the price is
		// taken only from the stored total. The price grows with each continue because
		// conitnueCount is the table index.
		if (totalGem + gem < CommonValue.BalanceTable.needGem_ContinueCount[conitnueCount]) {
			Debug.Log("Gem is not enough to continue : current Gem : " + totalGem + ", need Gem : " + CommonValue.BalanceTable.needGem_ContinueCount[conitnueCount]);
			return;	
		}

		//Gem Valid!
		totalGem -= CommonValue.BalanceTable.needGem_ContinueCount[conitnueCount];
		ObscuredPrefs.SetInt("Gem", totalGem);
		
		ContinueGame();
	}	
	
	public void ContinueGame ()
	{
		// The max-count check comes after the banner is hidden, so a refused continue still hides
		// the ad and leaves the game-over screen showing.
		AdMobManager.instance.HideBannerAD();
		
		int TotalContinueCount = ObscuredPrefs.GetInt("TotalContinueCount", 0);
		if (conitnueCount >= CommonValue.BalanceTable.maxContinueCount)
			return;

		// Time was frozen by GameOver, so it has to restart before play resumes.
		Time.timeScale = 1f;
		UIManager_GamePlay.instance.SetGameOverScreen(false);
		
		DragonControl.instance.ResetFromContinue();
		MeControl.instance.ResetFromContinue();
		
		currentMultiPlier = 1f;
		
		//Destroy All Enemies!
		EnemyBase[] enemyArray = GameObject.FindWithTag("EnemyContainer").GetComponentsInChildren<EnemyBase>();
		foreach (EnemyBase enemy in enemyArray) {
			enemy.gameObject.SetActive(false);
      
		}
		//Destroy All Enemies! END
		
		//Count가 용자에게 오도록
		conitnueCount++;
		
		TotalContinueCount++;
		ObscuredPrefs.SetInt("TotalContinueCount", TotalContinueCount);
		
		// The lifetime continue total is stored across sessions and passed to the Continue30
		// achievement as its progress value.
		AchievementManager.instance.CheckAch(CommonValue.AchIndex.Continue30, TotalContinueCount);
		
		state = CommonValue.GameState.Play;
	}

	public void GameOver ()
	{
		state = CommonValue.GameState.GameOver;
		// Freezing time here is what ContinueGame and ExitGamePlay later undo.
		Time.timeScale = 0;
		if (bossTimeAttackMode) {
			UIManager_GamePlay.instance.SetGameOverScreen_BossTimeAttack(true);
		} else {
			UIManager_GamePlay.instance.SetGameOverScreen(true);
		}
	}
	public void StageClear ()
	{
		UIManager_GamePlay.instance.ShowResultScreen();
		switch (stageIndex) {
            default:
                break;
		case 1: // Check Title Achievement
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Clear_Stage01);
			// The unlock flag is set only once. The matching Event flag marks a one-time notice
			// for the newly opened time-attack mode.
			if (ObscuredPrefs.GetBool("Unlock_Stage01_TimeAttack") == false){
				ObscuredPrefs.SetBool("Unlock_Stage01_TimeAttack", true);
				ObscuredPrefs.SetBool("Event_Stage01_TimeAttack_Unlock", true);
			}
			break;
			
		case 2:
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Clear_Stage02);
			if (ObscuredPrefs.GetBool("Unlock_Stage02_TimeAttack") == false){
				ObscuredPrefs.SetBool("Unlock_Stage02_TimeAttack", true);
				ObscuredPrefs.SetBool("Event_Stage02_TimeAttack_Unlock", true);
			}
			break;
		}
	}
	
	public void ExitGamePlay ()
	{
		AdMobManager.instance.HideBannerAD();
		
		// Boss time-attack sessions skip SavePreferences, so EXP, gems, kill counts and the best
		// score from those runs are not stored.
		if (bossTimeAttackMode) {
			
		} else {
			SavePreferences();
		}

		// timeScale is reset before the Title scene loads, because it may still be 0 after a pause
		// or game over.
		Time.timeScale = 1f;
		
		Application.LoadLevel("Title");
	}

	public void BossDie ()
	{
		// Switching the game and both characters to the Scene state hands control to the
		// end-of-stage cutscene.
		state = CommonValue.GameState.Scene;
		DragonControl.instance.State = DragonControl.DragonState.Scene;
		MeControl.instance.State = MeControl.MeState.Scene;
		SceneManager.instance.Scene01LastStart();
	}

	public void CreateCoinByRandomRate (Vector3 spawnPosition)
	{
		CreateCoinByRandomRate(spawnPosition, false);	
	}

	public void CreateCoinByRandomRate (Vector3 spawnPosition, bool atLeastBronze)
	{
		// The bands add up: a roll below b gives bronze, below b+s gives silver, below b+s+g gives
		// gold, and anything above gives nothing unless atLeastBronze is set. Example with rates
		// 20, 5 and 1 at index 10: b = 21, s = 5.3, g = 1.1, so a roll of 24 gives silver and a
		// roll of 30 gives nothing.
		float randomRate = UnityEngine.Random.Range(0f, 100f);
		float bCoinRate = ((float)(bronzeCoinRate) + (StageManager.instance.GetCurrentIndex()) * 0.1f);
		float sCoinRate = ((float)(silverCoinRate) + (StageManager.instance.GetCurrentIndex()) * 0.03f);
		float gCoinRate = ((float)(goldCoinRate) + (StageManager.instance.GetCurrentIndex()) * 0.01f);
		if (randomRate < bCoinRate) { //Bronze
			GameObject gem = ObjectPool.instance.GetGem(1);
			gem.transform.position = spawnPosition;
			SoundManager.instance.PlaySFX(CommonValue.SFX.GemAppear);
		} else if (randomRate < bCoinRate + sCoinRate) { //Silver
			GameObject gem = ObjectPool.instance.GetGem(2);
			gem.transform.position = spawnPosition;
			SoundManager.instance.PlaySFX(CommonValue.SFX.GemAppear);
		} else if (randomRate < bCoinRate + sCoinRate + gCoinRate) { //Gold
			GameObject gem = ObjectPool.instance.GetGem(3);
			gem.transform.position = spawnPosition;
			SoundManager.instance.PlaySFX(CommonValue.SFX.GemAppear);
		} else if (atLeastBronze) {
			GameObject gem = ObjectPool.instance.GetGem(1);
			gem.transform.position = spawnPosition;
			SoundManager.instance.PlaySFX(CommonValue.SFX.GemAppear);
		}
	}
	
	public void SummitBestTime ()
	{
		/*
		 * 	Boss TimeAttack(Check Best Score)
		 */
		ObscuredFloat bestTime = 0f;
		string keyName = string.Empty;

		switch (stageIndex) {
            default:
                break;
		case 1:
			keyName = "Stage01BestTime";
			break;
			
		case 2:
			keyName = "Stage02BestTime";
			break;
		}
		
		// Lower times are better. The 9999.99 default means the first recorded clear for a stage
		// always counts as a new best.
		bestTime = ObscuredPrefs.GetFloat(keyName, 9999.99f);
		
		if (time_BossMode < bestTime) {
			
			ObscuredPrefs.SetFloat(keyName, time_BossMode);
			
			AchievementManager.instance.UploadBestTime(time_BossMode, stageIndex);
			
            
		}
	}
	
	/*
	 * 	Save Preferences At The End
	 */
	public void SavePreferences ()
	{
		
		// The stored EXP and gem totals are read first. The session amounts are added to them, and
		// all results are written back further down.
		ObscuredInt totalDragonEXP = ObscuredPrefs.GetInt("Dragon01EXP", 0); //여태까지 쌓아온 총 Dragon EXP -> LEVEL UP 체크
		ObscuredInt totalMeEXP = ObscuredPrefs.GetInt("Me01EXP", 0); //여태까지 쌓아온 총 Me EXP -> LEVEL UP 체크
		
		ObscuredInt totalGem = ObscuredPrefs.GetInt("Gem", 0); //Game Play 도중 획득한 것 도 -> 스킬 지불 가능
		ObscuredInt totalTotalGem = ObscuredPrefs.GetInt("TotalGem", 0);
		
		ObscuredInt killCount_Enemy = ObscuredPrefs.GetInt("KillCount_Enemy", 0); //여태까지 Game Play에서 죽인 몹 갯수
		ObscuredInt killCount_Boss = ObscuredPrefs.GetInt("KillCount_Boss" + string.Format("{0:00}", stageIndex), 0); //여태까지 Game Play에서 죽인 보스 갯수
		ObscuredInt meetCount_Boss = ObscuredPrefs.GetInt("MeetCount_Boss" + string.Format("{0:00}", stageIndex), 0); //여태까지 Game Play에서 만난 보스 갯수
		
		ObscuredFloat bestScore = 0f;
		switch (stageIndex) {
		default :
 			break;
		case 1:
			bestScore = ObscuredPrefs.GetFloat("Stage01BestScore");
			break;
			
		case 2:
			bestScore = ObscuredPrefs.GetFloat("Stage02BestScore");
			break;
		}
		
		ObscuredInt remainDragonEXP = totalDragonEXP;
		ObscuredInt remainMeEXP = totalMeEXP;
		
		int Dragon01DEFLevel = ObscuredPrefs.GetInt("Dragon01DEFLevel", 1);
		int Me01DEFLevel = ObscuredPrefs.GetInt("Me01DEFLevel", 1);
		
		// While a character is below max level, it gains its own session EXP plus a share of the
		// other character's EXP. Example: dragonEXP 40, meEXP 100 and an exchange rate of 0.3 add
		// 40 + 30 = 70 to the dragon, while the player gains 100 + 40 * 0.05 = 102. At max level
		// the stored total is kept and that character's session EXP is dropped.
		if (Dragon01DEFLevel != (int)CommonValue.BalanceTable.maxLevel_Dragon01DEF) { 
			//드래곤 DEF Max 아님 -> 드래곤 EXP + 나의 EXP * Rate 를 드래곤 EXP로 사용
			float exchangeRate = CommonValue.BalanceTable.dragon01EXPExchangeRate[ObscuredPrefs.GetInt("Dragon01EXPLevel", 0)];
			remainDragonEXP = totalDragonEXP + (int)((dragonEXP) + (meEXP) * exchangeRate);
		}
		
		if (Me01DEFLevel != (int)CommonValue.BalanceTable.maxLevel_Me01DEF) {
			//나의 DEF Max 아님 -> 내 EXP + 드래곤 EXP * 0.05 를 나의 EXP로 사용
			remainMeEXP = totalMeEXP + (int)((float)meEXP + ((float)dragonEXP * 0.05f));
		}
		
		/*
		*	Game Play 중 boost item을 사용했음 -> 버림.
		*/
		
		if (ObscuredPrefs.GetBool("Boost_DragonEXP") == true) {
			remainDragonEXP += GetDragonEXPBoost();
			ObscuredPrefs.SetBool("Boost_DragonEXP", false);
		}
		
		if (ObscuredPrefs.GetBool("Boost_MeEXP") == true) {
			remainMeEXP += GetMeEXPBoost();
			ObscuredPrefs.SetBool("Boost_MeEXP", false);
		}
		
		if (ObscuredPrefs.GetBool("Boost_Gem") == true) {
			gem += GetGemBoost();
			ObscuredPrefs.SetBool("Boost_Gem", false);
		}
		
		totalGem += gem;
		totalTotalGem += gem;
		
		killCount_Enemy += currentKillEnemyCount;
		killCount_Boss += currentKillBossCount;
		meetCount_Boss += currentMeetBossCount;
		
		//업적체크
		
		switch (stageIndex) {
		default:
			break;
		case 1:
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Gem300_Stage01, gem);
			break;
		
		case 2:
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Gem350_Stage02, gem);
			break;
		}
		
		// Session counters are cleared here so that a later call cannot add the same amounts
		// again. currentMeetBossCount is not cleared.
		dragonEXP = 0;
		meEXP = 0;
		gem = 0;
		currentKillEnemyCount = 0;
		currentKillBossCount = 0;
		
		//LEVEL UP CHECK!
		
		if (remainDragonEXP >= CommonValue.BalanceTable.needDragonEXP[ObscuredPrefs.GetInt("Dragon01DEFLevel", 1)]) { //LEVEL UP
			remainDragonEXP -= CommonValue.BalanceTable.needDragonEXP[ObscuredPrefs.GetInt("Dragon01DEFLevel", 1)];
			Dragon01DEFLevel ++;
			ObscuredPrefs.SetInt("Dragon01DEFLevel", Dragon01DEFLevel);
			
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Level03_DragonDEF, Dragon01DEFLevel);
			ObscuredPrefs.SetBool("Event_Dragon01LevelUp", true);
			
			print ("Dragon LEVEL UP!!");
		}
		
		if (remainMeEXP >= CommonValue.BalanceTable.needMeEXP[ObscuredPrefs.GetInt("Me01DEFLevel", 1)]) { //LEVEL UP
			remainMeEXP -= CommonValue.BalanceTable.needMeEXP[ObscuredPrefs.GetInt("Me01DEFLevel", 1)];
			Me01DEFLevel ++;
			ObscuredPrefs.SetInt("Me01DEFLevel", Me01DEFLevel);
			
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Level03_MeDEF, Me01DEFLevel);
			ObscuredPrefs.SetBool("Event_Me01LevelUp", true);
			
			print ("Me LEVEL UP!!");
		}
		
		/*
		 * 	Set PlayerPreferences
		 */
		
		ObscuredPrefs.SetInt("Dragon01EXP", remainDragonEXP);
		ObscuredPrefs.SetInt("Me01EXP", remainMeEXP);
		
		ObscuredPrefs.SetInt("Gem", totalGem);
		ObscuredPrefs.SetInt("TotalGem", totalTotalGem);
		
		//CHECK GEM HUNTING ACH
		AchievementManager.instance.CheckAch(CommonValue.AchIndex.Gem10000, totalTotalGem);
		
		// The best score is stored and uploaded only when this session beats the saved value for
		// its stage.
		if (score > (float)bestScore) {
			switch (stageIndex) {
			default:
				break;
			case 1:
				ObscuredPrefs.SetFloat("Stage01BestScore", score);
				break;
			
			case 2:
				ObscuredPrefs.SetFloat("Stage02BestScore", score);
				break;
			}
			
			AchievementManager.instance.UploadBestScore((int)score, stageIndex);
		}
		
		ObscuredPrefs.Save();
		/*
		 * 	Achieve MonsterHunting Achievement (Enemy, Boss, MeetBoss)
		 */
		
		ObscuredPrefs.SetInt("KillCount_Enemy", killCount_Enemy);
		AchievementManager.instance.CheckAch(CommonValue.AchIndex.Kill_500Enemy, killCount_Enemy);
		AchievementManager.instance.CheckAch(CommonValue.AchIndex.Kill_2000Enemy, killCount_Enemy);
		
		// The boss kill and meet counters are stored per stage, using a two-digit suffix such as
		// "01" built from stageIndex.
		ObscuredPrefs.SetInt("KillCount_Boss" + string.Format("{0:00}", stageIndex), killCount_Boss);
		
		ObscuredPrefs.SetInt("MeetCount_Boss" + string.Format("{0:00}", stageIndex), meetCount_Boss);
		
		switch (stageIndex) {
		default:
			break;
		case 1:
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Meet10Times_Boss01, meetCount_Boss);
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Kill_5Boss01, killCount_Boss);
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Score_Stage01, (int)score);
			break;
		
		case 2:
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Meet10Times_Boss02, meetCount_Boss);
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Kill_5Boss02, killCount_Boss);
			AchievementManager.instance.CheckAch(CommonValue.AchIndex.Score_Stage02, (int)score);
			break;
		}
		
		// Counts completed, saved sessions. Time-attack exits do not reach this line.
		ObscuredInt totalGp = ObscuredPrefs.GetInt("TotalGamePlay", 0);
		totalGp ++;
		ObscuredPrefs.SetInt("TotalGamePlay", totalGp);
	}

	public int GetContinueCount ()
	{
		return conitnueCount;
	}
	
	public float GetMeEXP ()
	{
		return meEXP;
	}
	
	public float GetDragonEXP ()
	{
		return dragonEXP;
	}
	
	public int GetGemEarned ()
	{
		return gem;
	}
	
	public void GameStart ()
	{
		state = CommonValue.GameState.Play;
		
		bossObject.SetActive(true);
		
		if (testMode == true) {
		} else {
			// In test mode neither enemy pattern is activated. The boss pattern is used either for
			// a boss fight or whenever time-attack mode is on.
			if (bossFight == true || bossTimeAttackMode) {
				bossPattern.SetActive(true);
			} else {
				firstPattern.SetActive(true);
			}
		}
		
		DragonControl.instance.ResetPosition();
		DragonControl.instance.State = DragonControl.DragonState.Normal;
		
		UIManager_GamePlay.instance.ShowMainPanel(true);
		UIManager_GamePlay.instance.ShowScenePanel(false);
	
		StageMusicPlay();
	}
	
	public void addMileage ()
	{
		int mileage = ObscuredPrefs.GetInt("Mileage", 0);
		// Mileage wraps around at maxMileage and raises a reward event. Example: with a maximum of
		// 10, the value 9 becomes 10, then 0, and Event_MileageItem is set.
		mileage ++;
		
		/*
		 * Mileage Event!
		 */
		if (mileage >= CommonValue.BalanceTable.maxMileage){
			mileage -= CommonValue.BalanceTable.maxMileage;
			ObscuredPrefs.SetBool("Event_MileageItem", true);
		}
		
		ObscuredPrefs.SetInt("Mileage", mileage);
		
	}

    //카메라쪽의 PostProcessing 처리.
	
	public void AddEnemyBehind ()
	{
		enemyBehindCount ++;
		// The camera effect stays on while at least one enemy is behind and turns off when the
		// count drops back to zero or below.
		if (enemyBehindCount >= 1 && _cameraMove != null) {
			_cameraMove.SetEnemyBehind(true);
		}
	}
	
	public void RemoveEnmeyBehind ()
	{
		enemyBehindCount --;
		if (enemyBehindCount <= 0 && _cameraMove != null) {
			_cameraMove.SetEnemyBehind(false);
		}
	}
	
	public int GetDragonEXPBoost ()
	{
		// The boost is 20% of the unsaved session EXP, rounded down, so it is 0 once
		// SavePreferences has reset the fields.
		return (int)(dragonEXP * 0.2f);
	}
	
	public int GetMeEXPBoost ()
	{
		return (int)(meEXP * 0.2f);
	}
	
	public int GetGemBoost ()
	{
		return (int)(gem * 0.2f);
	}

    //시즌2, 3 구현시 부활 예정
	public void UnlockNextStage ()
	{
        //아직 STAGE 03은 없다.
		
		switch (stageIndex) {
		default:
			break;
		
		case 1:
			// The Event flag is set only on the first unlock, so the unlock notice appears once.
			// Stage 2 sets its next stage's flag with no check and no event.
			bool isUnlocked = ObscuredPrefs.GetBool("Unlock_Stage02");
			if (isUnlocked == false){
				ObscuredPrefs.SetBool("Unlock_Stage02", true); //언락해주기
				ObscuredPrefs.SetBool("Event_Stage02Unlock", true); //한번만 팝업 띄워줌
			}
			break;
		
		case 2:
			ObscuredPrefs.SetBool("Unlock_Stage03", true);
			break;
		}
	}
	
	/*
	 * 	BOSS TIME ATTACK MODE
	 */
	
	float time_BossMode;
	bool bossTimeAttackMode;
	
	public bool IsBossMode ()
	{
		return bossTimeAttackMode;
	}
	
	public float GetTimeAttackTime ()
	{
		return time_BossMode;
	}
	
	/// <summary>
	/// Skips one frame, then adds frame time once per frame, but only while the state is Play.
	/// Cutscenes, game over and pauses therefore add nothing.
	/// </summary>
	IEnumerator UpdateProcess_BossTimeAttack ()
	{
		yield return null;
		while (true) {
			if (state == CommonValue.GameState.Play) {
				time_BossMode += Time.deltaTime;	
			}
			
			yield return new WaitForEndOfFrame();
		}	
	}
	
	public void AddTime_BossTimeAttack (float vAddTime)
	{
		// Positive values are time penalties and negative values are bonuses. Both are shown
		// through the same UI call, with a flag that tells them apart.
		time_BossMode += vAddTime;
		if (vAddTime >= 0) {
			UIManager_GamePlay.instance.TimePenaltyActive(true, vAddTime);
		} else {
			UIManager_GamePlay.instance.TimePenaltyActive(false, vAddTime);
		}
	}
	
	public void StageMusicPlay ()
	{
		MusicManager.instance.PlayBGM(stageBGM);
	}
	
	public void BossMusicPlay ()
	{
		MusicManager.instance.PlayBGM(bossBGM);
	}
	
	public void MusicStop ()
	{
		MusicManager.instance.Stop();
	}
}
