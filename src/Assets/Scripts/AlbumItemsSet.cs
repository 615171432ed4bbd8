/*
 * Item album page that shows twelve item buttons per page, plus a completion percentage. Owned
 * items show their sprite and can be clicked; the others show a card back and are disabled. Prev
 * and next wrap between page 0 and maxPage, and each rebuilds the buttons under itemBtnBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumItemsSet : MonoBehaviour {
	//アイテムを並べるウインドウのアイテムの数
	private const int ITEMS_IN_PAGE = 12;
	//アイテム(図鑑)データ
	private ItemData itemData;
	//ゲームデータとGSデータを取得するもの
	private GameObject game;
	//ゲームデータ
	private GameData gameData;
	//アイテム情報
	private ItemController itemController;
	//表示中のアイテムページ、0スタート
	private int page;

	//各アイテムのテンプレ
	public GameObject albItemButon;
	//ページ戻るボタン
	public GameObject btnPrev;
	//ページ送るボタン
	public GameObject btnNext;
	//アイテムが未所持ならこれが表示される
	public Sprite cardBackSprite;
	//ページの最大数
	private int maxPage;

	//コンプ率％表示ラベル
	public Text lblComp;

	void Awake () {
		name = Constant.ALBUM_SET_NAME[(int) Constant.ALBUM_SETS.ITEM];
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		itemController = game.GetComponent<ItemController>();
		transform.SetParent(GameObject.Find("SetBase").transform, false);
		itemData = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>().itemData;
		lblComp.text = "0 %";
		page = 0;
		// Integer division of the last index: 25 items give 24 / 12 = 2, so pages 0 to 2, with
		// only item 24 on the last page.
		maxPage = Mathf.FloorToInt((itemData.sheets[0].list.Count - 1) / ITEMS_IN_PAGE);
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("AlbumItem");
		}
	}

	void Start() {
		//まずページ作る
		MakeItemPage();
		//コンプ率を計算
		float countAchieve = 0;
		for(int i=0; i<gameData.itemCompAry.Length; i++) {
			if (gameData.itemCompAry[i]) {
				countAchieve++;
			}
		}
		// countAchieve is a float, so the division keeps fractions; 7 owned of 25 gives 0.28,
		// shown as 28 %.
		lblComp.text = Mathf.FloorToInt((countAchieve / itemData.sheets[0].list.Count) * 100).ToString() + " %";
	}
	
	/// <summary>
	/// 前ページへのボタン処理
	/// </summary>
	public void SelectPrevButton() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		page--;
		//最初より前なら最後に戻る
		if (page < 0) {
			page = maxPage;
		}
		MakeItemPage();
	}

	/// <summary>
	/// 次ページへのボタン処理
	/// </summary>
	public void SelectNextButton() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT, 0.7f);
		page++;
		//最大値を超えたら最初に戻る
		if (page > maxPage) {
			page = 0;
		}
		MakeItemPage();
	}

	/// <summary>
	/// ページに応じたアイテム表示
	/// </summary>
	private void MakeItemPage() {
		//アイテム部分の子供オブジェクトを消す
		foreach (Transform child in GameObject.Find("itemBtnBase").transform) {
			Destroy(child.gameObject);
		}

		//現ページの最初のアイテムから最後のアイテムまで作る
		for(int i = (page * ITEMS_IN_PAGE); i < (page * ITEMS_IN_PAGE + ITEMS_IN_PAGE); i++) {
			if (i < itemData.sheets[0].list.Count) {
				GameObject b = (GameObject)Instantiate(albItemButon);
				b.transform.SetParent(GameObject.Find("itemBtnBase").transform, false);
				// AlbumButtonItem parses this name back into the index.
				b.name = "btnItem_" + i;
				// itemCompAry and the sprite lookup both use the list index i.
				if (gameData.itemCompAry[i]) { //所持中なら絵を使ってクリック可
					b.GetComponent<Image>().sprite = itemController.GetItemSpriteFromCD(i);
					b.GetComponent<Button>().enabled = true;
				} else { //そうでなければ裏面表示・クリック不可
					b.GetComponent<Image>().sprite = cardBackSprite;
					b.GetComponent<Button>().enabled = false;
				}
			}
		}
	}
}
