/*
 * The in-game HUD and screens: the play panel with score, multiplier, HP, SP, lives and the
 * time-attack clock, the filters and notices that damage turns on, the distance bar, and the
 * pause, game over, time-attack game over and result screens.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIManager_GamePlay : MonoBehaviour
{
    public static UIManager_GamePlay instance = null;

    public GameObject mainPanel;
    public GameObject scenePanel;
    public GameObject pauseScreen;
    public GameObject gameOverScreen;
    public GameObject gameOverScreen_BossTimeAttack;
    public GameObject resultScreen;

    public Text text_Score;
    public Text text_Multiplier;
    public Text text_HP;
    public Text text_SP;
    public Text text_Life;
    public Text text_Time;

    public Text text_ContinueGem;
    public Button button_ContinueGem;
    public Button button_ContinueAd;
    public Text text_TimeAttackTime;

    public Text text_ResultScore;
    public Text text_ResultEXP;
    public Text text_ResultGem;

    public GameObject[] itemIcons;
    public GameObject tabNotice;
    public GameObject damageFilter;
    public GameObject inkFilter;
    public Animator multiplierAnim;

    public GameObject distanceBar;
    public Image distanceGauge;
    public int distanceBarLength = 5;
    private int distanceCount = 0;

    public GameObject timePenalty;
    public Text text_TimePenalty;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Update()
    {
        if (DragonControl.instance == null)
            return;

        text_Score.text = "" + (int)GamePlayManager.instance.score;
        text_Multiplier.text = string.Format("x{0:0.0}", GamePlayManager.instance.currentMultiPlier);
        text_HP.text = string.Format("{0:0.0} / {1:0.0}", (float)DragonControl.instance.currentHP, (float)DragonControl.instance.maxHP);
        if (DragonControl.instance.currentBonusHP > 0)
        {
            text_HP.text += string.Format(" +{0:0.0}", (float)DragonControl.instance.currentBonusHP);
        }
        text_SP.text = string.Format("{0:0} / {1:0}", (float)DragonControl.instance.currentSP, (float)DragonControl.instance.maxSP);
        text_Life.text = "" + DragonControl.instance.currentLife;

        text_Time.gameObject.SetActive(GamePlayManager.instance.IsBossMode());
        text_Time.text = FormatTime(GamePlayManager.instance.GetTimeAttackTime());
    }

    string FormatTime(float vTime)
    {
        return string.Format("{0:0.00}", vTime);
    }

    public void InitUI()
    {
        damageFilter.SetActive(false);
        inkFilter.SetActive(false);
        tabNotice.SetActive(false);
        timePenalty.SetActive(false);
    }

    public void ShowMainPanel(bool isShow)
    {
        mainPanel.SetActive(isShow);
    }

    public void ShowScenePanel(bool isShow)
    {
        scenePanel.SetActive(isShow);
    }

    public void SetItemIcon(int index, bool isShow)
    {
        itemIcons[index].SetActive(isShow);
    }

    public void SetTabNotice(bool isShow)
    {
        tabNotice.SetActive(isShow);
    }

    public void DamageFilterActivate()
    {
        StopCoroutine("DamageFilterProcess");
        StartCoroutine("DamageFilterProcess");
    }

    IEnumerator DamageFilterProcess()
    {
        damageFilter.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        damageFilter.SetActive(false);
    }

    public void SetInkFilter(bool isShow)
    {
        inkFilter.SetActive(isShow);
    }

    public void MultiplierAnim(bool isUp)
    {
        multiplierAnim.SetTrigger(isUp ? "Up" : "Down");
    }

    public void SwitchDistanceBar(bool isShow)
    {
        distanceBar.SetActive(isShow);
    }

    public void RefreshDistanceBar()
    {
        distanceCount++;
        distanceGauge.fillAmount = (float)(distanceCount % distanceBarLength) / distanceBarLength;
    }

    public void SetGameOverScreen(bool isShow)
    {
        gameOverScreen.SetActive(isShow);
        if (!isShow)
            return;

        int continueCount = GamePlayManager.instance.GetContinueCount();
        text_ContinueGem.text = "" + CommonValue.BalanceTable.needGem_ContinueCount[continueCount];
        button_ContinueGem.interactable = continueCount < CommonValue.BalanceTable.maxContinueCount;
        button_ContinueAd.interactable = continueCount < CommonValue.BalanceTable.maxContinueCount;

        AdMobManager.instance.LoadBannerAD();
        AdMobManager.instance.ShowBannerAD();
    }

    public void SetGameOverScreen_BossTimeAttack(bool isShow)
    {
        gameOverScreen_BossTimeAttack.SetActive(isShow);
        text_TimeAttackTime.text = FormatTime(GamePlayManager.instance.GetTimeAttackTime());
    }

    public void ShowResultScreen()
    {
        mainPanel.SetActive(false);
        resultScreen.SetActive(true);

        if (GamePlayManager.instance.IsBossMode())
        {
            GamePlayManager.instance.SummitBestTime();
            text_ResultScore.text = FormatTime(GamePlayManager.instance.GetTimeAttackTime());
        }
        else
        {
            text_ResultScore.text = "" + (int)GamePlayManager.instance.score;
        }
        text_ResultEXP.text = "" + (int)(GamePlayManager.instance.GetDragonEXP() + GamePlayManager.instance.GetMeEXP());
        text_ResultGem.text = "" + GamePlayManager.instance.GetGemEarned();
    }

    public void TimePenaltyActive(bool isPenalty, float vTime)
    {
        text_TimePenalty.text = (isPenalty ? "+" : "") + FormatTime(vTime);
        StopCoroutine("TimePenaltyProcess");
        StartCoroutine("TimePenaltyProcess");
    }

    IEnumerator TimePenaltyProcess()
    {
        timePenalty.SetActive(true);
        yield return new WaitForSeconds(1f);
        timePenalty.SetActive(false);
    }

    /// <summary>
    /// The game-over ad has been watched to the end: the game continues.
    /// </summary>
    public void FinishAds()
    {
        GamePlayManager.instance.ContinueGame();
    }
}
