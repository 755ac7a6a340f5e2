/*
 * Runs the lobby scene: on Start it plays the lobby music and turns stored one-time flags into
 * pending popup events. It also shows a full-screen ad on some visits, then shows the first
 * pending popup. lobbyEvent is the queue shared by the Check methods and PopupEvent. The Buy
 * methods open a shop popup with a localized text and a gem price, and record in lastPopupIndex
 * what was offered. ConfirmBuyFromPopup later reads that record to run the matching purchase. All
 * texts are picked by the stored language, with English as the fallback.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class LobbyManager : MonoBehaviour 
{
	/// <summary>
	/// Remembers which shop popup was opened last so ConfirmBuyFromPopup can run the matching
	/// purchase. None is the field's default value, and a confirm with None does nothing.
	/// </summary>
	private enum PopupIndex
	{
		None,
		DragonATT,
		DragonEXP,
		DragonSUBATT,
		MeATT,
		MeSP,
		MeAP,
		Item,
	}

	/// <summary>
	/// Set by the first instance to wake. Later instances leave it pointing at the first one.
	/// </summary>
	public static LobbyManager instance;

	public Sprite img_Popup_Gem;
	public Sprite img_Popup_DragonBoost;
	public Sprite img_Popup_MeBoost;
	/// <summary>
	/// Indexed by item number. ItemBuy uses itemIndex directly, and the mileage rewards Item01 to
	/// Item04 use entries 0 to 3.
	/// </summary>
	public Sprite[] img_Popup_Item;
	public Sprite img_Popup_DragonLevelUp;
	public Sprite img_Popup_MeLevelUp;
	public Sprite img_PopupShop_DragonATT;
	public Sprite img_PopupShop_DragonEXP;
	public Sprite img_PopupShop_DragonSUB;
	public Sprite img_PopupShop_MeATT;
	public Sprite img_PopupShop_MeSP;
	public Sprite img_PopupShop_MeAP;
	public Sprite img_Popup_Unlock_Stage;
	/// <summary>
	/// Entry 0 goes with the first time attack unlock popup and entry 1 with the second.
	/// </summary>
	public Sprite[] img_Popup_Unlock_BossTimeAttack;

	public AudioClip BGM_Lobby;

	/// <summary>
	/// Pending lobby events keyed by CommonValue.LobbyEvent. The value is the mileage item as an
	/// int for MileageItem, and 0 for every other key.
	/// </summary>
	private Hashtable lobbyEvent;
	/// <summary>
	/// Set by ItemBuy, UpgradeDragonBuy and UpgradeMeBuy and read by ConfirmBuyFromPopup. The
	/// confirm does not reset it.
	/// </summary>
	private PopupIndex lastPopupIndex;
	/// <summary>
	/// Only read when lastPopupIndex is Item.
	/// </summary>
	private int lastItemIndex;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}

		// Created in Awake, before Start runs InitLobby, so the Check methods and PopupEvent
		// always find a table.
		lobbyEvent = new Hashtable();
	}

	// Use this for initialization
	void Start () 
	{
		InitLobby();
	}

	void InitLobby()
	{
		MusicManager.instance.PlayBGM(BGM_Lobby);

		// Each check copies a stored flag into lobbyEvent and clears the flag, so all checks must
		// run before PopupEvent below reads the queue.
		CheckUnlockStage();		/// 스테이지 해금 체크
		CheckLevelUp();			/// 드래곤, 미 레벨업 체크
		CheckMileage();			/// 마일리지 보상 체크

		int gameCount = ObscuredPrefs.GetInt("TotalGamePlay", 0);

		// The ad shows when the stored play count is a positive multiple of 3: counts 3, 6 and 9
		// show it, while 0 and 4 do not.
		if(gameCount > 0 && gameCount % 3 == 0)
		{
			AdMobManager.instance.ShowFullScreenAD();
		}

		PopupEvent();
		
	}

	/// <summary>
	/// Shows at most one popup per call, chosen in a fixed priority: mileage reward, dragon
	/// level-up, Me level-up, stage 2 unlock, then the two time attack unlocks. The shown event is
	/// removed from lobbyEvent, so another call shows the next one. With an empty table it returns
	/// at once.
	/// </summary>
	public void PopupEvent()
	{
		if(lobbyEvent.Count == 0)
		{
			return;
		}

		// The language comes from the stored "Language" int. Any value not listed in the switches
		// below falls through to English.
		CommonValue.LanguageSet lang = (CommonValue.LanguageSet)ObscuredPrefs.GetInt("Language", 0);

		if(lobbyEvent.Contains(CommonValue.LobbyEvent.MileageItem))
		{
			/// 마일리지 아템 획득

			int currentGem = ObscuredPrefs.GetInt("Gem", 0);
			// CheckMileage stores the item boxed as an int, so it is unboxed to int before the
			// enum cast. The same number then indexes the mileage description arrays.
			CommonValue.MileageItem item = (CommonValue.MileageItem)(int)lobbyEvent[CommonValue.LobbyEvent.MileageItem];
			
			string mileageDesc = string.Empty;

			switch(lang)
			{
			case CommonValue.LanguageSet.JAPANESE:
				mileageDesc = CommonValue.TextTable.mileagePopup_Desc_jp[(int)item];
				break;
			case CommonValue.LanguageSet.KOREAN:
				mileageDesc = CommonValue.TextTable.mileagePopup_Desc_kr[(int)item];
				break;
			case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
				mileageDesc = CommonValue.TextTable.mileagePopup_Desc_cn[(int)item];
				break;
			case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
				mileageDesc = CommonValue.TextTable.mileagePopup_Desc_tw[(int)item];
				break;
			case CommonValue.LanguageSet.ENGLISH:
			default:
				mileageDesc = CommonValue.TextTable.mileagePopup_Desc_en[(int)item];
				break;
			}

			// Gem rewards add to the stored count, so 120 gems plus Gem100 saves 220. Item rewards
			// instead set the item's stored count to 2, whatever it was before.
			switch(item)
			{
			case CommonValue.MileageItem.Gem50:
				currentGem += 50;
				print("Mileage : Get Gem 50");
				
				ObscuredPrefs.SetInt("Gem", currentGem);


				UIManager_Lobby.instance.SetPopupInfo("MILEAGE ITEM GET!", mileageDesc, img_Popup_Gem);
				UIManager_Lobby.instance.ShowPopupNotice();
				break;

			case CommonValue.MileageItem.Gem100:
				currentGem += 100;
				ObscuredPrefs.SetInt("Gem", currentGem);
				print("Mileage : Get Gem 100");

				UIManager_Lobby.instance.SetPopupInfo("MILEAGE ITEM GET!", mileageDesc, img_Popup_Gem);
				UIManager_Lobby.instance.ShowPopupNotice();
				break;

			case CommonValue.MileageItem.Gem200:
				currentGem += 200;
				ObscuredPrefs.SetInt("Gem", currentGem);
				print("Mileage : Get Gem 200");

				UIManager_Lobby.instance.SetPopupInfo("MILEAGE ITEM GET!", mileageDesc, img_Popup_Gem);
				UIManager_Lobby.instance.ShowPopupNotice();
				break;

			case CommonValue.MileageItem.Item01:
				ObscuredPrefs.SetInt("Item01", 2);
				print("Mileage : Get item 01");

				UIManager_Lobby.instance.SetPopupInfo("MILEAGE ITEM GET!", mileageDesc, img_Popup_Item[0]);
				UIManager_Lobby.instance.ShowPopupNotice();
				break;

			case CommonValue.MileageItem.Item02:
				ObscuredPrefs.SetInt("Item02", 2);
				print("Mileage : Get item 02");

				UIManager_Lobby.instance.SetPopupInfo("MILEAGE ITEM GET!", mileageDesc, img_Popup_Item[1]);
				UIManager_Lobby.instance.ShowPopupNotice();
				break;

			case CommonValue.MileageItem.Item03:
				ObscuredPrefs.SetInt("Item03", 2);
				print("Mileage : Get item 03");

				UIManager_Lobby.instance.SetPopupInfo("MILEAGE ITEM GET!", mileageDesc, img_Popup_Item[2]);
				UIManager_Lobby.instance.ShowPopupNotice();
				break;

			case CommonValue.MileageItem.Item04:
				ObscuredPrefs.SetInt("Item04", 2);
				print("Mileage : Get item 04");

				UIManager_Lobby.instance.SetPopupInfo("MILEAGE ITEM GET!", mileageDesc, img_Popup_Item[3]);
				UIManager_Lobby.instance.ShowPopupNotice();
				break;
			}

			// Removed only after the popup is set up, so the next PopupEvent call moves on to a
			// lower-priority event.
			lobbyEvent.Remove(CommonValue.LobbyEvent.MileageItem);
		}
		else if(lobbyEvent.Contains(CommonValue.LobbyEvent.LevelUp_Dragon))
		{
			// Level-up and unlock popups use fixed indexes into the lobbyEventPopup arrays: 0 for
			// dragon level-up, 1 for Me level-up, 2 for the stage unlock, and 4 and 5 for the two
			// time attack unlocks.
			string desc = string.Empty;

			switch(lang)
			{
			case CommonValue.LanguageSet.JAPANESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_jp[0];
				break;
			case CommonValue.LanguageSet.KOREAN:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_kr[0];
				break;
			case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_cn[0];
				break;
			case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_tw[0];
				break;
			case CommonValue.LanguageSet.ENGLISH:
			default:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_en[0];
				break;
			}

			UIManager_Lobby.instance.SetPopupInfo("DRAGON LEVEL UP!", desc, img_Popup_DragonLevelUp);
			UIManager_Lobby.instance.ShowPopupNotice();

			lobbyEvent.Remove(CommonValue.LobbyEvent.LevelUp_Dragon);
		}
		else if(lobbyEvent.Contains(CommonValue.LobbyEvent.LevelUp_Me))
		{
			string desc = string.Empty;

			switch(lang)
			{
			case CommonValue.LanguageSet.JAPANESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_jp[1];
				break;
			case CommonValue.LanguageSet.KOREAN:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_kr[1];
				break;
			case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_cn[1];
				break;
			case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_tw[1];
				break;
			case CommonValue.LanguageSet.ENGLISH:
			default:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_en[1];
				break;
			}

			UIManager_Lobby.instance.SetPopupInfo("ME LEVEL UP!", desc, img_Popup_MeLevelUp);
			UIManager_Lobby.instance.ShowPopupNotice();

			lobbyEvent.Remove(CommonValue.LobbyEvent.LevelUp_Me);
		}
		else if(lobbyEvent.Contains(CommonValue.LobbyEvent.Unlock_Stage02))
		{
			string desc = string.Empty;

			switch(lang)
			{
			case CommonValue.LanguageSet.JAPANESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_jp[2];
				break;
			case CommonValue.LanguageSet.KOREAN:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_kr[2];
				break;
			case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_cn[2];
				break;
			case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_tw[2];
				break;
			case CommonValue.LanguageSet.ENGLISH:
			default:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_en[2];
				break;
			}

			UIManager_Lobby.instance.SetPopupInfo("STAGE UNLOCKED!", desc, img_Popup_Unlock_Stage);
			UIManager_Lobby.instance.ShowPopupNotice();

			lobbyEvent.Remove(CommonValue.LobbyEvent.Unlock_Stage02);
		}
		else if(lobbyEvent.Contains(CommonValue.LobbyEvent.Unlock_TimeAttack01))
		{
			string desc = string.Empty;
			
			switch(lang)
			{
			case CommonValue.LanguageSet.JAPANESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_jp[4];
				break;
			case CommonValue.LanguageSet.KOREAN:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_kr[4];
				break;
			case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_cn[4];
				break;
			case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_tw[4];
				break;
			case CommonValue.LanguageSet.ENGLISH:
			default:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_en[4];
				break;
			}
			
			UIManager_Lobby.instance.SetPopupInfo("TIME ATTACK!", desc, img_Popup_Unlock_BossTimeAttack[0]);
			UIManager_Lobby.instance.ShowPopupNotice();
			
			lobbyEvent.Remove(CommonValue.LobbyEvent.Unlock_TimeAttack01);
		}
		else if(lobbyEvent.Contains(CommonValue.LobbyEvent.Unlock_TimeAttack02))
		{
			string desc = string.Empty;
			
			switch(lang)
			{
			case CommonValue.LanguageSet.JAPANESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_jp[5];
				break;
			case CommonValue.LanguageSet.KOREAN:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_kr[5];
				break;
			case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_cn[5];
				break;
			case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_tw[5];
				break;
			case CommonValue.LanguageSet.ENGLISH:
			default:
				desc = CommonValue.TextTable.lobbyEventPopup_Desc_en[5];
				break;
			}
			
			UIManager_Lobby.instance.SetPopupInfo("TIME ATTACK!", desc, img_Popup_Unlock_BossTimeAttack[1]);
			UIManager_Lobby.instance.ShowPopupNotice();
			
			lobbyEvent.Remove(CommonValue.LobbyEvent.Unlock_TimeAttack02);
		}
	}

	void CheckMileage()
	{
		// The flag is cleared right after queuing, so one stored flag yields one reward on one
		// lobby entry.
		bool mileageItem = ObscuredPrefs.GetBool("Event_MileageItem", false);

		if(!mileageItem)
		{
			return;
		}

		// Random.Range with int arguments excludes its upper bound, so the drawn value is 0 to 6.
		// It is stored as an int for PopupEvent to cast back.
		CommonValue.MileageItem item = (CommonValue.MileageItem)Random.Range(0, 7);

		// Hashtable.Add throws on a duplicate key. Each Check method runs once per lobby load on a
		// fresh table, so each key is added at most once.
		lobbyEvent.Add(CommonValue.LobbyEvent.MileageItem, (int)item);

		ObscuredPrefs.SetBool("Event_MileageItem", false);
	}

	void CheckLevelUp()
	{
		// Both flags are read before either is cleared, and each set flag queues its own event.
		// When both are set, the two level-up popups come on successive PopupEvent calls.
		bool dragonLevel = ObscuredPrefs.GetBool("Event_Dragon01LevelUp", false);
		bool meLevel = ObscuredPrefs.GetBool("Event_Me01LevelUp", false);

		if(dragonLevel)
		{
			lobbyEvent.Add(CommonValue.LobbyEvent.LevelUp_Dragon, 0);
			ObscuredPrefs.SetBool("Event_Dragon01LevelUp", false);
		}
		if(meLevel)
		{
			lobbyEvent.Add(CommonValue.LobbyEvent.LevelUp_Me, 0);
			ObscuredPrefs.SetBool("Event_Me01LevelUp", false);
		}
	}

	void CheckUnlockStage()
	{
		// The three flags are independent, so any combination can be queued. PopupEvent shows them
		// in stage, time attack 1, time attack 2 order.
		bool unlock_Stage02 = ObscuredPrefs.GetBool("Event_Stage02Unlock", false);
		bool unlock_Stage01_TA = ObscuredPrefs.GetBool("Event_Stage01_TimeAttack_Unlock", false);
		bool unlock_Stage02_TA = ObscuredPrefs.GetBool("Event_Stage02_TimeAttack_Unlock", false);

		if(unlock_Stage02)
		{
			lobbyEvent.Add(CommonValue.LobbyEvent.Unlock_Stage02, 0);
			ObscuredPrefs.SetBool("Event_Stage02Unlock", false);
		}
		if(unlock_Stage01_TA)
		{
			lobbyEvent.Add(CommonValue.LobbyEvent.Unlock_TimeAttack01, 0);
			ObscuredPrefs.SetBool("Event_Stage01_TimeAttack_Unlock", false);
		}
		if(unlock_Stage02_TA)
		{
			lobbyEvent.Add(CommonValue.LobbyEvent.Unlock_TimeAttack02, 0);
			ObscuredPrefs.SetBool("Event_Stage02_TimeAttack_Unlock", false);
		}
	}

	/// <summary>
	/// Grants one of three boosts at random and returns which one: 0 for dragon EXP, 1 for Me EXP,
	/// 2 for gems. The same random value indexes the boost description arrays and picks the stored
	/// flag and the popup image.
	/// </summary>
	public int RandomGetItemForAd()
	{
		// The upper bound is exclusive, giving 0, 1 or 2.
		int randomValue = Random.Range(0, 3);

		string boostDesc = string.Empty;
		CommonValue.LanguageSet lang = (CommonValue.LanguageSet)ObscuredPrefs.GetInt("Language", 0);

		switch(lang)
		{
		case CommonValue.LanguageSet.JAPANESE:
			boostDesc = CommonValue.TextTable.itemShop_BoostDescription_jp[randomValue];
			break;
		case CommonValue.LanguageSet.KOREAN:
			boostDesc = CommonValue.TextTable.itemShop_BoostDescription_kr[randomValue];
			break;
		case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
			boostDesc = CommonValue.TextTable.itemShop_BoostDescription_cn[randomValue];
			break;
		case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
			boostDesc = CommonValue.TextTable.itemShop_BoostDescription_tw[randomValue];
			break;
		case CommonValue.LanguageSet.ENGLISH:
		default:
			boostDesc = CommonValue.TextTable.itemShop_BoostDescription_en[randomValue];
			break;
		}

		switch (randomValue)
		{
		case 0:
			ObscuredPrefs.SetBool("Boost_DragonEXP", true);
			UIManager_Lobby.instance.SetPopupInfo("BOOST GET!", boostDesc, img_Popup_DragonBoost, true);
			UIManager_Lobby.instance.ShowPopupNotice();
			break;
		case 1:
			ObscuredPrefs.SetBool("Boost_MeEXP", true);
			UIManager_Lobby.instance.SetPopupInfo("BOOST GET!", boostDesc, img_Popup_MeBoost, true);
			UIManager_Lobby.instance.ShowPopupNotice();
			break;
		case 2:
			ObscuredPrefs.SetBool("Boost_Gem", true);
			UIManager_Lobby.instance.SetPopupInfo("BOOST GET!", boostDesc, img_Popup_Gem, true);
			UIManager_Lobby.instance.ShowPopupNotice();
			break;
			
		default:
			UIManager_Lobby.instance.ShowPopup(true, "FAIL!");
			break;
		}

		return randomValue;
	}

	/// <summary>
	/// Only opens the shop confirmation popup; the purchase happens later through
	/// ConfirmBuyFromPopup. itemIndex indexes the description, title, gem price and image arrays
	/// alike, so all of them need an entry at that index.
	/// </summary>
	public void ItemBuy(int itemIndex)
	{
		string desc = string.Empty;
		CommonValue.LanguageSet lang = (CommonValue.LanguageSet)ObscuredPrefs.GetInt("Language", 0);
		
		switch(lang)
		{
		case CommonValue.LanguageSet.JAPANESE:
			desc = CommonValue.TextTable.itemShop_ItemDescription_jp [itemIndex];
			break;
		case CommonValue.LanguageSet.KOREAN:
			desc = CommonValue.TextTable.itemShop_ItemDescription_kr [itemIndex];
			break;
		case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
			desc = CommonValue.TextTable.itemShop_ItemDescription_cn [itemIndex];
			break;
		case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
			desc = CommonValue.TextTable.itemShop_ItemDescription_tw [itemIndex];
			break;
		case CommonValue.LanguageSet.ENGLISH:
		default:
			desc = CommonValue.TextTable.itemShop_ItemDescription_en [itemIndex];
			break;
		}

		// The gem price is turned into display text by concatenating it with an empty string.
		UIManager_Lobby.instance.SetPopupShopInfo(CommonValue.TextTable.itemName_Title[itemIndex], 
		                                         desc, 
		                                         string.Empty + CommonValue.BalanceTable.needGem_Item[itemIndex],
		                                         img_Popup_Item[itemIndex]);
		UIManager_Lobby.instance.ShowPopupShop();
		// Both are remembered so ConfirmBuyFromPopup can pass lastItemIndex to the item shop.
		lastPopupIndex = PopupIndex.Item;
		lastItemIndex = itemIndex;
	}

	/// <summary>
	/// Opens the shop popup for a dragon upgrade: 0 for attack, 1 for EXP rate, 2 for sub attack.
	/// The price shown is the balance table entry at the current stored level, so EXP level 3 shows
	/// needGem_Dragon01ExpRateUpgrage[3]. The switch has no default, so other indexes open no popup
	/// and leave lastPopupIndex as it was.
	/// </summary>
	public void UpgradeDragonBuy(int upgradeIndex)
	{
		string desc = string.Empty;
		CommonValue.LanguageSet lang = (CommonValue.LanguageSet)ObscuredPrefs.GetInt("Language", 0);
		
		switch(lang)
		{
		case CommonValue.LanguageSet.JAPANESE:
			desc = CommonValue.TextTable.dragonUpgradeName_Desc_jp [upgradeIndex];
			break;
		case CommonValue.LanguageSet.KOREAN:
			desc = CommonValue.TextTable.dragonUpgradeName_Desc_kr [upgradeIndex];
			break;
		case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
			desc = CommonValue.TextTable.dragonUpgradeName_Desc_cn [upgradeIndex];
			break;
		case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
			desc = CommonValue.TextTable.dragonUpgradeName_Desc_tw [upgradeIndex];
			break;
		case CommonValue.LanguageSet.ENGLISH:
		default:
			desc = CommonValue.TextTable.dragonUpgradeName_Desc_en [upgradeIndex];
			break;
		}

		switch(upgradeIndex)
		{
		case 0:
			// The attack level defaults to 1 when unset, while EXP and sub attack default to 0. A
			// fresh attack upgrade is therefore priced from slot 1 of its table.
			UIManager_Lobby.instance.SetPopupShopInfo(CommonValue.TextTable.dragonUpgradeName_Title[upgradeIndex], 
			                                         desc, 
			                                         string.Empty + CommonValue.BalanceTable.needGem_BulletUpgrade[ObscuredPrefs.GetInt("Dragon01ATTLevel", 1)],
			                                         img_PopupShop_DragonATT);
			UIManager_Lobby.instance.ShowPopupShop();
			lastPopupIndex = PopupIndex.DragonATT;
			break;
		case 1:
			UIManager_Lobby.instance.SetPopupShopInfo(CommonValue.TextTable.dragonUpgradeName_Title[upgradeIndex], 
			                                         desc, 
			                                         string.Empty + CommonValue.BalanceTable.needGem_Dragon01ExpRateUpgrage[ObscuredPrefs.GetInt("Dragon01EXPLevel", 0)],
			                                         img_PopupShop_DragonEXP);
			UIManager_Lobby.instance.ShowPopupShop();
			lastPopupIndex = PopupIndex.DragonEXP;
			break;
		case 2:
			UIManager_Lobby.instance.SetPopupShopInfo(CommonValue.TextTable.dragonUpgradeName_Title[upgradeIndex], 
			                                         desc, 
			                                         string.Empty + CommonValue.BalanceTable.needGem_Dragon01SubBulletUpgrage[ObscuredPrefs.GetInt("Dragon01SUBATTLevel", 0)],
			                                         img_PopupShop_DragonSUB);
			UIManager_Lobby.instance.ShowPopupShop();
			lastPopupIndex = PopupIndex.DragonSUBATT;
			break;
		}
	}

	/// <summary>
	/// Same pattern as UpgradeDragonBuy for Me: 0 for attack, 1 for SP, 2 for AP. Each price is
	/// looked up at the current stored level of that stat.
	/// </summary>
	public void UpgradeMeBuy(int upgradeIndex)
	{
		string desc = string.Empty;
		CommonValue.LanguageSet lang = (CommonValue.LanguageSet)ObscuredPrefs.GetInt("Language", 0);
		
		switch(lang)
		{
		case CommonValue.LanguageSet.JAPANESE:
			desc = CommonValue.TextTable.meUpgradeName_Desc_jp [upgradeIndex];
			break;
		case CommonValue.LanguageSet.KOREAN:
			desc = CommonValue.TextTable.meUpgradeName_Desc_kr [upgradeIndex];
			break;
		case CommonValue.LanguageSet.SIMPLIFIED_CHINESE:
			desc = CommonValue.TextTable.meUpgradeName_Desc_cn [upgradeIndex];
			break;
		case CommonValue.LanguageSet.TRADITIONAL_CHINESE:
			desc = CommonValue.TextTable.meUpgradeName_Desc_tw [upgradeIndex];
			break;
		case CommonValue.LanguageSet.ENGLISH:
		default:
			desc = CommonValue.TextTable.meUpgradeName_Desc_en [upgradeIndex];
			break;
		}

		switch(upgradeIndex)
		{
		case 0:
			// As with the dragon, the attack level defaults to 1, and SP and AP default to 0.
			UIManager_Lobby.instance.SetPopupShopInfo(CommonValue.TextTable.meUpgradeName_Title[upgradeIndex], 
			                                         desc, 
			                                         string.Empty + CommonValue.BalanceTable.needGem_WeaponUpgrade[ObscuredPrefs.GetInt("Me01ATTLevel", 1)],
			                                         img_PopupShop_MeATT);
			UIManager_Lobby.instance.ShowPopupShop();
			lastPopupIndex = PopupIndex.MeATT;
			break;
		case 1:
			UIManager_Lobby.instance.SetPopupShopInfo(CommonValue.TextTable.meUpgradeName_Title[upgradeIndex], 
			                                         desc, 
			                                         string.Empty + CommonValue.BalanceTable.needGem_Me01SPUpgrade[ObscuredPrefs.GetInt("Me01SPLevel", 0)],
			                                         img_PopupShop_MeSP);
			UIManager_Lobby.instance.ShowPopupShop();
			lastPopupIndex = PopupIndex.MeSP;
			break;
		case 2:
			UIManager_Lobby.instance.SetPopupShopInfo(CommonValue.TextTable.meUpgradeName_Title[upgradeIndex], 
			                                         desc, 
			                                         string.Empty + CommonValue.BalanceTable.needGem_Me01APUpgrade[ObscuredPrefs.GetInt("Me01APLevel", 0)],
			                                         img_PopupShop_MeAP);
			UIManager_Lobby.instance.ShowPopupShop();
			lastPopupIndex = PopupIndex.MeAP;
			break;
		}
	}

	/// <summary>
	/// Runs the purchase for whichever popup ItemBuy, UpgradeDragonBuy or UpgradeMeBuy opened last.
	/// Upgrade popups map back to indexes 0 to 2 of the confirm methods, in the same order the Buy
	/// methods use.
	/// </summary>
	public void ConfirmBuyFromPopup()
	{
		switch(lastPopupIndex)
		{
		case PopupIndex.DragonATT:
			/// 드래곤 총알 업그레이드
			ConfirmBuyUpgrade_Dragon(0);
			break;
		case PopupIndex.DragonEXP:
			/// 드래곤 경험치 증가율 업그레이드
			ConfirmBuyUpgrade_Dragon(1);
			break;
		case PopupIndex.DragonSUBATT:
			/// 드래곤 서브 총알 업그레이드
			ConfirmBuyUpgrade_Dragon(2);
			break;
		case PopupIndex.MeATT:
			/// 미 공격력 업그레이드
			ConfirmBuyUpgrade_Me(0);
			break;
		case PopupIndex.MeSP:
			/// 미 SP 업그레이드
			ConfirmBuyUpgrade_Me(1);
			break;
		case PopupIndex.MeAP:
			/// 미 AP 업그레이드
			ConfirmBuyUpgrade_Me(2);
			break;
		case PopupIndex.Item:
			UIManager_ItemShop.instance.BuyItem(lastItemIndex);
			break;
		}
	}

	/// <summary>
	/// Attack goes through UpgradeBullet. EXP and sub attack go through UpgradeStatus, using the
	/// same stored level keys that UpgradeDragonBuy reads for pricing.
	/// </summary>
	public void ConfirmBuyUpgrade_Dragon(int upgradeIndex)
	{
		switch(upgradeIndex)
		{
		case 0:
			UIManager_Lobby.instance.UpgradeBullet();
			break;
		case 1:
			UIManager_Lobby.instance.UpgradeStatus("Dragon01EXPLevel");
			break;
		case 2:
			UIManager_Lobby.instance.UpgradeStatus("Dragon01SUBATTLevel");
			break;
		}
	}

	/// <summary>
	/// Attack goes through UpgradeWeapon. SP and AP use UpgradeStatus with the level keys that
	/// UpgradeMeBuy prices from.
	/// </summary>
	public void ConfirmBuyUpgrade_Me(int upgradeIndex)
	{
		switch(upgradeIndex)
		{
		case 0:
			UIManager_Lobby.instance.UpgradeWeapon();
			break;
		case 1:
			UIManager_Lobby.instance.UpgradeStatus("Me01SPLevel");
			break;
		case 2:
			UIManager_Lobby.instance.UpgradeStatus("Me01APLevel");
			break;
		}
	}

	/// <summary>
	/// Stores the index as given, with no range check.
	/// </summary>
	public void SelectControlPreset(int index)
	{
		ObscuredPrefs.SetInt("Control_Preset", index);
	}

	/// <summary>
	/// Only stores the choice. Every popup method reads "Language" when it builds its text, so the
	/// next popup already uses the new language.
	/// </summary>
	public void LanguageChange(CommonValue.LanguageSet langIndex)
	{
		ObscuredPrefs.SetInt("Language", (int)langIndex);
	}
}
