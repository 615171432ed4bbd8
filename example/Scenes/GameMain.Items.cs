/*
 * Holds the helpers the other GameMainBuilder parts share, Popup, ScrollList and TabSprites, and
 * builds the bag, the item detail, the shop select with its four shops, and the crystal shop.
 * ShopSet is the root of the shop path: it builds one crystal-shortage alert and passes it to the
 * renkin, costume and room shop builders, then stores the four returned prefabs. The bag and the
 * gold shop follow one pattern: a window script, sheet prefabs holding a list and an item template
 * wired for tap and long press, and Popup alerts whose message Text the caller stores on the
 * script.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>The items and shops of the main screen: the bag, the item detail, the shop select with the gold and renkin shops, the crystal shop.</summary>
public static partial class GameMainBuilder
{
	/// <summary>A popup: the script, its message "Text", and a button per method of the script, named after it.</summary>
	static GameObject Popup<T>(string name, out Text text, params string[] methods) where T : MonoBehaviour
	{
		// The prefab carries the script T, and the message child is always named "Text".
		GameObject prefab = global::Build.Prefab(name, typeof(T));
		text = global::Build.Text(prefab.transform, "Text");
		// Each name is both the button's child name and the method called on T, so
		// Popup<ShopAlert>("ShopBuyAlert", out text, "BuyItemOK", "SelectNO") makes buttons that
		// call BuyItemOK and SelectNO.
		foreach (string method in methods) global::Build.Button(prefab.transform, method, prefab.GetComponent<T>(), method);
		return prefab;
	}

	/// <summary>An InfiniteScroll list with its setup script under parent (a ScrollRect), and its item template with the components given.</summary>
	static GameObject ScrollList(Transform parent, string name, Type setup, string itemName, params Type[] item)
	{
		// The list gets InfiniteScroll plus the caller's setup script, for example
		// KakinClothesScrollView.
		GameObject list = global::Build.Ui(parent, name, typeof(InfiniteScroll), setup);
		GameObject template = global::Build.Ui(list.transform, itemName, item);
		// The template's RectTransform becomes itemBase; the template, not the list, is returned
		// so callers can add its children.
		list.GetComponent<InfiniteScroll>().itemBase = template.GetComponent<RectTransform>();
		return template;
	}

	static Sprite[] TabSprites(string name)
	{
		// Index 0 is "UI/tab/<name>_on" and index 1 is "UI/tab/<name>_off".
		return new Sprite[] { Resources.Load<Sprite>("UI/tab/" + name + "_on"), Resources.Load<Sprite>("UI/tab/" + name + "_off") };
	}

	/// <summary>The bag (ItemManager, "ItemWindow"): carried and max, the three tabs, the sheets and the alerts of its items.</summary>
	static GameObject ItemSet()
	{
		GameObject prefab = global::Build.Prefab(Constant.GO_MAIN_ITEM_WINDOW, typeof(ItemManager));
		ItemManager bag = prefab.GetComponent<ItemManager>();
		Transform t = prefab.transform;
		bag.nowCarryNum = global::Build.Text(t, "nowCarryNum");
		bag.maxCarryNum = global::Build.Text(t, "maxCarryNum");
		bag.scrollBase = global::Build.Ui(t, "scrollBase").transform;

		// tabs and selects are parallel arrays: tab i calls select i, so "UseTab" calls
		// SelectWindowUse, and both must keep the same order and length.
		string[] tabs = { "EquipTab", "UseTab", "OtherTab" };
		UnityAction[] selects = { bag.SelectWindowEquip, bag.SelectWindowUse, bag.SelectWindowOther };
		bag.buttons = new Image[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			bag.buttons[i] = global::Build.Button(t, tabs[i], selects[i]).GetComponent<Image>();
			// Each tab also gets an Animator, beside the Image kept in bag.buttons.
			bag.buttons[i].gameObject.AddComponent<Animator>();
		}
		// Each sheet pairs a sheet script with a list setup script; the third uses the names
		// ItemOthreSet as written.
		bag.EquipItemSet = ItemSheet("ItemEquipSet", typeof(ItemEquipSet), "EquipItems", typeof(EquipItemScrollView));
		bag.UseItemSet = ItemSheet("ItemUseSet", typeof(ItemUseSet), "UseItems", typeof(UseItemScrollView));
		bag.OtherItemSet = ItemSheet("ItemOthreSet", typeof(ItemOthreSet), "OtherItems", typeof(OtherItemScrollView));

		Text text;
		// The equip and use alerts share ItemAlert and differ only in their confirm method,
		// EquipItemOK or UseItemOK.
		bag.equipAlert = Popup<ItemAlert>("EquipAlert", out text, "EquipItemOK", "SelectNO");
		bag.equipAlert.GetComponent<ItemAlert>().text = text;
		bag.useAlert = Popup<ItemAlert>("UseAlert", out text, "UseItemOK", "SelectNO");
		bag.useAlert.GetComponent<ItemAlert>().text = text;
		bag.takeOffAlert = Popup<TakeOffAlert>("TakeOffAlert", out text, "SelectOK", "SelectNO");
		bag.takeOffAlert.GetComponent<TakeOffAlert>().text = text;
		// UnUserAlert keeps its Text in a field named message rather than text.
		bag.unUserAlert = Popup<UnUserAlert>("UnUserAlert", out text, "SelectOK");
		bag.unUserAlert.GetComponent<UnUserAlert>().message = text;
		return prefab;
	}

	/// <summary>A sheet of the bag: its list of items (icon, name, equipped mark); a tap selects, a long press shows the detail.</summary>
	static GameObject ItemSheet(string name, Type sheet, string list, Type setup)
	{
		GameObject prefab = global::Build.Prefab(name, sheet, typeof(ScrollRect));
		// The template carries ShopItemData and ItemProcess, so each item copy has its own data
		// and handler.
		GameObject item = ScrollList(prefab.transform, list, setup, "ItemButton", typeof(Image), typeof(Button), typeof(ItemButton), typeof(ShopItemData), typeof(ItemProcess));
		ItemButton button = item.GetComponent<ItemButton>();
		button.icon = global::Build.Image(item.transform, "icon");
		button.itemName = global::Build.Text(item.transform, "itemName");
		button.equipIcon = global::Build.Image(item.transform, "equipIcon").gameObject;
		ItemProcess process = item.GetComponent<ItemProcess>();
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, process.SelectItem);
		// LongPress adds BtnDown on the item, so a hold goes to ItemProcess while a tap calls
		// SelectItem.
		global::Build.LongPress(item, process.BtnDown);
		return prefab;
	}

	/// <summary>The item detail (ItemController.itemDetail): icon, name, description, the bottom of the item's type, close.</summary>
	public static GameObject ItemDetail()
	{
		GameObject prefab = global::Build.Prefab("ItemDetail", typeof(ItemDetailManager));
		ItemDetailManager detail = prefab.GetComponent<ItemDetailManager>();
		Transform t = prefab.transform;
		detail.icon = global::Build.Image(t, "icon");
		detail.itemName = global::Build.Text(t, "itemName");
		detail.description = global::Build.Text(t, "description");
		// Bottom hands back the panel and its first Text through out; the necklace panel then gets
		// four more stat texts under it.
		detail.itemBottomNecklace = Bottom(t, "itemBottomNecklace", "strength", out detail.strength);
		Transform necklace = detail.itemBottomNecklace.transform;
		detail.intelligence = global::Build.Text(necklace, "intelligence");
		detail.dextality = global::Build.Text(necklace, "dextality");
		detail.appeal = global::Build.Text(necklace, "appeal");
		detail.moral = global::Build.Text(necklace, "moral");
		// The other four panels each hold one Text, filled through the out argument.
		detail.itemBottomPresent = Bottom(t, "itemBottomPresent", "presentSellingPrice", out detail.presentSellingPrice);
		detail.itemBottomKakinUse = Bottom(t, "itemBottomKakinUse", "kakinEffectiveness", out detail.kakinEffectiveness);
		detail.itemBottomUse = Bottom(t, "itemBottomUse", "useSellingPrice", out detail.useSellingPrice);
		detail.itemBottomSelling = Bottom(t, "itemBottomSelling", "SellingPrice", out detail.SellingPrice);
		// Close calls DestroyObj on the detail script.
		global::Build.Button(t, "closeBtn", detail.DestroyObj);
		return prefab;
	}

	/// <summary>
	/// Makes one panel with a single named Text and leaves it inactive, so every bottom starts
	/// hidden until the detail shows the one for the item's type.
	/// </summary>
	static GameObject Bottom(Transform parent, string name, string textName, out Text text)
	{
		GameObject bottom = global::Build.Ui(parent, name);
		text = global::Build.Text(bottom.transform, textName);
		bottom.SetActive(false);
		return bottom;
	}

	/// <summary>The shop select (ShopSelectWindow): the town, the girl at "charaPlace", the first-visit explanation and the four shops.</summary>
	static GameObject ShopSet()
	{
		GameObject prefab = global::Build.Prefab(Constant.GO_MAIN_SHOP_SELECT_WINDOW, typeof(ShopSelectWindow));
		ShopSelectWindow shop = prefab.GetComponent<ShopSelectWindow>();
		Transform t = prefab.transform;
		shop.shopSelectBg = global::Build.Image(t, "shopSelectBg");
		shop.charaPlace = global::Build.Ui(t, "charaPlace").transform;
		// Four buttons open the four shops; "RenkinShopBtn" calls OpenKakinShopWindow.
		global::Build.Button(t, "ShopBtn", shop.OpenShopWindow);
		global::Build.Button(t, "RenkinShopBtn", shop.OpenKakinShopWindow);
		global::Build.Button(t, "ReformShopBtn", shop.OpenKakinReformWindow);
		global::Build.Button(t, "ClothesShopBtn", shop.OpenKakinClothesWindow);

		// 初回の説明: 閉じるボタンで非表示にするだけ
		GameObject discription = global::Build.Prefab("ShopDiscription", typeof(Image));
		global::Build.Text(discription.transform, "Text", "ショップでは道具の売り買いや着せ替えができます。");
		// The button is created with no action, then a persistent bool listener calls
		// SetActive(false) on the description, so closing only hides it.
		UnityEventTools.AddBoolPersistentListener(global::Build.Button(discription.transform, "discriptionClose", null).onClick, discription.SetActive, false);
		shop.shopDiscrioption = discription;

		// Built once and passed to three windows; the gold shop gets its own shortage alert
		// instead.
		GameObject shortage = CrystalShortageAlert();
		shop.shopWindowPref = ShopWindow();
		shop.kakinShopWindowPref = KakinShopWindow(shortage);
		shop.clothesWindowPref = KakinClothesWindow(shortage);
		shop.reformWindowPref = KakinReformWindow(shortage);
		return prefab;
	}

	/// <summary>The gold shop (ShopManager, "ShopWindow"): the buy and sell sheets at "shop_place", their tabs and alerts.</summary>
	static GameObject ShopWindow()
	{
		GameObject prefab = global::Build.Prefab(Constant.GO_MAIN_SHOP_WINDOW, typeof(ShopManager));
		ShopManager shop = prefab.GetComponent<ShopManager>();
		Transform t = prefab.transform;
		// shop_place is the anchor the two sheets are shown under.
		shop.shopPlace = global::Build.Ui(t, "shop_place").transform;
		shop.tabBuyImage = global::Build.Button(t, "BuyTab", shop.SelectWindowBuy).GetComponent<Image>();
		shop.tabSellImage = global::Build.Button(t, "SellTab", shop.SelectWindowSell).GetComponent<Image>();
		shop.tabBuySprites = TabSprites("shop_buy");
		shop.tabSellSprites = TabSprites("shop_sell");
		global::Build.Button(t, "ReturnShopSelect", shop.ReturnShopSelect);
		// The bool picks the layout: true builds the buy sheet, false the sell sheet.
		shop.buySet = ShopSheet("BuySet", typeof(ShopBuySet), true);
		shop.sellSet = ShopSheet("SellSet", typeof(ShopSellSet), false);

		Text text;
		// The gold shortage alert offers only SelectNO, so it can only be dismissed.
		shop.shortageAlert = Popup<ShopAlert>("ShopShortageAlert", out text, "SelectNO");
		shop.shortageAlert.GetComponent<ShopAlert>().text = text;
		shop.buyAlert = Popup<ShopAlert>("ShopBuyAlert", out text, "BuyItemOK", "SelectNO");
		shop.buyAlert.GetComponent<ShopAlert>().text = text;
		shop.sellAlert = Popup<ShopAlert>("ShopSellAlert", out text, "SellItemOK", "SelectNO");
		shop.sellAlert.GetComponent<ShopAlert>().text = text;
		return prefab;
	}

	/// <summary>A sheet of the gold shop: "BuyItemSet" (or "SellPanel/SellItemSet") lists copies of its template (icon, name, price); a tap buys or sells, a long press shows the detail.</summary>
	static GameObject ShopSheet(string name, Type sheet, bool buy)
	{
		GameObject prefab = global::Build.Prefab(name, sheet);
		// The buy list sits directly under the sheet, while the sell list sits one level lower
		// under "SellPanel".
		Transform parent = buy ? prefab.transform : global::Build.Ui(prefab.transform, "SellPanel").transform;
		// ShopInfiniteScroll is used here instead of ScrollList, and no itemBase is set.
		Transform list = global::Build.Ui(parent, buy ? "BuyItemSet" : "SellItemSet", typeof(ShopInfiniteScroll)).transform;
		GameObject item = global::Build.Ui(list, buy ? "BuyItem" : "SellItem", typeof(Image), typeof(Button), typeof(ShopItemData), typeof(ShopProcess));
		ShopProcess process = item.GetComponent<ShopProcess>();
		// The cast gives the conditional one type for both method groups, so a tap calls BuyItem
		// on buy sheets and SellItem on sell sheets.
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, buy ? (UnityAction)process.BuyItem : process.SellItem);
		global::Build.LongPress(item, process.BtnDown);
		// The icon, name and price are created as named children only; no field keeps them.
		global::Build.Image(item.transform, "Icon");
		global::Build.Text(item.transform, "ItemName");
		global::Build.Text(item.transform, "Price");
		return prefab;
	}

	/// <summary>Too few crystals (KakinShopAlert): yes goes to the crystal shop.</summary>
	static GameObject CrystalShortageAlert()
	{
		Text text;
		// Yes calls SelectYes and no calls SelectNO on KakinShopAlert.
		GameObject prefab = Popup<KakinShopAlert>("CrystalShortageAlert", out text, "SelectYes", "SelectNO");
		prefab.GetComponent<KakinShopAlert>().text = text;
		return prefab;
	}

	/// <summary>The renkin shop (KakinShopManager, "KakinShopWindow"): the crystal items under kakinSetBase, the alerts, the restart notice of the ad removal.</summary>
	static GameObject KakinShopWindow(GameObject shortage)
	{
		GameObject prefab = global::Build.Prefab(Constant.GO_MAIN_KAKINSHOP_WINDOW, typeof(KakinShopManager));
		KakinShopManager shop = prefab.GetComponent<KakinShopManager>();
		Transform t = prefab.transform;
		shop.kakinSetBase = global::Build.Ui(t, "kakinSetBase").transform;
		global::Build.Button(t, "ReturnKakinselect", shop.ReturnKakinselect);

		shop.kakinSet = global::Build.Prefab("kakinSet", typeof(ScrollRect));
		// RenkinButton and ShopItemData sit together on the template, so each copy carries its own
		// item data.
		GameObject item = ScrollList(shop.kakinSet.transform, "RenkinItems", typeof(RenkinScrollView), "RenkinButton", typeof(Image), typeof(Button), typeof(RenkinButton), typeof(ShopItemData));
		RenkinButton button = item.GetComponent<RenkinButton>();
		button.icon = global::Build.Image(item.transform, "icon");
		button.itemName = global::Build.Text(item.transform, "itemName");
		button.crystalNum = global::Build.Text(item.transform, "crystalNum");
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, button.TapRenkinButton);
		// A hold calls BtnDown on RenkinButton, while a tap calls TapRenkinButton.
		global::Build.LongPress(item, button.BtnDown);

		Text text;
		shop.shortageAlert = shortage;
		shop.buyAlert = Popup<KakinShopAlert>("KakinBuyAlert", out text, "BuyKakinItemOK", "SelectNO");
		shop.buyAlert.GetComponent<KakinShopAlert>().text = text;
		// Shown with only SelectNO, so it can only be dismissed.
		shop.bagMaxAlert = Popup<KakinShopAlert>("BagMaxAlert", out text, "SelectNO");
		shop.bagMaxAlert.GetComponent<KakinShopAlert>().text = text;
		shop.koukokuRestartWindow = Popup<KoukokuRestartWindow>("KoukokuRestartWindow", out text, "CloseWindow");
		// The notice text is set here, because KoukokuRestartWindow gets no text field.
		text.text = "アプリを再起動すると広告がでなくなります。";
		return prefab;
	}

	/// <summary>The crystal shop (CrystalShop, "CrystalShopWindow"): the four packs with their prices, the daily video and its reward window.</summary>
	static GameObject CrystalShopSet()
	{
		GameObject prefab = global::Build.Prefab(Constant.GO_MAIN_CRYSTALSHOP, typeof(CrystalShop));
		CrystalShop shop = prefab.GetComponent<CrystalShop>();
		Transform t = prefab.transform;
		// Pack sizes name the buttons: "Crystal10", "Crystal55", "Crystal120", "Crystal380".
		int[] packs = { 10, 55, 120, 380 };
		shop.priceTexts = new Text[packs.Length];
		// Button i passes i, not the pack size, so "Crystal55" calls OnClickPurchase(1), and its
		// "price" text is priceTexts[1].
		for (int i = 0; i < packs.Length; i++)
			shop.priceTexts[i] = global::Build.Text(global::Build.Button(t, "Crystal" + packs[i], shop.OnClickPurchase, i).transform, "price");
		shop.btnMovieCrystal = global::Build.Button(t, "btnMovieCrystal", shop.OnClickMovieCrystal).gameObject;
		// loadFilter is a plain Image kept as a GameObject for showing or hiding.
		shop.loadFilter = global::Build.Image(t, "loadFilter").gameObject;

		GameObject reward = global::Build.Prefab("CrystalRewardWindow", typeof(CrystalRewardWindow));
		global::Build.Text(reward.transform, "Text", "クリスタルの原石をもらいました。");
		// The close button calls OnClickClose on the reward window's own script.
		global::Build.Button(reward.transform, "OnClickClose", reward.GetComponent<CrystalRewardWindow>().OnClickClose);
		shop.crystalRewardWindow = reward;
		return prefab;
	}
}
