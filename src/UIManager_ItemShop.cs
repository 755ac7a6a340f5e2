/*
 * The lobby's item shop: it shows the gems and which items are owned, buys an item with gems, and
 * grants a random boost when the lobby's rewarded ad has been watched.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIManager_ItemShop : MonoBehaviour
{
    public static UIManager_ItemShop instance = null;

    public Text text_Gem;
    public Button[] button_Item;
    public GameObject[] icon_ItemOwned;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Refresh()
    {
        text_Gem.text = "" + ObscuredPrefs.GetInt("Gem", 0);

        for (int i = 0; i < CommonValue.BalanceTable.maxItemIndex; i++)
        {
            bool isOwned = ObscuredPrefs.GetInt("Item0" + (i + 1), 0) != 0;
            icon_ItemOwned[i].SetActive(isOwned);
            button_Item[i].interactable = !isOwned;
        }
    }

    /// <summary>
    /// Takes the item's price from the gems and marks the item bought for the next run; refused when
    /// the gems are short.
    /// </summary>
    public void BuyItem(int itemIndex)
    {
        int myGem = ObscuredPrefs.GetInt("Gem", 0);
        if (myGem < CommonValue.BalanceTable.needGem_Item[itemIndex])
        {
            Debug.Log("Gem is not enough to buy item : current Gem : " + myGem + ", need Gem : " + CommonValue.BalanceTable.needGem_Item[itemIndex]);
            return;
        }

        ObscuredPrefs.SetInt("Gem", myGem - CommonValue.BalanceTable.needGem_Item[itemIndex]);
        ObscuredPrefs.SetInt("Item0" + (itemIndex + 1), 1);

        Refresh();
    }

    /// <summary>
    /// The lobby's rewarded ad has been watched to the end.
    /// </summary>
    public void FinishAd()
    {
        LobbyManager.instance.RandomGetItemForAd();
    }
}
