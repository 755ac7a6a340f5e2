// The lobby scene "Title": status, upgrades, item shop, popups, stage select, settings, social
// and debug buttons, and the loading screen.
using System;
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
        UpgradeContent(ui, dragonPanel, index => LobbyManager.instance.UpgradeDragonBuy(index),
            new[] { "Text_DragonLife", "Text_DragonDamage", "Text_DragonEXPSync", "Text_DragonSubWeaponBullet", "Text_DragonSubWeaponDelay",
                "Text_NeedGem_Bullet", "Text_NeedGem_DragonEXPLevel", "Text_NeedGem_DragonSUBLevel" },
            new[] { "Button_UpgradeBullet", "Button_UpgradeDragonEXP", "Button_UpgradeDragonSUB" },
            new[] { "Slot_DragonAttack", "Slot_DragonEXPExchange", "Slot_DragonSubBullet" });

        GameObject mePanel = SlidePanel(ui, "Slide_Me", canvas, () => UIManager_Lobby.instance.OnClick_Me(), out ui.slide_ME);
        UpgradeContent(ui, mePanel, index => LobbyManager.instance.UpgradeMeBuy(index),
            new[] { "Text_MeHP", "Text_MeWeapon", "Text_MeSP", "Text_MeAP", "Text_NeedGem_Weapon", "Text_NeedGem_MeSPLevel", "Text_NeedGem_MeAPLevel" },
            new[] { "Button_UpgradeWeapon", "Button_UpgradeMeSP", "Button_UpgradeMeAP" },
            new[] { "Slot_MeAttack", "Slot_MeSP", "Slot_MeAP" });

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
        shop.button_Item = new Button[CommonValue.BalanceTable.maxItemIndex];
        shop.icon_ItemOwned = new GameObject[CommonValue.BalanceTable.maxItemIndex];
        for (int i = 0; i < CommonValue.BalanceTable.maxItemIndex; i++)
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

    // An upgrade panel's texts, its three buy buttons (upgrade 0, 1, 2) and their rows of level slots
    // (7, 5, 5), each in the lobby's field of the same name (Text_X in text_X), as the inspector wires them.
    static void UpgradeContent(UIManager_Lobby ui, GameObject panel, Action<int> buy, string[] texts, string[] buttons, string[] slots)
    {
        foreach (string name in texts)
            Wire(ui, name, SceneKit.MakeText(name, panel));
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            Wire(ui, buttons[i], LobbyButton(ui, buttons[i], panel, () => buy(index)));
            Wire(ui, slots[i], Slots(slots[i], panel, i == 0 ? 7 : 5));
        }
    }

    static void Wire(UIManager_Lobby ui, string name, object value)
    {
        typeof(UIManager_Lobby).GetField(char.ToLower(name[0]) + name.Substring(1)).SetValue(ui, value);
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
