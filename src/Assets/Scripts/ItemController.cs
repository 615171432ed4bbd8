/*
 * Keeps the item master data and turns GameData's owned items into the lists shown by the shop,
 * paid shop, bag and present screens. Start builds the monthly shop, paid shop and bag lists.
 * CreatePresentItemData runs only when called, and the scroll views read the public lists
 * directly. LootItemToBag adds an owned item, gives it the next unique number and marks it as
 * collected. GetItem has no behavior.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ITEM_TYPE = ItemDetailManager.ITEM_TYPE;

public class GetItem : MonoBehaviour {

		// Use this for initialization
		void Start () {

		}

		// Update is called once per frame
		void Update () {

		}
}

/// <summary>
/// 道具管理スクリプト
/// </summary>
public class ItemController : MonoBehaviour {

    // スクリプタブルオブジェクトからアイテムデータを取得
    public ItemData itemData;

    // ポップアップウィンドウ
    public GameObject itemDetail;

    // 現在の所持アイテムリスト
    ArrayList itemAry;

    GameData gameData;

    // 表示用所持アイテムリスト
    public ArrayList equipItemList;
    public ArrayList useItemList;
    public ArrayList otherItemList;

	public ArrayList presentItemList;

    // 錬金屋用所持アイテムリスト
    public ArrayList renkinShopItemList = new ArrayList();


    /// <summary>
    /// 初期動作
    /// </summary>
    void Start()
    {
        gameData = GetComponent<GameData>();
        CreateShopBuyItemData();
        CreateKakinShopItemData();
        CreateBagItemData();
        
    }

    /// <summary>
    /// 所持アイテム数を取得
    /// </summary>
    /// <returns></returns>
    public int GetItemCountInBag()
    {
		// itemAry is refreshed, but the count comes from gameData.itemList; both refer to the list
		// on this object's GameData.
		RenewNowItem ();
        
        return gameData.itemList.Count;
    }
    
    /// <summary>
    /// 所持アイテムリストの更新
    /// </summary>
    private void RenewNowItem()
    {
        itemAry = gameObject.GetComponent<GameData>().itemList;
    }
    
    /// <summary>
    /// アイテム所持数の有無
    /// </summary>
    /// <returns>
    /// 取得したい場合　true or 欲しくない場合　false
    /// </returns>
    public bool IsItemMax()
    {
        // Returns false once the bag holds maxCarry items or more, e.g. 30 of 30, and true while
        // there is room.
        if (GetItemCountInBag() >= gameData.maxCarry)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 減る予定の残量の有無
    /// </summary>
    /// <param name="itemCount">減る予定のアイテム量</param>
    /// <returns>
    /// 一瞬最大量を超えているか超えていないか
    /// 取得したい場合　true or 欲しくない場合　false
    /// </returns>
    public bool IsLootItemToBag(int itemCount)
    {
        // Returns false when adding itemCount would go past maxCarry. With maxCarry 30 and 28
        // items, adding 2 passes and adding 3 fails.
        if (GetItemCountInBag() + itemCount > gameData.maxCarry)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// アイテムをバッグにいれる
    /// </summary>
    /// <param name="item"></param>
    public void LootItemToBag(SaveData.MyItemData item)
    {
        // uniqueItemNo is raised before it is assigned, so the first item added after uniqueItemNo
        // 41 gets 42.
        itemAry = gameObject.GetComponent<GameData>().itemList;

        // ユニークナンバーと所持数を増やす
        gameData.uniqueItemNo++;
        gameData.totalItemCount++;

        // アイテムデータにユニークナンバーと所持数をセット
        item.itemNo = gameData.uniqueItemNo;

        itemAry.Add(item);

        // アイテム図鑑ゲット
        if( ! gameData.itemCompAry[item.itemDetail.item_cd])
        {
            // itemCompAry is indexed by item_cd, so every item_cd must fall within its bounds.
            gameData.itemCompAry[item.itemDetail.item_cd] = true;
        }

    }

    /// <summary>
    /// 冒険から得られるアイテムを取得
    /// </summary>
    /// <param name="stage">ステージ</param>
    /// <param name="rareFlg">レアの許可</param>
    public SaveData.MyItemData GetItemForAdventure(int stage, bool rareFlg)
    {
        // ステージのレアリティに応じた一時アイテムリスト作成
        List<SaveData.MyItemData> rarityList = new List<SaveData.MyItemData>();
        
        // ステージのアイテムを抽出
        foreach( ItemData.Param info in itemData.sheets[0].list ) 
        {
            // Rows that drop on the given stage enter the pool; rare rows enter only when rareFlg
            // is set. Each entry wraps the master row in a new MyItemData with no unique number
            // yet; LootItemToBag assigns one.
            if (info.drop_stage == stage)
            {
                if(rareFlg)
                {
                    SaveData.MyItemData addData = new SaveData.MyItemData();
                    addData.itemDetail = info;
                    rarityList.Add(addData);
                }
                else
                {
                    if(! info.rare_flag)
                    {
                        SaveData.MyItemData addData = new SaveData.MyItemData();
                        addData.itemDetail = info;
                        rarityList.Add(addData);
                    }
                }
            }
        }

		// Random.Range with ints excludes the upper bound, so every pooled row is equally likely.
		return rarityList[ Random.Range(0, rarityList.Count)];
    }

    /// <summary>
    /// アイテムのスプライトを取得(ユニークナンバー取得)
    /// </summary>
    /// <param name="no">アイテムユニークナンバー</param>
    /// <returns>アイテムスプライト</returns>
    public Sprite GetItemSprite(long no)
    {
        string getIcon = string.Empty;
        // Searches owned items by unique number; the first match supplies the icon name.
        foreach (SaveData.MyItemData info in gameData.itemList) 
        {
            if(info.itemNo == no)
            {
                getIcon = info.itemDetail.icon;
                break;
            }
        }

        return Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + getIcon);
    }

    /// <summary>
    /// アイテムのスプライトを取得(アイテムナンバー取得)
    /// </summary>
    /// <param name="no">アイテムナンバー</param>
    /// <returns>アイテムスプライト</returns>
    public Sprite GetItemSpriteFromCD(int no)
    {
        string getIcon = string.Empty;
        // Works like GetItemSprite but matches master rows by item_cd.
        foreach (ItemData.Param info in itemData.sheets[0].list) 
        {
            if(info.item_cd == no)
            {
                getIcon = info.icon;
                break;
            }
        }
        
        return Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + getIcon);
    }

    /// <summary>
    /// アイテム情報を取得
    /// </summary>
    /// <param name="itemNo">アイテムナンバー</param>
    /// <returns>アイテムの全情報</returns>
    public ItemData.Param GetItemData(int itemNo)
    {
        // itemNo is a position in the master list and is not matched against item_cd.
        return itemData.sheets[0].list[itemNo];
    }


    /// <summary>
    /// ショップ購入アイテムデータを生成：月毎にリストアップ
    /// </summary>
    public void CreateShopBuyItemData()
    {
        // まずはショップ購入リストを取得
        ArrayList shopList = new ArrayList();
        for(int i=0;i<itemData.sheets[0].list.Count;i++)
        {
            if(itemData.sheets[0].list[i].shop_type == 1)
            {
                shopList.Add(itemData.sheets[0].list[i]);
            }
        }

        // 今年の何月終わっているか登録して月ごとに10アイテム生成し直し
        if(gameData.year.ToString() + gameData.month.ToString() != gameData.shopYearMonth)
        {
            // This runs only when the key, made by joining year and month as text (e.g. year 2,
            // month 5 gives 25), differs from the saved key. So the stock changes once per month,
            // and reopening the shop keeps it.
            gameData.shopItemList = new ArrayList();
            gameData.shopYearMonth = gameData.year.ToString() + gameData.month.ToString();
            for(int i=0;i<10;i++)
            {
                SaveData.MyItemData addData = new SaveData.MyItemData();
                // Removing each pick means the 10 items are all different master rows.
                int num = Random.Range(0,shopList.Count);
                addData.itemDetail = shopList[num] as ItemData.Param;
                shopList.RemoveAt(num);
                gameData.shopItemList.Add(addData);
            }
        }
    }

    /// <summary>
    /// 課金ショップ用データを生成
    /// </summary>
    public void CreateKakinShopItemData()
    {
	    ArrayList shopList = new ArrayList();
        renkinShopItemList.Clear();
		// 全広告削除バナー作成
		if(! gameData.koukokuFlg) {
			// Until ads are removed, a made-up entry with item_cd 999 and a price of 40 crystals
			// is listed first.
			ItemData.Param adsenseData = new ItemData.Param();
			adsenseData.item_cd = 999;
			adsenseData.item_name = "全広告削除！";
			adsenseData.description = "ポケットガールのプレイありがとうございます！広告が…と思っている皆様に朗報！少しばかりの開発資金を頂ければ広告消しちゃいます！";
			adsenseData.description2 = "購入後にアプリを再起動すると\nバナー広告と全画面広告がでなくなりますよ！";
			adsenseData.crystal_price = 40;
			adsenseData.item_type = 1;
			adsenseData.icon = "item_adsense";
			shopList.Add(adsenseData);
		}

        for(int i=0;i<itemData.sheets[0].list.Count;i++)
        {
            if(itemData.sheets[0].list[i].shop_type == 2)
            {
                shopList.Add(itemData.sheets[0].list[i]);
            }
        }
        for(int i=0;i<shopList.Count;i++)
        {
            SaveData.MyItemData addData = new SaveData.MyItemData();
            // Every entry shares the current uniqueItemNo; the counter is not advanced here.
            addData.itemNo = gameData.uniqueItemNo;
            addData.itemDetail = shopList[i] as ItemData.Param;
            renkinShopItemList.Add(addData);
        }
    }

    /// <summary>
    /// 道具袋用データを生成
    /// </summary>
    public void CreateBagItemData()
    {
        equipItemList = new ArrayList();
        useItemList = new ArrayList();
        otherItemList = new ArrayList();
        // Lists are rebuilt from scratch on each call. Necklaces go to equipment, usable items to
        // use, and presents and sellables to other; any other type appears in none of them.
        for(int i=0;i<gameData.itemList.Count;i++)
        {
            if((gameData.itemList[i] as SaveData.MyItemData).itemDetail.item_type == (int)ITEM_TYPE.NECKLACE)
            {
                equipItemList.Add(gameData.itemList[i]);
            }
            else if((gameData.itemList[i] as SaveData.MyItemData).itemDetail.item_type == (int)ITEM_TYPE.USE)
            {
                useItemList.Add(gameData.itemList[i]);
            }
            else if((gameData.itemList[i] as SaveData.MyItemData).itemDetail.item_type == (int)ITEM_TYPE.PRESENT || (gameData.itemList[i] as SaveData.MyItemData).itemDetail.item_type == (int)ITEM_TYPE.SELLING)
            {
                otherItemList.Add(gameData.itemList[i]);
            }
        }
    }

    /// <summary>
    /// イベントデータ（プレゼント選択画面）データを生成
    /// </summary>
	public void CreatePresentItemData()
	{
		presentItemList = new ArrayList();
		// Index 0 is always this made-up give-nothing entry, with item_cd 1000 and favor -10.
		// Owned presents follow in bag order.
		ItemData.Param nonData = new ItemData.Param(); // 一件もプレゼントしない！
		nonData.item_cd = 1000;
		nonData.item_name = "なにもあげない";
		nonData.description = "ここは心を鬼にしてプレゼントはあげないよ！";
		nonData.item_type = (int)ITEM_TYPE.PRESENT;
		nonData.favor = -10;
		SaveData.MyItemData nonSendData = new SaveData.MyItemData();
		nonSendData.itemDetail = nonData;

		presentItemList.Add(nonSendData);

		for(int i=0;i<gameData.itemList.Count;i++)
		{
			if((gameData.itemList[i] as SaveData.MyItemData).itemDetail.item_type == (int)ITEM_TYPE.PRESENT)
			{
				presentItemList.Add(gameData.itemList[i]);
			}
		}
	}

    /// <summary>
    /// 道具ボタンがクリックされた際にこのクラスを呼ぶ、いろいろアイテムの情報を教えてくれるよ。
    /// </summary>
    public void ShowItemDetail(ItemData.Param itemData)
    {
        GameObject obj = Instantiate(itemDetail);
        // worldPositionStays false makes the popup take the parent's local layout.
        obj.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform,false);
        obj.GetComponent<ItemDetailManager>().CreateItemDetail(itemData);
    }

    /// <summary>
    /// 道具ボタンがクリックされた際にこのクラスを呼ぶ、ただしアイテムナンバーを渡してくれないとダメ。
    /// </summary>
    /// <param name="itemNo">道具ナンバー</param>
    public void ShowItemDetailFromItemNo(int itemNo)
    {
        GameObject obj = Instantiate(itemDetail);
        obj.transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform,false);
        // The number is resolved by list position through GetItemData.
        obj.GetComponent<ItemDetailManager>().CreateItemDetail(GetItemData(itemNo));
    }
}
