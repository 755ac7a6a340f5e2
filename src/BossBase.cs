/*
 * Shared boss logic: part hits come in through PartDamage, which tracks breakage per part, swaps
 * the broken part's texture, softens large hits and passes a scaled amount to Damage. Damage only
 * acts during BossFight and stops HP at a floor chosen by meetLevel, then moves the state to Stage
 * or FinalAttack. ChangeBossState runs OnChangeBossState before it stores the new state, so
 * overrides still see the old _bossState. Subclasses must fill parts, partsPosition and
 * partsMaterial with matching indices before PartDamage is called.
 */
using UnityEngine;
using System.Collections;

public class BossBase : EnemyBase
{
    /// <summary>
    /// Indexed by CommonValue.BossPart cast to int; PartDamage's loop reads one entry for each
    /// entry of partsMaterial.
    /// </summary>
    protected BossParts[] parts;
	public Material[] partsMaterial = new Material[5];
	/// <summary>
	/// Encounter number: it goes up by one each time BossFight is entered, picks the HP floor in
	/// Damage, and scales the score and coin count in the rewards.
	/// </summary>
	public int meetLevel = 2;
	
	public Transform[] partsPosition;
	public Texture originalTexture;
    public Texture brokenPartsTexture;
	public GameObject efx_PartsBreak;

	/// <summary>
	/// Hits above this value count only a quarter for the part that goes over it; see PartDamage.
	/// </summary>
	protected float armorDamageFrom;


    public enum BossState
    {
        None = 0,
        Stage = 1,
        BossFight = 2,
        FinalAttack = 3,
        Scene = 4
    }
    protected BossState _bossState;
    protected Vector3 runAwayPosition;
    protected Vector3 initPosition;
    protected Vector3 finalPosition;

    protected override void Awake()
    {
        base.Awake();
    }

    protected virtual void Start()
    {
		// 보스만 나오는 게임모드
		if (GamePlayManager.instance != null && GamePlayManager.instance.IsBossMode())
		{
			meetLevel = 2;
		}
    }


    protected virtual void ChangeBossState(BossState newBossState)
    {
        OnChangeBossState(newBossState);
        _bossState = newBossState;
    }
    protected virtual void OnChangeBossState(BossState newBossState)
    {
        switch (newBossState)
        {
            case BossState.BossFight:
                // With the default of 2, the first fight entry makes it 3, which is the level the
                // final-boss achievement check below looks for.
                meetLevel += 1;
                UIManager_GamePlay.instance.SwitchDistanceBar(false);

				GamePlayManager.instance.addBossMeetCount();

				if (GamePlayManager.instance.GetContinueCount() == 0 && meetLevel == 3)
				{
					AchievementManager.instance.CheckAch(CommonValue.AchIndex.NoContinue_FinalBoss, 0);
				}

                break;
        }
    }

    public virtual void ReadyforAttack()
    {
    }

	public void PartDamage(CommonValue.BossPart vPart, float vDamageAmount)
	{
		bool isJustBroken = parts[(int)vPart].Damage(vDamageAmount);
		if (isJustBroken)
		{
			GameObject efx = (GameObject)Instantiate(efx_PartsBreak);
			efx.transform.position = partsPosition[(int)vPart].position;
			// This changes the Material itself, so any renderer that uses it shows the broken
			// texture.
			partsMaterial[(int)vPart].mainTexture = brokenPartsTexture;

			bool allBroken = true;
			// This runs only when a part has just broken, so it fires on the break that completes
			// the set; Body is skipped and does not count.
			for (int i = 0; i < partsMaterial.Length; i++)
			{
				if (i == (int)CommonValue.BossPart.Body)
				{
					continue;
				}
				if (!parts[i].IsBroken())
				{
					allBroken = false;
				}
			}
			if (allBroken)
			{
				GamePlayManager.instance.allBossPartsBroken();
			}
		}

		// Example: with armorDamageFrom 100, a hit of 180 becomes 100 + 80 * 0.25 = 120, which is
		// then multiplied by the part's current multiplier.
		if (vDamageAmount >= armorDamageFrom)
		{
            vDamageAmount = armorDamageFrom + (vDamageAmount - armorDamageFrom) * 0.25f; 
		}

		Damage(vDamageAmount * parts[(int)vPart].GetMultiplier());
	}

    public override void Damage(float vDamageAmount)
    {
        // Outside BossFight the whole hit is dropped, but part HP in PartDamage has already gone
        // down.
        if (_bossState != BossState.BossFight) return;

        currentHP -= vDamageAmount;
        // Each level has an HP floor: 80% of maxHP at level 1, 50% at level 2 and 0 at level 3.
        // Example: with maxHP 1000 at level 2, HP 520 hit for 40 falls to 480, is set back to 500,
        // and the state becomes Stage.
        if (meetLevel == 1 && currentHP <= maxHP * 0.8f)
        {
            currentHP = maxHP * 0.8f;
            ChangeBossState(BossState.Stage);
        }
        else if (meetLevel == 2 && currentHP <= maxHP * 0.5f)
        {
            currentHP = maxHP * 0.5f;
            ChangeBossState(BossState.Stage);
        }
        else if (meetLevel == 3 && currentHP <= 0f)
        {
            currentHP = 0f;
            ChangeBossState(BossState.FinalAttack);
        }
    }

    public virtual void RunAway()
    {
        // When the move ends, iTween calls ResetPosition, which puts the boss back at initPosition
        // with zero rotation.
        iTween.MoveTo(gameObject, iTween.Hash("position", runAwayPosition, "time", 1.5f, "easetype", iTween.EaseType.easeInExpo, "oncomplete", "ResetPosition"));
    }
    public void ResetPosition()
    {
        _transform.position = initPosition;
        _transform.eulerAngles = Vector3.zero;
    }

    protected void GiveReward()
    {
        StartCoroutine("SpawnCoinProcess");


        // Score grows with the encounter: at meetLevel 3 it is three times havingScore.
        GamePlayManager.instance.addScore(havingScore * meetLevel);
        GamePlayManager.instance.addEXP(havingEXP, true);
        GamePlayManager.instance.addEXP(havingEXP, false);
        GamePlayManager.instance.addBossKillCount();

        // Stage music comes back only after encounters that are not the final one.
        if (meetLevel != 3)
        {
            GamePlayManager.instance.MusicStop();
            GamePlayManager.instance.StageMusicPlay();
        }
    }

    protected IEnumerator SpawnCoinProcess()
    {
        yield return null;
        // Coins drop one at a time, 10 per meetLevel (30 at level 3), with 0.05 to 0.1 s between
        // them.
        for (int i = 0; i < 10 * meetLevel; i++)
        {
            GamePlayManager.instance.CreateCoinByRandomRate(_transform.position, true);
            yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
        }
        yield break;
    }
}
