/*
 * Builds the prefabs of the month-end events and gives them to EventController and
 * EndingSelectManager. Events builds the event window, which in turn owns the choices, the screen
 * effect, the birthday present list and the tournament, plus the main story; eventData travels
 * from EventController into the tournament script. Endings separately builds the ending window,
 * the question popup and the ending list, and links the list items to that popup. DebugTools reads
 * eventSet and mainstorypref from EventController, so it needs Events to have run first. Message
 * boxes pair a tap listener with a long-press handler on the same button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>The month-end events (the event window with its choices, the birthday and the tournament), the main story and the endings.</summary>
public static partial class GameMainBuilder
{
	/// <summary>EventController's event window and main story, and the prefabs the event rows load.</summary>
	static void Events(EventController events)
	{
		// eventData is passed in so YearEventSet can hand it to the tournament script;
		// events.eventSet is set here before any debug tool reads it.
		events.eventSet = EventSet(events.eventData);
		events.mainstorypref = MainStory();
		// Registers a single-Image cake prefab with Resources under "Event/Prefabs/cake", the path
		// the event rows load it by.
		Resources.Register("Event/Prefabs/cake", global::Build.Prefab("cake", typeof(Image)));
	}

	/// <summary>The event window (tag "Event"): background, the girl's places, the typed message, and what the row leads to.</summary>
	static GameObject EventSet(EventData data)
	{
		GameObject prefab = global::Build.Prefab("EventSet", typeof(EventManager));
		// The window is tagged "Event"; the tournament window gets its own "YearEvent" tag.
		prefab.tag = "Event";
		EventManager manager = prefab.GetComponent<EventManager>();
		Transform t = prefab.transform;
		manager.eventBg = global::Build.Image(t, "eventBg");
		// EventPrefab is created by name only, and no field keeps it.
		global::Build.Ui(t, "EventPrefab");
		manager.eventCharaPlaceLeft = global::Build.Ui(t, "charaPlaceLeft");
		manager.eventCharaPlaceCenter = global::Build.Ui(t, "charaPlaceCenter");
		manager.bgFadeObj = global::Build.Image(t, "bgFade");
		manager.fadeFilter = global::Build.Image(t, "fadeFilter");

		// The typewriter script sits on the message box itself, and its text, name, place and
		// arrow are all children of the box.
		manager.messageBox = global::Build.Ui(t, "messageBox", typeof(EventTypewriter));
		EventTypewriter typewriter = manager.messageBox.GetComponent<EventTypewriter>();
		Transform box = manager.messageBox.transform;
		typewriter.text = global::Build.Text(box, "messageText");
		typewriter.npcName = global::Build.Text(box, "npcName");
		typewriter.npcPlace = global::Build.Ui(box, "npcPlace").transform;
		typewriter.msgArrow = global::Build.Image(box, "msgArrow").gameObject;
		typewriter.stringTime = 0.05f;
		// The message button's tap calls PushMsgBox, and LongPress adds BtnDown to the same
		// object, so one button handles both tapping and holding.
		global::Build.LongPress(global::Build.Button(box, "messageBtn", typewriter.PushMsgBox).gameObject, typewriter.BtnDown);

		GameObject choices = global::Build.Prefab("EventChoices", typeof(EventChoices));
		EventChoices choice = choices.GetComponent<EventChoices>();
		GameObject[] buttons = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// The index passed to Choices_Click starts at 0 while the names start at 1, so
			// "choices_1" sends 0 and "choices_5" sends 4.
			buttons[i] = global::Build.Button(choices.transform, "choices_" + (i + 1), choice.Choices_Click, i).gameObject;
			// Each choice gets a label child named after it, for example "choices_3_txt" under
			// "choices_3"; no field keeps these labels.
			global::Build.Text(buttons[i].transform, "choices_" + (i + 1) + "_txt");
		}
		// The five fields follow the array order, so choices_1 to choices_5 are buttons 0 to 4.
		choice.choices_1 = buttons[0];
		choice.choices_2 = buttons[1];
		choice.choices_3 = buttons[2];
		choice.choices_4 = buttons[3];
		choice.choices_5 = buttons[4];
		manager.choicesSet = choices;

		// EventEffectManager draws on its single "effectImg" child.
		GameObject effect = global::Build.Prefab("EventEffect", typeof(EventEffectManager));
		effect.GetComponent<EventEffectManager>().img = global::Build.Image(effect.transform, "effectImg");
		manager.eventEffect = effect;
		// The birthday list and the tournament are built as separate prefabs that EventManager
		// only refers to.
		manager.birthSet = BirthSet();
		manager.yearEventSet = YearEventSet(data);
		return prefab;
	}

	/// <summary>The birthday's present list ("BirthEvent"): her presents, the gold buttons, and the question before giving.</summary>
	static GameObject BirthSet()
	{
		GameObject prefab = global::Build.Prefab("BirthSet", typeof(EventBirthManager));
		EventBirthManager birth = prefab.GetComponent<EventBirthManager>();
		GameObject scroll = global::Build.Ui(prefab.transform, "presentScroll", typeof(ScrollRect));
		// The list is built by hand instead of with ScrollList because its item template carries
		// no Image and has extra scripts.
		GameObject content = global::Build.Ui(scroll.transform, "presentContent", typeof(InfiniteScroll), typeof(PresentScrollView));
		GameObject item = global::Build.Ui(content.transform, "presentItem", typeof(PresentButton), typeof(ShopItemData), typeof(PresentProcess), typeof(Button));
		PresentButton present = item.GetComponent<PresentButton>();
		present.icon = global::Build.Image(item.transform, "icon");
		present.itemName = global::Build.Text(item.transform, "itemName");
		// PresentProcess on the same item, not PresentButton, handles the tap.
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, item.GetComponent<PresentProcess>().PresentItem);
		// The template becomes the list's itemBase, the same link ScrollList makes.
		content.GetComponent<InfiniteScroll>().itemBase = (RectTransform)item.transform;
		// Three gold buttons named after their amount: "gold500" passes 500 to PresentGold,
		// "gold1000" passes 1000 and "gold10000" passes 10000.
		foreach (int gold in new[] { 500, 1000, 10000 })
			global::Build.Button(prefab.transform, "gold" + gold, birth.PresentGold, gold);

		GameObject alert = global::Build.Prefab("PresentAlert", typeof(PresentAlert));
		PresentAlert presentAlert = alert.GetComponent<PresentAlert>();
		presentAlert.text = global::Build.Text(alert.transform, "Text");
		// Submit calls SelectItemOK and cancel calls SelectNO; the alert is kept on the birthday
		// script and is not made with Popup.
		global::Build.Button(alert.transform, "btnSubmit", presentAlert.SelectItemOK);
		global::Build.Button(alert.transform, "btnCancel", presentAlert.SelectNO);
		birth.presentAlert = alert;
		return prefab;
	}

	/// <summary>The tournament ("YearEventWindow", tag "YearEvent"): its message, the nine buttons to tap, the dancer or the fighters.</summary>
	static GameObject YearEventSet(EventData data)
	{
		GameObject prefab = global::Build.Prefab("YearEventSet", typeof(YearEventManager));
		// The "YearEvent" tag sets the tournament apart from the plain event window's "Event" tag.
		prefab.tag = "YearEvent";
		YearEventManager year = prefab.GetComponent<YearEventManager>();
		Transform t = prefab.transform;
		// The same EventData object that EventController holds.
		year.eventData = data;
		year.eventBg = global::Build.Image(t, "eventBg");

		year.messageBox = global::Build.Ui(t, "messageBox", typeof(YearEventTypewriter));
		YearEventTypewriter typewriter = year.messageBox.GetComponent<YearEventTypewriter>();
		typewriter.text = global::Build.Text(year.messageBox.transform, "messageText");
		typewriter.npcName = global::Build.Text(year.messageBox.transform, "npcName");
		typewriter.msgArrow = global::Build.Image(year.messageBox.transform, "msgArrow").gameObject;
		typewriter.stringTime = 0.05f;
		global::Build.LongPress(global::Build.Button(year.messageBox.transform, "messageBtn", typewriter.PushMsgBox).gameObject, typewriter.BtnDown);

		// 点灯していないボタンは灰色、押せない
		year.btnSet = global::Build.Ui(t, "btnSet");
		// Nine buttons, "btn0" to "btn8", each passing its own index 0 to 8 to ProcBtn and
		// carrying a YearEventFlashBtn.
		year.btns = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			Button b = global::Build.Button(year.btnSet.transform, "btn" + i, year.ProcBtn, i);
			b.gameObject.AddComponent<YearEventFlashBtn>();
			b.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
			b.enabled = false;
			year.btns[i] = b.gameObject;
		}
		// The whole button grid and the start button below begin hidden.
		year.btnSet.SetActive(false);
		year.btnResultPlace = global::Build.Ui(t, "btnResultPlace").transform;
		// btnResult is a prefab tagged "YearEventBtnResult" that YearEventManager keeps, with
		// btnResultPlace as a separate anchor.
		year.btnResult = global::Build.Prefab("btnResult", typeof(Image), typeof(YearEventBtnResult));
		year.btnResult.tag = "YearEventBtnResult";
		// Index 0 is the "success" sprite and index 1 is the "miss" sprite.
		year.btnResult.GetComponent<YearEventBtnResult>().resultImg = new Sprite[] { Resources.Load<Sprite>("Event/YearEvent/success"), Resources.Load<Sprite>("Event/YearEvent/miss") };
		year.startBtn = global::Build.Button(t, "startBtn", year.StartProc).gameObject;
		year.tapToStart = global::Build.Image(year.startBtn.transform, "tapToStart");
		year.startBtn.SetActive(false);

		// The player side is a child of the window, while the opponent is a separate prefab with
		// its own charaImg and an anchor at opponentPlace.
		year.battleChara = global::Build.Ui(t, "battleChara", typeof(EventAction));
		year.battleChara.GetComponent<EventAction>().charaImg = global::Build.Image(year.battleChara.transform, "charaImg");
		year.opponentPlace = global::Build.Ui(t, "opponentPlace").transform;
		year.opponent = global::Build.Prefab("opponent", typeof(EventOpponentAction));
		year.opponent.GetComponent<EventOpponentAction>().charaImg = global::Build.Image(year.opponent.transform, "charaImg");

		// 踊り子: 場所 (移動) > 親 (向き) > chara (Animator, 振りの終わりに AnimEnd)
		year.danceCharaPlace = global::Build.Ui(t, "danceCharaPlace", typeof(YearEventDanceMoveController));
		year.danceCharaParent = global::Build.Ui(year.danceCharaPlace.transform, "danceCharaParent", typeof(EventAction));
		EventAction dancer = year.danceCharaParent.GetComponent<EventAction>();
		dancer.charaImg = global::Build.Image(year.danceCharaParent.transform, "charaImg");
		GameObject chara = global::Build.Ui(year.danceCharaParent.transform, "chara", typeof(Animator), typeof(YearEventDanceAnimEnd));
		dancer.anim = chara.GetComponent<Animator>();
		// One clip per step name, nine moves plus "MISS"; each clip gets an event calling
		// "AnimEnd" at time 0.5.
		foreach (string step in new[] { "JUMP_LEFT", "JUMP_CENTER", "JUMP_RIGHT", "RATATE_LEFT", "RATATE_CENTER", "RATATE_RIGHT", "LEG_LEFT", "LEG_CENTER", "LEG_RIGHT", "MISS" })
		{
			AnimationClip clip = new AnimationClip();
			clip.name = step;
			clip.AddEvent(new AnimationEvent { functionName = "AnimEnd", time = 0.5f });
			dancer.anim.clips.Add(clip);
		}
		// The three objects are linked both ways: the move controller knows the parent and chara,
		// and the AnimEnd script on chara knows the move controller and the manager.
		YearEventDanceMoveController move = year.danceCharaPlace.GetComponent<YearEventDanceMoveController>();
		move.danceCharaParent = year.danceCharaParent;
		move.danceChara = chara;
		chara.GetComponent<YearEventDanceAnimEnd>().yearEventDanceMoveController = move;
		chara.GetComponent<YearEventDanceAnimEnd>().yearEventManager = year;

		// These three effects are bare prefabs with no script added.
		year.TestattackEffectPref = global::Build.Prefab("attackEffect");
		year.clearEffect = global::Build.Prefab("clearEffect");
		year.gameoverEffect = global::Build.Prefab("gameoverEffect");
		GameObject discription = global::Build.Prefab("YearEventDiscription", typeof(YearEventDiscription));
		discription.GetComponent<YearEventDiscription>().bg = global::Build.Image(discription.transform, "bg");
		// The close button calls Close on the description's own script.
		global::Build.Button(discription.transform, "discriptionClose", discription.GetComponent<YearEventDiscription>().Close);
		year.yearEventDiscription = discription;
		return prefab;
	}

	/// <summary>The main story of December at 13, 15 and 17: her story scrolling over its picture, and Skip.</summary>
	static GameObject MainStory()
	{
		GameObject prefab = global::Build.Prefab("MainStory", typeof(MainStoryController));
		MainStoryController story = prefab.GetComponent<MainStoryController>();
		story.mainStroryBg = global::Build.Image(prefab.transform, "mainStoryBg");
		GameObject[] texts = new GameObject[3];
		// Three chapter texts, story_1 to story_3, each numbered i + 1 and hidden until the story
		// shows it.
		for (int i = 0; i < 3; i++)
		{
			texts[i] = global::Build.Text(prefab.transform, "story_" + (i + 1), "[娘]の物語 第" + (i + 1) + "章").gameObject;
			texts[i].SetActive(false);
		}
		story.story_1 = texts[0];
		story.story_2 = texts[1];
		story.story_3 = texts[2];
		story.fadeOut = global::Build.Image(prefab.transform, "fadeOut");
		story.fadeOutObj = story.fadeOut.gameObject;
		// Skip is the only button on the story.
		global::Build.Button(prefab.transform, "skipBtn", story.Skip);
		return prefab;
	}

	/// <summary>EndingSelectManager's ending window and its list of the endings she may choose.</summary>
	static void Endings(EndingSelectManager select)
	{
		GameObject window = global::Build.Prefab("EndingWindow", typeof(EndingManager));
		EndingManager ending = window.GetComponent<EndingManager>();
		// The ending text comes from the EndingData that Build.Data supplies.
		ending.endingData = global::Build.Data<EndingData>();
		ending.ending = global::Build.Ui(window.transform, "ending");
		Transform t = ending.ending.transform;
		ending.endingBg = global::Build.Image(t, "endingBg");
		ending.bgFilter = global::Build.Ui(t, "bgFilter");
		ending.endingTitle = global::Build.Text(t, "endingTitle");
		// The message box is itself the button, so tapping anywhere on it calls PushMsgBox.
		ending.messageBox = global::Build.Ui(t, "messageBox", typeof(Image), typeof(Button), typeof(EndingTypeWriter));
		EndingTypeWriter typewriter = ending.messageBox.GetComponent<EndingTypeWriter>();
		typewriter.text = global::Build.Text(ending.messageBox.transform, "message");
		typewriter.stringTime = 0.05f;
		global::Build.Text(ending.messageBox.transform, "endText").gameObject.SetActive(false);
		UnityEventTools.AddPersistentListener(ending.messageBox.GetComponent<Button>().onClick, typewriter.PushMsgBox);
		// The ending content and the black cover both start hidden.
		ending.ending.SetActive(false);
		ending.black = global::Build.Image(window.transform, "black").gameObject;
		ending.black.SetActive(false);
		select.endingWindow = window;

		GameObject popup = global::Build.Prefab("EndingSelectPopup", typeof(EndingSelectPopup));
		EndingSelectPopup ask = popup.GetComponent<EndingSelectPopup>();
		// The popup holds the same window object that select.endingWindow holds.
		ask.endingWindow = window;
		ask.text = global::Build.Text(popup.transform, "popupText");
		global::Build.Button(popup.transform, "btnSubmit", ask.SubmitEnding);
		global::Build.Button(popup.transform, "btnCancel", ask.Cancel);

		GameObject parts = global::Build.Prefab("EndingSelectParts", typeof(ScrollRect));
		GameObject content = global::Build.Ui(parts.transform, "endingContent", typeof(InfiniteScroll), typeof(EndingSelectScrollView));
		GameObject item = global::Build.Ui(content.transform, "endingItem", typeof(Image), typeof(Button), typeof(EndingSelectButton));
		EndingSelectButton button = item.GetComponent<EndingSelectButton>();
		button.itemName = global::Build.Text(item.transform, "itemName");
		// Every row copied from this template points at the one popup, so any ending chosen opens
		// the same question.
		button.selectEnding = popup;
		UnityEventTools.AddPersistentListener(item.GetComponent<Button>().onClick, button.SelectEnding);
		content.GetComponent<InfiniteScroll>().itemBase = (RectTransform)item.transform;
		// EndingSelectManager receives only the window and the list; it reaches the popup through
		// the list items.
		select.endingSelectParts = parts;
	}
}
