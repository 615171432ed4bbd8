/*
 * Builds the adventure prefabs. AdventureSet makes four stage buttons and links the full-bag
 * alert, the stage confirmation window and the battle tree from AdventureProc. AdventureProc adds
 * the battle's camera, scrolling background, gauges, swipe pad, effect, combo and warning prefabs,
 * then links the mob, boss and result prefabs from Mob, Boss and AdventureResultWindow. Mob and
 * Boss each call Coins and Effect themselves, so each gets its own coin and box prefabs rather
 * than shared ones.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEditor.Events;

/// <summary>The adventure prefabs: the stage list, its confirmation and bag alert, the swipe battle with its mobs and boss, the result.</summary>
public static partial class GameMainBuilder
{
	/// <summary>AdventureSet (AdventureManager, renamed "AdventureWindow"): the four stage buttons and the windows they lead to.</summary>
	static GameObject AdventureSet()
	{
		GameObject prefab = global::Build.Prefab("AdventureSet", typeof(AdventureManager));
		AdventureManager adventure = prefab.GetComponent<AdventureManager>();
		// The int overload stores i as the listener's fixed argument, so btnStage0 to btnStage3
		// call SelectStage with 0 to 3; each value is fixed when it is wired, not read from the
		// loop later.
		for (int i = 0; i < 4; i++) global::Build.Button(prefab.transform, "btnStage" + i, adventure.SelectStage, i);

		GameObject alert = global::Build.Prefab("ItemCheckAlert", typeof(ItemCheckAlert));
		global::Build.Text(alert.transform, "alertText", "持ち物がいっぱいです");
		global::Build.Button(alert.transform, "btnClose", alert.GetComponent<ItemCheckAlert>().OnClickClose);
		adventure.itemCheckAlert = alert;

		GameObject confirm = global::Build.Prefab("AdventureStageConfirmWindow", typeof(AdventureStageConfirmWindow));
		AdventureStageConfirmWindow window = confirm.GetComponent<AdventureStageConfirmWindow>();
		// Reads Data/AdventureStage.json beside the program into a new AdventureStage asset; if
		// the file is missing, File.ReadAllText throws and the exception leaves AdventureSet here.
		window.advStageData = global::Build.Data<AdventureStage>();
		window.txtPlaceName = global::Build.Text(confirm.transform, "txtPlaceName");
		window.starPlace = global::Build.Ui(confirm.transform, "starPlace").transform;
		// starPref is a separate prefab holding only an Image, while starPlace is an empty
		// transform inside the window.
		window.starPref = global::Build.Prefab("star", typeof(Image));
		global::Build.Button(confirm.transform, "btnYes", window.SelectYes);
		global::Build.Button(confirm.transform, "btnNo", window.SelectNo);
		adventure.adventureConfirmWindow = confirm;

		adventure.adventureProcWindow = AdventureProc();
		return prefab;
	}

	/// <summary>The battle (tag "AdventureProc"): background, mobs, the girl, gauges, the swipe pad and the ready filter; its effects, mob, boss and result.</summary>
	static GameObject AdventureProc()
	{
		// Both scripts share the battle root; the tag is set on the prefab, so objects
		// instantiated from it carry the tag too.
		GameObject prefab = global::Build.Prefab("AdventureProc", typeof(AdventureBattleProc), typeof(AdventureResultData));
		prefab.tag = "AdventureProc";
		AdventureBattleProc proc = prefab.GetComponent<AdventureBattleProc>();
		Transform t = prefab.transform;

		GameObject effectCamera = new GameObject("EffectCamera", typeof(Camera));
		effectCamera.transform.SetParent(t, false);
		// Half the screen height in world units: with a 1136-pixel-high screen, 1136 / (2 × 100) =
		// 5.68, so one world unit covers 100 screen pixels, matching PixelsPerUnit.
		effectCamera.GetComponent<Camera>().orthographicSize = Screen.height / (2f * PixelsPerUnit);
		proc.starParticle = new GameObject("starParticle", typeof(ParticleSystem));
		proc.starParticle.transform.SetParent(t, false);

		// 背景: scrollBg は自分を複製してつなげる
		Transform bgSet = global::Build.Ui(t, "bgSet").transform;
		GameObject scrollBg = global::Build.Ui(bgSet, "scrollBg", typeof(Image), typeof(AdventureBackGround));
		// background and bgImage point at scrollBg's own GameObject and Image, not at bgSet.
		scrollBg.GetComponent<AdventureBackGround>().background = scrollBg;
		scrollBg.GetComponent<AdventureBackGround>().bgImage = scrollBg.GetComponent<Image>();
		global::Build.Ui(t, "mobSet");
		proc.adventureChara = global::Build.Ui(t, "adventureChara", typeof(Image), typeof(AdventureChara)).GetComponent<AdventureChara>();
		proc.scrollSpeed = 1.5f;

		Transform stat = global::Build.Ui(t, "uiStat").transform;
		proc.stageName = global::Build.Text(stat, "stageName");
		proc.playerHPBar = global::Build.Ui(stat, "playerHPBar", typeof(Slider)).GetComponent<Slider>();
		// Only this bar gets a range set; bossHPBar and attackGage keep the Slider default of 0 to
		// 1 as built.
		proc.playerHPBar.maxValue = 100;
		proc.bossHPBar = global::Build.Ui(stat, "bossHPBar", typeof(Slider)).GetComponent<Slider>();
		proc.attackGage = global::Build.Ui(stat, "attackGage", typeof(Slider)).GetComponent<Slider>();
		proc.attackGageImage = global::Build.Image(proc.attackGage.transform, "attackGageFill");
		proc.attackPowerPercentText = global::Build.Text(stat, "attackPowerPercent", "1.0倍");

		// スワイプを受ける操作パネル (画面の中央)
		GameObject pad = global::Build.Ui(t, "padBg", typeof(Image), typeof(BoxCollider2D));
		pad.GetComponent<BoxCollider2D>().size = new Vector2(640, 600);
		proc.startMsgObj = global::Build.Image(t, "startMsg").gameObject;
		// The readyFilter button calls OnClickAdvStart, and tapStartSet keeps its GameObject
		// rather than the Button.
		proc.tapStartSet = global::Build.Button(t, "readyFilter", proc.OnClickAdvStart).gameObject;
		proc.endfilter = global::Build.Image(t, "endFilter").gameObject;
		// endFilter starts inactive; startMsg and readyFilter are left active as built.
		proc.endfilter.SetActive(false);

		proc.startEffectSprites = new Sprite[3];
		// Reverse order: i = 0 loads start_3, i = 1 start_2, i = 2 start_1.
		for (int i = 0; i < 3; i++) proc.startEffectSprites[i] = Resources.Load<Sprite>("Adventure/start_" + (3 - i));
		proc.start_3_pref = Effect("startCount", 1f);
		// startCount is the only effect given an Image here; the rest carry just TapEffect on a
		// RectTransform.
		proc.start_3_pref.AddComponent<Image>();
		proc.start_go_pref = Effect("startGo", 1f);
		proc.niceEffectPref = Effect("nice", 0.5f);
		proc.greatEffectPref = Effect("great", 0.5f);
		proc.TestattackEffectPref = Effect("attackEffect", 0.5f);
		proc.damageEffectPref = Effect("damageEffect", 0.5f);
		// The float becomes TapEffect.time: 3 seconds for clear and game over, 1 for the count and
		// go, 0.5 for the hit effects.
		proc.clearEffect = Effect("clear", 3f);
		proc.gameoverEffect = Effect("gameover", 3f);

		GameObject combo = global::Build.Prefab("ComboText", typeof(ComboText), typeof(Animator));
		combo.GetComponent<ComboText>().comboText = global::Build.Text(combo.transform, "comboText");
		combo.GetComponent<ComboText>().animator = combo.GetComponent<Animator>();
		// The combo prefab's Animator gets one clip named Animation whose event calls a method
		// named DestroyObject half a second in.
		AnimationClip shown = new AnimationClip { name = "Animation" };
		shown.AddEvent(new AnimationEvent { functionName = "DestroyObject", time = 0.5f });
		combo.GetComponent<Animator>().clips.Add(shown);
		proc.attackComboTextObj = combo;

		GameObject warning = global::Build.Prefab("Warning", typeof(Warning));
		warning.GetComponent<Warning>().warningImage = global::Build.Image(warning.transform, "warningImage");
		proc.warningPref = warning;

		proc.mobPref = Mob();
		proc.bossPref = Boss();
		proc.resultWindow = AdventureResultWindow();
		return prefab;
	}

	/// <summary>Pixels of the canvas in a world unit.</summary>
	const float PixelsPerUnit = 100f;

	/// <summary>An effect that puts itself under "mobSet" and goes after its time (TapEffect).</summary>
	static GameObject Effect(string name, float time)
	{
		GameObject prefab = global::Build.Prefab(name, typeof(TapEffect));
		prefab.GetComponent<TapEffect>().time = time;
		return prefab;
	}

	/// <summary>The arrow sprites in the order of the swipes: up, right, down, left.</summary>
	static Sprite[] Arrows()
	{
		Sprite[] arrows = new Sprite[4];
		// Index i holds Adventure/arrow i, so the array follows the file numbering; each call
		// makes a new array, so the mob and the boss arrow hold separate arrays.
		for (int i = 0; i < 4; i++) arrows[i] = Resources.Load<Sprite>("Adventure/arrow" + i);
		return arrows;
	}

	/// <summary>The coins a beaten monster drops (they scroll with the background).</summary>
	static GameObject Coins()
	{
		// A bare CoinEffectSet prefab with no children; every call makes a new one.
		return global::Build.Prefab("coinSet", typeof(CoinEffectSet));
	}

	/// <summary>A monster (MobManager) walking in with the arrow to swipe.</summary>
	static GameObject Mob()
	{
		GameObject prefab = global::Build.Prefab("mob", typeof(MobManager));
		MobManager mob = prefab.GetComponent<MobManager>();
		mob.mobImage = global::Build.Image(prefab.transform, "mobImage");
		mob.arrowImage = global::Build.Image(prefab.transform, "arrow");
		mob.arrowSprites = Arrows();
		mob.coinPref = Coins();
		mob.boxPref = Effect("box", 1f);
		return prefab;
	}

	/// <summary>The boss (BossManager, renamed "boss"): its arrows, damage numbers and attack gauge.</summary>
	static GameObject Boss()
	{
		GameObject prefab = global::Build.Prefab("boss", typeof(BossManager));
		BossManager boss = prefab.GetComponent<BossManager>();
		boss.mobImage = global::Build.Image(prefab.transform, "mobImage");
		boss.coinPref = Coins();
		boss.boxPref = Effect("box", 1f);

		// bossArrow and damageText are separate prefabs linked through fields, not children of
		// boss.
		GameObject arrow = global::Build.Prefab("bossArrow", typeof(BossArrow));
		arrow.GetComponent<BossArrow>().arrowImage = global::Build.Image(arrow.transform, "arrow");
		arrow.GetComponent<BossArrow>().arrowSprites = Arrows();
		boss.bossArrowPref = arrow;

		GameObject damage = global::Build.Prefab("damageText", typeof(DamageText));
		damage.GetComponent<DamageText>().dmgtext = global::Build.Text(damage.transform, "dmgText");
		boss.damageTextPref = damage;

		boss.bossAtkGage = global::Build.Ui(prefab.transform, "bossAtkGage");
		// bossAtkGagePlace is a child of the gauge, so switching the gauge off on the next line
		// hides it as well; bossAtkGageItem is a separate Image prefab.
		boss.bossAtkGagePlace = global::Build.Ui(boss.bossAtkGage.transform, "bossAtkGagePlace").transform;
		boss.bossAtkGage.SetActive(false);
		boss.bossAtkGagePref = global::Build.Prefab("bossAtkGageItem", typeof(Image));
		return prefab;
	}

	/// <summary>The result (AdventureResult): the counts, the gold, the drops, the video boost and its window, close.</summary>
	static GameObject AdventureResultWindow()
	{
		GameObject prefab = global::Build.Prefab("AdventureResult", typeof(AdventureResult));
		AdventureResult result = prefab.GetComponent<AdventureResult>();
		Transform t = prefab.transform;
		result.txtMaxCombo = global::Build.Text(t, "txtMaxCombo");
		result.txtPerfect = global::Build.Text(t, "txtPerfect");
		result.txtNice = global::Build.Text(t, "txtNice");
		result.txtMiss = global::Build.Text(t, "txtMiss");
		result.txtMoney = global::Build.Text(t, "txtMoney");
		// TypefaceAnimator is added to txtMoney's object with no fields set.
		result.txtMoney.gameObject.AddComponent<TypefaceAnimator>();
		global::Build.Ui(t, "advResultItemBase");
		result.btnClose = global::Build.Button(t, "btnClose", result.OnClickClose).gameObject;
		result.btnReward = global::Build.Button(t, "btnReward", result.OnClickMovieReward).gameObject;

		// itemSet has no script: a RectTransform with children itemIcon and itemName, neither
		// assigned to a field.
		GameObject item = global::Build.Prefab("itemSet");
		global::Build.Image(item.transform, "itemIcon");
		global::Build.Text(item.transform, "itemName");
		result.itemSet = item;

		GameObject boost = global::Build.Prefab("GoldWUPWindow", typeof(GoldWUPWindow));
		global::Build.Text(boost.transform, "wupText", "報酬アップ！");
		global::Build.Button(boost.transform, "btnWUPClose", boost.GetComponent<GoldWUPWindow>().OnClickClose);
		result.resultGoldWUPWindow = boost;
		return prefab;
	}
}
