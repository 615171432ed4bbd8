/*
 * Walks through the bag, the gold shop, the crystal (renkin) shop and the paid crystal shop with
 * taps, checking money, crystals, bag contents and popups. Give fills the bag before the screen
 * loads, Open taps a menu and an optional tab, and Listed counts the visible rows of a list. Some
 * tests change static state, which is reset in the same test: CrystalShop's store fields are reset
 * through ForgetStore, and UnityPurchasing.TestPaid is switched back in a finally block.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ItemsTests : GameTest
{
	/// <summary>Puts the items of these codes into the bag, as a loot does.</summary>
	static void Give(GameData data, params int[] codes)
	{
		// Each code is looked up through GetItemData and looted one by one, so repeated codes give
		// separate entries.
		ItemController items = data.GetComponent<ItemController>();
		foreach (int cd in codes) items.LootItemToBag(new SaveData.MyItemData { itemDetail = items.GetItemData(cd) });
	}

	static void Open(string menu, string window = null)
	{
		// The wait lets the menu's opening animation finish before the tab is tapped.
		Player.Tap(menu);
		Player.Wait(1.5f);
		if (window == null) return;
		Player.Tap(window);
		Player.Wait(0.5f);
	}

	static int Listed(string list)
	{
		// Counts only active direct children, so inactive rows left under the list are not
		// counted.
		return GameObject.Find(list).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
	}

	[Fact]
	public void BagUsesEquipsAndTakesOffItems()
	{
		// Two items of code 3 and one of code 0 make three carried items.
		StartPlaying(data => { data.activeGirl.fatigue = 500; Give(data, 3, 3, 0); });
		Open("BagButton");
		Assert.Equal("3", TextOf("nowCarryNum"));

		Player.Tap("UseTab");
		Player.Tap("UseItems/0");
		Player.Tap("UseItemOK");
		Player.Wait(1);
		// The drink brings fatigue from 500 down to 200, a recovery of 300, and one item fewer is
		// carried.
		Assert.Equal(200, Data.activeGirl.fatigue);
		Assert.Equal("疲労度300回復", TextOf("toastMessage"));
		Assert.Equal("2", TextOf("nowCarryNum"));

		// At 0 fatigue the item is refused with an alert and stays in the bag.
		Data.activeGirl.fatigue = 0;
		Player.Tap("UseItems/0");
		Assert.StartsWith("疲労度が0の時は", TextOf("UnUserAlert/Text"));
		Player.Tap("UnUserAlert/SelectOK");
		Assert.Equal(2, Data.itemList.Count);

		Player.Tap("EquipTab");
		Player.Tap("EquipItems/0");
		Player.Tap("EquipItemOK");
		Player.Wait(1);
		Assert.NotEqual(0, Data.activeGirl.equipItemNo);
		// Equipping adds 10 strength and 5 dexterity as item bonuses. Taking the item off clears
		// the equipped number and the bonus.
		Assert.Equal(10, Data.activeGirl.itemStr);
		Assert.Equal(5, Data.activeGirl.itemDex);
		Assert.True(GameObject.Find("EquipItems/0/equipIcon").activeSelf);
		Player.Tap("EquipItems/0");
		Player.Tap("TakeOffAlert(Clone)/SelectOK");
		Player.Wait(1);
		Assert.Equal(0, Data.activeGirl.equipItemNo);
		Assert.Equal(0, Data.activeGirl.itemStr);
	}

	[Fact]
	public void HoldingAnItemShowsItsDetailATapDoesNot()
	{
		StartPlaying(data => { data.activeGirl.fatigue = 500; Give(data, 3); });
		Open("BagButton", "UseTab");
		// A 1 s hold opens the detail without the use prompt; a plain tap does the opposite.
		Player.Hold("UseItems/0", 1);
		Assert.Equal("栄養ドリンク", TextOf("ItemDetail(Clone)/itemName"));
		Assert.Equal("100 G", TextOf("ItemDetail(Clone)/itemBottomUse/useSellingPrice"));
		Assert.Null(GameObject.Find("UseAlert(Clone)"));
		Player.Tap("closeBtn");
		Player.Tap("UseItems/0");
		Assert.Null(GameObject.Find("ItemDetail(Clone)"));
		Assert.NotNull(GameObject.Find("UseAlert(Clone)"));
		Player.Tap("SelectNO");

		Open("ShopButton", "ShopBtn");
		Player.Hold("BuyItem0", 1);
		Assert.Equal(((SaveData.MyItemData)Data.shopItemList[0]).itemDetail.item_name, TextOf("ItemDetail(Clone)/itemName"));
		Player.Tap("closeBtn");
		Player.Tap("ReturnShopSelect");
		Player.Wait(0.5f);
		Open("RenkinShopBtn");
		Player.Hold("RenkinItems/0", 1);
		// The first renkin row is the ad removal item, and its detail adds a note about its
		// effect.
		Assert.Equal("全広告削除！", TextOf("ItemDetail(Clone)/itemName"));
		Assert.StartsWith("購入後にアプリを再起動すると", TextOf("kakinEffectiveness"));
	}

	[Fact]
	public void GoldShopBuysAndSellsForMoney()
	{
		// totalItemCount starts at 3, so the two purchases bring it to 5.
		StartPlaying(data => { data.money = 5000; data.totalItemCount = 3; });
		Open("ShopButton", "ShopBtn");
		Assert.Equal(10, Listed("BuyItemSet"));
		ItemData.Param first = ((SaveData.MyItemData)Data.shopItemList[0]).itemDetail;
		ItemData.Param second = ((SaveData.MyItemData)Data.shopItemList[1]).itemDetail;
		// A bought item leaves the shop list, so the second BuyItem0 tap buys what was the second
		// item. The shop list shrinks from 10 to 8.
		Player.Tap("BuyItem0");
		Player.Tap("BuyItemOK");
		Player.Tap("BuyItem0");
		Player.Tap("BuyItemOK");
		// 5個目の購入で、アイテム取得個数の達成 (ゴールド)
		Assert.Equal(5000 + AchieveManager.REWARD_ITEM_COUNT[0] - first.buying_price - second.buying_price, Data.money);
		Assert.Equal(2, Data.itemList.Count);
		Assert.Equal(8, Data.shopItemList.Count);

		// 売却タブを開く前に買っても、一覧にはカバンの中身が一度ずつ
		Player.Tap("SellTab");
		Assert.Equal(2, Listed("SellItemSet"));
		// The first sell row is the first bought item, so the money rises by its selling price.
		Player.Tap("SellItem0");
		Player.Tap("SellItemOK");
		Assert.Equal(5000 + AchieveManager.REWARD_ITEM_COUNT[0] - first.buying_price - second.buying_price + first.selling_price, Data.money);
		Assert.Single(Data.itemList);

		// With no money a purchase shows the shortage alert instead.
		Data.money = 0;
		Player.Tap("BuyTab");
		Player.Tap("BuyItem0");
		Assert.Equal("お金が足りません。", TextOf("ShopShortageAlert(Clone)/Text"));
	}

	[Fact]
	public void SellListComesBackAfterTheBagWasEmpty()
	{
		StartPlaying(data => data.money = 5000);
		Open("ShopButton", "ShopBtn");
		Player.Tap("SellTab");
		// With an empty bag the sell list is not built at all, yet it appears with one row after a
		// purchase.
		Assert.Null(GameObject.Find("SellItemSet"));
		Player.Tap("BuyTab");
		Player.Tap("BuyItem0");
		Player.Tap("BuyItemOK");
		Player.Tap("SellTab");
		Assert.Equal(1, Listed("SellItemSet"));
	}

	[Fact]
	public void RenkinShopTradesCrystalsForItemsAndBagSize()
	{
		// 35 crystals pay for exactly the big bag and the elixir: the bag raises the limit to 15
		// and the crystals end at 0.
		StartPlaying(data => data.crystal = 35);
		Open("ShopButton", "RenkinShopBtn");
		Assert.Equal("大きなカバン", TextOf("RenkinItems/2/itemName"));
		Player.Tap("RenkinItems/2");
		Player.Tap("BuyKakinItemOK");
		Assert.Equal(15, Data.maxCarry);
		Assert.Equal("カバンの最大所持数+5", TextOf("toastMessage"));
		Player.Tap("RenkinItems/4");
		Player.Tap("BuyKakinItemOK");
		Assert.Equal(0, Data.crystal);
		Assert.Equal("エリクサー", ((SaveData.MyItemData)Data.itemList[0]).itemDetail.item_name);

		Player.Tap("RenkinItems/1");
		// Row 1 is then unaffordable, and "yes" on the alert opens the crystal shop.
		Assert.StartsWith("クリスタルの原石が足りません。", TextOf("CrystalShortageAlert(Clone)/Text"));
		Player.Tap("SelectYes");
		Player.Wait(1.5f);
		Assert.NotNull(GameObject.Find(Constant.GO_MAIN_CRYSTALSHOP));
		// Opening the crystal shop sets its static store fields, so they are cleared for later
		// tests.
		ForgetStore();
	}

	[Fact]
	public void AdRemovalLeavesTheRenkinListAlsoAfterARestart()
	{
		StartPlaying(data => data.crystal = 40);
		Open("ShopButton", "RenkinShopBtn");
		Player.Tap("RenkinItems/0");
		Player.Tap("BuyKakinItemOK");
		// Buying the ad removal sets koukokuFlg and asks for a restart. Its row is gone, and row 0
		// now holds the next item, also after a restart.
		Assert.True(Data.koukokuFlg);
		Assert.NotNull(GameObject.Find("KoukokuRestartWindow(Clone)"));
		Assert.Equal("冒険の砂時計", TextOf("RenkinItems/0/itemName"));

		Restart();
		StartPlaying(data => { });
		Open("ShopButton", "RenkinShopBtn");
		Assert.Equal("冒険の砂時計", TextOf("RenkinItems/0/itemName"));
	}

	static void ForgetStore()
	{
		// These private static fields live beyond EngineLoop.Reset, so they are set to null
		// through reflection for the next setup to start over.
		foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof(CrystalShop).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	[Fact]
	public void CrystalShopSellsPacksOnlyWhenPaidAndGivesADailyVideoCrystal()
	{
		// Clearing the fields first makes this test set up the store itself.
		ForgetStore();
		try
		{
			StartPlaying(data => data.crystal = 5);
			Open("CrystalButton");
			Assert.Equal("$0.01", TextOf("Crystal380/price"));
			// Without TestPaid the pack tap grants nothing.
			Player.Tap("Crystal55");
			Assert.Equal(5, Data.crystal);

			UnityPurchasing.TestPaid = true;
			Player.Tap("Crystal55");
			// A paid purchase of the 55 pack brings the crystals from 5 to 60.
			Assert.Equal(60, Data.saveData.crystal);

			// The daily video adds one crystal (61), records today's date and removes its button.
			Player.Tap("btnMovieCrystal");
			Player.Tap("OnClickClose");
			Assert.Equal(61, Data.crystal);
			Assert.Equal(DateTime.Today, Data.crystalMovieTime);
			Assert.Null(GameObject.Find("btnMovieCrystal"));
		}
		finally
		{
			UnityPurchasing.TestPaid = false;
			ForgetStore();
		}
	}
}
