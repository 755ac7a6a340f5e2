// The lobby scene "Title": status, upgrades, item shop, popups, stage select, settings, social
// and debug buttons, and the loading screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class TitleScene
{
    public static void Build()
    {
        GameObject managers = SceneKit.Make("Managers");
        LobbyManager lobby = SceneKit.Make("LobbyManager", managers).AddComponent<LobbyManager>();
        UIManager_Lobby ui = SceneKit.Make("UIManager_Lobby", managers).AddComponent<UIManager_Lobby>();
        UIManager_ItemShop shop = SceneKit.Make("UIManager_ItemShop", managers).AddComponent<UIManager_ItemShop>();
        SceneKit.Make("AchievementManager", managers).AddComponent<AchievementManager>();
        SceneKit.Make("AdMobManager").AddComponent<AdMobManager>();
        SceneKit.Make("UnityAdsManager", managers).AddComponent<UnityAdsManager>();
        SceneKit.Make("InAppManager", managers).AddComponent<InAppManager>();
        GameObject music = SceneKit.Make("MusicManager", managers);
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>();
        GameObject sound = SceneKit.Make("SoundManager", managers);
        sound.AddComponent<AudioSource>();
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.bgm = SceneKit.Clips("BGM", 2);
        soundManager.sfx = SceneKit.Clips("SFX", System.Enum.GetValues(typeof(CommonValue.SFX)).Length);
        soundManager.voice = SceneKit.Clips("Voice", System.Enum.GetValues(typeof(CommonValue.VoiceEffect)).Length);

        LobbySprites(lobby);
        lobby.BGM_Lobby = SceneKit.Blank<AudioClip>("BGM_Lobby");
        ui.sfx_Button = SceneKit.Blank<AudioClip>("SFX_Button");

        GameObject canvas = SceneKit.Make("Canvas");

        // Status
        ui.text_Gem = SceneKit.MakeText("Text_Gem", canvas);
        ui.text_Mileage = SceneKit.MakeText("Text_Mileage", canvas);
        ui.text_BestScore_Name = SceneKit.MakeText("Text_BestScore_Name", canvas);
        ui.text_BestScore = SceneKit.MakeText("Text_BestScore", canvas);
        ui.title_bossTimeAttack = SceneKit.MakeText("Text_BossTimeAttack", canvas, "BOSS TIME ATTACK", false).gameObject;
        ui.text_Popup = SceneKit.MakeText("Text_Popup", canvas, "", false);
        ui.text_DragonEXP = SceneKit.MakeText("Text_DragonEXP", canvas);
        ui.text_MeEXP = SceneKit.MakeText("Text_MeEXP", canvas);
        ui.gauge_DragonEXP = SceneKit.Make("Gauge_DragonEXP", canvas).AddComponent<RectTransform>();
        ui.gauge_MeEXP = SceneKit.Make("Gauge_MeEXP", canvas).AddComponent<RectTransform>();

        // Stage select and time-attack toggle
        ui.stageButton = new GameObject[3];
        ui.txt_StageIndex = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            Button stageButton = LobbyButton(ui, "Button_Stage0" + (i + 1), canvas, () => UIManager_Lobby.instance.OnClick_StageButton());
            SceneKit.Animate(stageButton.gameObject);
            ui.stageButton[i] = stageButton.gameObject;
            ui.txt_StageIndex[i] = SceneKit.MakeText("Text_Stage0" + (i + 1), canvas, "STAGE " + (i + 1)).gameObject;
        }
        LobbyButton(ui, "Button_StageUp", canvas, () => UIManager_Lobby.instance.OnClick_StageUp());
        LobbyButton(ui, "Button_StageDown", canvas, () => UIManager_Lobby.instance.OnClick_StageDown());

        Button gameStart = LobbyButton(ui, "Button_GameStart", canvas, () => UIManager_Lobby.instance.GameStart());
        InputButton press = gameStart.gameObject.AddComponent<InputButton>();
        SceneKit.Animate(gameStart.gameObject).AddState("Click", 0.2f);
        gameStart.onClick.AddListener(press.OnButtonDown);

        // Upgrade panels of the dragon and Me, sliding open and shut
        GameObject dragonPanel = SlidePanel(ui, "Slide_Dragon", canvas, () => UIManager_Lobby.instance.OnClick_Dragon(), out ui.slide_Dragon);
        ui.text_DragonLife = SceneKit.MakeText("Text_DragonLife", dragonPanel);
        ui.text_DragonDamage = SceneKit.MakeText("Text_DragonDamage", dragonPanel);
        ui.text_DragonEXPSync = SceneKit.MakeText("Text_DragonEXPSync", dragonPanel);
        ui.text_DragonSubWeaponBullet = SceneKit.MakeText("Text_DragonSubWeaponBullet", dragonPanel);
        ui.text_DragonSubWeaponDelay = SceneKit.MakeText("Text_DragonSubWeaponDelay", dragonPanel);
        ui.text_NeedGem_Bullet = SceneKit.MakeText("Text_NeedGem_Bullet", dragonPanel);
        ui.text_NeedGem_DragonEXPLevel = SceneKit.MakeText("Text_NeedGem_DragonEXPLevel", dragonPanel);
        ui.text_NeedGem_DragonSUBLevel = SceneKit.MakeText("Text_NeedGem_DragonSUBLevel", dragonPanel);
        ui.button_UpgradeBullet = LobbyButton(ui, "Button_UpgradeBullet", dragonPanel, () => LobbyManager.instance.UpgradeDragonBuy(0));
        ui.button_UpgradeDragonEXP = LobbyButton(ui, "Button_UpgradeDragonEXP", dragonPanel, () => LobbyManager.instance.UpgradeDragonBuy(1));
        ui.button_UpgradeDragonSUB = LobbyButton(ui, "Button_UpgradeDragonSUB", dragonPanel, () => LobbyManager.instance.UpgradeDragonBuy(2));
        ui.slot_DragonAttack = Slots("Slot_DragonAttack", dragonPanel, 7);
        ui.slot_DragonEXPExchange = Slots("Slot_DragonEXPExchange", dragonPanel, 5);
        ui.slot_DragonSubBullet = Slots("Slot_DragonSubBullet", dragonPanel, 5);

        GameObject mePanel = SlidePanel(ui, "Slide_Me", canvas, () => UIManager_Lobby.instance.OnClick_Me(), out ui.slide_ME);
        ui.text_MeHP = SceneKit.MakeText("Text_MeHP", mePanel);
        ui.text_MeWeapon = SceneKit.MakeText("Text_MeWeapon", mePanel);
        ui.text_MeSP = SceneKit.MakeText("Text_MeSP", mePanel);
        ui.text_MeAP = SceneKit.MakeText("Text_MeAP", mePanel);
        ui.text_NeedGem_Weapon = SceneKit.MakeText("Text_NeedGem_Weapon", mePanel);
        ui.text_NeedGem_MeSPLevel = SceneKit.MakeText("Text_NeedGem_MeSPLevel", mePanel);
        ui.text_NeedGem_MeAPLevel = SceneKit.MakeText("Text_NeedGem_MeAPLevel", mePanel);
        ui.button_UpgradeWeapon = LobbyButton(ui, "Button_UpgradeWeapon", mePanel, () => LobbyManager.instance.UpgradeMeBuy(0));
        ui.button_UpgradeMeSP = LobbyButton(ui, "Button_UpgradeMeSP", mePanel, () => LobbyManager.instance.UpgradeMeBuy(1));
        ui.button_UpgradeMeAP = LobbyButton(ui, "Button_UpgradeMeAP", mePanel, () => LobbyManager.instance.UpgradeMeBuy(2));
        ui.slot_MeAttack = Slots("Slot_MeAttack", mePanel, 7);
        ui.slot_MeSP = Slots("Slot_MeSP", mePanel, 5);
        ui.slot_MeAP = Slots("Slot_MeAP", mePanel, 5);

        // Popups: event notices, the shop's confirm popup and the debug popup
        List<Text> titles = new List<Text>(), descs = new List<Text>(), prices = new List<Text>();
        ui.popupNotice = SceneKit.Make("Popup_Notice", canvas, false);
        titles.Add(SceneKit.MakeText("Text_NoticeTitle", ui.popupNotice));
        descs.Add(SceneKit.MakeText("Text_NoticeDesc", ui.popupNotice));
        ui.img_Popup = SceneKit.MakeImage("Image_Popup", ui.popupNotice);
        GameObject notice = ui.popupNotice;
        LobbyButton(ui, "Button_NoticeOK", notice, () => { notice.SetActive(false); LobbyManager.instance.PopupEvent(); });

        ui.popupShop = SceneKit.Make("Popup_Shop", canvas, false);
        titles.Add(SceneKit.MakeText("Text_ShopPopupTitle", ui.popupShop));
        descs.Add(SceneKit.MakeText("Text_ShopPopupDesc", ui.popupShop));
        prices.Add(SceneKit.MakeText("Text_ShopPopupPrice", ui.popupShop));
        GameObject shopPopup = ui.popupShop;
        LobbyButton(ui, "Button_Buy", shopPopup, () => { shopPopup.SetActive(false); LobbyManager.instance.ConfirmBuyFromPopup(); });
        LobbyButton(ui, "Button_Cancel", shopPopup, () => shopPopup.SetActive(false));

        ui.popupWindow = SceneKit.Make("Popup_Window", canvas, false);
        titles.Add(SceneKit.MakeText("Text_WindowTitle", ui.popupWindow));
        descs.Add(SceneKit.MakeText("Text_WindowDesc", ui.popupWindow));
        LobbyButton(ui, "Button_WindowClose", ui.popupWindow, () => UIManager_Lobby.instance.ShowPopup(false, ""));
        ui.text_PopupTitle = titles.ToArray();
        ui.text_PopupDesc = descs.ToArray();
        ui.text_PopupPrice = prices.ToArray();

        // Item shop: items, the lobby ad for a boost, gem packs
        LobbyButton(ui, "Button_ItemShop", canvas, () => UIManager_Lobby.instance.OnClick_ItemShop());
        ui.popupItemShop = SceneKit.Make("Popup_ItemShop", canvas, false);
        shop.text_Gem = SceneKit.MakeText("Text_ShopGem", ui.popupItemShop);
        shop.button_Item = new Button[4];
        shop.icon_ItemOwned = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            int item = i;
            shop.button_Item[i] = LobbyButton(ui, "Button_Item0" + (i + 1), ui.popupItemShop, () => LobbyManager.instance.ItemBuy(item));
            shop.icon_ItemOwned[i] = SceneKit.MakeText("Icon_Item0" + (i + 1) + "Owned", ui.popupItemShop, CommonValue.TextTable.itemName_Title[i] + " OWNED", false).gameObject;
        }
        LobbyButton(ui, "Button_LobbyAd", ui.popupItemShop, () => UnityAdsManager.instace.ShowAd_Lobby());
        for (int i = 1; i <= 5; i++)
        {
            int pack = i;
            LobbyButton(ui, "Button_GemPack" + i, ui.popupItemShop, () => InAppManager.instance.BuyCashItem(pack));
        }
        LobbyButton(ui, "Button_CloseShop", ui.popupItemShop, () => UIManager_Lobby.instance.OnClick_ItemShop());

        // Settings: language, control preset, music and sounds
        LobbyButton(ui, "Button_LanguagePrev", canvas, () => UIManager_Lobby.instance.LanguageSlot_Prev());
        LobbyButton(ui, "Button_LanguageNext", canvas, () => UIManager_Lobby.instance.LanguageSlot_Next());
        LobbyButton(ui, "Button_ControlPreset0", canvas, () => LobbyManager.instance.SelectControlPreset(0));
        LobbyButton(ui, "Button_ControlPreset1", canvas, () => LobbyManager.instance.SelectControlPreset(1));
        LobbyButton(ui, "Button_MusicOff", canvas, () => MusicManager.instance.SetVolume(0f));
        LobbyButton(ui, "Button_MusicOn", canvas, () => MusicManager.instance.SetVolume(1f));
        LobbyButton(ui, "Button_SoundOff", canvas, () => SoundManager.instance.SetVolume(0f));
        LobbyButton(ui, "Button_SoundOn", canvas, () => SoundManager.instance.SetVolume(1f));

        // Social
        LobbyButton(ui, "Button_Achievements", canvas, () => AchievementManager.instance.ShowAch());
        LobbyButton(ui, "Button_Leaderboard", canvas, () => AchievementManager.instance.ShowLeaderboard());
        LobbyButton(ui, "Button_Social", canvas, () => AchievementManager.instance.ShowFacebook());

        // Debug
        LobbyButton(ui, "Button_Debug_DragonEXP", canvas, () => UIManager_Lobby.instance.DEBUG_OnClick_DragonEXP());
        LobbyButton(ui, "Button_Debug_MeEXP", canvas, () => UIManager_Lobby.instance.DEBUG_OnClick_MeEXP());
        LobbyButton(ui, "Button_Debug_GemUp", canvas, () => UIManager_Lobby.instance.DEBUG_OnClick_GemUp());
        LobbyButton(ui, "Button_Debug_Reset", canvas, () => UIManager_Lobby.instance.DEBUG_OnClick_Reset());
        LobbyButton(ui, "Button_Debug_UnlockStage02", canvas, () => UIManager_Lobby.instance.DEBUG_OnClick_Unlock_Stage02());
        LobbyButton(ui, "Button_Debug_UnlockTimeAttack01", canvas, () => UIManager_Lobby.instance.DEBUG_OnClick_Unlock_BossTimeAttack01());
        LobbyButton(ui, "Button_Debug_UnlockTimeAttack02", canvas, () => UIManager_Lobby.instance.DEBUG_OnClick_Unlock_BossTimeAttack02());

        // Loading screen, shown by GameStart
        ui.background = SceneKit.Make("LoadingScreen", canvas);
        ui.background.AddComponent<LoadingScreen>();
        ui.text_LoadingProgress = SceneKit.MakeText("Text_LoadingProgress", ui.background);
        ui.progressBar = SceneKit.MakeImage("ProgressBar", ui.background).gameObject;
    }

    // A lobby button: its handler, and the click sound every lobby button plays.
    static Button LobbyButton(UIManager_Lobby ui, string name, GameObject parent, UnityAction onClick)
    {
        Button button = SceneKit.MakeButton(name, parent, onClick);
        button.onClick.AddListener(() => UIManager_Lobby.instance.ButtonSoundPlay());
        return button;
    }

    // An upgrade panel: the object with the sliding animator, its button, and the panel's content
    // (shown while it is open), returned.
    static GameObject SlidePanel(UIManager_Lobby ui, string name, GameObject canvas, UnityAction onClick, out GameObject slide)
    {
        slide = SceneKit.Make(name, canvas);
        SlidePanel panel = slide.AddComponent<SlidePanel>();
        panel.panel = SceneKit.Make(name + "_Panel", slide, false);
        AnimatorController controller = SceneKit.Animate(slide);
        controller.AddState("SlideIn", 0.5f).AddBehaviour<SMB_SliderStatus>();
        controller.AddState("SlideOut", 0.5f).AddBehaviour<SMB_SliderStatus>();
        LobbyButton(ui, "Button_" + name.Substring(name.IndexOf('_') + 1), canvas, onClick);
        return panel.panel;
    }

    static GameObject[] Slots(string name, GameObject parent, int count)
    {
        GameObject[] slots = new GameObject[count];
        for (int i = 0; i < count; i++)
            slots[i] = SceneKit.MakeImage(name + (i + 1), parent, false).gameObject;
        return slots;
    }

    static void LobbySprites(LobbyManager lobby)
    {
        lobby.img_Popup_Gem = SceneKit.Blank<Sprite>("Popup_Gem");
        lobby.img_Popup_DragonBoost = SceneKit.Blank<Sprite>("Popup_DragonBoost");
        lobby.img_Popup_MeBoost = SceneKit.Blank<Sprite>("Popup_MeBoost");
        lobby.img_Popup_Item = SceneKit.Sprites("Popup_Item", 4);
        lobby.img_Popup_DragonLevelUp = SceneKit.Blank<Sprite>("Popup_DragonLevelUp");
        lobby.img_Popup_MeLevelUp = SceneKit.Blank<Sprite>("Popup_MeLevelUp");
        lobby.img_PopupShop_DragonATT = SceneKit.Blank<Sprite>("PopupShop_DragonATT");
        lobby.img_PopupShop_DragonEXP = SceneKit.Blank<Sprite>("PopupShop_DragonEXP");
        lobby.img_PopupShop_DragonSUB = SceneKit.Blank<Sprite>("PopupShop_DragonSUB");
        lobby.img_PopupShop_MeATT = SceneKit.Blank<Sprite>("PopupShop_MeATT");
        lobby.img_PopupShop_MeSP = SceneKit.Blank<Sprite>("PopupShop_MeSP");
        lobby.img_PopupShop_MeAP = SceneKit.Blank<Sprite>("PopupShop_MeAP");
        lobby.img_Popup_Unlock_Stage = SceneKit.Blank<Sprite>("Popup_Unlock_Stage");
        lobby.img_Popup_Unlock_BossTimeAttack = SceneKit.Sprites("Popup_Unlock_BossTimeAttack", 2);
    }
}
