/*
 * Builds the object trees of the costume shop, the room shop, the status screen's cloth room and
 * its room change window, filling each window script's fields with children made by the Build
 * helpers. Each window follows the same path: a prefab holding the script, a separate parts prefab
 * whose ScrollList item template gets its own button script and a persistent onClick listener,
 * then alerts made by Popup. The crystal-shortage alert is passed in from the caller, so the
 * costume and room shops keep a reference to one shared object. The listeners come from
 * UnityEditor.Events, an editor-only API.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>Costumes and rooms: the costume shop with the gacha, the room shop, and the status screen's cloth room and room change.</summary>
public static partial class GameMainBuilder
{
	/// <summary>The costume shop (KakinClothesWindow): the crystal costumes and the girl trying them on, the gacha, the collection window and the alerts.</summary>
	static GameObject KakinClothesWindow(GameObject shortage)
	{
		// The returned prefab is the caller's clothesWindowPref; every field below is filled on
		// the KakinClothesWindow component read from it.
		GameObject prefab = global::Build.Prefab(Constant.GO_MAIN_KAKINCLOTHES_WINDOW, typeof(KakinClothesWindow));
		KakinClothesWindow window = prefab.GetComponent<KakinClothesWindow>();
		Transform t = prefab.transform;
		// 前に出す方を後ろの兄弟にする (gachaObj 0, crystalObj 1)
		window.gachaObj = global::Build.Ui(t, "gachaObj");
		window.crystalObj = global::Build.Ui(t, "crystalObj");
		// Build.Button returns the Button, and its Image is kept so the window can swap the tab's
		// picture from the pair loaded below.
		window.gachaTabImg = global::Build.Button(t, "GachaBtn", window.GachaBtn).GetComponent<Image>();
		window.crystalTabImg = global::Build.Button(t, "CrystalBtn", window.CrystalBtn).GetComponent<Image>();
		// TabSprites gives a two-entry array: index 0 is the "_on" sprite and index 1 is the
		// "_off" sprite.
		window.gachaTab = TabSprites("gacha");
		window.crystalTab = TabSprites("crystal");
		global::Build.Button(t, "ReturnKakinselect", window.ReturnKakinselect);

		// Children from here down to the gacha block live under crystalObj, so they show and hide
		// with the crystal tab.
		Transform crystal = window.crystalObj.transform;
		window.charactorPlace = global::Build.Ui(crystal, "charactorPlace");
		window.decideBtn = global::Build.Button(crystal, "decideBtn", window.DecideButtonProcess).gameObject;
		// crystalParts is its own prefab rather than a child of the window, and the list is built
		// inside it.
		window.crystalParts = global::Build.Prefab("crystalParts", typeof(ScrollRect));
		// ScrollList returns the item template, not the list, so the button script and the
		// children below go on the template that the KakinClothesScrollView list is given.
		GameObject item = ScrollList(window.crystalParts.transform, "ClothesItems", typeof(KakinClothesScrollView), "KakinClothesButton", typeof(Image), typeof(Button), typeof(KakinClothesButton));
		KakinClothesButton button = item.GetComponent<KakinClothesButton>();
		button.icon = global::Build.Image(item.transform, "icon");
		button.crystalNum = global::Build.Text(item.transform, "crystalNum");
		button.sale = global::Build.Image(item.transform, "sale").gameObject;
		button.selector = global::Build.Image(item.transform, "selector").gameObject;
		// The room shop's item selector uses the same "ShopSelector" tag, so a lookup by that tag
		// can match selectors from either shop.
		button.selector.tag = "ShopSelector";
		// The listener is stored as serialized data on the template, so each tap calls
		// TapClothesButton on the script of the item that was tapped.
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, button.TapClothesButton);

		Transform gacha = window.gachaObj.transform;
		window.ticketNum = global::Build.Text(gacha, "ticket_num");
		window.acquisitionRate = global::Build.Text(gacha, "acquisitionRate");
		global::Build.Button(gacha, "GachaGold", window.GachaGold);
		global::Build.Button(gacha, "GachaTicket", window.GachaTicket);
		global::Build.Button(gacha, "CreateAcquisitionWindow", window.CreateAcquisitionWindow);
		// The same Text becomes both window.ticketNum and the machine's ticketNum, so both scripts
		// write to one ticket label.
		Sewing(global::Build.Ui(gacha, "wear_gacha_bg_top").transform, window.ticketNum);
		// The collection window is a separate prefab that the window keeps as acquisitionPref
		// instead of a child.
		window.acquisitionPref = AcquisitionWindow();

		Text text;
		// Shared with the room shop and the renkin shop, because ShopSet passes the same object to
		// all three builders.
		window.shortageAlert = shortage;
		// Popup names each button after the alert method it calls, so here "SelectOK" calls
		// SelectOK and "SelectNO" calls SelectNO on KakinClothesAlert.
		window.costumeAlert = Popup<KakinClothesAlert>("CostumeAlert", out text, "SelectOK", "SelectNO");
		// Popup hands back the alert's "Text" child, and the next line stores it in the script's
		// text field.
		window.wearAlert = Popup<WearAlert>("WearAlert", out text, "SelectYes", "SelectNo");
		window.wearAlert.GetComponent<WearAlert>().text = text;
		window.gachaAlert = Popup<GachaAlert>("GachaAlert", out text, "pursueGacha", "CloseBtn");
		window.gachaAlert.GetComponent<GachaAlert>().text = text;
		// This alert has only a close button, so it offers no way to go on to the gacha.
		window.gachaShortageAlert = Popup<GachaAlert>("GachaShortageAlert", out text, "CloseBtn");
		window.gachaShortageAlert.GetComponent<GachaAlert>().text = text;
		return prefab;
	}

	/// <summary>The gacha's sewing machine ("sewing", GachaManager): its animated parts, the filter, the cloth, the prize and the end button.</summary>
	static void Sewing(Transform parent, Text ticketNum)
	{
		// The machine sits under wear_gacha_bg_top of the gacha tab, and GachaManager on it holds
		// every part built below.
		GameObject go = global::Build.Ui(parent, "sewing", typeof(GachaManager));
		GachaManager sewing = go.GetComponent<GachaManager>();
		Transform t = go.transform;
		// Each of the four moving parts gets its own Animator, so they can be driven separately.
		sewing.handle = global::Build.Ui(t, "handle", typeof(Animator));
		sewing.needle = global::Build.Ui(t, "needle", typeof(Animator));
		sewing.yamA = global::Build.Ui(t, "yamA", typeof(Animator));
		sewing.yamB = global::Build.Ui(t, "yamB", typeof(Animator));
		sewing.filterImg = global::Build.Image(t, "filter");
		// Both the Image and its GameObject are stored; the GameObject fields are the ones the
		// hide loop at the end switches off.
		sewing.filter = sewing.filterImg.gameObject;
		sewing.wearParent = global::Build.Ui(t, "wearParent");
		sewing.wearImg = global::Build.Image(sewing.wearParent.transform, "wear");
		sewing.wear = sewing.wearImg.gameObject;
		sewing.lightEffectImg = global::Build.Image(t, "lightEffect");
		sewing.lightEffect = sewing.lightEffectImg.gameObject;
		sewing.iconImg = global::Build.Image(t, "icon");
		sewing.icon = sewing.iconImg.gameObject;
		sewing.textMaskObj = global::Build.Ui(t, "textMask");
		sewing.getText = global::Build.Text(sewing.textMaskObj.transform, "getText");
		sewing.dupliMaskObj = global::Build.Ui(t, "dupliMask");
		sewing.starParticle = global::Build.Ui(t, "starParticle", typeof(ParticleSystem));
		sewing.flash = global::Build.Image(t, "flash");
		sewing.ticketNum = ticketNum;
		// The ticket sprite is loaded from the crystal image folder by its name, "ticket".
		sewing.ticket = Resources.Load<Sprite>(Constant.KAKIN_IMG_PATH + "ticket");
		// endBtn calls NextStep, and it starts hidden by the loop below.
		sewing.endBtn = global::Build.Button(t, "endBtn", sewing.NextStep).gameObject;
		// Only these six start inactive; handle, needle, yamA, yamB, flash, textMask and dupliMask
		// stay active.
		foreach (GameObject hidden in new GameObject[] { sewing.filter, sewing.wear, sewing.lightEffect, sewing.icon, sewing.starParticle, sewing.endBtn })
			hidden.SetActive(false);
	}

	/// <summary>The gacha collection (AcquisitionWindow): a page per cloth type with a mark per growth step (0..15) and the name once one is owned.</summary>
	static GameObject AcquisitionWindow()
	{
		// Built without a parent; KakinClothesWindow keeps it as acquisitionPref.
		GameObject prefab = global::Build.Prefab("AcquisitionWindow", typeof(AcquisitionWindow));
		AcquisitionWindow window = prefab.GetComponent<AcquisitionWindow>();
		Transform t = prefab.transform;
		window.clothName = global::Build.Text(t, "clothName");
		// Sixteen marks, created as children "step0" to "step15" in loop order, so mark i is named
		// "step" + i.
		window.acquisitionImgSet = new Image[16];
		for (int i = 0; i < window.acquisitionImgSet.Length; i++) window.acquisitionImgSet[i] = global::Build.Image(t, "step" + i);
		// Index 0 holds the "acquisition_on" sprite and index 1 holds "acquisition_off".
		window.acquisitionIcon = new Sprite[] { Resources.Load<Sprite>(Constant.KAKIN_IMG_PATH + "acquisition_on"), Resources.Load<Sprite>(Constant.KAKIN_IMG_PATH + "acquisition_off") };
		global::Build.Button(t, "PrevCloth", window.PrevCloth);
		global::Build.Button(t, "NextCloth", window.NextCloth);
		global::Build.Button(t, "Close", window.Close);
		return prefab;
	}

	/// <summary>The room shop (KakinReformWindow): the rooms for crystals, the chosen room's picture, decide and its alerts.</summary>
	static GameObject KakinReformWindow(GameObject shortage)
	{
		// The room shop follows the costume shop's layout but has no gacha tab, and its list lives
		// in the reformParts prefab.
		GameObject prefab = global::Build.Prefab(Constant.GO_MAIN_KAKINREFORM_WINDOW, typeof(KakinReformWindow));
		KakinReformWindow window = prefab.GetComponent<KakinReformWindow>();
		Transform t = prefab.transform;
		window.selectBgImg = global::Build.Image(t, "selectBg");
		// The Image is kept for the room picture and its GameObject for showing or hiding it.
		window.selectBgObj = window.selectBgImg.gameObject;
		window.decideBtn = global::Build.Button(t, "decideBtn", window.DecideButtonProcess).gameObject;
		global::Build.Button(t, "ReturnKakinselect", window.ReturnKakinselect);

		window.reformParts = global::Build.Prefab("reformParts", typeof(ScrollRect));
		// The item script name is used as written, "KakinRefromButton", for both the child and the
		// type.
		GameObject item = ScrollList(window.reformParts.transform, "ReformItems", typeof(KakinReformScrollView), "KakinRefromButton", typeof(Image), typeof(Button), typeof(KakinRefromButton));
		KakinRefromButton button = item.GetComponent<KakinRefromButton>();
		button.icon = global::Build.Image(item.transform, "icon");
		button.crystalNum = global::Build.Text(item.transform, "crystalNum");
		button.sale = global::Build.Image(item.transform, "sale").gameObject;
		button.selector = global::Build.Image(item.transform, "selector").gameObject;
		button.selector.tag = "ShopSelector";
		// Each room item's tap calls TapReformButton on that item's own script.
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, button.TapReformButton);

		Text text;
		// The same shortage alert object that the costume shop holds.
		window.shortageAlert = shortage;
		// Only the two buttons are wired; the Text from Popup is not stored on KakinReformAlert
		// here.
		window.reformAlert = Popup<KakinReformAlert>("ReformBuyAlert", out text, "SelectOK", "SelectNO");
		return prefab;
	}

	/// <summary>The cloth room of the status screen (ClothRoomWindow): the girl between the curtains, her step's costumes in a row, decide and its alert.</summary>
	public static GameObject ClothRoomWindow()
	{
		// Unlike the shop windows, this one is public and takes no shared alert.
		GameObject prefab = global::Build.Prefab("ClothRoomWindow", typeof(ClothRoomWindow));
		ClothRoomWindow room = prefab.GetComponent<ClothRoomWindow>();
		Transform t = prefab.transform;
		room.charactorPlace = global::Build.Ui(t, "charactorPlace");
		room.curtainL = global::Build.Image(t, "curtainL").gameObject;
		room.curtainR = global::Build.Image(t, "curtainR").gameObject;
		room.itemPlace = global::Build.Ui(t, "itemPlace");
		room.decideBtn = global::Build.Button(t, "decideBtn", room.DecideButtonProc);
		// The Button component is disabled, so decide stays visible but does not respond until the
		// window enables it.
		room.decideBtn.enabled = false;
		global::Build.Button(t, "ReturnStatus", room.ReturnStatus);

		room.clothRoomParts = global::Build.Prefab("clothRoomParts", typeof(ScrollRect));
		GameObject item = ScrollList(room.clothRoomParts.transform, "ClothRoomItems", typeof(ClothRoomScrollView), "ClothRoomButton", typeof(Image), typeof(Button), typeof(ClothRoomButton));
		// item.transform.parent is the list object ScrollList created, so this reaches its
		// InfiniteScroll and lays the row out horizontally, while the shop lists keep the default
		// direction.
		item.transform.parent.GetComponent<InfiniteScroll>().direction = InfiniteScroll.Direction.Horizontal;
		// The "CostumeBtn" tag is set only on this template, not on the room-change items.
		item.tag = "CostumeBtn";
		ClothRoomButton button = item.GetComponent<ClothRoomButton>();
		button.icon = global::Build.Image(item.transform, "icon");
		// lockImg is a sprite held for the button script, not a child Image.
		button.lockImg = Resources.Load<Sprite>(Constant.KAKIN_IMG_PATH + "lock");
		button.selector = global::Build.Image(item.transform, "selector").gameObject;
		// The room-change selector uses the same "CostumeSelector" tag.
		button.selector.tag = "CostumeSelector";
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, button.tapClothBtn);

		Text text;
		room.clothAlert = Popup<ClothAlert>("ClothAlert", out text, "SelectOK", "SelectNO");
		return prefab;
	}

	/// <summary>The room change of the status screen (ReformWindow): the room's picture, the rooms in a row, decide and its alert.</summary>
	public static GameObject ReformWindow()
	{
		GameObject prefab = global::Build.Prefab("ReformWindow", typeof(ReformWindow));
		ReformWindow room = prefab.GetComponent<ReformWindow>();
		Transform t = prefab.transform;
		room.roomBg = global::Build.Image(t, "roomBg");
		room.itemPlace = global::Build.Ui(t, "itemPlace");
		room.decideBtn = global::Build.Button(t, "decideBtn", room.DecideButtonProc);
		// As in the cloth room, decide starts disabled until the window enables it.
		room.decideBtn.enabled = false;
		global::Build.Button(t, "ReturnStatus", room.ReturnStatus);

		room.roomChangeParts = global::Build.Prefab("roomChangeParts", typeof(ScrollRect));
		GameObject item = ScrollList(room.roomChangeParts.transform, "RoomChangeItems", typeof(ReformScrollView), "ReformButton", typeof(Image), typeof(Button), typeof(ReformButton));
		// Same horizontal layout as the cloth room's row.
		item.transform.parent.GetComponent<InfiniteScroll>().direction = InfiniteScroll.Direction.Horizontal;
		ReformButton button = item.GetComponent<ReformButton>();
		button.icon = global::Build.Image(item.transform, "icon");
		button.lockImg = Resources.Load<Sprite>(Constant.KAKIN_IMG_PATH + "lock");
		button.selector = global::Build.Image(item.transform, "selector").gameObject;
		button.selector.tag = "CostumeSelector";
		// The method name is used as written, SlectReformBtn.
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, button.SlectReformBtn);

		Text text;
		// Only SelectOK and SelectNO are wired; the Text from Popup is not stored.
		room.reformAlert = Popup<ReformAlert>("ReformAlert", out text, "SelectOK", "SelectNO");
		return prefab;
	}
}
