/*
 * Builds the album prefabs. AlbumSet makes five tab buttons, each passing its index to OnClickTab,
 * and links one page prefab per tab from DaughterSet, ItemsSet, NpcsSet, HistorySet and EndingSet.
 * EndingReplay runs first because HistorySet and EndingSet both take its result, so the history
 * page and the endings page point at one shared replay prefab. PageButton makes the template
 * buttons of the stage, item, NPC and ending pages, and StageDetail, through DetailList, builds
 * the girl's detail with its two horizontal scroll lists.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>The album UIManager opens (AlbumManager, "AlbumWindow") and the pages of its five tabs.</summary>
public static partial class GameMainBuilder
{
	/// <summary>AlbumManager: the five tabs, "SetBase" where the chosen page goes, the first visit's explanation.</summary>
	static GameObject AlbumSet()
	{
		GameObject prefab = global::Build.Prefab("AlbumSet", typeof(AlbumManager));
		AlbumManager album = prefab.GetComponent<AlbumManager>();
		album.SetBase = global::Build.Ui(prefab.transform, "SetBase");
		// The array order is the tab index: 0 daughter, 1 items, 2 NPCs, 3 history, 4 ending;
		// OnClickTab receives it and tabs[i] is the same button's Image, so reordering the names
		// changes both.
		string[] tabs = { "tabDaughter", "tabItems", "tabNpcs", "tabHistory", "tabEnding" };
		album.tabs = new Image[tabs.Length];
		for (int i = 0; i < tabs.Length; i++)
		{
			Button tab = global::Build.Button(prefab.transform, tabs[i], album.OnClickTab, i);
			// Each tab also gets an Animator with no clip added here.
			tab.gameObject.AddComponent<Animator>();
			// Build.Button puts an Image on the button's object alongside the Button, so this
			// GetComponent finds it.
			album.tabs[i] = tab.GetComponent<Image>();
		}

		// The explanation is its own prefab with a bg Image and a close button calling
		// AlbumDiscription.Close.
		GameObject discription = global::Build.Prefab("AlbumDiscription", typeof(AlbumDiscription));
		discription.GetComponent<AlbumDiscription>().bg = global::Build.Image(discription.transform, "bg");
		global::Build.Button(discription.transform, "discriptionClose", discription.GetComponent<AlbumDiscription>().Close);
		album.albumDiscription = discription;

		// Built before the pages that take it: the same object becomes historySet's
		// endingReviewPref and endingSet's endingDetailWindow.
		GameObject replay = EndingReplay();
		album.daughterSetPref = DaughterSet();
		album.itemsSetPref = ItemsSet();
		album.npcsSetPref = NpcsSet();
		album.historySetPref = HistorySet(replay);
		album.endingSetPref = EndingSet(replay);
		return prefab;
	}

	/// <summary>A page's template button (Image, Button and the script whose method the button calls).</summary>
	static GameObject PageButton<T>(string name, Func<T, UnityAction> method) where T : MonoBehaviour
	{
		// method gets the new prefab's T component and returns the delegate to wire; for example b
		// => b.SelectThisButton binds to this prefab's own AlbumButtonStage. T must be a
		// MonoBehaviour so the listener's target is a script.
		GameObject prefab = global::Build.Prefab(name, typeof(Image), typeof(Button), typeof(T));
		UnityEventTools.AddPersistentListener(prefab.GetComponent<Button>().onClick, method(prefab.GetComponent<T>()));
		return prefab;
	}

	/// <summary>The stages (AlbumStageSet): the girls of each age, a page at a time; a girl opens her detail.</summary>
	static GameObject DaughterSet()
	{
		GameObject prefab = global::Build.Prefab("daughterSet", typeof(AlbumStageSet));
		AlbumStageSet set = prefab.GetComponent<AlbumStageSet>();
		global::Build.Ui(prefab.transform, "stageBtnBase");
		// The template's click goes to the AlbumButtonStage on the template itself, not to the
		// set.
		set.daughterButon = PageButton<AlbumButtonStage>("btnDaughter", b => b.SelectThisButton);
		// Prev and next are stored as GameObjects, not Buttons; the same holds on the items, NPC
		// and ending pages.
		set.btnPrev = global::Build.Button(prefab.transform, "stagePrev", set.SelectPrevButton).gameObject;
		set.btnNext = global::Build.Button(prefab.transform, "stageNext", set.SelectNextButton).gameObject;
		set.lblAge = global::Build.Text(prefab.transform, "lblAge");
		set.stageDetailWindow = StageDetail();
		return prefab;
	}

	/// <summary>A girl's detail (AlbumDetail): her picture in the room, the costume, room and face tabs, share and close.</summary>
	static GameObject StageDetail()
	{
		GameObject prefab = global::Build.Prefab("AlbumDetail", typeof(AlbumDetail));
		AlbumDetail detail = prefab.GetComponent<AlbumDetail>();
		// roombg sits inside detailFrame and is assigned to no field.
		global::Build.Image(global::Build.Ui(prefab.transform, "detailFrame").transform, "roombg");
		detail.charactorPlace = global::Build.Ui(prefab.transform, "charactorPlace");
		detail.clothSetObject = global::Build.Ui(prefab.transform, "clothSetObject");
		detail.reformSetObject = global::Build.Ui(prefab.transform, "reformSetObject");
		detail.faceSetObject = global::Build.Ui(prefab.transform, "faceSetObject");
		// Eight face buttons pass 0 to 7 to ChangeFace; the three tab buttons pass 0 for cloth, 1
		// for reform and 2 for face to ChangeActiveTab.
		for (int i = 0; i < 8; i++) global::Build.Button(detail.faceSetObject.transform, "face" + i, detail.ChangeFace, i);
		global::Build.Button(prefab.transform, "tabCloth", detail.ChangeActiveTab, 0);
		global::Build.Button(prefab.transform, "tabReform", detail.ChangeActiveTab, 1);
		global::Build.Button(prefab.transform, "tabFace", detail.ChangeActiveTab, 2);
		global::Build.Button(prefab.transform, "detailShare", detail.OnClickShare);
		global::Build.Button(prefab.transform, "detailClose", detail.OnClickClose);

		// 服装とリフォームの横スクロール (InfiniteScroll)
		GameObject cloth = DetailList("clothParts", typeof(AlbumClothScrollView), typeof(DetailClothButton), "CostumeSelector");
		// The true argument lets GetComponentInChildren find the button script even on an inactive
		// object; the selector lookup by name depends on DetailList naming that child "selector",
		// or Find returns null and .gameObject throws.
		DetailClothButton clothButton = cloth.GetComponentInChildren<DetailClothButton>(true);
		clothButton.bgImage = clothButton.GetComponent<Image>();
		clothButton.lockImg = Resources.Load<Sprite>("UI/album/lock");
		clothButton.selector = clothButton.transform.Find("selector").gameObject;
		// DetailList only gets the button's Type, so the onClick listener is added here where the
		// concrete script and its method are known.
		UnityEventTools.AddPersistentListener(clothButton.GetComponent<Button>().onClick, clothButton.tapClothBtn);
		detail.clothParts = cloth;

		// Same steps as the cloth list, with the reform scroll view, reform button and
		// ReformSelector tag.
		GameObject room = DetailList("roomParts", typeof(AlbumReformScrollView), typeof(DetailReformButton), "ReformSelector");
		DetailReformButton roomButton = room.GetComponentInChildren<DetailReformButton>(true);
		roomButton.bgImage = roomButton.GetComponent<Image>();
		roomButton.lockImg = Resources.Load<Sprite>("UI/album/lock");
		roomButton.selector = roomButton.transform.Find("selector").gameObject;
		UnityEventTools.AddPersistentListener(roomButton.GetComponent<Button>().onClick, roomButton.tapReformBtn);
		detail.roomParts = room;
		return prefab;
	}

	/// <summary>A ScrollRect over a content with InfiniteScroll and its setup script; the item template holds the button script and its selector.</summary>
	static GameObject DetailList(string name, Type view, Type button, string selectorTag)
	{
		GameObject prefab = global::Build.Prefab(name, typeof(ScrollRect));
		// The next line takes item's parent to be the object holding InfiniteScroll; if it is not,
		// GetComponent returns null and setting direction throws.
		GameObject item = ScrollList(prefab.transform, "content", view, "item", typeof(Image), typeof(Button), button);
		// Setting tag through the Image sets the tag of the selector's GameObject.
		global::Build.Image(item.transform, "selector").tag = selectorTag;
		item.transform.parent.GetComponent<InfiniteScroll>().direction = InfiniteScroll.Direction.Horizontal;
		return prefab;
	}

	/// <summary>The items (AlbumItemsSet): 12 a page, owned ones with their icon; one opens the item's detail.</summary>
	static GameObject ItemsSet()
	{
		// This prefab shares the name itemSet with the adventure result's item entry; they are
		// separate objects reached through different fields.
		GameObject prefab = global::Build.Prefab("itemSet", typeof(AlbumItemsSet));
		AlbumItemsSet set = prefab.GetComponent<AlbumItemsSet>();
		global::Build.Ui(prefab.transform, "itemBtnBase");
		set.albItemButon = PageButton<AlbumButtonItem>("btnItem", b => b.SelectThisButton);
		set.btnPrev = global::Build.Button(prefab.transform, "itemPrev", set.SelectPrevButton).gameObject;
		set.btnNext = global::Build.Button(prefab.transform, "itemNext", set.SelectNextButton).gameObject;
		// Resources.Load returns null for a missing sprite rather than throwing, so a wrong path
		// shows up only when the sprite is used.
		set.cardBackSprite = Resources.Load<Sprite>("Album/card_back");
		set.lblComp = global::Build.Text(prefab.transform, "lblComp");
		return prefab;
	}

	/// <summary>The NPCs (AlbumNpcsSet): five a page; one opens AlbumNpcDetail with its NPCCharaData row and its Npc/ prefab.</summary>
	static GameObject NpcsSet()
	{
		GameObject prefab = global::Build.Prefab("npcsSet", typeof(AlbumNpcsSet));
		AlbumNpcsSet set = prefab.GetComponent<AlbumNpcsSet>();
		global::Build.Ui(prefab.transform, "npcBtnBase");
		// The NPC template's click calls OnClickThis, unlike the SelectThisButton of the stage and
		// item templates.
		set.npcButon = PageButton<AlbumButtonNPC>("btnNpc", b => b.OnClickThis);
		set.btnPrev = global::Build.Button(prefab.transform, "npcPrev", set.SelectPrevButton).gameObject;
		set.btnNext = global::Build.Button(prefab.transform, "npcNext", set.SelectNextButton).gameObject;
		set.lblPages = global::Build.Text(prefab.transform, "lblPages");

		GameObject window = global::Build.Prefab("AlbumNpcDetail", typeof(AlbumNpcDetail));
		AlbumNpcDetail detail = window.GetComponent<AlbumNpcDetail>();
		// Read from Data/NPCCharaData.json beside the program into a new asset.
		detail.charaData = global::Build.Data<NPCCharaData>();
		detail.charaBaseTrans = global::Build.Ui(window.transform, "charaBase").transform;
		detail.charaName = global::Build.Text(window.transform, "charaName");
		detail.charaBirth = global::Build.Text(window.transform, "charaBirth");
		detail.charaJob = global::Build.Text(window.transform, "charaJob");
		detail.charaDesc = global::Build.Text(window.transform, "charaDesc");
		global::Build.Button(window.transform, "npcClose", detail.OnClickClose);
		set.npcDetailWindow = window;
		return prefab;
	}

	/// <summary>The history (AlbumHistorySet): the chosen girl's name, stages and ending (which replays), her status, the list of the girls.</summary>
	static GameObject HistorySet(GameObject replay)
	{
		GameObject prefab = global::Build.Prefab("historySet", typeof(AlbumHistorySet));
		AlbumHistorySet set = prefab.GetComponent<AlbumHistorySet>();
		set.activeDaughterName = global::Build.Text(prefab.transform, "activeDaughterName");
		set.activeDaughterStages = new Image[4];
		// Four stage Images named stage0 to stage3, in array order.
		for (int i = 0; i < 4; i++) set.activeDaughterStages[i] = global::Build.Image(prefab.transform, "stage" + i);
		// Unlike PageButton's templates, this is a child of the page rather than a separate
		// prefab, and its click goes to its own EndingButton.SelectEndingButton.
		GameObject ending = global::Build.Ui(prefab.transform, "historyEnding", typeof(Image), typeof(Button), typeof(EndingButton));
		UnityEventTools.AddPersistentListener(ending.GetComponent<Button>().onClick, ending.GetComponent<EndingButton>().SelectEndingButton);
		set.activeDaughterEnding = ending.GetComponent<Image>();
		global::Build.Button(prefab.transform, "btnStatus", set.OnClickStatusWindow);
		set.endingReviewPref = replay;

		GameObject window = global::Build.Prefab("HistoryStatusWindow", typeof(HistoryStatusWindow));
		HistoryStatusWindow status = window.GetComponent<HistoryStatusWindow>();
		Transform w = window.transform;
		status.charaImage = global::Build.Image(w, "charaImage");
		status.txtName = global::Build.Text(w, "txtName");
		status.txtAge = global::Build.Text(w, "txtAge");
		status.txtHeight = global::Build.Text(w, "txtHeight");
		status.txtWeight = global::Build.Text(w, "txtWeight");
		status.txtBust = global::Build.Text(w, "txtBust");
		status.txtWaist = global::Build.Text(w, "txtWaist");
		status.txtHip = global::Build.Text(w, "txtHip");
		status.txtStr = global::Build.Text(w, "txtStr");
		status.txtInt = global::Build.Text(w, "txtInt");
		status.txtDex = global::Build.Text(w, "txtDex");
		status.txtApl = global::Build.Text(w, "txtApl");
		status.txtMrl = global::Build.Text(w, "txtMrl");
		status.txtFame = global::Build.Text(w, "txtFame");
		global::Build.Button(w, "statusClose", status.CloseStatusWindw);
		set.statusWindowPref = window;

		// 娘リスト (InfiniteScroll)
		GameObject list = global::Build.Ui(prefab.transform, "historyList", typeof(ScrollRect));
		GameObject content = global::Build.Ui(list.transform, "content", typeof(InfiniteScroll), typeof(HistoryScrollView));
		GameObject item = global::Build.Ui(content.transform, "item", typeof(Image), typeof(Button), typeof(HistoryButton));
		HistoryButton button = item.GetComponent<HistoryButton>();
		button.itemImg = item.GetComponent<Image>();
		button.nameTxt = global::Build.Text(item.transform, "nameTxt");
		button.selector = global::Build.Image(item.transform, "selector");
		// The tag is set on the selector's GameObject, as in DetailList.
		button.selector.tag = "AlbumHistorySelector";
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, button.TapHistoryButton);
		InfiniteScroll scroll = content.GetComponent<InfiniteScroll>();
		// InfiniteScroll's itemBase is the item template's RectTransform, and the list scrolls
		// horizontally like the detail lists.
		scroll.itemBase = item.GetComponent<RectTransform>();
		scroll.direction = InfiniteScroll.Direction.Horizontal;
		return prefab;
	}

	/// <summary>The endings (AlbumEndingSet): six a page, unlocked ones enabled; one replays its ending.</summary>
	static GameObject EndingSet(GameObject replay)
	{
		GameObject prefab = global::Build.Prefab("endingSet", typeof(AlbumEndingSet));
		AlbumEndingSet set = prefab.GetComponent<AlbumEndingSet>();
		global::Build.Ui(prefab.transform, "endingBtnBase");
		set.albEndingButon = PageButton<AlbumButtonEnding>("btnEnding", b => b.OnClickThisButton);
		set.btnPrev = global::Build.Button(prefab.transform, "endingPrev", set.SelectPrevButton).gameObject;
		set.btnNext = global::Build.Button(prefab.transform, "endingNext", set.SelectNextButton).gameObject;
		set.endingBackSprite = Resources.Load<Sprite>("Album/ending_back");
		set.lblComp = global::Build.Text(prefab.transform, "lblComp");
		set.endingDetailWindow = replay;
		return prefab;
	}

	/// <summary>An ending replayed from the album (EndingManagerForAlbum, "EndingWindow"): picture, title, the typed lines, "fin.", black, close.</summary>
	static GameObject EndingReplay()
	{
		GameObject prefab = global::Build.Prefab("EndingReplay", typeof(EndingManagerForAlbum));
		EndingManagerForAlbum replay = prefab.GetComponent<EndingManagerForAlbum>();
		// Reads Data/EndingData.json into a new asset for this replay.
		replay.endingData = global::Build.Data<EndingData>();
		replay.ending = global::Build.Ui(prefab.transform, "ending");
		replay.endingBg = global::Build.Image(replay.ending.transform, "endingBg");
		replay.bgFilter = global::Build.Ui(replay.ending.transform, "bgFilter");
		replay.endingTitle = global::Build.Text(replay.ending.transform, "endingTitle");
		// The message box is itself a button: clicking it calls the typewriter's PushMsgBox.
		replay.messageBox = global::Build.Ui(replay.ending.transform, "messageBox", typeof(Image), typeof(Button), typeof(EndingTypeWriterForAlbum));
		EndingTypeWriterForAlbum writer = replay.messageBox.GetComponent<EndingTypeWriterForAlbum>();
		writer.text = global::Build.Text(replay.messageBox.transform, "message");
		writer.stringTime = 0.05f;
		// endText is created inactive and linked to no field.
		global::Build.Text(replay.messageBox.transform, "endText").gameObject.SetActive(false);
		UnityEventTools.AddPersistentListener(replay.messageBox.GetComponent<Button>().onClick, writer.PushMsgBox);
		// ending, black and btnClose all start inactive; nothing in this builder switches them on.
		replay.ending.SetActive(false);
		replay.black = global::Build.Image(prefab.transform, "black").gameObject;
		replay.black.SetActive(false);
		replay.btnClose = global::Build.Button(prefab.transform, "btnClose", replay.OnClickClose).gameObject;
		replay.btnClose.SetActive(false);
		return prefab;
	}
}
