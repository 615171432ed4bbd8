/*
 * NPC album page that shows five NPC buttons per page in a cross layout with a page label, where
 * prev and next wrap over Constant.ALB_MAX_NPCS_PAGE pages. Clicking a button reaches
 * SelectNpcButton, which opens an AlbumNpcDetail window for that NPC.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumNpcsSet : MonoBehaviour {
	//1ページに並べる人数
	private const int CHARA_IN_PAGE = 5;
	//表示中のアイテムページ、0スタート
	private int page;
	private static string[] NPC_THUMNAILS = { "album_NPC_Lemire", "album_NPC_ted", "album_NPC_Iris", "album_NPC_Eureka", "album_NPC_Flare", "album_NPC_dakten", "album_NPC_Miro" };
	
	//ゲームデータとGSデータを取得するもの
	private GameObject game;
	//ゲームデータ
	private GameData gameData;

	//各人のテンプレ
	public GameObject npcButon;
	//ページ戻るボタン
	public GameObject btnPrev;
	//ページ送るボタン
	public GameObject btnNext;

	public Text lblPages;

	public GameObject npcDetailWindow;

	//ボタンの配置(1人用)
	private Vector2 POSITION_BUTTON_ONE = new Vector2(0f, 0f);
	//ボタンの配置(5人用)
	private Vector2[] POSITION_BUTTON_FIVE = {
		new Vector2(0f, 0f),
		new Vector2(-110f, 110f),
		new Vector2(-110f, -110f),
		new Vector2(110f, 110f),
		new Vector2(110f, -110f)
	};

	void Awake () {
		name = Constant.ALBUM_SET_NAME[(int) Constant.ALBUM_SETS.NPCS];
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		transform.SetParent(GameObject.Find("SetBase").transform, false);
		page = 0;
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("AlbumNPC");
		}
	}

	void Start() {
		//まずページ作る
		MakeNPCsPage();
	}
	
	/// <summary>
	/// 前ページへのボタン処理
	/// </summary>
	public void SelectPrevButton() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		// The page wraps in both directions, so it stays between 0 and ALB_MAX_NPCS_PAGE - 1, the
		// range that ALB_NPC_PAGES is indexed by.
		page--;
		//最初より前なら最後に戻る
		if (page < 0) {
			page = Constant.ALB_MAX_NPCS_PAGE - 1;
		}
		MakeNPCsPage();
	}
	
	/// <summary>
	/// 次ページへのボタン処理
	/// </summary>
	public void SelectNextButton() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		page++;
		//最大値を超えたら最初に戻る
		if (page >= Constant.ALB_MAX_NPCS_PAGE) {
			page = 0;
		}
		MakeNPCsPage();
	}

	/// <summary>
	/// ページに応じた人物表示
	/// </summary>
	private void MakeNPCsPage() {
		//人物部分の子供オブジェクトを消す
		foreach (Transform child in GameObject.Find("npcBtnBase").transform) {
			Destroy(child.gameObject);
		}

		lblPages.text = Constant.ALB_NPC_PAGES[page];

		//現ページの最初の人物から最後の人物まで作る
		for(int i = 0; i < CHARA_IN_PAGE; i++ ) {
			GameObject b = (GameObject)Instantiate(npcButon);
			b.transform.SetParent(GameObject.Find("npcBtnBase").transform, false);
			b.transform.localPosition = POSITION_BUTTON_FIVE[i];
			b.name = "btnNpc_" + (page * CHARA_IN_PAGE + i);

			b.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_NPCS_LIST_FILE + (page * CHARA_IN_PAGE + i));
			b.GetComponent<Button>().enabled = true;
		}
	}

	/// <summary>
	/// Called by name through SendMessage from AlbumButtonNPC; the new window parents itself in its
	/// Awake, and then Init fills it for npcNo.
	/// </summary>
	public void SelectNpcButton(int npcNo) {
		GameObject w = (GameObject)Instantiate(npcDetailWindow);
		AlbumNpcDetail ndw = w.GetComponent<AlbumNpcDetail>();
		ndw.Init(npcNo);

	}
}
