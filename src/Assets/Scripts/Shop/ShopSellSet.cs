/*
 * Builds the shop's sell list from the bag. CreateSellItem collects the items whose selling_price
 * is above zero and hands them to the ShopInfiniteScroll on SellItemSet, hiding that set when the
 * bag is empty. It runs on Start and again from ShopManager after each trade.
 */
using System;
using UnityEngine;
using System.Collections;

public class ShopSellSet : MonoBehaviour
{
    const float SIZE_ITEM_WIDTH = 420f;
    const float SIZE_ITEM_HEIGHT = 100f;

    GameObject scrollBase;
    GameObject scroll;

    GameObject game;
    GameData gameData;

    LocalizeData localize;

    ArrayList sellItemArray;
    ShopManager shopManager;
    ItemController itemController;

    #region UNITY_GENERATED_METHODS

    void Awake()
    {
        // Renamed so that ShopPagerButton and ShopManager can find it by the name SellSet.
        this.name = "SellSet";
        game = GameObject.FindGameObjectWithTag("GameData");
        localize = game.GetComponent<LocalizeData>();
        gameData = game.GetComponent<GameData>();
        shopManager = GameObject.Find("ShopWindow").GetComponent<ShopManager>();

        itemController = game.GetComponent<ItemController>();
    }

    void Start()
    {
        CreateSellItem(false);
    }

    #endregion UNITY_GENERATED_METHODS

    /*
    /// 売却アイテムを生成
    */
    public void CreateSellItem(bool buyFlg)
    {
        sellItemArray = new ArrayList();

        for (int i = 0; i < gameData.itemList.Count; i++)
        {
            if ((gameData.itemList[i] as SaveData.MyItemData).itemDetail.selling_price > 0)
            {
                sellItemArray.Add(gameData.itemList[i]);
            }
        }

        // The list is shown whenever the bag holds any item, even when none of them passed the
        // price filter.
        if (itemController.GetItemCountInBag() > 0)
        {
            GameObject.Find("shop_place").transform.Find("SellSet").gameObject.SetActive(true);
            GameObject.Find("SellPanel").transform.FindChild("SellItemSet").gameObject.SetActive(true);
            GameObject.Find("SellPanel").transform.FindChild("SellItemSet").GetComponent<ShopInfiniteScroll>().SetUpItem(190, sellItemArray,(int)Constant.SHOP_TYPE.SELL);
        }
        else
        {
            GameObject.Find("SellPanel").transform.FindChild("SellItemSet").gameObject.SetActive(false);
        }
        // After a purchase the sheet returns to hidden, because the buy tab is still the one
        // shown.
        if (buyFlg == true)
        {
            GameObject.Find("shop_place").transform.Find("SellSet").gameObject.SetActive(false);
        }
    }


    void DebugSellItem(int itemNum)
    {
        for (int i = 0; i < itemNum; i++)
        {
            // Adds itemNum items picked at random to the bag; Random.Range with ints excludes the
            // upper bound, so ids run from 0 to 99.
            ItemData.Param itemData = itemController.GetItemData(UnityEngine.Random.Range(0, 100));
            SaveData.MyItemData saveItemData = new SaveData.MyItemData();
            saveItemData.itemDetail = itemData;
            itemController.LootItemToBag(saveItemData);
        }
    }
      
    
}
