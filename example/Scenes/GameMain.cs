/*
 * Builds the "GameMain" scene: the canvas and its layers, the camera, the GameManager object with
 * its controllers, and the prefabs they create. Build runs in a fixed order. It makes the canvas
 * and camera, then the layer objects, then GameManager with its components and prefabs. After
 * that, Ui fills Set_UI and attaches the other window prefabs, the girl prefabs for steps 0 to 15
 * and the NPC prefabs are registered, and DebugTools runs last. The canvas layers are created in
 * drawing order, because later siblings draw over earlier ones.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>"GameMain": the main screen (GameManager, the header and menu of UIManager, news, background, the girl) and the prefabs it instantiates.</summary>
public static partial class GameMainBuilder
{
	/// <summary>
	/// This is the only public entry point; every other method is a private helper called from it,
	/// directly or through another helper.
	/// </summary>
	public static void Build()
	{
		GameObject canvas = global::Build.Ui(null, "Canvas");
		Transform root = canvas.transform;
		// Screen Space - Camera: the canvas scaled to world units, PixelsPerUnit pixels a unit, in front of the main camera
		GameObject mainCamera = new GameObject("Main Camera", typeof(Camera));
		mainCamera.tag = "MainCamera";
		// With the canvas scaled by 1 / PixelsPerUnit, one canvas unit matches one screen pixel.
		// For example, with a screen height of 1920 and 100 pixels a unit, orthographicSize is 9.6
		// and the view is 19.2 units tall, which is 1920 canvas units.
		mainCamera.GetComponent<Camera>().orthographicSize = Screen.height / (2f * PixelsPerUnit);
		// Moves the camera back along z, the usual position for a 2D camera looking toward +z.
		mainCamera.transform.position = new Vector3(0, 0, -10);
		root.localScale = Vector3.one / PixelsPerUnit;

		// The three background images are created in the order bgBack, bgLight, bg, so bg draws on
		// top.
		GameObject background = global::Build.Ui(root, "background");
		Image bgBack = global::Build.Image(background.transform, "bgBack");
		Image bgLight = global::Build.Image(background.transform, "bgLight");
		Image bg = global::Build.Image(background.transform, "bg");
		// The sibling order sets the layers from back to front: background, character, effects,
		// Set_UI, windows, front windows, popups, with gameFirstFilter covering everything.
		global::Build.Ui(root, "CharactorSet");
		global::Build.Ui(root, "EffectPlace");
		GameObject setUi = global::Build.Ui(root, "Set_UI", typeof(UIManager));
		Transform windowPlace = global::Build.Ui(root, Constant.MAIN_PARENT_WINDOW).transform;
		global::Build.Ui(root, "ui_front_window_place");
		global::Build.Ui(root, Constant.MAIN_PARENT_POPUP);
		Image firstFilter = global::Build.Image(root, "gameFirstFilter");

		KeptObjects.Ads(new GameObject("AdManager"));

		GameObject go = new GameObject("GameManager");
		go.tag = "GameManager";
		// The controllers share the GameObject tagged GameManager, so anything that finds the
		// GameManager object by tag can also reach these components.
		GameManager game = go.AddComponent<GameManager>();
		go.AddComponent<DownloadFileController>();
		go.AddComponent<AchieveManager>().achieveSetPref = AchieveSetPrefab();
		// The event data is assigned first; Events then gets the same controller, fetched back
		// with GetComponent, to finish setting it up.
		go.AddComponent<EventController>().eventData = global::Build.Data<EventData>();
		Events(go.GetComponent<EventController>());
		go.AddComponent<KakinItemController>();
		game.gameDataTest = KeptObjects.GameData(global::Build.Prefab("GameData"));
		game.mainBackGound = bg;
		game.bgBack = bgBack;
		game.bgLight = bgLight;
		game.gameFirstFilter = firstFilter.gameObject;
		// Tutorial, ending, ending notice, toast and exit window are held as prefabs on
		// GameManager, not placed in the scene.
		game.tutorialSet = Tutorial();
		game.endingSet = EndingSelect();
		game.endingBeforeMonth = BeforeEnding();
		game.toast = Toast();
		game.exitWindow = ExitWindowPrefab();

		// Set_UI is filled only after GameManager exists, with window prefabs placed under
		// Constant.MAIN_PARENT_WINDOW.
		Ui(setUi, windowPlace);
		// The loop is inclusive, so 16 girl prefabs are registered, under CHARA_PREFAB + "chara0"
		// to "chara15".
		for (int step = 0; step <= 15; step++) Resources.Register(Constant.CHARA_PREFAB + "chara" + step, Chara(step));
		Npcs();
		DebugTools(root, game);
	}

	/// <summary>The NPCs of the events and the album ("Npc/npc0" … "npc9", tag "Npc"): a face with its eight expressions.</summary>
	static void Npcs()
	{
		// Ten NPCs with eight faces each, loaded from names such as Npc/face/npc3_5 for NPC 3,
		// face 5.
		for (int i = 0; i < 10; i++)
		{
			GameObject prefab = global::Build.Prefab("npc" + i, typeof(NPCManager));
			prefab.tag = "Npc";
			NPCManager npc = prefab.GetComponent<NPCManager>();
			npc.face = global::Build.Image(prefab.transform, "face");
			npc.faceSprites = new Sprite[8];
			for (int f = 0; f < 8; f++) npc.faceSprites[f] = Resources.Load<Sprite>("Npc/face/npc" + i + "_" + f);
			Resources.Register(Constant.ALBUM_NPC_DIR + "npc" + i, prefab);
		}
	}

	/// <summary>Set_UI (tag "UI"): the header (year/month, name, crystal, money, heart, renown), the menu buttons and the adventure timer.</summary>
	static void Ui(GameObject setUi, Transform windowPlace)
	{
		// Set_UI is tagged "UI", which lets other code find UIManager by tag.
		setUi.tag = "UI";
		UIManager ui = setUi.GetComponent<UIManager>();
		ui.windowPlaceTransform = windowPlace;

		GameObject top = global::Build.Ui(setUi.transform, "TOPUI");
		ui.topStatSet = top;
		ui.ymd = global::Build.Text(top.transform, "ymd");
		ui.girlsName = global::Build.Text(top.transform, "girlsName");
		ui.crystal = global::Build.Text(top.transform, "crystal");
		ui.money = global::Build.Text(top.transform, "money");
		ui.favorite = global::Build.Text(top.transform, "favorite");
		ui.renown = global::Build.Text(top.transform, "renown");
		ui.statusButton = global::Build.Button(top.transform, "StatusButton", ui.Click_Status).gameObject;
		global::Build.Button(top.transform, "btnAchieve", ui.OnClickAchieveIcon);

		// The share button is built with Build.Ui plus its components instead of Build.Button, so
		// its click listener is added explicitly below.
		GameObject share = global::Build.Ui(top.transform, "btnShare", typeof(Image), typeof(Button), typeof(TwitterButton));
		TwitterButton twitter = share.GetComponent<TwitterButton>();
		twitter.shareCrystalImgObj = global::Build.Image(share.transform, "shareCrystal").gameObject;
		UnityEventTools.AddPersistentListener(share.GetComponent<Button>().onClick, twitter.Click_Share);

		GameObject info = global::Build.Ui(top.transform, "btnInfo", typeof(Image), typeof(Button), typeof(InfoBoardManager));
		// The news button carries the "InfoBoard" tag along with its InfoBoardManager.
		info.tag = "InfoBoard";
		InfoBoardManager infoBoard = info.GetComponent<InfoBoardManager>();
		infoBoard.patch = global::Build.Image(info.transform, "patch").gameObject;
		infoBoard.infoBoardPref = InfoBoardWindow();
		UnityEventTools.AddPersistentListener(info.GetComponent<Button>().onClick, infoBoard.OnClickInfoButton);

		ui.bottomStatSet = global::Build.Ui(setUi.transform, "bottomStatSet");

		// メニュー: UIManager.MAIN_BUTTON の順 (HOME, SCHEDULE, ADVENTURE, BAG, ALBUM, SHOP, CRYSTAL, OPTION)
		GameObject bottom = global::Build.Ui(setUi.transform, "BOTTOMUI");
		ui.underPanel = bottom;
		// Array positions follow the MAIN_BUTTON order, not the numbers of the handlers. For
		// example, position 3 (BAG) calls Click_Menu6.
		Button[] menu = {
			global::Build.Button(bottom.transform, "HomeButton", ui.Click_Top),
			global::Build.Button(bottom.transform, "ScheduleButton", ui.Click_Menu1),
			global::Build.Button(bottom.transform, "AdventureButton", ui.Click_Menu2),
			global::Build.Button(bottom.transform, "BagButton", ui.Click_Menu6),
			global::Build.Button(bottom.transform, "AlbumButton", ui.Click_Menu4),
			global::Build.Button(bottom.transform, "ShopButton", ui.Click_Menu7),
			global::Build.Button(bottom.transform, "CrystalButton", ui.Click_Menu8),
			global::Build.Button(bottom.transform, "OptionButton", ui.Click_Menu5),
		};
		ui.btnAnimators = new Animator[menu.Length];
		// One Animator is added per menu button, so btnAnimators shares the menu's indexes.
		for (int i = 0; i < menu.Length; i++) ui.btnAnimators[i] = menu[i].gameObject.AddComponent<Animator>();
		// The adventure button is taken by casting the enum to an index, which depends on the
		// array order matching MAIN_BUTTON.
		ui.btnAdventure = menu[(int)UIManager.MAIN_BUTTON.ADVENTURE].gameObject;
		ui.btnAdvNormal = Resources.Load<Sprite>("UI/main/btn_adventure");
		ui.btnAdvCharge = Resources.Load<Sprite>("UI/main/btn_adventure_charge");
		// The adventure timer text is a child of the adventure button.
		ui.btnAdvTime = global::Build.Text(ui.btnAdventure.transform, "advTime");

		ui.reviewBtnSet = global::Build.Ui(setUi.transform, "reviewBtnSet");
		global::Build.Button(ui.reviewBtnSet.transform, "btnReview", ui.OnClickReview);

		Image transition = global::Build.Image(setUi.transform, "transitionFilter");
		// The transition filter starts with its image disabled.
		transition.enabled = false;
		ui.transitionFilter = transition.gameObject;

		ui.AdventureSet = AdventureSet();
		// Index 0 is the heart-up effect and index 1 the heart-down effect.
		ui.hartEffect = new GameObject[] { global::Build.Prefab("HartUp"), global::Build.Prefab("HartDown") };
		ui.ItemSet = ItemSet();
		ui.ShopSet = ShopSet();
		ui.CrystalShopSet = CrystalShopSet();
		ui.ScheduleSet = ScheduleSet();
		ui.statusSet = StatusWindowPrefab();
		ui.OptionSet = OptionWindowPrefab();
		ui.AchieveWindowPref = AchieveWindowPrefab();
		ui.ReviewWindowPref = ReviewWindowPrefab();
		ui.AlbumSet = AlbumSet();
	}

	/// <summary>The news window InfoBoardManager opens: the news lines, or the advert with its two answers.</summary>
	static GameObject InfoBoardWindow()
	{
		GameObject prefab = global::Build.Prefab("InfoBoard", typeof(InfoBoard));
		InfoBoard board = prefab.GetComponent<InfoBoard>();
		board.messageText = global::Build.Text(prefab.transform, "infoText");
		global::Build.Button(prefab.transform, "infoClose", board.CloseWindow);
		board.koukokuSet = global::Build.Ui(prefab.transform, "koukokuSet");
		board.koukokuMsgText = global::Build.Text(board.koukokuSet.transform, "koukokuText");
		global::Build.Button(board.koukokuSet.transform, "koukokuYes", board.SelectYes);
		global::Build.Button(board.koukokuSet.transform, "koukokuNo", board.SelectNo);
		// The advert part starts hidden, so the window first shows only the news text and its
		// close button.
		board.koukokuSet.SetActive(false);
		return prefab;
	}

	/// <summary>The girl of a step (tag "ActiveChara"): body and face, the places to tap, her speech bubble.</summary>
	static GameObject Chara(int step)
	{
		GameObject prefab = global::Build.Prefab("chara" + step, typeof(CharactorTap));
		prefab.tag = "ActiveChara";
		CharactorTap chara = prefab.GetComponent<CharactorTap>();
		// Each prefab records its own step number, 0 to 15.
		chara.charaNo = step;
		chara.tapData = global::Build.Data<CharaTapData>();
		chara.faceData = global::Build.Data<CharaFaceData>();
		chara.charactorBaseBody = global::Build.Image(prefab.transform, "CharactorBody");
		chara.charactorBaseFace = global::Build.Image(prefab.transform, "CharactorFace");
		// Three tap areas (head, bust, other), each calling its own handler.
		chara.anyButton = new Button[] {
			global::Build.Button(prefab.transform, "tapHead", chara.TapHead),
			global::Build.Button(prefab.transform, "tapBust", chara.TapBust),
			global::Build.Button(prefab.transform, "tapOther", chara.TapOther),
		};

		// The speech bubble is its own tagged prefab kept by the girl rather than a child of her.
		GameObject message = global::Build.Prefab("MessageSet");
		message.tag = "MessageSet";
		global::Build.Image(message.transform, "msgBg");
		global::Build.Text(message.transform, "msgText");
		chara.charaMessagePref = message;
		return prefab;
	}

	/// <summary>The tutorial (tag "Tutorial"): the skip question, the message box, the explanation pages and the buttons it makes the player press.</summary>
	static GameObject Tutorial()
	{
		GameObject prefab = global::Build.Prefab("TutorialSet", typeof(TutorialManager));
		prefab.tag = "Tutorial";
		TutorialManager tutorial = prefab.GetComponent<TutorialManager>();
		tutorial.tutorialMessageData = global::Build.Data<TutorialMessageData>();
		Transform t = prefab.transform;

		tutorial.messageBox = global::Build.Ui(t, "messageBox", typeof(Image), typeof(Typewriter));
		Typewriter typewriter = tutorial.messageBox.GetComponent<Typewriter>();
		typewriter.text = global::Build.Text(tutorial.messageBox.transform, "messageText");
		typewriter.charName = global::Build.Text(tutorial.messageBox.transform, "charName");
		typewriter.msgArrow = global::Build.Image(tutorial.messageBox.transform, "msgArrow").gameObject;
		// The typewriter's stringTime is set to 0.05.
		typewriter.stringTime = 0.05f;
		tutorial.messageBox.SetActive(false);

		// 画面をタップして文章を送る (スキップしないと決めたら有効になる)
		Button filter = global::Build.Button(t, "filter", typewriter.PushMsgBox);
		// The filter starts disabled.
		filter.enabled = false;
		// As the first sibling, the filter draws beneath the tutorial's other children, so it does
		// not cover their buttons.
		filter.transform.SetAsFirstSibling();
		tutorial.filter = filter.gameObject;

		// The skip question starts hidden.
		tutorial.tutoSkipWindow = global::Build.Ui(t, "tutoSkipWindow");
		global::Build.Text(tutorial.tutoSkipWindow.transform, "skipText", "チュートリアルをスキップしますか？");
		global::Build.Button(tutorial.tutoSkipWindow.transform, "SkipYes", tutorial.SelectOk);
		global::Build.Button(tutorial.tutoSkipWindow.transform, "SkipNo", tutorial.SelectNo);
		tutorial.tutoSkipWindow.SetActive(false);

		tutorial.btnSet = global::Build.Ui(t, "btnSet");
		Transform buttons = tutorial.btnSet.transform;
		tutorial.tutoScheduleBtn = global::Build.Button(buttons, "tutoScheduleBtn", tutorial.ScheduleBtnProc).gameObject;
		tutorial.tutoAdventureBtn = global::Build.Button(buttons, "tutoAdventureBtn", tutorial.AdventureBtnProc).gameObject;
		tutorial.advBtn = global::Build.Ui(buttons, "advBtn");
		tutorial.advBtnStage0 = global::Build.Button(tutorial.advBtn.transform, "advBtnStage0", tutorial.PlantBtnProc).gameObject;
		tutorial.advBtnStage0Txt = global::Build.Text(tutorial.advBtnStage0.transform, "advBtnStage0Txt", "近くの森");
		tutorial.advBtnStage0Star = global::Build.Image(tutorial.advBtnStage0.transform, "advBtnStage0Star");
		// The stage button group, the confirm buttons and the whole button set all start hidden.
		tutorial.advBtn.SetActive(false);
		tutorial.advConfirmBtnSet = global::Build.Ui(t, "advConfirmBtnSet");
		global::Build.Button(tutorial.advConfirmBtnSet.transform, "advConfirmYes", tutorial.AdvConfirmBtnYes);
		global::Build.Button(tutorial.advConfirmBtnSet.transform, "advConfirmNo", tutorial.AdvConfirmBtnNo);
		tutorial.advConfirmBtnSet.SetActive(false);
		tutorial.btnSet.SetActive(false);

		tutorial.scheduleProc = global::Build.Ui(t, "scheduleProc");
		tutorial.scheduleProc.SetActive(false);

		// Each call passes the page count and gets back, through the out parameter, the picture
		// Image stored in the matching ...Img field.
		tutorial.mainDisp = Discription(tutorial, "mainDisp", 4, out tutorial.mainDispImg);
		tutorial.scheduleDisp = Discription(tutorial, "scheduleDisp", 2, out tutorial.scheduleDispImg);
		tutorial.scheduleResultDisp = Discription(tutorial, "scheduleResultDisp", 1, out tutorial.scheduleResultDispImg);
		tutorial.adventureInitDisp = Discription(tutorial, "adventureInitDisp", 1, out tutorial.adventureInitDispImg);
		tutorial.adventureDisp = Discription(tutorial, "adventureDisp", 2, out tutorial.adventureDispImg);
		tutorial.adventureResultDisp = Discription(tutorial, "adventureResultDisp", 1, out tutorial.adventureResultDispImg);
		tutorial.tutorialEndDisp = Discription(tutorial, "tutorialEndDisp", 2, out tutorial.tutorialEndDispImg);

		// The end screen is a separate prefab whose close button calls TutorialEndManager.Close.
		GameObject end = global::Build.Prefab("TutorialEndSet", typeof(TutorialEndManager));
		global::Build.Button(end.transform, "closeBtn", end.GetComponent<TutorialEndManager>().Close);
		tutorial.tutorialEndSet = end;
		return prefab;
	}

	/// <summary>A page set of the tutorial's pictures (downloaded tuto_*.png): prev, next, and close on the last page.</summary>
	static GameObject Discription(TutorialManager tutorial, string name, int pages, out Image picture)
	{
		// Page sets are children of the TutorialSet root.
		GameObject disp = global::Build.Ui(tutorial.transform, name);
		picture = global::Build.Image(disp.transform, "discription");
		// The buttons are created with no callback, then given listeners that pass this page set,
		// so one handler serves every set.
		UnityEventTools.AddObjectPersistentListener<GameObject>(global::Build.Button(disp.transform, "prev", null).onClick, tutorial.PrevDiscription, disp);
		UnityEventTools.AddObjectPersistentListener<GameObject>(global::Build.Button(disp.transform, "next", null).onClick, tutorial.NextDiscription, disp);
		Button close = global::Build.Button(disp.transform, "closeBtn", null);
		// Only the last page set's close button ends the tutorial; every other set's close button
		// closes just that set.
		if (name == "tutorialEndDisp") UnityEventTools.AddPersistentListener(close.onClick, tutorial.TutorialEnd);
		else UnityEventTools.AddObjectPersistentListener<GameObject>(close.onClick, tutorial.CloseDiscription, disp);
		// The page count is used only here, to set the first view. For example, mainDisp with 4
		// pages shows next and hides prev and close, while scheduleResultDisp with 1 page shows
		// only close.
		disp.transform.Find("prev").gameObject.SetActive(false);
		disp.transform.Find("next").gameObject.SetActive(pages > 1);
		close.gameObject.SetActive(pages == 1);
		disp.SetActive(false);
		return disp;
	}

	/// <summary>EndingSelectManager, instantiated when the girl is 20 (not reached in the first month).</summary>
	static GameObject EndingSelect()
	{
		GameObject prefab = global::Build.Prefab("EndingSelectManager", typeof(EndingSelectManager));
		// Endings then fills the same EndingSelectManager.
		prefab.GetComponent<EndingSelectManager>().endingSelectPlace = global::Build.Ui(prefab.transform, "endingSelectPlace").transform;
		Endings(prefab.GetComponent<EndingSelectManager>());
		return prefab;
	}

	/// <summary>The notice a month before the end (BeforeEndingManager).</summary>
	static GameObject BeforeEnding()
	{
		GameObject prefab = global::Build.Prefab("EndingBeforeMonth", typeof(BeforeEndingManager));
		BeforeEndingManager before = prefab.GetComponent<BeforeEndingManager>();
		// The notice's background image and its text, which is fixed in the prefab.
		before.img = global::Build.Image(prefab.transform, "bg");
		before.text = global::Build.Text(prefab.transform, "endText", "旅立ちの日まで、あとひと月");
		return prefab;
	}

	/// <summary>GameManager.ShowToast's message.</summary>
	static GameObject Toast()
	{
		GameObject prefab = global::Build.Prefab("Toast", typeof(ToastMessage));
		ToastMessage toast = prefab.GetComponent<ToastMessage>();
		toast.toastBg = global::Build.Image(prefab.transform, "toastBg");
		toast.toastMessage = global::Build.Text(prefab.transform, "toastMessage");
		return prefab;
	}

	/// <summary>The quit question the back key opens.</summary>
	static GameObject ExitWindowPrefab()
	{
		GameObject prefab = global::Build.Prefab("ExitWindow", typeof(ExitWindow));
		ExitWindow exit = prefab.GetComponent<ExitWindow>();
		// The prefab's buttons call ExitWindow.SelectOk and SelectNo.
		global::Build.Text(prefab.transform, "exitText", "ゲームを終了しますか？");
		global::Build.Button(prefab.transform, "ExitYes", exit.SelectOk);
		global::Build.Button(prefab.transform, "ExitNo", exit.SelectNo);
		return prefab;
	}
}
