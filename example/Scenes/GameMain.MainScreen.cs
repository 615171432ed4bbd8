/*
 * Builds the main screen's window prefabs and links each one's component fields and button
 * callbacks: the status window, the option window with its quit question, the achievement toast
 * and list, and the review question. Each method follows the same pattern. It creates a root with
 * Build.Prefab and the window's component, fills that component's fields with children made by
 * Build.Ui, Text, Image and Button, and returns the root for UIManager or AchieveManager to hold.
 * StatusSlider is also used by the schedule builder's ability bars, and RewardIcons is shared by
 * both achievement windows.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The main screen's own windows: status, options and the quit question, achievements (toast and list), the review question.</summary>
public static partial class GameMainBuilder
{
	/// <summary>UIManager.statusSet (StatusSet): the girl's name, body, renown, heart, abilities, fatigue, bag and necklace.</summary>
	static GameObject StatusWindowPrefab()
	{
		GameObject prefab = global::Build.Prefab("StatusSet", typeof(StatusSet));
		StatusSet status = prefab.GetComponent<StatusSet>();
		// Index 0 is the green bar and index 1 the red one, so anything that picks a sprite by
		// index depends on this order.
		status.sliderBarImgs = new Sprite[] { Resources.Load<Sprite>("UI/status/bar_green"), Resources.Load<Sprite>("UI/status/bar_red") };

		// The profile texts are children of middleSet, so showing or hiding middleSet switches all
		// of them together.
		status.middleSet = global::Build.Ui(prefab.transform, "middleSet");
		Transform m = status.middleSet.transform;
		status.girlName = global::Build.Text(m, "statusName");
		status.age = global::Build.Text(m, "statusAge");
		status.height = global::Build.Text(m, "statusHeight");
		status.weight = global::Build.Text(m, "statusWeight");
		status.bust = global::Build.Text(m, "statusBust");
		status.waist = global::Build.Text(m, "statusWaist");
		status.hip = global::Build.Text(m, "statusHip");

		// Every ability is a text followed by its StatusSlider, and all of them sit under
		// bottomSet with the bag and necklace fields.
		status.bottomSet = global::Build.Ui(prefab.transform, "bottomSet");
		Transform b = status.bottomSet.transform;
		status.itemCount = global::Build.Text(b, "itemCount");
		status.itemMaxCarry = global::Build.Text(b, "itemMaxCarry");
		status.renown = global::Build.Text(b, "statusRenown");
		status.renownSlider = StatusSlider(b, "renownSlider");
		status.favorite = global::Build.Text(b, "statusFavorite");
		status.favoriteSlider = StatusSlider(b, "favoriteSlider");
		status.strTxt = global::Build.Text(b, "strTxt");
		status.strSlider = StatusSlider(b, "strSlider");
		status.intTxt = global::Build.Text(b, "intTxt");
		status.intSlider = StatusSlider(b, "intSlider");
		status.dexTxt = global::Build.Text(b, "dexTxt");
		status.dexSlider = StatusSlider(b, "dexSlider");
		status.aplTxt = global::Build.Text(b, "aplTxt");
		status.aplSlider = StatusSlider(b, "aplSlider");
		status.mrlTxt = global::Build.Text(b, "mrlTxt");
		status.mrlSlider = StatusSlider(b, "mrlSlider");
		status.fatigue = global::Build.Text(b, "statusFatigue");
		status.fatigueSlider = StatusSlider(b, "fatigueSlider");
		status.attack = global::Build.Text(b, "attack");
		status.necklessImg = global::Build.Image(b, "necklessImg");
		status.necklessName = global::Build.Text(b, "necklessName");
		// These three buttons hang from the prefab root rather than bottomSet, so they stay
		// visible when bottomSet is hidden.
		global::Build.Button(prefab.transform, "statusClose", status.SelectClose);
		global::Build.Button(prefab.transform, "clothRoomBtn", status.CreateCustumRoom);
		global::Build.Button(prefab.transform, "reformBtn", status.CreateReform);
		// The clothing and reform windows are built as separate prefabs kept on the status
		// component, not as children of this window.
		status.clothSet = ClothRoomWindow();
		status.reformSet = ReformWindow();
		return prefab;
	}

	/// <summary>A status bar: the range is the largest the script sets (it sets the value first), the bar's "Fill Area/Fill" image.</summary>
	static Slider StatusSlider(Transform parent, string name)
	{
		Slider slider = global::Build.Ui(parent, name, typeof(Slider)).GetComponent<Slider>();
		// Only the maximum is set here; the slider's value is left for the status script to fill
		// in.
		slider.maxValue = Constant.MAX_STATUS_BAR;
		// Creates "Fill Area" and then "Fill" inside it, giving the child path Fill Area/Fill
		// under the slider.
		global::Build.Image(global::Build.Ui(slider.transform, "Fill Area").transform, "Fill");
		return slider;
	}

	/// <summary>UIManager.OptionSet (OptionWindow): BGM, SE and voice switches, help, Twitter, mail, and the quit question.</summary>
	static GameObject OptionWindowPrefab()
	{
		GameObject prefab = global::Build.Prefab("OptionWindow", typeof(OptionWindow));
		OptionWindow option = prefab.GetComponent<OptionWindow>();
		Transform t = prefab.transform;
		option.bgmText = global::Build.Text(global::Build.Button(t, "btnBgm", option.OnClickBgm).transform, "bgmText");
		option.seText = global::Build.Text(global::Build.Button(t, "btnSe", option.OnClickSe).transform, "seText");
		option.voiceText = global::Build.Text(global::Build.Button(t, "btnVoice", option.OnClickVoice).transform, "voiceText");
		global::Build.Button(t, "btnHelp", option.OnClickHelp);
		global::Build.Button(t, "btnTwitter", option.OnClickTwitter);
		global::Build.Button(t, "btnMail", option.OnClickMail);
		global::Build.Button(t, "btnGameEnd", option.OnClickGameEnd);

		// The quit question is its own prefab, stored in gameEndWindowPref instead of being added
		// under the option window.
		GameObject end = global::Build.Prefab("GameEndWindow", typeof(GameEndWindow));
		GameEndWindow window = end.GetComponent<GameEndWindow>();
		global::Build.Text(end.transform, "gameEndText", "ゲームを終了しますか？");
		global::Build.Button(end.transform, "GameEndYes", window.OnClickYes);
		global::Build.Button(end.transform, "GameEndNo", window.OnClickNo);
		option.gameEndWindowPref = end;
		return prefab;
	}

	/// <summary>The reward icons of achievements, in the order of AchieveManager.REWARD_TYPE (GOLD, CRYSTAL, BAG).</summary>
	static Sprite[] RewardIcons()
	{
		// Each call returns a new array, so AchieveSet and AchieveWindow each get their own array
		// with the same three sprites in the same order.
		return new Sprite[] { Resources.Load<Sprite>("UI/achieve/icon_gold"), Resources.Load<Sprite>("UI/achieve/icon_crystal"), Resources.Load<Sprite>("UI/achieve/icon_bag") };
	}

	/// <summary>AchieveManager.achieveSetPref (AchieveSet): the toast of achievements met, one item each in "toastPlace".</summary>
	static GameObject AchieveSetPrefab()
	{
		GameObject prefab = global::Build.Prefab("AchieveSet", typeof(AchieveSet));
		AchieveSet set = prefab.GetComponent<AchieveSet>();
		set.toastPlace = global::Build.Ui(prefab.transform, "toastPlace");
		set.rewardIconSprites = RewardIcons();
		// The item's icon, quantity and message children are not stored in any field; only their
		// names tell them apart.
		GameObject item = global::Build.Prefab("achieveItem");
		global::Build.Image(item.transform, "toastIcon");
		global::Build.Text(item.transform, "iconQuantity");
		global::Build.Text(item.transform, "achieveMsg");
		set.achieveItemPref = item;
		return prefab;
	}

	/// <summary>UIManager.AchieveWindowPref (AchieveWindow): a row per achievement with its trophies, next reward and progress.</summary>
	static GameObject AchieveWindowPrefab()
	{
		GameObject prefab = global::Build.Prefab("AchievementWindow", typeof(AchieveWindow));
		AchieveWindow window = prefab.GetComponent<AchieveWindow>();
		window.achieveListTransform = global::Build.Ui(prefab.transform, "achieveList").transform;
		global::Build.Button(prefab.transform, "achieveClose", window.OnClickClose);

		// The row's children are also left unassigned and are identified only by name, like the
		// toast item's.
		GameObject row = global::Build.Prefab("achieveListItem");
		global::Build.Text(row.transform, "txtAchieveName");
		global::Build.Ui(row.transform, "rankPlace");
		// The completion image starts inactive in every row.
		global::Build.Image(row.transform, "compImg").gameObject.SetActive(false);
		global::Build.Image(row.transform, "imgNextRewardIcon");
		global::Build.Text(row.transform, "txtNextQuantity");
		global::Build.Ui(row.transform, "sldExp", typeof(Slider));
		global::Build.Text(row.transform, "txtExp");
		window.achieveListItemPref = row;
		// A trophy is just an Image; rankTrophySprites swaps its sprite, with index 0 for off and
		// index 1 for on.
		window.trophyItemPref = global::Build.Prefab("trophy", typeof(Image));
		window.rankTrophySprites = new Sprite[] { Resources.Load<Sprite>("UI/achieve/trophy_off"), Resources.Load<Sprite>("UI/achieve/trophy_on") };
		window.rewardIconSprites = RewardIcons();
		window.achieveCompRewardSprite = Resources.Load<Sprite>("UI/achieve/comp");
		return prefab;
	}

	/// <summary>UIManager.ReviewWindowPref (ReviewWindow): review now, later, or never.</summary>
	static GameObject ReviewWindowPrefab()
	{
		GameObject prefab = global::Build.Prefab("ReviewWindow", typeof(ReviewWindow));
		ReviewWindow review = prefab.GetComponent<ReviewWindow>();
		// The question text is fixed in the prefab, and the three buttons give the answers now,
		// later and never.
		global::Build.Text(prefab.transform, "reviewText", "よろしければ評価をお願いします");
		global::Build.Button(prefab.transform, "btnNowReview", review.SelectNowReview);
		global::Build.Button(prefab.transform, "btnAfterReview", review.SelectAfterReview);
		global::Build.Button(prefab.transform, "btnNoReview", review.SelectNoReview);
		return prefab;
	}
}
