/*
 * Runs one swipe-timing battle stage, from the start countdown to the result window. Awake reads
 * the chosen stage index from the adventure window, loads that stage's background and prepares
 * AdventureResultData; the start button then runs a countdown coroutine that turns input on and
 * creates the monster list. While input is active, Update counts toward the boss, spawns monsters
 * until the boss appears and reads swipes from the touch pad. A swipe is matched against the arrow
 * of the front monster in activeMobArray. Hits raise a combo and an attack gauge, and monster
 * attacks lower the gauge and player HP. Player HP and boss HP are shared fields that Update
 * copies into the sliders every frame, and BattleEnd or a player HP of zero starts the clear or
 * game over sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared battle state lives in these fields, and Update reads it each frame. The flags bossFlg,
/// bossBattleFlg, backgroundMoveFlg and actionActiveFlg are public, and so are ReadyBossGage,
/// DamageBossHP, BattleEnd, MonsterAttack and RemoveFirstMonsterToArray.
/// </summary>
public class AdventureBattleProc : MonoBehaviour {

	/// <summary>
	/// 背景のロード元
	/// </summary>
	private const string BACKGROUND_DIR = "AdventureBg/";

	/// <summary>
	/// アドベンチャーの結果格納データ
	/// </summary>
	AdventureResultData resultData;

	/// <summary>
	/// gameData
	/// </summary>
	private GameData gameData;

	/// <summary>
	/// 現在のプロセスステータス
	/// </summary>
	public ADV_PROC_STATUS proc_status = ADV_PROC_STATUS.START;

	/// <summary>
	/// プロセスステータス
	/// </summary>
	public enum ADV_PROC_STATUS {
		START = 0,
		ENEMY,
		BOSS,
		CLEAR,
		GAMEOVER,
	};

	/// <summary>
	/// キャラクターのアクションコントロール
	/// </summary>
	public AdventureChara adventureChara;

	/// <summary>
	/// スタート時のセット
	/// </summary>
	public GameObject tapStartSet;

	/// <summary>
	/// スタート「3」エフェクト
	/// </summary>
	public GameObject start_3_pref;

	/// <summary>
	/// スタート「go」エフェクト
	/// </summary>
	public GameObject start_go_pref;

	/// <summary>
	/// スタート時のスプライト
	/// </summary>
	public Sprite[] startEffectSprites;

	/// <summary>
	/// リザルトウインドウ
	/// </summary>
	public GameObject resultWindow;

	/// <summary>
	/// nice表示のエフェクト
	/// </summary>
	public GameObject niceEffectPref;

	/// <summary>
	/// great表示のエフェクト
	/// </summary>
	public GameObject greatEffectPref;

	/// <summary>
	/// 画面背景がスクロールする処理フラグ
	/// </summary>
	public bool backgroundMoveFlg = false;

	/// <summary>
	/// 画面が操作できる
	/// </summary>
	public bool actionActiveFlg = false;

	/// <summary>
	/// アクティブな背景
	/// </summary>
	public Sprite activeStageBackGround;

	/// <summary>
	/// ドラッグ中フラグ
	/// </summary>
	bool actionDragFlg = false;

	/// <summary>
	/// ドラッグ開始時の座標
	/// </summary>
	Vector3 swipeStartPosi;

	/// <summary>
	/// ドラッグ終了時の座標
	/// </summary>
	Vector3 swipeEndPosi;

	/// <summary>
	/// These values are cast to int and compared with arrowDir on MobManager and BossArrow in
	/// AttackMonster, so their order sets which arrow each swipe matches.
	/// </summary>
	private enum SWIPE_DIRECTION
	{
		UP = 0,
		RIGHT,
		DOWN,
		LEFT,
	};

	/// <summary>
	/// ドラッグ時のエフェクト
	/// </summary>
	public GameObject starParticle;

	/// <summary>
	/// 現在のステージ
	/// </summary>
	private int stage = 0;

	/// <summary>
	/// 攻撃の暴発可能な範囲
	/// </summary>
	private float[] ATTACK_RANGE_X = new float[]{-55f, 34f};

	/// <summary>
	/// 攻撃のパーフェクト判定可能な範囲
	/// </summary>
	private float[] ATTACK_RANGE_X_PERFECT = new float[]{-21f, 1f};

	/// <summary>
	/// モンスターの攻撃される位置
	/// </summary>
	private float MOB_ATTACK_RANGE_X = -68.7f;

	/// <summary>
	/// 雑魚モンスターのプレハブ
	/// </summary>
	public GameObject mobPref;

	/// <summary>
	/// ボスの出現までの時間
	/// </summary>
	private float BOSS_POP_TIME = 30f;

	/// <summary>
	/// ボスモンスターのプレハブ
	/// </summary>
	public GameObject bossPref;

	/// <summary>
	/// テストエフェクトのプレハブ
	/// </summary>
	public GameObject TestattackEffectPref;

	/// <summary>
	/// ダメージエフェクトのプレハブ
	/// </summary>
	public GameObject damageEffectPref;

	/// <summary>
	/// 勝利のエフェクト
	/// </summary>
	public GameObject clearEffect;

	/// <summary>
	/// 敗北のエフェクト
	/// </summary>
	public GameObject gameoverEffect;

	/// <summary>
	/// 画面に出ているモンスターの数
	/// </summary>
	[SerializeField]
	public ArrayList activeMobArray;

	/// <summary>
	/// プレイヤーの残りHP
	/// </summary>
	private int playerHP = 100;

	/// <summary>
	/// ボスのHP
	/// </summary>
	private int bossHP;

	/// <summary>
	/// プレイヤーのHP
	/// </summary>
	public Slider playerHPBar;

	/// <summary>
	/// ボスのHP
	/// </summary>
	public Slider bossHPBar;

	/// <summary>
	/// 攻撃するまで溜まる
	/// </summary>
	/// 現在の攻撃ゲージ
	public Slider attackGage;

	/// <summary>
	/// ゲージ色を帰る
	/// </summary>
	public Image attackGageImage;

	/// <summary>
	/// 攻撃倍率の判定%
	/// </summary>
	/// 95,80,50,20
	private float[] AttackPowerPercent = new float[]{0.95f, 0.8f, 0.5f, 0.2f};

	/// <summary>
	/// 攻撃倍率の色
	/// </summary>
	private Color[] AttackPowerColor = new Color[]{
		new Color(1, 1, 1, 1),
		new Color(0, 1, 0.2f, 1),
		new Color(1, 1, 0, 1),
		new Color(1, 0.8f, 0, 1),
		new Color(1, 0, 0, 1)
	};

	/// <summary>
	/// 攻撃倍率%
	/// </summary>
	private string[] AttackPowerPercentString = new string[]{
		"1.0倍",
		"1.1倍",
		"1.3倍",
		"1.6倍",
		"2.0倍"
	};

	/// <summary>
	/// 攻撃倍率
	/// </summary>
	/// 1,1.1,1.3,1.6,2.0
	public float[] AttackPowerBairitu = new float[]{1.0f, 1.1f, 1.3f, 1.6f, 2.0f};

	/// <summary>
	/// アタックゲージが伸びる位置
	/// </summary>
	public Transform attackComboParentTransform;

	/// <summary>
	/// アタックゲージが伸びるプレハブ
	/// </summary>
	public GameObject attackComboTextObj;

	/// <summary>
	/// アタック威力の表示
	/// </summary>
	public Text attackPowerPercentText;

	/// <summary>
	/// コンボ数
	/// </summary>
	private int combo;

	/// <summary>
	/// アタックゲージ
	/// </summary>
	private float attackPower;

	/// <summary>
	/// アタック威力のメーター
	/// </summary>
	public int attackPowerMeter;

	/// <summary>
	/// エフェクトを表示するカメラ
	/// </summary>
	Camera mainCamera;

	/// <summary>
	/// ボス出現済みフラグ
	/// </summary>
	public bool bossFlg = false;

	/// <summary>
	/// ボスバトル用のフラグ
	/// </summary>
	public bool bossBattleFlg = false;

	/// <summary>
	/// ボス出現までの時間
	/// </summary>
	private float bossTimer = 0.0f;

	/// <summary>
	/// ボスが出現するときのプレハブ
	/// </summary>
	public GameObject warningPref;

	/// <summary>
	/// ボス出現から攻撃が行われるまでの攻撃数
	/// </summary>
	int bossAttackCounter = 0;

	/// <summary>
	/// ボスの攻撃間隔
	/// </summary>
	int bossAttackTiming = 5;

	/// <summary>
	/// ステージの名前
	/// </summary>
	public Text stageName;

	/// <summary>
	/// 上下にスクロールするスピード
	/// </summary>
	public float scrollSpeed;

	/// <summary>
	/// 終了時のフィルター
	/// </summary>
	public GameObject endfilter;

	/// <summary>
	/// スタート時のメッセージ
	/// </summary>
	public GameObject startMsgObj;

	/// <summary>
	/// ステージ名
	/// </summary>
	string[] stageNameArry = new string[]{
		"フォルト平原",
		"イリスの森",
		"海岸洞窟",
		"フォルト火山"
	};

	/// <summary>
	/// 生成されたボスのオブジェクト
	/// </summary>
	GameObject bossObj;

	/// <summary>
	/// モンスター出現までの時間
	/// </summary>
	private float monsterPopTimer = 0;

	/// <summary>
	/// 背景の画像ファイル名
	/// </summary>
	private string[] BACKGROUND_NAME = new string[] {
		"adventure_bg_sougen",
		"adventure_bg_forest",
		"adventure_bg_cave",
		"adventure_bg_kazan",
	};


	/// <summary>
	/// 攻撃力が上がる率
	/// </summary>
	private float[][] ATTACK_POWER_UP = new float[][] {
		new float[] {0.05f, 0.06f},
		new float[] {0.035f, 0.042f},
		new float[] {0.03f, 0.04f},
		new float[] {0.02f, 0.03f},
	};

	/// <summary>
	/// 出現間隔時間
	/// </summary>
	public float[][] MOB_POP_TIME = new float[][] {
		new float[] {1.0f, 2.0f},
		new float[] {0.8f, 1.3f},
		new float[] {0.5f, 1.1f},
		new float[] {0.3f, 0.7f}
	};

	/// <summary>
	/// 実際の出現間隔
	/// </summary>
	private float PopTime = 1.0f;

	/// <summary>
	/// ボスの最大HP
	/// </summary>
	private int[] BOSS_MAXHP = new int[] {
		1000,
		100000,
		200000,
		350000
	};

	/// <summary>
	/// Awake reads the stage from the adventure window before destroying that window, so the stage
	/// index has to be copied first. The same index is passed to SetupAdvResultData.
	/// </summary>
	void Awake() {

		gameObject.name = Constant.GO_ADV_PROC_WINDOW;

		// While any object tagged Tutorial exists, the start set's Button component is disabled,
		// so it can't be clicked.
		if(GameObject.FindGameObjectWithTag("Tutorial")) {

			tapStartSet.GetComponent<Button>().enabled = false;

		}

        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

		// Passing false to SetParent keeps the local position, rotation and scale relative to the
		// popup parent instead of keeping the world placement.
		transform.SetParent(GameObject.Find(Constant.MAIN_PARENT_POPUP).transform, false);
		// 開始するステージに関する情報を取得する

		GameObject mainAdvWindow = GameObject.Find(Constant.GO_MAIN_ADVENTURE_WINDOW);
		// The stage index is used with stageNameArry, BACKGROUND_NAME, ATTACK_POWER_UP and
		// MOB_POP_TIME, which each have four entries, so it must be between 0 and 3.
		this.stage = mainAdvWindow.GetComponent<AdventureManager>().selectStage;
		stageName.text = stageNameArry[stage];

		// 背景も選択したステージに合わせる
		activeStageBackGround = Resources.Load<Sprite>(BACKGROUND_DIR + BACKGROUND_NAME[this.stage]);
		// The scrolling background is found by the object name "scrollBg", and its Image gets the
		// sprite loaded from Resources for this stage.
		GameObject.Find("scrollBg").GetComponent<Image>().sprite = activeStageBackGround;

		// 不要なので削除
		Destroy(mainAdvWindow);

		// 戦闘結果格納用のスクリプトを取得
		resultData = this.GetComponent<AdventureResultData>();

		// 戦闘参加したキャラの情報を格納する
		resultData.SetupAdvResultData(this.stage);

		// エフェクトを表示するカメラ
		mainCamera = GameObject.Find ("EffectCamera").GetComponent<Camera> ();

		// GoogleAnalytics.
		if (GoogleAnalytics.instance) { GoogleAnalytics.instance.LogScreen("AdventureProc"); }
	}

	/// <summary>
	/// Unity only uses targetFrameRate when vSyncCount is 0, so vsync is turned off first to hold
	/// the game near 40 frames per second. The star particle stays stopped until a drag begins in
	/// Flick.
	/// </summary>
	void Start () {
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 40;
		bossFlg = false;
		starParticle.GetComponent<ParticleSystem> ().Stop ();
	}

	/// <summary>
	/// ボタンを押した時
	/// 冒険開始
	/// </summary>
	public void OnClickAdvStart() {
		// The countdown runs as a coroutine so its one-second waits don't block the frame.
		StartCoroutine (TapStartGame ());
	}

	/// <summary>
	/// ゲームを開始する
	/// </summary>
	IEnumerator TapStartGame() {

		// Removing the start set first means it can't be tapped again while the countdown runs.
		Destroy (tapStartSet);
		startMsgObj.SetActive(false);

		// Three countdown effects appear one second apart, using startEffectSprites[0] to [2], so
		// that array needs at least three sprites. The "go" effect comes about three seconds after
		// the tap.
		for (int i = 0; i < 3; i++) {
			GameObject startEffect = Instantiate (start_3_pref) as GameObject;
			startEffect.GetComponent<Image>().sprite = startEffectSprites [i];
			yield return new WaitForSeconds (1f);
		}

		Instantiate(start_go_pref);

        // After "go", the BGM loops and the character, background, input flag and monster list are
        // all set in this one step. Update only touches activeMobArray while actionActiveFlg is
        // true, and both are set here in the same frame.
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ADVENTURE, 0.6f, true);

		// プレイヤーを走る処理に
		adventureChara.ChangeStatus (AdventureChara.CHARA_ACTION.RUN);
		// 背景を動かす
		backgroundMoveFlg = true;
		// 画面を操作できるように
		actionActiveFlg = true;
		// モンスター配列初期化
		activeMobArray = new ArrayList();

	}

	/// <summary>
	/// bossTimer only counts while input is active, so the countdown time isn't counted. The boss
	/// therefore comes BOSS_POP_TIME (30 s) after "go".
	/// </summary>
	void Update () {

		if(actionActiveFlg) {
			// ボスが出現するまでのタイマー
			bossTimer += Time.deltaTime;

			// ボスが出現していない時
			if(!bossFlg){
				// The bossFlg check happens once before both calls, so MakeMonster still runs on
				// the frame when CheckBoss raises the flag.
				CheckBoss();
				MakeMonster();
			}
			// スワイプ判定
			Flick();

		}
		// The sliders are refreshed even when input is inactive, so the boss gauge tween and the
		// final HP values stay visible after the battle ends. bossHP stays 0 until ReadyBossGage
		// fills it.
		playerHPBar.value = (float) playerHP;
		bossHPBar.value = (float) bossHP;
	}

	/// <summary>
	/// ボスの出現チェック
	/// </summary>
	private void CheckBoss() {
		// bossTimer is never reset, and after this bossFlg stops Update from calling CheckBoss, so
		// the boss prefab is created only once.
		if(bossTimer >= BOSS_POP_TIME) {

			bossFlg = true;
			adventureChara.ChangeStatus (AdventureChara.CHARA_ACTION.STOP);
			// 背景を止める
			backgroundMoveFlg = false;
			Instantiate(bossPref);
		}
	}

	/// <summary>
	/// ボス戦準備
	/// </summary>
	public void ReadyBossGage() {
		// ワーニングプレハブを生成する
		Instantiate(warningPref);
		int BossHp = 0;
		// The max HP is looked up by AdventureResultData.GetStage() rather than this.stage. For
		// example, a stage of 1 gives a max of 100000.
		BossHp = BOSS_MAXHP[GetComponent<AdventureResultData>().GetStage()];
		// maxValue is set before the tween starts so that the rising bossHP isn't clamped by the
		// old slider maximum.
		bossHPBar.maxValue = (float)BossHp;
		// iTween sends SetBossGage by name at each step, with values from 0 up to the max over 2
		// s. This fills bossHP itself, not just the bar, so the boss reaches full HP only when the
		// tween ends.
		Hashtable hash = new Hashtable();
		hash.Add ("from", 0);
		hash.Add ("to", BossHp);
		hash.Add ("time", 2.0f);
		hash.Add("easetype", iTween.EaseType.linear);
		hash.Add ("onupdate", "SetBossGage");
		iTween.ValueTo (this.gameObject, hash);
	}

	/// <summary>
	/// ボスのHP表示
	/// </summary>
	/// <param name="value">Value.</param>
	void SetBossGage(float value){
		// The tweened float is truncated to an int, because bossHP is an int.
		bossHP = (int)value;
	}

	/// <summary>
	/// スワイプ判定
	/// </summary>
	private void Flick() {
		// A press only counts while the pointer is over the padBg collider (see isTouchPad). In
		// any other frame, the else branch ends the drag.
		if(Input.GetMouseButton(0) && isTouchPad()) {
			// On the first frame of a drag, the start point is recorded and the star particle is
			// started at the pointer. The z of 100 is the camera distance given to
			// ScreenToWorldPoint.
			if(!actionDragFlg) {
				actionDragFlg = true;
				swipeStartPosi = new Vector3(mainCamera.ScreenToWorldPoint(Input.mousePosition).x, mainCamera.ScreenToWorldPoint(Input.mousePosition).y, 100);
				starParticle.GetComponent<ParticleSystem>().Play();
				starParticle.transform.position = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
			}
			// Each held frame moves the particle to follow the pointer.
			swipeEndPosi = new Vector3(mainCamera.ScreenToWorldPoint(Input.mousePosition).x, mainCamera.ScreenToWorldPoint(Input.mousePosition).y, 100);
			starParticle.transform.position = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));

		} else {
			// Letting go and sliding off the pad are handled the same way: either one finishes the
			// swipe and can send a command.
			ButtonUp();
		}
	}

	/// <summary>
	/// 終了判定
	/// </summary>
	private void ButtonUp() {

		// The swipe vector is measured from the start point to the pointer's position on the
		// release frame, and only its x and y are used.
		if(actionDragFlg) {
			Vector3 swipeEndPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector3 swipePos = swipeEndPos - swipeStartPosi;

			// The horizontal direction wins only when |x| is greater than |y|. For example, (30,
			// -10) gives RIGHT, (5, 5) goes to the vertical branch and gives UP, and (0, 0) sends
			// no command at all.
			if(Mathf.Abs(swipePos.x) > Mathf.Abs(swipePos.y)) {
				if(swipePos.x > 0) {

					InputCommand(SWIPE_DIRECTION.RIGHT);

				} else {

					InputCommand(SWIPE_DIRECTION.LEFT);

				}
			} else if(swipePos.y != 0) {
				if(swipePos.y > 0) {

					InputCommand(SWIPE_DIRECTION.UP);

				} else {

					InputCommand(SWIPE_DIRECTION.DOWN);

				}
			}
			// The particle stops and the drag flag clears whenever a drag ends, whether or not a
			// direction was sent.
			starParticle.GetComponent<ParticleSystem>().Stop();
			actionDragFlg = false;
		}

	}


	/// <summary>
	/// 方向を受け取る
	/// </summary>
	/// <param name="direct">Direct.</param>
	private void InputCommand(SWIPE_DIRECTION direct) {
		// LEFT and RIGHT play the same middle attack animation, but they stay separate directions
		// for the arrow match in AttackMonster.
		switch(direct) {
		case SWIPE_DIRECTION.UP:
			adventureChara.ChangeStatus(AdventureChara.CHARA_ACTION.ATTACK_UP);
			break;
		case SWIPE_DIRECTION.RIGHT:
			adventureChara.ChangeStatus(AdventureChara.CHARA_ACTION.ATTACK_MIDDLE);
			break;
		case SWIPE_DIRECTION.DOWN:
			adventureChara.ChangeStatus(AdventureChara.CHARA_ACTION.ATTACK_DOWN);
			break;
		case SWIPE_DIRECTION.LEFT:
			adventureChara.ChangeStatus(AdventureChara.CHARA_ACTION.ATTACK_MIDDLE);
			break;
		}
		// The attack animation is set before the hit check, so it plays even when there is no
		// monster or the swipe misses.
		AttackMonster(direct);
	}

	/// <summary>
	/// モンスターを攻撃する
	/// </summary>
	/// <param name="attackDir">Attack dir.</param>
	private void AttackMonster(SWIPE_DIRECTION attackDir) {

		// activeMobArrayの一番左が攻撃対象なので、攻撃方向とモンスター方向が同じかどうか判定

		if(activeMobArray.Count == 0) {
			// モンスターが出現していないので処理を終了する
			return;
		}

		// PopMonster appends to the list, so index 0 is the oldest monster still in it. During a
		// boss battle, this front entry is read for BossArrow instead of MobManager.
		GameObject targetMob = (GameObject) activeMobArray[0];

		float targetMobPosX = targetMob.transform.localPosition.x;
		// Only a front monster with a local x from -55 to 34 can be hit. Outside that range a
		// swipe does nothing: no sound, no combo change and no gauge change. For example, x = -60
		// is ignored.
		if(targetMobPosX >= ATTACK_RANGE_X[0] && targetMobPosX <= ATTACK_RANGE_X[1]) {

			// 暴発可能圏内である

			//ボスが存在する時
			if(bossBattleFlg){
				
				// A wrong direction only plays the miss sound here; the combo and gauge are left
				// alone.
				if(targetMob.GetComponent<BossArrow>().arrowDir == (int) attackDir) {

					//当たり判定音
					SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);

					// The boss is looked up by the name "boss" the first time it's needed and then
					// cached in bossObj, which DamageBossHP also uses.
					if(!bossObj) {
						bossObj = GameObject.Find("boss");
					}

					Vector3 targetPos = new Vector3(bossObj.transform.localPosition.x, 0, 0);
					Instantiate(TestattackEffectPref, targetPos, Quaternion.identity);
					//ボスにダメージを与える
					bossObj.GetComponent<BossManager>().ActionDamage();

					//姿を消す
					targetMob.GetComponent<BossArrow>().VanishArrow();

					// パーフェクトの場合
					if(targetMobPosX >= ATTACK_RANGE_X_PERFECT[0] && targetMobPosX <= ATTACK_RANGE_X_PERFECT[1]) {
						// The perfect window from -21 to 1 lies inside the hit window. For
						// example, x = -10 counts as perfect, and x = 20 counts as nice.
						resultData.perfect += 1;
						Instantiate(greatEffectPref, new Vector2(targetMobPosX, -124.5f), Quaternion.identity); //canvasに合わせていてなく不要
						ActionCombo (true);
					} else {
						resultData.nice += 1;
						Instantiate(niceEffectPref, new Vector2(targetMobPosX, -124.5f), Quaternion.identity); //canvasに合わせていてなく不要
						ActionCombo (false);
					}

				} else {
					//ミス音
					SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_MISS, 0.7f);
				}
			} else {
				// Hits on normal monsters use the same range and timing rules as boss arrows. Here
				// a hit sends the monster into its DAMAGE status instead of damaging the boss.
				if(targetMob.GetComponent<MobManager>().arrowDir == (int) attackDir) {

					//当たり判定音
					SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK, 0.7f);

					Vector3 targetPos = new Vector3(targetMob.transform.localPosition.x, 0, 0);
					Instantiate(TestattackEffectPref, targetPos, Quaternion.identity);
					// damageactionにする
					targetMob.GetComponent<MobManager>().ChangeStatus(MobManager.MOB_STATUS.DAMAGE);

					// パーフェクトの場合
					if(targetMobPosX >= ATTACK_RANGE_X_PERFECT[0] && targetMobPosX <= ATTACK_RANGE_X_PERFECT[1]) {
						resultData.perfect += 1;
						Instantiate(greatEffectPref, new Vector2(targetMobPosX, -124.5f), Quaternion.identity); //canvasに合わせていてなく不要
						ActionCombo (true);
					} else {
						resultData.nice += 1;
						Instantiate(niceEffectPref, new Vector2(targetMobPosX, -124.5f), Quaternion.identity); //canvasに合わせていてなく不要
						ActionCombo (false);
					}
				} else {
					//ミス音
					SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_MISS, 0.7f);
				}
			}
		}
	}

	/// <summary>
	/// コンボをする
	/// </summary>
	/// <param name="perfectFlg">Perfect flg.</param>
	private void ActionCombo(bool perfectFlg) {
		// Each hit adds one to the combo, shows it and updates the max combo in the result data.
		// It then raises the gauge by the stage's nice or perfect amount from ATTACK_POWER_UP.
		combo++;
		GameObject attackCombo = Instantiate(attackComboTextObj) as GameObject;
		attackCombo.GetComponent<ComboText> ().SetCombo (combo);
		resultData.SetMaxCombo(combo);
		// 攻撃力上昇処理をここに↓
		if(perfectFlg) {
			attackPower += ATTACK_POWER_UP[stage][1];
		} else {
			attackPower += ATTACK_POWER_UP[stage][0];
		}
		// The gauge is capped at 1. For example, on stage 0 a perfect adds 0.06, so about 16
		// perfects from empty give 0.96, enough for meter 4, and a 17th would reach 1.02 and be
		// capped to 1.
		if(attackPower > 1) {
			attackPower = 1f;
		}
		attackGage.value = attackPower;
		ChangePowerGageColor(attackPower);
	}

	/// <summary>
	/// コンボが切れる処理
	/// </summary>
	private void ActionComboMiss() {
	
		// During the boss battle, monster attacks keep the combo, the miss count and the gauge.
		if(bossBattleFlg){
			return;
		}
		combo = 0;
		resultData.miss += 1;
		// Each miss costs 0.1 of the gauge, with a floor of 0. For example, 0.55 drops to 0.45,
		// which moves the meter from 2 down to 1.
		attackPower -= 0.1f;
		if(attackPower < 0) {
		attackPower = 0f;
		}

		attackGage.value = attackPower;
		ChangePowerGageColor(attackPower);
	}

	/// <summary>
	/// ゲージのパワーの位置から倍率を返す
	/// </summary>
	/// <param name="atkPower">Atk power.</param>
	private void ChangePowerGageColor(float atkPower) {
		// The thresholds are checked from highest to lowest, so the first one met sets the meter
		// from 4 down to 0. The meter indexes the five-entry color and label arrays, and
		// AttackPowerBairitu holds the multiplier at the same index. For example, 0.85 gives meter
		// 3, which is 1.6.
		if(atkPower >= AttackPowerPercent[0]) {
			attackPowerMeter = 4;
		} else if(atkPower >= AttackPowerPercent[1]) {
			attackPowerMeter = 3;
		} else if(atkPower >= AttackPowerPercent[2]) {
			attackPowerMeter = 2;
		} else if(atkPower >= AttackPowerPercent[3]) {
			attackPowerMeter = 1;
		} else {
			attackPowerMeter = 0;
		}
		attackGageImage.color = AttackPowerColor[attackPowerMeter];
		attackPowerPercentText.text = AttackPowerPercentString[attackPowerMeter];
	}

	/// <summary>
	/// ボスに攻撃する
	/// </summary>
	/// <param name="dmg">Dmg.</param>
	public void DamageBossHP(int dmg) {

		// bossHP can go below zero. This method relies on bossObj having already been cached by
		// AttackMonster's lookup.
		bossHP -= dmg;
		// HP判定
		if(bossHP <= 0) {
			// HPが0
			bossObj.GetComponent<BossManager>().ChangeStatus (BossManager.MOB_STATUS.DEATH);
		} else {
			// HPが0より大きいときはダメージモーション
			bossObj.GetComponent<BossManager>().ChangeStatus (BossManager.MOB_STATUS.DAMAGE);
		}
	}

	/// <summary>
	/// モンスター出現を進める
	/// </summary>
	private void MakeMonster() {
		// When the timer reaches PopTime, it resets to 0 and any leftover time is dropped. The
		// first gap is fixed at 1.0 s, and later gaps are drawn from the stage's range, for
		// example 0.5 to 1.1 s on stage 2.
		monsterPopTimer += Time.deltaTime;
		if(monsterPopTimer >= PopTime) {
			monsterPopTimer = 0;
			PopTime = Random.Range(
				MOB_POP_TIME[stage][0],
				MOB_POP_TIME[stage][1]
			);
			PopMonster();
		}
	}

	/// <summary>
	/// モンスター出現
	/// </summary>
	private void PopMonster() {
		GameObject mob = Instantiate(mobPref) as GameObject;
		// Appending keeps the list in spawn order, which AttackMonster relies on to treat index 0
		// as the target.
		activeMobArray.Add(mob);
	}

	/// <summary>
	/// ArrayListの先頭のオブジェクトをを削除する
	/// </summary>
	/// <param name="obj">Object.</param>
	public void RemoveFirstMonsterToArray(GameObject obj) {
		// ArrayList.Remove removes the first match by reference and does nothing if the object
		// isn't in the list, so it works for any entry, not only the front one.
		activeMobArray.Remove(obj);
	}

	/// <summary>
	/// モンスターの攻撃
	/// </summary>
	/// <param name="damage">Damage.</param>
	public void MonsterAttack(int damage) {
		// The miss is counted before anything else, so the gauge drops on every monster attack
		// unless a boss battle is running.
		ActionComboMiss();
		adventureChara.ChangeStatus(AdventureChara.CHARA_ACTION.DAMAGE);
		Hashtable hash = new Hashtable();
		// Shakes this window by up to 10 units on local x and y for half a second.
		hash.Add ("x", 10.0f);
		hash.Add ("y", 10.0f);
		hash.Add ("islocal", true);
		hash.Add ("time", 0.5f);
		iTween.ShakePosition(this.gameObject, hash);
        //ダメージSE
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.DAMAGE, 0.7f);

        //ダメージエフェクト生成
        Instantiate (damageEffectPref);
		// playerHP starts at 100 and isn't clamped. Any hit that takes it to 0 or below starts the
		// game over sequence.
		playerHP -= damage;
		if(playerHP <= 0) {
			proc_status = ADV_PROC_STATUS.GAMEOVER;
			StartCoroutine(ActionGameOver());
		}
	}

	/// <summary>
	/// バトル終了
	/// </summary>
	public void BattleEnd() {

		// Setting proc_status to CLEAR and starting the clear sequence are the only steps here;
		// input is switched off inside the coroutine.
		proc_status = ADV_PROC_STATUS.CLEAR;
		StartCoroutine(ActionGameClear());
	}

	/// <summary>
	/// ゲームクリア時処理
	/// </summary>
	private IEnumerator ActionGameClear(){

		// Input stops at once. After that there is 1 s before the victory pose, 3 s of clear
		// effect, then a 2 s fade before the result window, about 6 s in total.
		actionActiveFlg = false;

        yield return new WaitForSeconds (1f);

        adventureChara.ChangeStatus (AdventureChara.CHARA_ACTION.VICTORY);

		Instantiate(clearEffect);

		SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.BATTLE_CLEAR, 0.6f, false);

		yield return new WaitForSeconds(3f);
		// The filter is turned on before the tween, and FadeEndFilter moves its alpha from 0 to 1.
		// The 2 s wait matches the tween time, so the result window appears once the screen is
		// black.
		endfilter.SetActive(true);
		Hashtable hash = new Hashtable();
		hash.Add ("from", 0f);
		hash.Add ("to", 1f);
		hash.Add ("time", 2.0f);
		hash.Add ("onupdate", "FadeEndFilter");
		iTween.ValueTo (this.gameObject, hash);
		yield return new WaitForSeconds (2.0f);
		CreateResultWindow();
	}

	/// <summary>
	/// ゲームオーバー
	/// </summary>
	private IEnumerator ActionGameOver(){
		// Unlike the clear path, this stops the background here, because a game over can come
		// before the boss appears, while the background is still scrolling.
		actionActiveFlg = false;
		backgroundMoveFlg = false;
		actionActiveFlg = false;
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.BATTLE_LOSE, 0.6f, false);

		Instantiate(gameoverEffect);

		adventureChara.ChangeStatus (AdventureChara.CHARA_ACTION.LOOSE);

		yield return new WaitForSeconds(3f);
		endfilter.SetActive(true);
		Hashtable hash = new Hashtable();
		hash.Add ("from", 0f);
		hash.Add ("to", 1f);
		hash.Add ("time", 2.0f);
		hash.Add ("onupdate", "FadeEndFilter");
		iTween.ValueTo (this.gameObject, hash);
		yield return new WaitForSeconds (2.0f);
		CreateResultWindow();

	}

	/// <summary>
	/// リザルトウインドウを表示する
	/// </summary>
	private void CreateResultWindow() {
		// The result window is created first, then any tutorial object is told with AdvResult.
		Instantiate(resultWindow);
		if(GameObject.FindGameObjectWithTag("Tutorial")) {
			GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialManager>().AdvResult();
		}
	}

	//終了Filter
	private void FadeEndFilter(float value)
	{
		// Black is kept and only the alpha changes, with the tween supplying values from 0 to 1.
		endfilter.GetComponent<Image>().color = new Color(0,0,0,value);
	}

	/// <summary>
	/// タッチされているかどうか判定
	/// 操作パネル外ではゲージが貯まらない
	/// </summary>
	private bool isTouchPad() {
		//マウスの位置からRayを飛ばす
		Vector2 rayCastPos = (Vector2)mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// Only the collider that OverlapPoint returns at the pointer's world position is checked,
		// and it must be named "padBg". Any other result, including none, makes Flick end the
		// drag.
		Collider2D coll = Physics2D.OverlapPoint(rayCastPos);
		//Rayが何かに当たったかどうかを判定する
		if(coll != null) {
			//Rayが当たった時の処理
			if(coll.name == "padBg") {
				return true;
			}
		}
		return false;
	}

}
