/*
 * Drives the lobby scene's UI from values saved in ObscuredPrefs: stage choice, boss time-attack
 * mode, gem and mileage counts, dragon and player stats, upgrade costs and the loading screen.
 * RefreshStatus is the hub: it re-reads the saved levels, looks each one up in
 * CommonValue.BalanceTable, and redraws texts, gauges, buttons and level slots. Button handlers
 * change prefs or the in-memory stage and mode, then call RefreshStatus so the screen matches
 * storage. GameStart saves the chosen stage and mode and loads the stage scene through a coroutine
 * that updates a progress bar each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIManager_Lobby : MonoBehaviour {

    /// <summary>
    /// Set in Awake by the first instance only, so later copies leave the existing reference in
    /// place.
    /// </summary>
    public static UIManager_Lobby instance = null;

    private string str_Popup_Title;

    /// <summary>
    /// The setter stores the string and pushes it to every Text in text_PopupTitle. The same
    /// pattern is used for description and price.
    /// </summary>
    public string Str_Popup_Title
    {
        get
        {
            return str_Popup_Title;
        }

        set
        {
            str_Popup_Title = value;
            foreach (Text view in text_PopupTitle)
                view.text = value;
        }
    }

    private string str_Popup_Desc;

    public string Str_Popup_Desc
    {
        get
        {
            return str_Popup_Desc;
        }

        set
        {
            str_Popup_Desc = value;
            foreach (Text view in text_PopupDesc)
                view.text = value;
        }
    }

    private string str_Popup_Price;

    public string Str_Popup_Price
    {
        get
        {
            return str_Popup_Price;
        }

        set
        {
            str_Popup_Price = value;
            foreach (Text view in text_PopupPrice)
                view.text = value;
        }
    }

    /// <summary>
    /// Each popup string can be shown in several Text components at once, and the matching property
    /// setter fills all of them.
    /// </summary>
    public Text[] text_PopupTitle, text_PopupDesc, text_PopupPrice;
    public Image img_Popup;

    /// <summary>
    /// No backing field: the sprite is read from and written to img_Popup directly.
    /// </summary>
    public Sprite Img_Popup
    {
        get
        {
            return img_Popup.sprite;
        }

        set
        {
            img_Popup.sprite = value;
        }
    }

    public bool IsPopupBoost { get; set; }
    public GameObject background;
    public Text text_LoadingProgress;
    public GameObject progressBar;

    public GameObject popupWindow;
    public GameObject popupItemShop;

    // pass var
    int currentStageIndex = 1;
    /// <summary>
    /// currentStageIndex is 1-based and kept between 1 and 3 by the stage buttons; arrays indexed
    /// by it subtract 1.
    /// </summary>
    int lastStageSelected = 1;
    /// <summary>
    /// Loaded in Awake, changed by the stage buttons, and saved under "BossTimeAttack" when toggled
    /// or when the game starts.
    /// </summary>
    bool bossTimeAttackMode;
    public GameObject slide_ME;
    public GameObject slide_Dragon;

    /// <summary>
    /// Parallel to txt_StageIndex; entry i belongs to stage i + 1, so both arrays need at least
    /// three entries for the stage buttons.
    /// </summary>
    public GameObject[] stageButton;
    public GameObject[] txt_StageIndex;
    // Upgrade Window var
    public Text text_Popup;
    public Text text_DragonEXP;
    public Text text_MeEXP;
    public Text text_Gem;
    public Text text_Mileage;
    public Text text_BestScore_Name;
    public Text text_BestScore;
    public GameObject title_bossTimeAttack;

    // NeedGem var
    public Text text_NeedGem_Bullet;
    public Text text_NeedGem_Weapon;
    public Text text_NeedGem_DragonEXPLevel;
    public Text text_NeedGem_DragonSUBLevel;
    public Text text_NeedGem_MeSPLevel;
    public Text text_NeedGem_MeAPLevel;

    public Text text_DragonLife, text_DragonDamage, text_DragonEXPSync;
    public Text text_DragonSubWeaponBullet, text_DragonSubWeaponDelay;

    public Text text_MeHP, text_MeWeapon, text_MeSP, text_MeAP;

    public Button button_UpgradeBullet, button_UpgradeWeapon, button_UpgradeDragonEXP, button_UpgradeDragonSUB, button_UpgradeMeSP, button_UpgradeMeAP;

    public RectTransform gauge_DragonEXP, gauge_MeEXP;

    /// <summary>
    /// Whole-number percent shown on the loading screen; it starts at 0 and keeps its last value
    /// between loads.
    /// </summary>
    int loadProgress;

    /// <summary>
    /// Level indicators: RefreshStatus turns on the first N objects of each array, where N is the
    /// matching saved level.
    /// </summary>
    public GameObject[] slot_DragonAttack, slot_DragonEXPExchange, slot_DragonSubBullet;
    public GameObject[] slot_MeAttack, slot_MeSP, slot_MeAP;

    #region Popup (설정)

    public GameObject popupNotice;
    public void ShowPopupNotice()
    {
        popupNotice.SetActive(true);
    }

    #endregion

    #region Popup (상점)

    public GameObject popupShop;
    public void ShowPopupShop()
    {
        popupShop.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Runs before OnEnable and Start, so the mode flag is ready for the first RefreshStatus. The
    /// loading background stays hidden until DisplayLoadingScreen turns it on.
    /// </summary>
    void Awake()
    {
        if (UIManager_Lobby.instance == null)
        {
            UIManager_Lobby.instance = this;
        }

        bossTimeAttackMode = ObscuredPrefs.GetBool("BossTimeAttack", false);

        background.SetActive(false);
    }

    /// <summary>
    /// Unity calls OnEnable before Start, so on the first enable the status is drawn with stage 1,
    /// the field's default. Start then loads the saved stage and draws it again.
    /// </summary>
    void OnEnable()
    {
        RefreshStatus();
    }

    // Use this for initialization
    void Start()
    {
        // All stage buttons and labels are hidden first, so only the saved stage is visible.
        // txt_StageIndex must be at least as long as stageButton.
        for (int i = 0; i < stageButton.Length; i++)
        {
            txt_StageIndex[i].SetActive(false);
            stageButton[i].SetActive(false);
        }

        // The saved index must lie in 1..stageButton.Length, because it is used minus 1 as an
        // array index.
        currentStageIndex = ObscuredPrefs.GetInt("LastSelectedStage", 1);

        stageButton[currentStageIndex - 1].SetActive(true);
        txt_StageIndex[currentStageIndex - 1].SetActive(true);

        RefreshStatus();
    }

    /// <summary>
    /// Redraws everything from prefs. ATT and DEF levels default to 1, and EXP, SUB, SP and AP
    /// levels to 0. Each balance table is indexed by the current level, so it needs an entry at
    /// that index.
    /// </summary>
    void RefreshStatus()
    {
        int Dragon01DEFLevel = ObscuredPrefs.GetInt("Dragon01DEFLevel", 1);
        int Me01DEFLevel = ObscuredPrefs.GetInt("Me01DEFLevel", 1); ;

        text_Gem.text = "" + ObscuredPrefs.GetInt("Gem");
        // Shown as "current / cap", for example "120 / 300" when 120 mileage is saved and the cap
        // is 300.
        text_Mileage.text = "" + ObscuredPrefs.GetInt("Mileage") + " / " + CommonValue.BalanceTable.maxMileage;

        // Time-attack mode shows the best time in seconds and non-time-attack mode shows the best
        // score. Stage 3 shows "?" in both modes.
        if (bossTimeAttackMode == true)
        {
            title_bossTimeAttack.SetActive(true);
            text_BestScore_Name.text = "BEST TIME";

            switch (currentStageIndex)
            {
                case 1:
                    // Whole seconds, a dot, then two digits from the fraction. Example: 83.456
                    // gives (int) 83, and 8345.6 % 100 gives 45.6, cut to 45, so the text is
                    // "83.45". With no saved time the default 9999.99 is used.
                    text_BestScore.text = "" + (int)ObscuredPrefs.GetFloat("Stage01BestTime", 9999.99f) + "." + ((int)(ObscuredPrefs.GetFloat("Stage01BestTime", 9999.99f) * 100 % 100f)).ToString("00");
                    break;

                case 2:
                    text_BestScore.text = "" + (int)ObscuredPrefs.GetFloat("Stage02BestTime", 9999.99f) + "." + ((int)(ObscuredPrefs.GetFloat("Stage02BestTime", 9999.99f) * 100 % 100f)).ToString("00");
                    break;

                case 3:
                    text_BestScore.text = "?";
                    break;
            }
        }
        else
        {
            title_bossTimeAttack.SetActive(false);
            text_BestScore_Name.text = "BEST SCORE";

            switch (currentStageIndex)
            {
                case 1:
                    text_BestScore.text = "" + (int)ObscuredPrefs.GetFloat("Stage01BestScore");
                    break;

                case 2:
                    text_BestScore.text = "" + (int)ObscuredPrefs.GetFloat("Stage02BestScore");
                    break;

                case 3:
                    text_BestScore.text = "?";
                    break;
            }
        }
        
        int myGem = ObscuredPrefs.GetInt("Gem", 0);

        text_DragonLife.text = "" + CommonValue.BalanceTable.dragon01MaxLife[Dragon01DEFLevel];
        text_DragonDamage.text = string.Format("{0:0.0}", CommonValue.BalanceTable.dragon01BulletAttackDamage[ObscuredPrefs.GetInt("Dragon01ATTLevel", 1)]);
        // The exchange rate is shown as a whole percent. Example: 0.5 times 100 gives "50".
        text_DragonEXPSync.text = "" + (int)(CommonValue.BalanceTable.dragon01EXPExchangeRate[ObscuredPrefs.GetInt("Dragon01EXPLevel", 0)] * 100);

        // Maps the sub-weapon level to a bullet count: level 0 is x0, levels 1–2 are x1, levels
        // 3–5 are x2. Any other level leaves the previous text unchanged.
        switch (ObscuredPrefs.GetInt("Dragon01SUBATTLevel", 0))
        {
            case 0:
                text_DragonSubWeaponBullet.text = "x0";
                break;
            case 1:
                text_DragonSubWeaponBullet.text = "x1";
                break;
            case 2:
                text_DragonSubWeaponBullet.text = "x1";
                break;
            case 3:
                text_DragonSubWeaponBullet.text = "x2";
                break;
            case 4:
                text_DragonSubWeaponBullet.text = "x2";
                break;
            case 5:
                text_DragonSubWeaponBullet.text = "x2";
                break;
        }

        // The delay for the same sub level is shown with one decimal. Example: 0.8 becomes
        // "/0.8sec".
        text_DragonSubWeaponDelay.text = string.Format("/{0:0.0}sec", CommonValue.BalanceTable.dragon01SubBulletShotDelay[ObscuredPrefs.GetInt("Dragon01SUBATTLevel", 0)]);

        // Max HP is shown multiplied by 10 and AP multiplied by 100, each cut to a whole number.
        text_MeHP.text = "" + (int)(CommonValue.BalanceTable.me01MaxHP[Me01DEFLevel] * 10);
        text_MeWeapon.text = string.Format("{0:0.0}", CommonValue.BalanceTable.me01MeleeAttackDamage[ObscuredPrefs.GetInt("Me01ATTLevel", 1)]);
        text_MeSP.text = "" + (int)(CommonValue.BalanceTable.me01MaxSP[ObscuredPrefs.GetInt("Me01SPLevel", 0)]);
        text_MeAP.text = "" + (int)(CommonValue.BalanceTable.me01AP[ObscuredPrefs.GetInt("Me01APLevel", 0)] * 100);

        // At or above the DEF level cap the EXP text reads "MAX" and the gauge is not moved.
        if (Dragon01DEFLevel >= CommonValue.BalanceTable.maxLevel_Dragon01DEF)
        {
            text_DragonEXP.text = "MAX";
        }
        else
        {
            Vector3 tempV3 = gauge_DragonEXP.localPosition;
            // The gauge slides left by the unfilled fraction of its width. Example: 30 EXP of 120
            // needed gives (-1 + 0.25) * width, which is -0.75 * width. A full bar sits at x = 0.
            // The EXP is cast to float so the division is not an integer division.
            tempV3.x = (-1 + (float)ObscuredPrefs.GetInt("Dragon01EXP") / (int)CommonValue.BalanceTable.needDragonEXP[Dragon01DEFLevel]) * gauge_DragonEXP.rect.width;
            gauge_DragonEXP.localPosition = tempV3;
            text_DragonEXP.text = "" + ObscuredPrefs.GetInt("Dragon01EXP") + " / " + CommonValue.BalanceTable.needDragonEXP[Dragon01DEFLevel];
        }

        if (Me01DEFLevel >= CommonValue.BalanceTable.maxLevel_Me01DEF)
        {
            text_MeEXP.text = "MAX";
        }
        else
        {
            Vector3 tempV3 = gauge_MeEXP.localPosition;
            tempV3.x = (-1 + (float)ObscuredPrefs.GetInt("Me01EXP") / (int)CommonValue.BalanceTable.needMeEXP[Me01DEFLevel]) * gauge_MeEXP.rect.width;
            gauge_MeEXP.localPosition = tempV3;
            text_MeEXP.text = "" + ObscuredPrefs.GetInt("Me01EXP") + " / " + CommonValue.BalanceTable.needMeEXP[Me01DEFLevel];
        }

        // Each upgrade's price is the table entry at the current level, which is the same index
        // the Upgrade methods charge.
        text_NeedGem_Bullet.text = "" + CommonValue.BalanceTable.needGem_BulletUpgrade[ObscuredPrefs.GetInt("Dragon01ATTLevel", 1)];
        text_NeedGem_Weapon.text = "" + CommonValue.BalanceTable.needGem_WeaponUpgrade[ObscuredPrefs.GetInt("Me01ATTLevel", 1)];
        text_NeedGem_DragonEXPLevel.text = "" + CommonValue.BalanceTable.needGem_Dragon01ExpRateUpgrage[ObscuredPrefs.GetInt("Dragon01EXPLevel", 0)];
        text_NeedGem_DragonSUBLevel.text = "" + CommonValue.BalanceTable.needGem_Dragon01SubBulletUpgrage[ObscuredPrefs.GetInt("Dragon01SUBATTLevel", 0)];
        text_NeedGem_MeSPLevel.text = "" + CommonValue.BalanceTable.needGem_Me01SPUpgrade[ObscuredPrefs.GetInt("Me01SPLevel", 0)];
        text_NeedGem_MeAPLevel.text = "" + CommonValue.BalanceTable.needGem_Me01APUpgrade[ObscuredPrefs.GetInt("Me01APLevel", 0)];

        // An upgrade button can be pressed only when the gem count covers that upgrade's current
        // price.
        if (myGem >= CommonValue.BalanceTable.needGem_BulletUpgrade[ObscuredPrefs.GetInt("Dragon01ATTLevel", 1)])
        {
            button_UpgradeBullet.interactable = true;
        }
        else
        {
            button_UpgradeBullet.interactable = false;
        }

        if (myGem >= CommonValue.BalanceTable.needGem_WeaponUpgrade[ObscuredPrefs.GetInt("Me01ATTLevel", 1)])
        {
            button_UpgradeWeapon.interactable = true;
        }
        else
        {
            button_UpgradeWeapon.interactable = false;
        }

        if (myGem >= CommonValue.BalanceTable.needGem_Dragon01ExpRateUpgrage[ObscuredPrefs.GetInt("Dragon01EXPLevel", 0)])
        {
            button_UpgradeDragonEXP.interactable = true;
        }
        else
        {
            button_UpgradeDragonEXP.interactable = false;
        }

        if (myGem >= CommonValue.BalanceTable.needGem_Dragon01SubBulletUpgrage[ObscuredPrefs.GetInt("Dragon01SUBATTLevel", 0)])
        {
            button_UpgradeDragonSUB.interactable = true;
        }
        else
        {
            button_UpgradeDragonSUB.interactable = false;
        }

        if (myGem >= CommonValue.BalanceTable.needGem_Me01SPUpgrade[ObscuredPrefs.GetInt("Me01SPLevel", 0)])
        {
            button_UpgradeMeSP.interactable = true;
        }
        else
        {
            button_UpgradeMeSP.interactable = false;
        }

        if (myGem >= CommonValue.BalanceTable.needGem_Me01APUpgrade[ObscuredPrefs.GetInt("Me01APLevel", 0)])
        {
            button_UpgradeMeAP.interactable = true;
        }
        else
        {
            button_UpgradeMeAP.interactable = false;
        }

        // An upgrade button is hidden once its level equals the cap. This method never turns it
        // back on.
        if (ObscuredPrefs.GetInt("Dragon01ATTLevel", 1) == CommonValue.BalanceTable.maxLevel_Dragon01ATT)
        {
            button_UpgradeBullet.gameObject.SetActive(false);
        }

        if (ObscuredPrefs.GetInt("Me01ATTLevel", 1) == CommonValue.BalanceTable.maxLevel_Me01ATT)
        {
            button_UpgradeWeapon.gameObject.SetActive(false);
        }

        if (ObscuredPrefs.GetInt("Dragon01EXPLevel", 0) == CommonValue.BalanceTable.maxLevel_Dragon01EXP)
        {
            button_UpgradeDragonEXP.gameObject.SetActive(false);
        }

        if (ObscuredPrefs.GetInt("Dragon01SUBATTLevel", 0) == CommonValue.BalanceTable.maxLevel_Dragon01SUB)
        {
            button_UpgradeDragonSUB.gameObject.SetActive(false);
        }

        if (ObscuredPrefs.GetInt("Me01SPLevel", 0) == CommonValue.BalanceTable.maxLevel_Me01SP)
        {
            button_UpgradeMeSP.gameObject.SetActive(false);
        }

        if (ObscuredPrefs.GetInt("Me01APLevel", 0) == CommonValue.BalanceTable.maxLevel_Me01AP)
        {
            button_UpgradeMeAP.gameObject.SetActive(false);
        }

        // Turns on slot 0 up to level - 1. Example: ATT level 3 turns on slots 0, 1 and 2.
        // Earlier-activated slots are not turned off here.
        for (int i = 0; i < ObscuredPrefs.GetInt("Dragon01ATTLevel", 1); i++)
        {
            slot_DragonAttack[i].SetActive(true);
        }

        for (int i = 0; i < ObscuredPrefs.GetInt("Dragon01EXPLevel", 0); i++)
        {
            slot_DragonEXPExchange[i].SetActive(true);
        }

        for (int i = 0; i < ObscuredPrefs.GetInt("Dragon01SUBATTLevel", 0); i++)
        {
            slot_DragonSubBullet[i].SetActive(true);
        }

        for (int i = 0; i < ObscuredPrefs.GetInt("Me01ATTLevel", 1); i++)
        {
            slot_MeAttack[i].SetActive(true);
        }

        for (int i = 0; i < ObscuredPrefs.GetInt("Me01SPLevel", 0); i++)
        {
            slot_MeSP[i].SetActive(true);
        }

        for (int i = 0; i < ObscuredPrefs.GetInt("Me01APLevel", 0); i++)
        {
            slot_MeAP[i].SetActive(true);
        }
    }

    /// <summary>
    /// Stage 1 always loads. Stage 2 loads only if "Unlock_Stage02" is set. Stage 3 starts nothing.
    /// Either way the mode and the stage are saved, so the lobby reopens on this stage.
    /// </summary>
    public void GameStart()
    {
        CheckItem();

        switch (currentStageIndex)
        {
            case 1:
                // StartCoroutine runs the coroutine up to its first yield, and the scene switch
                // finishes in later frames, so the pref writes below still run in this frame.
                StartCoroutine(DisplayLoadingScreen("Stage01"));
                break;

            case 2:
                if (ObscuredPrefs.GetBool("Unlock_Stage02", false))
                    StartCoroutine(DisplayLoadingScreen("Stage02"));
				break;
        }

        ObscuredPrefs.SetBool("BossTimeAttack", bossTimeAttackMode);
        ObscuredPrefs.SetInt("LastSelectedStage", currentStageIndex);
    }

    /// <summary>
    /// Counts item keys "Item01", "Item02", … up to maxItemIndex whose value is 1. It adds that
    /// count to the saved running total, saves it, and passes the total to the item-purchase
    /// achievement check.
    /// </summary>
    void CheckItem()
    {
        int Count_ItemTotal = ObscuredPrefs.GetInt("BuyCount_ItemTotal", 0);

        int tempcount = 0;
        for (int i = 0; i < CommonValue.BalanceTable.maxItemIndex; i++)
        {
            if (ObscuredPrefs.GetInt("Item0" + (i + 1), 0) == 1)
            {
                tempcount++;
            }
        }

        Count_ItemTotal += tempcount;

        ObscuredPrefs.SetInt("BuyCount_ItemTotal", Count_ItemTotal);

        AchievementManager.instance.CheckAch(CommonValue.AchIndex.ItemBuy30, Count_ItemTotal);
    }

    /// <summary>
    /// Charges the price for the current ATT level and then raises the level by one. Example: at
    /// level 1 with 500 gems and a price of 200, gems become 300 and the level becomes 2. Both
    /// achievement checks receive the new level.
    /// </summary>
    public void UpgradeBullet()
    {
        int _tempGem = ObscuredPrefs.GetInt("Gem", 0);

        if (_tempGem >= CommonValue.BalanceTable.needGem_BulletUpgrade[ObscuredPrefs.GetInt("Dragon01ATTLevel", 1)])
        {
            int _tempLevel = ObscuredPrefs.GetInt("Dragon01ATTLevel", 1);

            _tempGem -= CommonValue.BalanceTable.needGem_BulletUpgrade[ObscuredPrefs.GetInt("Dragon01ATTLevel", 1)];
            _tempLevel++;

            ObscuredPrefs.SetInt("Dragon01ATTLevel", _tempLevel);
            ObscuredPrefs.SetInt("Gem", _tempGem);

            AchievementManager.instance.CheckAch(CommonValue.AchIndex.Level03_DragonATT, _tempLevel);
            AchievementManager.instance.CheckAch(CommonValue.AchIndex.Level07_DragonATT, _tempLevel);

            RefreshStatus();
        }
    }

    /// <summary>
    /// Same flow as UpgradeBullet, using the player's ATT level and the weapon price table.
    /// </summary>
    public void UpgradeWeapon()
    {
        int _tempGem = ObscuredPrefs.GetInt("Gem", 0);

        if (_tempGem >= CommonValue.BalanceTable.needGem_WeaponUpgrade[ObscuredPrefs.GetInt("Me01ATTLevel", 1)])
        {
            int _tempLevel = ObscuredPrefs.GetInt("Me01ATTLevel", 1);

            _tempGem -= CommonValue.BalanceTable.needGem_WeaponUpgrade[ObscuredPrefs.GetInt("Me01ATTLevel", 1)];
            _tempLevel++;

            ObscuredPrefs.SetInt("Me01ATTLevel", _tempLevel);
            ObscuredPrefs.SetInt("Gem", _tempGem);

            AchievementManager.instance.CheckAch(CommonValue.AchIndex.Level03_MeATT, _tempLevel);
            AchievementManager.instance.CheckAch(CommonValue.AchIndex.Level07_MeATT, _tempLevel);

            RefreshStatus();
        }
    }

    /// <summary>
    /// strStatus is both the pref key and the selector for the price table. Only these four keys
    /// are matched, and each reads its level with a default of 0. An unmatched key logs an error
    /// and leaves the price at 0.
    /// </summary>
    public void UpgradeStatus(string strStatus)
    {
        int _tempGem = ObscuredPrefs.GetInt("Gem", 0);
        int _needGemForUpgrade = 0;

        if (strStatus.Equals("Dragon01EXPLevel"))
        {
            _needGemForUpgrade = CommonValue.BalanceTable.needGem_Dragon01ExpRateUpgrage[ObscuredPrefs.GetInt(strStatus, 0)];
        }
        else if (strStatus.Equals("Dragon01SUBATTLevel"))
        {
            _needGemForUpgrade = CommonValue.BalanceTable.needGem_Dragon01SubBulletUpgrage[ObscuredPrefs.GetInt(strStatus, 0)];
        }
        else if (strStatus.Equals("Me01SPLevel"))
        {
            _needGemForUpgrade = CommonValue.BalanceTable.needGem_Me01SPUpgrade[ObscuredPrefs.GetInt(strStatus, 0)];
        }
        else if (strStatus.Equals("Me01APLevel"))
        {
            _needGemForUpgrade = CommonValue.BalanceTable.needGem_Me01APUpgrade[ObscuredPrefs.GetInt(strStatus, 0)];
        }
        else
        {
            Debug.LogError("string is not matched any level");
        }

        // Gems and level are written only when the price is covered. Otherwise an error is logged,
        // since the button should have been disabled by RefreshStatus.
        if (_tempGem >= _needGemForUpgrade)
        {
            int _tempLevel = ObscuredPrefs.GetInt(strStatus, 0);

            _tempGem -= _needGemForUpgrade;
            _tempLevel++;

            ObscuredPrefs.SetInt(strStatus, _tempLevel);
            ObscuredPrefs.SetInt("Gem", _tempGem);

            RefreshStatus();
        }
        else
        {
            Debug.LogError("Gem is not enough but upgrade button is clicked");
        }
    }

    /// <summary>
    /// Shows the loading overlay and starts an async load of the named scene. While the load runs,
    /// it updates the bar and the text once per frame until the load is done.
    /// </summary>
    IEnumerator DisplayLoadingScreen(string level)
    {
        background.SetActive(true);

        // Before the load starts, the bar is drawn with the stored percent. That value is 0 on the
        // first load in this lobby.
        progressBar.transform.localScale = new Vector3(loadProgress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
        text_LoadingProgress.text = "NOW LOADING " + loadProgress + "%";

        AsyncOperation async = Application.LoadLevelAsync(level);

        while (!async.isDone)
        {
            loadProgress = (int)(async.progress * 100);
            // The bar's x scale uses the raw 0..1 fraction, while the text uses the percent.
            // Example: progress 0.45 gives scale 0.45 and "NOW LOADING 45%".
            progressBar.transform.localScale = new Vector3(async.progress, progressBar.transform.localScale.y, progressBar.transform.localScale.z);
            text_LoadingProgress.text = "NOW LOADING " + loadProgress + "%";
            yield return null;
        }
    }
    /// <summary>
    /// Sets the boost flag and fills title, description and image through the properties, so every
    /// bound Text and the Image update at once.
    /// </summary>
    public void SetPopupInfo(string title, string desc, Sprite img, bool isBoostPopup)
    {
        IsPopupBoost = isBoostPopup;
        Str_Popup_Title = title;
        Str_Popup_Desc = desc;
        Img_Popup = img;
    }
    /// <summary>
    /// Overload for popups that are not boost popups.
    /// </summary>
    public void SetPopupInfo (string title, string desc, Sprite img)
    {
        SetPopupInfo(title, desc, img, false);
    }

    /// <summary>
    /// Sets the price first, then the shared fields, so shop popups show all four values. The boost
    /// flag is false.
    /// </summary>
    public void SetPopupShopInfo(string title, string desc, string price, Sprite img)
    {
        Str_Popup_Price = price;
        SetPopupInfo(title, desc, img);
    }

    /// <summary>
    /// Uses the given text as the title with a fixed "DEBUG MODE" description and no image, then
    /// shows or hides the window.
    /// </summary>
    public void ShowPopup(bool isShow, string vText)
    {
        SetPopupInfo(vText, "DEBUG MODE", null);

        popupWindow.SetActive(isShow);
    }

    /// <summary>
    /// Toggles the item shop based on its current active state.
    /// </summary>
    public void OnClick_ItemShop()
    {
        if (popupItemShop.activeSelf == false)
        {
            ShowItemShop(true);
        }
        else
        {
            ShowItemShop(false);
        }
    }

    /// <summary>
    /// Whether opening or closing the shop, the shop singleton and this lobby both refresh, so gem
    /// counts match after purchases.
    /// </summary>
    private void ShowItemShop(bool isShow)
    {
        popupItemShop.SetActive(isShow);

        UIManager_ItemShop.instance.Refresh();
        RefreshStatus();
    }

    /// <summary>
    /// Moves to the previous stage. It does nothing on stage 1. Labels are cleared, then the new
    /// stage's label and button are shown and its "Up" animation is triggered.
    /// </summary>
    public void OnClick_StageUp()
    {
        if (currentStageIndex == 1)
        {
            return;
        }

        for (int i = 0; i < stageButton.Length; i++)
        {
            txt_StageIndex[i].SetActive(false);
        }

        currentStageIndex--;
        txt_StageIndex[currentStageIndex - 1].SetActive(true);
        stageButton[currentStageIndex - 1].SetActive(true);
        stageButton[currentStageIndex - 1].GetComponent<Animator>().SetTrigger("Up");

        // Time-attack mode turns off if the newly selected stage has no time-attack unlock.
        if (!isTimeAttackAvailable())
        {
            bossTimeAttackMode = false;
        }

        RefreshStatus();
    }

    /// <summary>
    /// Moves to the next stage. It does nothing on stage 3.
    /// </summary>
    public void OnClick_StageDown()
    {
        if (currentStageIndex == 3)
        {
            return;
        }

        for (int i = 0; i < stageButton.Length; i++)
        {
            txt_StageIndex[i].SetActive(false);
        }

        // Before the increment, index currentStageIndex - 1 is the current button and
        // currentStageIndex is the next one. Example: on stage 1 these are buttons 0 and 1. Both
        // are activated so the "Down" animation on the current button can play.
        stageButton[currentStageIndex - 1].SetActive(true);
        stageButton[currentStageIndex - 0].SetActive(true);
        stageButton[currentStageIndex - 1].GetComponent<Animator>().SetTrigger("Down");

        currentStageIndex++;
        txt_StageIndex[currentStageIndex - 1].SetActive(true);

        if (!isTimeAttackAvailable())
        {
            bossTimeAttackMode = false;
        }

        RefreshStatus();
    }

    /// <summary>
    /// Toggles and saves time-attack mode only when the current stage has its time-attack unlock.
    /// Otherwise it does nothing.
    /// </summary>
    public void OnClick_StageButton()
    {
        if (isTimeAttackAvailable())
        {
            bossTimeAttackMode = !bossTimeAttackMode;
            ObscuredPrefs.SetBool("BossTimeAttack", bossTimeAttackMode);

            RefreshStatus();
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reads the per-stage time-attack unlock flag. Any index outside 1..3 returns false.
    /// </summary>
    public bool isTimeAttackAvailable()
    {
        switch (currentStageIndex)
        {
            case 1:
                return ObscuredPrefs.GetBool("Unlock_Stage01_TimeAttack", false);

            case 2:
                return ObscuredPrefs.GetBool("Unlock_Stage02_TimeAttack", false);

            case 3:
                return ObscuredPrefs.GetBool("Unlock_Stage03_TimeAttack", false);

            default:
                return false;
        }
    }

    // Upgrade Window btn
    public void OnClick_Me()
    {
        // SendMessage calls a method named "Slide" on the target object's components.
        slide_ME.SendMessage("Slide");
    }

    public void OnClick_Dragon()
    {
        slide_Dragon.SendMessage("Slide");
    }

    /// <summary>
    /// Debug helper: adds 500 dragon EXP and runs a single level-up check. A large surplus
    /// therefore carries over rather than giving several levels at once.
    /// </summary>
    public void DEBUG_OnClick_DragonEXP()
    {
        int Dragon01EXP = ObscuredPrefs.GetInt("Dragon01EXP", 0);
        Dragon01EXP += 500;
        ObscuredPrefs.SetInt("Dragon01EXP", Dragon01EXP);

        CheckLevelUp();
        RefreshStatus();
    }

    public void DEBUG_OnClick_MeEXP()
    {
        int Me01EXP = ObscuredPrefs.GetInt("Me01EXP", 0);
        Me01EXP += 500;
        ObscuredPrefs.SetInt("Me01EXP", Me01EXP);

        CheckLevelUp();
        RefreshStatus();
    }

    /// <summary>
    /// Debug helper: adds 2000 gems and redraws, so button states update.
    /// </summary>
    public void DEBUG_OnClick_GemUp()
    {
        int myGem = ObscuredPrefs.GetInt("Gem", 0);
        myGem += 2000;
        ObscuredPrefs.SetInt("Gem", myGem);

        RefreshStatus();
    }

    /// <summary>
    /// Debug helper: wipes every saved value.
    /// </summary>
    public void DEBUG_OnClick_Reset()
    {
        ResetLevelGem();
    }

    /// <summary>
    /// The debug unlock methods only set flags. The screen picks them up on the next refresh or
    /// stage change.
    /// </summary>
    public void DEBUG_OnClick_Unlock_Stage02()
    {
        ObscuredPrefs.SetBool("Unlock_Stage02", true);
    }

    public void DEBUG_OnClick_Unlock_BossTimeAttack01()
    {
        ObscuredPrefs.SetBool("Unlock_Stage01_TimeAttack", true);
    }

    public void DEBUG_OnClick_Unlock_BossTimeAttack02()
    {
        ObscuredPrefs.SetBool("Unlock_Stage02_TimeAttack", true);
    }

    // Dev btn
    void ResetLevelGem()
    {
        ObscuredPrefs.DeleteAll();

        RefreshStatus();
    }

    /// <summary>
    /// Gives at most one level each to the dragon and the player per call. The cost is subtracted
    /// and the rest is kept. Example: 700 EXP with 500 needed leaves 200 EXP and raises the DEF
    /// level by one.
    /// </summary>
    void CheckLevelUp()
    {
        int dragon01EXP = ObscuredPrefs.GetInt("Dragon01EXP", 0);
        int me01EXP = ObscuredPrefs.GetInt("Me01EXP", 0);

        if (dragon01EXP >= CommonValue.BalanceTable.needDragonEXP[ObscuredPrefs.GetInt("Dragon01DEFLevel", 1)])
        {
            dragon01EXP -= CommonValue.BalanceTable.needDragonEXP[ObscuredPrefs.GetInt("Dragon01DEFLevel", 1)];
            ObscuredPrefs.SetInt("Dragon01EXP", dragon01EXP);

            int DefenceLevel = ObscuredPrefs.GetInt("Dragon01DEFLevel", 1);
            DefenceLevel++;

            ObscuredPrefs.SetInt("Dragon01DEFLevel", DefenceLevel);

            // Only the DEF level-3 achievement is checked here, with the new level.
            AchievementManager.instance.CheckAch(CommonValue.AchIndex.Level03_DragonDEF, DefenceLevel);

            print("Dragon LEVEL UP!!");
        }

        if (me01EXP >= CommonValue.BalanceTable.needMeEXP[ObscuredPrefs.GetInt("Me01DEFLevel", 1)])
        {
            me01EXP -= CommonValue.BalanceTable.needMeEXP[ObscuredPrefs.GetInt("Me01DEFLevel", 1)];
            ObscuredPrefs.SetInt("Me01EXP", me01EXP);

            int DefenceLevel = ObscuredPrefs.GetInt("Me01DEFLevel", 1);
            DefenceLevel++;

            ObscuredPrefs.SetInt("Me01DEFLevel", DefenceLevel);

            AchievementManager.instance.CheckAch(CommonValue.AchIndex.Level03_MeDEF, DefenceLevel);

            print("Me LEVEL UP!!");
        }
    }

    /// <summary>
    /// Steps back through five language values, wrapping from 0 to 4. LobbyManager applies the
    /// change.
    /// </summary>
    public void LanguageSlot_Prev()
    {
        int language = ObscuredPrefs.GetInt("Language", 0);
        language--;
        if (language < 0)
            language = 4;

        LobbyManager.instance.LanguageChange((CommonValue.LanguageSet)language);
    }

    /// <summary>
    /// Steps forward through the same five values, wrapping from 4 back to 0.
    /// </summary>
    public void LanguageSlot_Next()
    {
        int language = ObscuredPrefs.GetInt("Language", 0);
        language++;
        if (language >= 5)
            language = 0;

        LobbyManager.instance.LanguageChange((CommonValue.LanguageSet)language);
    }

    /// <summary>
    /// Lets other scripts read the selected stage (1..3) and the mode flag without touching prefs.
    /// </summary>
    public int GetStageIndex()
    {
        return currentStageIndex;
    }

    public bool IsBossTimeAttackMode()
    {
        return bossTimeAttackMode;
    }
    public AudioClip sfx_Button;

    /// <summary>
    /// Plays the button sound through the shared SoundManager.
    /// </summary>
    public void ButtonSoundPlay()
    {
        SoundManager.instance.PlayClip(sfx_Button);
    }
}
