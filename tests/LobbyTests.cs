using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void StatusShowsTheSavedProgress()
    {
        Play.Load("Title", () =>
        {
            ObscuredPrefs.SetInt("Gem", 321);
            ObscuredPrefs.SetInt("Mileage", 42);
            ObscuredPrefs.SetInt("Dragon01EXP", 60);
            ObscuredPrefs.SetFloat("Stage01BestScore", 1234.5f);
        });

        Assert.Equal("321", Play.Text("Text_Gem"));
        Assert.Equal("42 / 100", Play.Text("Text_Mileage"));
        Assert.Equal("60 / 100", Play.Text("Text_DragonEXP"));
        Assert.Equal("1234", Play.Text("Text_BestScore"));
    }

    [Fact]
    public void EventPopupsAfterARunShowOneAfterAnother()
    {
        Play.Load("Title", () =>
        {
            ObscuredPrefs.SetBool("Event_MileageItem", true);
            ObscuredPrefs.SetBool("Event_Dragon01LevelUp", true);
            ObscuredPrefs.SetBool("Event_Stage01_TimeAttack_Unlock", true);
        });

        Assert.Equal("MILEAGE ITEM GET!", Play.Text("Text_NoticeTitle"));
        Play.Do("click Button_NoticeOK");
        Assert.Equal("DRAGON LEVEL UP!", Play.Text("Text_NoticeTitle"));
        Assert.Equal(CommonValue.TextTable.lobbyEventPopup_Desc_en[0], Play.Text("Text_NoticeDesc"));
        Play.Do("click Button_NoticeOK");
        Assert.Equal("TIME ATTACK!", Play.Text("Text_NoticeTitle"));
        Play.Do("click Button_NoticeOK");
        Assert.False(Play.Shown("Popup_Notice"));
        Assert.False(ObscuredPrefs.GetBool("Event_Dragon01LevelUp"));
    }

    [Fact]
    public void TheMileageRewardIsPaid()
    {
        Play.Load("Title", () => ObscuredPrefs.SetBool("Event_MileageItem", true));

        int gem = ObscuredPrefs.GetInt("Gem");
        bool item = false;
        for (int i = 1; i <= 4; i++)
            item |= ObscuredPrefs.GetInt("Item0" + i) == 2;
        Assert.True(gem == 50 || gem == 100 || gem == 200 || item);
    }

    [Fact]
    public void EveryThirdGameShowsAFullScreenAd()
    {
        string second = Play.Log(() => Play.Load("Title", () => ObscuredPrefs.SetInt("TotalGamePlay", 2)));
        string third = Play.Log(() => Play.Load("Title", () => ObscuredPrefs.SetInt("TotalGamePlay", 3)));

        Assert.DoesNotContain("shown and closed", second);
        Assert.Contains("shown and closed", third);
    }

    [Fact]
    public void AnUpgradeIsBoughtWithGemsFromItsPopup()
    {
        Play.Load("Title", () => ObscuredPrefs.SetInt("Gem", 150));

        Play.Do("click Button_Dragon", "wait 1", "click Button_UpgradeBullet");
        Assert.Equal("DRAGON ATTACK UP", Play.Text("Text_ShopPopupTitle"));
        Assert.Equal("100", Play.Text("Text_ShopPopupPrice"));
        Play.Do("click Button_Buy");

        Assert.Equal(2, ObscuredPrefs.GetInt("Dragon01ATTLevel"));
        Assert.Equal(50, ObscuredPrefs.GetInt("Gem"));
        Assert.Equal("1.4", Play.Text("Text_DragonDamage"));
        Assert.Equal("750", Play.Text("Text_NeedGem_Bullet"));
    }

    [Fact]
    public void UpgradePanelsSlideOpenAndShut()
    {
        Play.Load("Title");

        Assert.False(Play.Shown("Text_MeHP"));
        Play.Do("click Button_Me", "wait 1");
        Assert.Equal("60", Play.Text("Text_MeHP"));
        Play.Do("click Button_Me", "wait 1");
        Assert.False(Play.Shown("Text_MeHP"));
    }

    [Fact]
    public void AnItemIsBoughtAndAShortPurseIsRefused()
    {
        Play.Load("Title", () => ObscuredPrefs.SetInt("Gem", 120));

        Play.Do("click Button_ItemShop", "click Button_Item01");
        Assert.Equal("SHIELD", Play.Text("Text_ShopPopupTitle"));
        Assert.Equal("100", Play.Text("Text_ShopPopupPrice"));
        Play.Do("click Button_Buy");
        Assert.Equal(1, ObscuredPrefs.GetInt("Item01"));
        Assert.Equal("20", Play.Text("Text_ShopGem"));
        Assert.True(Play.Shown("Icon_Item01Owned"));
        Play.Do("click Button_ItemShop");
        Assert.Equal("20", Play.Text("Text_Gem"));

        Play.Do("click Button_Item02", "click Button_Buy");
        Assert.Equal(0, ObscuredPrefs.GetInt("Item02"));
        Assert.Equal(20, ObscuredPrefs.GetInt("Gem"));
    }

    [Fact]
    public void BoughtItemsCountTowardTheItemAchievementWhenAGameStarts()
    {
        Play.Load("Title", () =>
        {
            ObscuredPrefs.SetInt("Item01", 1);
            ObscuredPrefs.SetInt("Item03", 1);
            ObscuredPrefs.SetInt("Item04", 2);
            ObscuredPrefs.SetInt("BuyCount_ItemTotal", 28);
        });

        Play.Do("click Button_GameStart");

        Assert.Equal(30, ObscuredPrefs.GetInt("BuyCount_ItemTotal"));
        Assert.Equal(1, ObscuredPrefs.GetInt(string.Format("Ach{0:000}", (int)CommonValue.AchIndex.ItemBuy30)));
    }

    [Fact]
    public void TheLobbyAdGrantsABoost()
    {
        Play.Load("Title");

        Play.Do("click Button_ItemShop", "click Button_LobbyAd");

        Assert.Equal("BOOST GET!", Play.Text("Text_NoticeTitle"));
        Assert.True(ObscuredPrefs.GetBool("Boost_DragonEXP") || ObscuredPrefs.GetBool("Boost_MeEXP") || ObscuredPrefs.GetBool("Boost_Gem"));
    }

    [Fact]
    public void AGemPackIsNeverPaid()
    {
        Play.Load("Title", () => ObscuredPrefs.SetInt("Gem", 5));

        string log = Play.Do("click Button_ItemShop", "click Button_GemPack3");

        Assert.Contains("gem6000", log);
        Assert.Equal(5, ObscuredPrefs.GetInt("Gem"));
    }

    [Fact]
    public void StageSelectAndTheTimeAttackToggle()
    {
        Play.Load("Title", () =>
        {
            ObscuredPrefs.SetBool("Unlock_Stage02_TimeAttack", true);
            ObscuredPrefs.SetFloat("Stage02BestTime", 65.05f);
        });

        Play.Do("click Button_Stage01");
        Assert.False(Play.Shown("Text_BossTimeAttack"));
        Play.Do("click Button_StageDown");
        Assert.Equal("STAGE 2", Play.Text("Text_Stage02"));
        Play.Do("click Button_Stage02");
        Assert.Equal("BOSS TIME ATTACK", Play.Text("Text_BossTimeAttack"));
        Assert.Equal("BEST TIME", Play.Text("Text_BestScore_Name"));
        Assert.Equal("65.05", Play.Text("Text_BestScore"));
        Play.Do("click Button_StageUp");
        Assert.False(Play.Shown("Text_BossTimeAttack"));
        Assert.Equal(1, UIManager_Lobby.instance.GetStageIndex());
    }

    [Fact]
    public void LanguageCyclesAndTheControlPresetIsKept()
    {
        Play.Load("Title");

        Play.Do("click Button_LanguagePrev");
        Assert.Equal((int)CommonValue.LanguageSet.TRADITIONAL_CHINESE, ObscuredPrefs.GetInt("Language"));
        Play.Do("click Button_LanguageNext");
        Assert.Equal((int)CommonValue.LanguageSet.ENGLISH, ObscuredPrefs.GetInt("Language"));
        Play.Do("click Button_ControlPreset1");
        Assert.Equal(1, ObscuredPrefs.GetInt("Control_Preset"));

        Play.Do("click Button_LanguageNext", "click Button_ItemShop", "click Button_Item02");
        Assert.Equal(CommonValue.TextTable.itemShop_ItemDescription_kr[1], Play.Text("Text_ShopPopupDesc"));
    }

    [Fact]
    public void StartingAGameShowsTheLoadingScreenAndLoadsTheStage()
    {
        Play.Load("Title", () => ObscuredPrefs.SetBool("HaveSeenStartScene", true));

        Play.Do("click Button_StageDown", "click Button_GameStart", "wait 1");
        Assert.Equal("Title", Engine.CurrentScene);
        Play.Do("click Button_StageUp", "click Button_GameStart");
        Assert.StartsWith("NOW LOADING", Play.Text("Text_LoadingProgress"));
        string log = Play.Do("wait 1");

        Assert.Equal("Stage01", Engine.CurrentScene);
        // The stage's own ad manager gives way to the lobby's: no second banner is made.
        Assert.DoesNotContain("created", log);
        Assert.Equal(1, ObscuredPrefs.GetInt("LastSelectedStage"));
    }

    [Fact]
    public void AchievementsLeaderboardsAndTheSocialPage()
    {
        Play.Load("Title");

        string log = Play.Do("click Button_Achievements", "click Button_Leaderboard", "click Button_Social");

        Assert.Contains("achievements", log.ToLower());
        Assert.Contains("leaderboard", log.ToLower());
        Assert.Contains("https://www.facebook.com/ExampleGamePage", log);
    }

    [Fact]
    public void DebugButtonsGiveGemsExpAndUnlocksAndReset()
    {
        Play.Load("Title");

        Play.Do("click Button_Debug_GemUp", "click Button_Debug_DragonEXP", "click Button_Debug_MeEXP", "click Button_Debug_UnlockStage02", "click Button_Debug_UnlockTimeAttack01");
        Assert.Equal("2000", Play.Text("Text_Gem"));
        Assert.Equal(2, ObscuredPrefs.GetInt("Dragon01DEFLevel"));
        Assert.Equal("400 / 500", Play.Text("Text_DragonEXP"));
        Assert.True(ObscuredPrefs.GetBool("Unlock_Stage02"));
        Assert.True(ObscuredPrefs.GetBool("Unlock_Stage01_TimeAttack"));

        Play.Do("click Button_Debug_Reset");
        Assert.Equal("0", Play.Text("Text_Gem"));
    }

    [Fact]
    public void MusicPlaysAndItsVolumeIsSet()
    {
        Play.Load("Title");
        AudioSource music = MusicManager.instance.GetComponent<AudioSource>();
        Assert.Equal("BGM_Lobby", music.clip.name);

        Play.Do("click Button_MusicOff", "click Button_SoundOff");

        Assert.Equal(0f, music.volume);
        Assert.Equal(0f, SoundManager.instance.GetComponent<AudioSource>().volume);
        Assert.Equal(0f, ObscuredPrefs.GetFloat("Volume_SFX", 1f));
        ObscuredPrefs.SetBool("HaveSeenStartScene", true);
        Engine.LoadScene("Stage01");
        Play.Do("wait 1");
        Assert.Equal(0f, MusicManager.instance.GetComponent<AudioSource>().volume);
    }
}
